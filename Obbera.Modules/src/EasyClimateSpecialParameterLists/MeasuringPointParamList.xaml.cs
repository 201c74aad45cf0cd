/*
 * User control for measuring-point parameters whose code-behind only loads its markup-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.EasyClimateSpecialParameterLists
{
	/// <summary>
	/// Interaction logic for MeasuringPointParamList.xaml
	/// </summary>
	public partial class MeasuringPointParamList : UserControl
	{
        public MeasuringPointParamList()
		{
			InitializeComponent();
		}
	}
}
