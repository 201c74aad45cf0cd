namespace Obbera.Modules.Instrument {
    /// <summary>
    /// Interaction logic for OnlineBase.xaml
    /// </summary>
    public partial class OnlineBase : System.Windows.Controls.UserControl {
        public OnlineBase() {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
