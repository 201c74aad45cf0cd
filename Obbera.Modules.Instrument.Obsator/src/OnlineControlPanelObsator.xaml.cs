/*
 * Code-behind for a user control whose markup declares no content; the constructor loads that
 * markup, and OnlineObsatorViewModel creates one instance per view model.
 */
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.Obsator;

/// <summary>
/// Defines the <see cref="OnlineControlPanelObsator" />.
/// </summary>
public partial class OnlineControlPanelObsator : UserControl
{
	/// <summary>
	/// Initializes a new instance of the <see cref="OnlineControlPanelObsator"/> class.
	/// </summary>
	public OnlineControlPanelObsator()
	{
		this.InitializeComponent();
	}
}
