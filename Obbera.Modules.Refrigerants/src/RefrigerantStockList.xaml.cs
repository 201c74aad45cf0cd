/*
 * Code-behind that only builds the stock list view from its XAML.
 */
using System.Windows.Controls;

namespace Obbera.Modules.Refrigerants
{
    public partial class RefrigerantStockList 
    {
        public RefrigerantStockList()
        {
            InitializeComponent();
        }
    }
}
