/*
 * Maps any bound value to one of two brushes: NullBrush when the value is null and NotNullBrush
 * for anything else. Both brushes are plain settable properties, and only the forward direction of
 * conversion is supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Obbera.Framework.Archive.VM
{
	/// <summary>
	/// Converts an object to a brush. Is used to mark searched nodes in red color.
    ///  NON-DOC
	/// </summary>
	[ValueConversion(typeof(object), typeof(Brush))]
	public class NullObjectToBrushConverter : IValueConverter
	{
		/// <summary>
		/// Converts an object to a brush.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, 
			object parameter, CultureInfo culture)
		{
			// If the brush chosen for this case was never set, the converter returns null.
			Brush responseBrush = null;

			if (value == null)
			{
				// If there is no data, return the NullBrush
				responseBrush = NullBrush;
			}
			else
			{
				// If there is data, return the NotNullBrush
				responseBrush = NotNullBrush;
			}
			return responseBrush;
		}

		/// <summary>
		/// Converts back the brush to an object. 
		/// Converting back is not supported.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object ConvertBack(object value, Type targetType, 
			object parameter, CultureInfo culture)
		{
			// A binding that writes back through this converter throws here, so it can only serve
			// one-way bindings.
			throw new NotSupportedException();
		}

		/// <summary>
		/// The brush that will be worked with if there is no data.
		/// </summary>
		public Brush NullBrush
		{
			get; 
			set;
		}

		/// <summary>
		/// The brush that will be worked with if there is data.
		/// </summary>
		public Brush NotNullBrush
		{
			get;
			set;
		}
	}
}
