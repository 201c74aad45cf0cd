/*
 * Tab page whose constructor builds its markup content, then styles itself with the resource keyed
 * by the shared tab item base type.
 */
using Obbera.Application.Interfaces;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageLoggerIntervall.xaml
    /// </summary>
    public partial class TabPageLoggerIntervall
        : GalteDor.ObberaTabItem
    {
        public TabPageLoggerIntervall()
        {
            InitializeComponent();

            this.Style = (System.Windows.Style)
                this.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }
    }
}
