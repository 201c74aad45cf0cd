using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GalteDor
{
    /// <summary>The characters an <see cref="Input"/> accepts.</summary>
    public enum InputCharset
    {
        All,
        DigitOrLetter
    }

    /// <summary>
    /// A text box that accepts only the characters of its InputCharset.
    /// </summary>
    public class Input : TextBox
    {
        public static readonly DependencyProperty InputCharsetProperty =
            DependencyProperty.Register("InputCharset", typeof(InputCharset), typeof(Input), new UIPropertyMetadata(InputCharset.All));

        public InputCharset InputCharset
        {
            get { return (InputCharset)GetValue(InputCharsetProperty); }
            set { SetValue(InputCharsetProperty, value); }
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (InputCharset == InputCharset.DigitOrLetter && !e.Text.All(char.IsLetterOrDigit))
            {
                e.Handled = true;
            }
            base.OnPreviewTextInput(e);
        }
    }
}
