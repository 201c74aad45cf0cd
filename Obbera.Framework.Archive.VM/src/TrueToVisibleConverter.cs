/*
 * Binding converter that shows an element when the bound flag is true and collapses it otherwise.
 * It works in one direction only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Obbera.Framework.Archive.VM
{
   /// <summary>
   /// If the value is true, then it is converted to System.Windows.Visibility.Visible otherwise it is converted System.Windows.Visibility.Collapsed
   /// </summary>
   [ValueConversion(typeof(bool), typeof(Visibility))]
   public class TrueToVisibleConverter : IValueConverter
   {
      #region IValueConverter Members

      public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         // The value must be a boxed bool: null throws NullReferenceException and any other type
         // throws InvalidCastException.
         bool isControlEnabled = (bool)value;
         // Collapsed, unlike Hidden, also releases the element's layout space, so false makes it
         // take no room.
         Visibility result = Visibility.Collapsed;

         if (isControlEnabled)
         {
            result = Visibility.Visible;
         }
         return result;
      }

      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
      {
         // A two-way binding that writes back through this converter throws here.
         throw new NotImplementedException();
      }

      #endregion
   }
}
