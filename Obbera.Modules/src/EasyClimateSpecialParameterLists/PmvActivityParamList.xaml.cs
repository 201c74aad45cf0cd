/*
 * WPF user control code-behind; its constructor does nothing beyond loading the control's XAML
 * markup, which supplies the layout.
 */
using System.Windows;
using System.Windows.Controls;
using Obbera.Base;
using ElnoRex;
using Obbera.Application;
using System.Windows.Threading;

namespace Obbera.Modules.EasyClimateSpecialParameterLists
{
	/// <summary>
	/// Interaction logic for PmvActivityParamList.xaml
	/// </summary>
    public partial class PmvActivityParamList : UserControl
    {
        public PmvActivityParamList()
        {
            // Builds the elements declared in XAML; without this call the control would render
            // empty.
            InitializeComponent();
        }
    }
}
