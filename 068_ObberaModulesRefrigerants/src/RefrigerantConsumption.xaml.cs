using System.Windows.Controls;

namespace Obbera.Modules.Refrigerants
{
    public partial class RefrigerantConsumption
    {
        /// <summary>
        /// Creates the page shown by RefrigerantConsumptionViewModel, which sets its DataContext.
        /// </summary>
        public RefrigerantConsumption()
        {
            InitializeComponent();
        }
    }
}
