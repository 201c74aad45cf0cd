/*
 * One-way converter that inverts a bool into visibility: false shows the element, true collapses
 * it, so an element can be hidden while a flag is set.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace Obbera.Framework.Archive.VM
{
    /// <summary>
    /// Converts bool to Visibility (Visible=False, Collapsed=True). It is vonverter for bool-Properties.
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class FalseToVisibleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
		    object parameter, CultureInfo culture)
        {
            // Unboxing throws if value is null or not a bool.
            bool bInput = (bool)value;
            Visibility outputVisibility = Visibility.Visible; 
            if (bInput == true)
            {
                outputVisibility = Visibility.Collapsed;
            }
            return outputVisibility; 
        }

        public object ConvertBack(object value, Type targetType,
		    object parameter, CultureInfo culture)
        {
            // Only binding from source to target is supported.
            throw new NotImplementedException();
        }
    }
}
