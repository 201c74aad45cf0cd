using System.Windows.Controls;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaction logic for InitialPageControl.xaml
    /// </summary>
    public partial class InitialPageControl : UserControl
    {
        public InitialPageControl()
        {
            InitializeComponent();
        }
    }
}
