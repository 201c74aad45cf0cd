using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.ProgramSettings
{
	/// <summary>
	/// Interaction logic for Information.xaml
	/// </summary>
	public partial class Information : UserControl
	{
		public Information()
		{
			InitializeComponent();
		}
	}
}
