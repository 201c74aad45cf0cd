namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
	using Obbera.DataAccess.Interfaces;

	/// <summary>
	///    View model for the TabPageConfigure tab.
	/// </summary>
	internal class TabPageConfigureViewModel : ProgramConfigViewModel
	{
		/// <summary>
		///    Creates a new instance of the <see cref="TabPageConfigureViewModel" /> class.
		/// </summary>
		/// <param name="database">The underlying database instance.</param>
		public TabPageConfigureViewModel(IDatabase database) :
			base(ResourceHandler.GetResourceManager())
		{
			this.ObberaTabItem = new TabPageConfigure();
			this.ObberaTabItem.DataContext = this;
		}
	}
}
