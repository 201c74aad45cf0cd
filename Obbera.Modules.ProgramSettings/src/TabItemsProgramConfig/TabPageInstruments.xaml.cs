/*
 * Instruments tab code-behind: construction loads the XAML border and item list, then sets the
 * style found under the common tab base type.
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
	/// Interaktionslogik für TabPageInstruments.xaml
	/// </summary>
	public partial class TabPageInstruments : GalteDor.ObberaTabItem
	{
		public TabPageInstruments()
		{
			this.InitializeComponent();
            // Set after InitializeComponent, so it replaces whatever implicit style lookup the
            // derived type got.
            base.Style = (Style)base.TryFindResource(typeof(GalteDor.ObberaTabItem));
		}
	}
}
