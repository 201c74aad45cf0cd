/*
 * Builds the colour-scheme page with the module's resource manager, then makes this view model the
 * page's data source for bindings.
 */
namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
	internal class TabPageColorSchemeViewModel : ProgramConfigViewModel
	{
		public TabPageColorSchemeViewModel()
			: base(ResourceHandler.GetResourceManager())
		{
			ObberaTabItem = new TabPageColorScheme();
			ObberaTabItem.DataContext = this;
		}
	}
}
