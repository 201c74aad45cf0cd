/*
 * User control for the geo parameter list; its code-behind only loads the markup, so everything it
 * shows is defined there.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.EasyClimateSpecialParameterLists
{
    /// <summary>
    /// Interaction logic for EasyClimateGeoParamList.xaml
    /// </summary>
    public partial class EasyClimateGeoParamList : UserControl
    {
        
        public EasyClimateGeoParamList()
        {
            InitializeComponent();
        }
    }
}
