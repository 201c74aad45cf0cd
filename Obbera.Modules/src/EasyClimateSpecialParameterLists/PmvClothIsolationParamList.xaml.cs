/*
 * WPF user control code-behind; its constructor does nothing beyond loading the control's XAML
 * markup, which supplies the layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Obbera.Base;
using ElnoRex;
using Obbera.Application;

namespace Obbera.Modules.EasyClimateSpecialParameterLists
{
	/// <summary>
	/// Interaction logic for PmvClothIsolationParamList.xaml
	/// </summary>
    public partial class PmvClothIsolationParamList : UserControl
    {
        public PmvClothIsolationParamList()
        {
            // Must run before any named XAML element is used, since it creates those elements.
            InitializeComponent();
        }
    }
}
