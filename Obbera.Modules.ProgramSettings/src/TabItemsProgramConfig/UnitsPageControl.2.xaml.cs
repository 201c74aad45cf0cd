/*
 * User control that only loads the content declared in its XAML markup.
 */
using System.Windows.Controls;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    public partial class UnitsPageControl
        : UserControl
    {
        public UnitsPageControl()
        {
            InitializeComponent();
        }
    }
}
