/*
 * Contract through which a host wires change callbacks, attaches a tab, sets a selected index and
 * calls Apply on one settings view model.
 */
using System;

namespace Obbera.Modules.ProgramSettings
{
    /// <summary>
    /// Interface für die ViewModels der Programmeinstellungen.
    /// </summary>
    public interface IProgramConfigViewModel
    {
        #region public properties

        /// <summary>
        /// Delegate-typed properties, not events: whoever holds the model can replace or call them.
        /// </summary>
        EventHandler ValuesChanged { get; set; }
        EventHandler ValuesChangedRestart { get; set; }
        GalteDor.ObberaTabItem ObberaTabItem { get; set; }

        int SelectedIndex { set; }

        #endregion public properties

        #region methods

        bool Apply();

        #endregion
    }
}
