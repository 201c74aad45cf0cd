/*
 * Automatic update tab; the constructor builds the XAML, which holds four item lists, and then
 * applies the shared tab style.
 */
using System.Windows;

using CommandingFramework;
using CommandingFramework.Command;
using Obbera.Base;

using Obbera.Modules.Interfaces;

using Obbera.Modules.ProgramSettings;
using Obbera.Modules.ProgramSettings.Config;
using System.Windows.Controls;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageAutoUpdate.xaml
    /// </summary>
    public partial class TabPageAutoUpdate : GalteDor.ObberaTabItem
    {
        public TabPageAutoUpdate()
        {
            this.InitializeComponent();
            // The type object is the resource key, matching how implicit styles are registered.
            base.Style = (Style)base.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }
    }
}
