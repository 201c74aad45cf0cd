/*
 * Logger interval tab: construction loads the XAML, which names a border and a help text block,
 * then applies the shared tab style.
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
	/// Interaktionslogik für TabPageLoggerIntervall.xaml
	/// </summary>
	public partial class TabPageLoggerIntervall : GalteDor.ObberaTabItem
	{
		public TabPageLoggerIntervall()
		{
			// Creates the named elements; their fields stay null until this call returns.
			this.InitializeComponent();
            // Looked up by type key, so it is the same style every other settings tab uses.
            base.Style = (Style)base.TryFindResource(typeof(GalteDor.ObberaTabItem));
		}
	}
}
