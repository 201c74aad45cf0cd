using System.Windows;


namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    /// <summary>
    /// Interaction logic for AdjustmentUnitsDlg.xaml
    /// </summary>
    public partial class AdjustmentUnitsDlg
    {
        public AdjustmentUnitsDlg()
        {
            InitializeComponent();
        }
    }
}
