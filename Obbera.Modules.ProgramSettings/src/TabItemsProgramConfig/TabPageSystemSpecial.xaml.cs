/*
 * System options tab; construction is the only logic: load the XAML, then give the page the style
 * shared by all settings tabs.
 */
using System.Windows;

using CommandingFramework;
using CommandingFramework.Command;
using CommandingFramework.ValueConverter;

using NValidate.GUI.WPF;
using Obbera.Base;
using Obbera.DB;

using Obbera.Modules.ProgramSettings;
using Obbera.Modules.ProgramSettings.Config;
using System.Windows.Controls;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageSystemSpecial.xaml
    /// </summary>
    public partial class TabPageSystemSpecial : GalteDor.ObberaTabItem
    {
        #region Kunstruktor

        public TabPageSystemSpecial()
        {
            this.InitializeComponent();
            // Without this line the derived page would not pick up the style keyed by its base
            // type.
            base.Style = (Style)base.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }

        #endregion


    }
}
