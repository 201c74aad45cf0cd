using System.Windows.Controls;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// Interaction logic for Language.xaml
    /// </summary>
    public partial class Language : UserControl
    {
        public Language()
        {
            this.InitializeComponent();
        }

    }
}
