/*
 * Code-behind for a WPF user control whose whole layout comes from its paired XAML.
 */
using System.Windows.Controls;

namespace Obbera.Modules.EasyClimateSpecialParameterLists
{
    public partial class RltCircleParamList : UserControl
    {
        public RltCircleParamList()
        {
            InitializeComponent();
        }
    }
}
