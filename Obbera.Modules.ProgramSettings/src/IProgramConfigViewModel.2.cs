using System;
using GalteDor;

namespace Obbera.Modules.ProgramSettings
{
    /// <summary>
    /// ViewModel Interface ProgramConfig
    /// </summary>
    public interface IProgramConfigViewModel
    {
        /// <summary>
        /// Gets or sets the ValuesChanged event handler.
        /// </summary>
        EventHandler ValuesChanged { get; set; }

        /// <summary>
        /// Gets or sets the ValuesChangedRestart event handler.
        /// </summary>
        EventHandler ValuesChangedRestart { get; set; }

        /// <summary>
        /// Gets or sets the ObberaTabItem property.
        /// </summary>
        ObberaTabItem ObberaTabItem { get; set; }
        
        /// <summary>
        /// Sets the SelectedIndex property.
        /// </summary>
        int SelectedIndex { set; }
        
        /// <summary>
        /// Apply configuration value changes.
        /// </summary>
        /// <returns>True if values has been changed</returns>
        Boolean Apply();
    }
}
