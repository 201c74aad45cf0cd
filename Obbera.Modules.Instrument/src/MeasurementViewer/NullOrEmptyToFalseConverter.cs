/*
 * Converts a bound value to a bool for one-way bindings: true only for a string with at least one
 * non-whitespace character.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class NullOrEmptyToFalseConverter : IValueConverter 
    {
        public object Convert(object value, Type targetType,
          object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }
            // A non-string value becomes null here, so it yields false just like null or
            // whitespace-only text.
            string s = value as string;
            return !string.IsNullOrWhiteSpace(s);
        }

        public object ConvertBack(object value, Type targetType,
          object parameter, CultureInfo culture)
        {
          throw new NotImplementedException("One way conversion only");
        }
    }
}
