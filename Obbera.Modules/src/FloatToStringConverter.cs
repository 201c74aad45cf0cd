/*
 * Formats float values for display and parses edited text back, with an optional string parameter
 * giving the maximum number of decimals.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Obbera.Modules
{
    public class FloatToStringConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter is string)
            {
                // The value must be a boxed float when a string parameter is given, or the
                // unboxing cast fails.
                float number = (float)value;

                // With 3.14159 and parameter "3": the fraction 0.14159 times 1000 rounds to 142,
                // giving 3 digits, so "3.142" results. Trailing zeros are dropped: 3.5 gives 500 and
                // 1 digit, and 3.05 with parameter "2" gives 5 and 2 digits.
                int numberOfDigits = Math.Abs(System.Convert.ToInt32((number - System.Convert.ToInt32(number)) * Math.Pow(10, System.Convert.ToInt32(parameter))));
                int digitsToShow = numberOfDigits > 0 ? System.Convert.ToInt32(parameter) : 0;
                while (numberOfDigits > 0 && numberOfDigits % 10 == 0)
                {
                    numberOfDigits /= 10;
                    digitsToShow--;
                }

                if (digitsToShow > System.Convert.ToInt32(parameter))
                {
                    digitsToShow = System.Convert.ToInt32(parameter);
                }

                string toString = "{0:F" + digitsToShow + "}";
                string s = string.Format(culture, toString, value);
                return s;
            }

            // Without a string parameter the value is converted with the culture's number format
            // and no limit on digits.
            return System.Convert.ToString(value, culture.NumberFormat);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            float result = float.MinValue;
            int numberOfDigits = -1;
            if (parameter is string)
            {
                try
                {
                    // A parameter that is not a number is ignored, leaving -1 so no rounding
                    // happens.
                    numberOfDigits = System.Convert.ToInt32(parameter);
                }
                catch (Exception)
                {
                }
            }

            if (Single.TryParse(value as string, NumberStyles.Float, culture.NumberFormat, out result))
            {
                if (numberOfDigits >= 0)
                {
                    // With parameter "1", the text "1.26" becomes 1.3.
                    result = (float)Math.Round(result, numberOfDigits);
                }

                return result;
            }

            // Text that does not parse as a float in the given culture yields null.
            return null;
        }

        #endregion IValueConverter Members
    }
}
