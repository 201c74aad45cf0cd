using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.ProgramSettings
{
    public partial class Copyright : UserControl
    {
        public Copyright()
        {
            // Builds the control's content from its XAML; without it the control renders empty.
            InitializeComponent();
        }
    }
}
