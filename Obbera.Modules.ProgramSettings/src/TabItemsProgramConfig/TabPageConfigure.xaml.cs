/*
 * Configuration tab: loads its border and help text from the XAML, then takes the common tab
 * style.
 */
using System.Windows;
using System.Windows.Controls;

using Obbera.Base;
using Obbera.Modules.Interfaces;
using Obbera.Modules.ProgramSettings;
using Obbera.Modules.ProgramSettings.Config;
using System.Windows.Controls;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
	/// <summary>
	/// Interaktionslogik für TabPageConfigure.xaml
	/// </summary>
	public partial class TabPageConfigure : GalteDor.ObberaTabItem
	{
		public TabPageConfigure()
		{
			this.InitializeComponent();
            // A missing resource leaves Style null, so the theme default applies.
            base.Style = (Style)base.TryFindResource(typeof(GalteDor.ObberaTabItem));
		}
	}
}
