/*
 * Turns a pressure mode number into its localized label for grid display. A boxed int 0 gives the
 * absolute pressure text and 1 gives the relative one. Every other value, including null and
 * non-int types, gives an empty string. Converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Obbera.Base;
using Obbera.Library.Measurement;

namespace Obbera.Modules.Instrument
{
    /// <summary>
    /// Convert-Class for GridViewControl, to arrange the displaying of the
    /// absolute and the relative pressure mode.
    /// </summary>
    public sealed class PressureTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            String result = String.Empty;

            // Only a boxed int matches, so a long or a string holding 0 or 1 still gives an empty
            // label.
            if (value is int)
            {
                int type = (int)value;
                switch (type)
                {
                    case 0:
                        result = Localize.GetText(ResourceHandler.GetResourceManager(),"Label.PressureModePAbs.Text");
                        break;
                    case 1:
                        result = Localize.GetText(ResourceHandler.GetResourceManager(), "Label.PressureModePRel.Text");
                        break;
                    default:
                        break;
                }
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any binding that tries to write a value back through this converter gets a
            // NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
