/*
 * Code-behind for the view that only loads its XAML.
 */
namespace Obbera.Modules
{
    public partial class SimpleEntryWPFView
    {
        public SimpleEntryWPFView()
        {
            InitializeComponent();
        }
    }
}
