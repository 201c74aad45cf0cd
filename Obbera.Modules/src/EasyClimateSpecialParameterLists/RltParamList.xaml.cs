/*
 * WPF user control whose constructor only loads its layout, defined in XAML.
 */
using System.Windows.Controls;

namespace Obbera.Modules.EasyClimateSpecialParameterLists
{
    public partial class RltParamList : UserControl
    {
        public RltParamList()
        {
            InitializeComponent();
        }
    }
}
