/*
 * A TextBox subclass that captures the current culture's decimal separator and negative sign as
 * single characters. They are read once, when the type is first initialized, so a later culture
 * change is not reflected.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

#pragma warning disable 1591
namespace GalteDor
{
    public class ObberaSpinButtonTextBox : TextBox
    {
#pragma warning disable 1591
        private static char decimalSeparator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0];
        private static char negativSign = System.Globalization.NumberFormatInfo.CurrentInfo.NegativeSign[0];
#pragma warning restore 1591
    }

}
#pragma warning restore 1591
