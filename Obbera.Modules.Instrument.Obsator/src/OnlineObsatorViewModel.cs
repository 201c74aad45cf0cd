/*
 * Supplies the live-readings view model for this instrument; its constructor gives the base class
 * a newly created OnlineControlPanelObsator, so every view model owns its own panel, and
 * overrides report a localized name, an icon and a fixed index.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obbera.Base;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Modules.Interfaces;


namespace Obbera.Modules.Instrument.Obsator;

/// <summary>
/// Defines the <see cref="OnlineObsatorViewModel" />.
/// </summary>
public class OnlineObsatorViewModel : OnlineBaseViewModel
{
	/// <summary>
	/// Initializes a new instance of the <see cref="OnlineObsatorViewModel"/> class.
	/// </summary>
	/// <param name="connectionInformer">The connectionInformer<see cref="IConnectionInformer"/>.</param>
	public OnlineObsatorViewModel(IConnectionInformer connectionInformer, IProgramTypeProvider progProvider,
			IArchiveExplorer archiveExplorer, IProtocolManager protocolManager)
				: base(new OnlineControlPanelObsator(), connectionInformer, progProvider, archiveExplorer, protocolManager)
	{
	}

	/// <summary>
	/// The GetName.
	/// </summary>
	/// <returns>The <see cref="string"/>.</returns>
	public override string GetName()
	{
		// The display name is looked up by a fixed key through the inherited localize indexer.
		return this.localize[$"Name.InstrumentOnline999.Text"];
	}

	/// <summary>
	/// The GetImageSource.
	/// </summary>
	/// <returns>The <see cref="ImageSource"/>.</returns>
	public override ImageSource GetImageSource()
	{
		// A new BitmapImage is built on each call from the same packed resource that the settings
		// view model uses.
		return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument.Obsator;component/images/obsator.png", UriKind.RelativeOrAbsolute));
	}

	/// <summary>
	/// The GetIndex.
	/// </summary>
	/// <returns>The <see cref="int"/>.</returns>
	public override int GetIndex()
	{
		// Fixed value 1230, which is 100 above the 1130 returned by the settings view model.
		return 1230;
	}
}
