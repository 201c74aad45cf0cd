/*
 * Shows an integer pressure mode as its localized label: 0 as absolute and 1 as relative pressure.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Obbera.Base;

namespace Obbera.Modules
{
    public sealed class PressureTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string toOut = string.Empty;

            // Any other number, or a value that is not an int, gives an empty string.
            if (value is int)
            {
                int num = (int)value;
                switch (num)
                {
                    case 0:
                        toOut = Localize.GetText(ResourceHandler.GetResourceManager(), "Label.PressureModePAbs.Text");
                        break;
                    case 1:
                        toOut = Localize.GetText(ResourceHandler.GetResourceManager(), "Label.PressureModePRel.Text");
                        break;
                }
            }

            return toOut;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The conversion is one-way, so a two-way binding that writes back throws here.
            throw new NotSupportedException();
        }
    }
}
