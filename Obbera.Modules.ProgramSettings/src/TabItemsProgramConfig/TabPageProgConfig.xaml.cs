/*
 * Program options tab whose constructor loads the XAML layout and then applies the common tab
 * style.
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
	/// Interaktionslogik für TabPageProgConfig.xaml
	/// </summary>
	public partial class TabPageProgConfig : GalteDor.ObberaTabItem
	{
		public TabPageProgConfig()
		{
			this.InitializeComponent();
            // A resource under this key that is not a Style makes the cast throw.
            base.Style = (Style)base.TryFindResource(typeof(GalteDor.ObberaTabItem));
		}
	}
}
