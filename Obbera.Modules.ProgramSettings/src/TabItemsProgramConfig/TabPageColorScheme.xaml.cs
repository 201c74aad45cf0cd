/*
 * Builds the page from its markup, then gives it the style kept for the base tab-item type.
 */
using System.Windows;
using GalteDor;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
	/// <summary>
	///     Interaction logic for TabPageColorScheme.xaml
	/// </summary>
	public partial class TabPageColorScheme : ObberaTabItem
	{
		#region Constructors (1) 

		public TabPageColorScheme()
		{
			InitializeComponent();
			// Implicit styles apply only to their exact type, so the base style is looked up
			// explicitly; null leaves the default look.
			Style = (Style)TryFindResource(typeof(ObberaTabItem));
		}

		#endregion Constructors 
	}
}
