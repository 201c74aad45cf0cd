/*
 * Units and refrigerants tab code-behind: the constructor loads the XAML and then sets the style
 * kept under the tab base type as key, so the page looks like its sibling tabs.
 */
using System.Windows;
using System.Windows.Controls;

using CommandingFramework;
using CommandingFramework.Command;
using CommandingFramework.ValueConverter;
using NValidate.GUI.WPF;


using Obbera.Base;
using Obbera.DB;
using Obbera.DataAccess.Interfaces;
using Obbera.Library.Measurement;

using Obbera.Modules.Interfaces;


using Obbera.Modules.ProgramSettings;
using Obbera.Modules.ProgramSettings.Config;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interactionlogik for TabPageUnitRefrigerant.xaml
    /// </summary>
    public partial class TabPageUnitRefrigerant : GalteDor.ObberaTabItem
    {
        public TabPageUnitRefrigerant()
        {
            // Builds the element tree declared in the XAML.
            this.InitializeComponent();
            base.Style = (Style)base.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }
    }
}
