/*
 * Builds the consumption page from XAML and passes key presses in the amount box on to its view
 * model.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Obbera.Modules.Refrigerants
{
    public partial class RefrigerantConsumption
    {
        public RefrigerantConsumption()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Casts DataContext, so it relies on the view model having set itself as DataContext when
        /// it built this page.
        /// </summary>
        private void OnAmountPreviewKeyDown(object sender, KeyEventArgs e)
        {
            ((RefrigerantConsumptionViewModel)DataContext).OnAmountTextBoxPreviewKeyDown(sender, e);
        }
    }
}
