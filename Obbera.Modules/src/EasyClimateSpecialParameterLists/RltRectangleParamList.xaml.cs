/*
 * Code-behind with no logic of its own: InitializeComponent builds this control from its XAML
 * markup.
 */
using System.Windows.Controls;

namespace Obbera.Modules.EasyClimateSpecialParameterLists
{
    public partial class RltRectangleParamList : UserControl
    {
        public RltRectangleParamList()
        {
            InitializeComponent();
        }
    }
}
