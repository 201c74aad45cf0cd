/*
 * Backup tab code-behind that loads its XAML and adopts the style stored for the common tab base
 * type.
 */
using System.Windows;
using System.Windows.Controls;

using Obbera.Base;
using Obbera.Modules.Interfaces;
using Obbera.Modules.ProgramSettings;
using Obbera.Modules.ProgramSettings.Config;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageBackup.xaml
    /// </summary>
    public partial class TabPageBackup : GalteDor.ObberaTabItem
    {
        public TabPageBackup()
        {
            this.InitializeComponent();
            // Same lookup as every settings tab, so restyling that type restyles them all.
            base.Style = (Style)base.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }
    }
}
