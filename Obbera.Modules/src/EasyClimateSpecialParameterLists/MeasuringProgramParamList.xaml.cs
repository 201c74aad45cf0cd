/*
 * User control for measuring-program parameters whose code-behind only loads its markup-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.EasyClimateSpecialParameterLists
{
	/// <summary>
	/// Interaction logic for MeasuringProgramParamList.xaml
	/// </summary>
	public partial class MeasuringProgramParamList : UserControl
	{
        public MeasuringProgramParamList()
		{
			InitializeComponent();
		}
	}
}
