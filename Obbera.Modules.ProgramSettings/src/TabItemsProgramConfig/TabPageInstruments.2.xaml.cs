/*
 * Tab page that builds its markup content first and only then assigns a style, so the assignment
 * wins over a style declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using Common.Logging;
using Obbera.Application.Interfaces;
using Obbera.DataAccess.Interfaces;
using ElnoRex.Interfaces;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageInstruments.xaml
    /// </summary>
    public partial class TabPageInstruments
        : GalteDor.ObberaTabItem
    {
        public TabPageInstruments()
        {
            InitializeComponent();

            // The key is the base type rather than this class, so this page takes the style shared
            // under that key.
            this.Style = (System.Windows.Style)
                this.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }
    }
}
