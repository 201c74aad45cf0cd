/*
 * Maps a bound value to Visible or Hidden for one-way bindings, and only a string with at least
 * one non-whitespace character is shown.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class NullOrEmptyToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
          object parameter, CultureInfo culture)
        {
            if(value == null)
            {
                return Visibility.Hidden;
            }

            // A non-string value becomes null here and is hidden; Hidden, unlike Collapsed, keeps
            // the element's layout space.
            string s = value as string;
            return string.IsNullOrWhiteSpace(s) ? Visibility.Hidden : Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType,
          object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("One way conversion only");
        }
    }
}
