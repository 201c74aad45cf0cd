/*
 * Supplies the settings view model for this instrument by overriding base-class hooks that report
 * a localized name, an icon, a fixed index and the tab pages to request; the connection informer
 * is only forwarded to ConfigurationBaseViewModel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obbera.BusinessObjects.Instrument.Interfaces;

namespace Obbera.Modules.Instrument.Obsator;

/// <summary>
/// Defines the <see cref="ConfigurationObsatorViewModel" />.
/// </summary>
public class ConfigurationObsatorViewModel : ConfigurationBaseViewModel
{
	/// <summary>
	/// Initializes a new instance of the <see cref="ConfigurationObsatorViewModel"/> class.
	/// </summary>
	/// <param name="connectionInformer">The connectionInformer<see cref="IConnectionInformer"/>.</param>
	public ConfigurationObsatorViewModel(IConnectionInformer connectionInformer)
		 : base(connectionInformer)
	{
	}

	/// <summary>
	/// The GetName.
	/// </summary>
	/// <returns>The <see cref="string"/>.</returns>
	public override string GetName()
	{
		// The name comes from the inherited localize indexer with a fixed key; the interpolated
		// string has no placeholders.
		return this.localize[$"Name.ConfigurationObsator.Text"];
	}

	/// <summary>
	/// The GetImageSource.
	/// </summary>
	/// <returns>The <see cref="ImageSource"/>.</returns>
	public override ImageSource GetImageSource()
	{
		// A new BitmapImage is built on every call from a pack URI to images/obsator.png inside
		// this assembly, the same image the online view model uses.
		return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument.Obsator;component/images/obsator.png", UriKind.RelativeOrAbsolute));
	}

	/// <summary>
	/// The GetIndex.
	/// </summary>
	/// <returns>The <see cref="int"/>.</returns>
	public override int GetIndex()
	{
		// Fixed value 1130; the online view model in this module returns 1230.
		return 1130;
	}

	/// <summary>
	/// The GetDemandedTabPages.
	/// </summary>
	/// <returns>The <see cref="List{string}"/>.</returns>
	public override List<string> GetDemandedTabPages()
	{
		// A fresh list is built on each call, so a caller that changes it does not alter later
		// results; entries are added in this order.
		List<string> retval = new List<string>();
		retval.Add("Device");
		retval.Add("UnitsAlneza");
		retval.Add("Language");
		retval.Add("Refrigerants");
		retval.Add("PrinterTexts");
		return retval;
	}
}
