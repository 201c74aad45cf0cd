/*
 * Creates the logger interval tab page and sets itself as that page's DataContext. The database
 * argument is accepted but not kept.
 */
using System.Windows.Controls;
using Obbera.DataAccess.Interfaces;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Represents the view model for <see cref="TabPageLoggerIntervall"/>
    /// </summary>
    internal class TabPageLoggerIntervallViewModel : ProgramConfigViewModel
    {
        public TabPageLoggerIntervallViewModel(IDatabase database)
            : base(ResourceHandler.GetResourceManager())
        {
            ObberaTabItem = new TabPageLoggerIntervall();
            ObberaTabItem.DataContext = this;
        }
    }
}
