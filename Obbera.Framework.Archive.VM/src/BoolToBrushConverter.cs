/*
 * One-way binding converter that picks between two brushes set as properties, usually in XAML. The
 * bound value must be a bool, and either brush left unset simply converts to null.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media;

namespace Obbera.Framework.Archive.VM
{
    //Converts from boolean value to Brush of color specified 
    //for true value and different Brush for false value.
    [ValueConversion(typeof(bool), typeof(Brush))]
    public class BoolToBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, 
		    object parameter, CultureInfo culture)
        {
            Brush outputBrush = null;
            // Unboxing throws if value is null or not a bool.
            if ((bool)value == true)
            {
                outputBrush = TrueBrush;
            }
            else
            {
                outputBrush = FalseBrush; 
            }
            return outputBrush;
        }

        public object ConvertBack(object value, Type targetType, 
		    object parameter, CultureInfo culture)
        {
            // Only binding from source to target is supported.
            throw new NotImplementedException();
        }

        public Brush TrueBrush { get; set; }
        public Brush FalseBrush { get; set; }
    }
}
