/*
 * Code-behind for a settings tab: the constructor builds the XAML layout, then takes on the style
 * keyed by the shared tab base type.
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
	/// Interaktionslogik für TabPageInstrumentsEasyEmission.xaml
	/// </summary>
	public partial class TabPageInstrumentsEasyEmission : GalteDor.ObberaTabItem
	{
		public TabPageInstrumentsEasyEmission()
        {
			this.InitializeComponent();
            // WPF matches implicit styles to the exact element type, so this derived page must
            // request the base type's style itself.
            base.Style = (Style)base.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }
	}
}
