/*
 * Language tab code-behind; it only loads its XAML layout and applies the common tab style.
 */
using System.Windows;
using System.Windows.Controls;

using CommandingFramework;
using CommandingFramework.Command;
using CommandingFramework.ValueConverter;
using Obbera.Base;

using Obbera.Modules.Interfaces;
using Obbera.Modules.ProgramSettings;
using Obbera.Modules.ProgramSettings.Config;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
	/// <summary>
	/// Interaktionslogik für TabPageLanguage.xaml
	/// </summary>
	public partial class TabPageLanguage : GalteDor.ObberaTabItem
	{
		public TabPageLanguage()
		{
			this.InitializeComponent();
            // If no style is found, the cast gives null and the page keeps its default look.
            base.Style = (Style)base.TryFindResource(typeof(GalteDor.ObberaTabItem));
		}
	}
}
