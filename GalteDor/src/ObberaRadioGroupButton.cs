/*
 * A radio button with a RoundedCorner dependency property of type RadioButtonRoundedCorner, for
 * styles or templates to read. It has no default or callback, so it starts at the type's default
 * value.
 */
using System.Windows;
using System.Windows.Controls;

namespace GalteDor
{
    public class ObberaRadioGroupButton : RadioButton
    {
        public static readonly DependencyProperty RoundedCornerProperty =
            DependencyProperty.Register("RoundedCorner", typeof(RadioButtonRoundedCorner), typeof(ObberaRadioGroupButton));

        public RadioButtonRoundedCorner RoundedCorner
        {
            get { return (RadioButtonRoundedCorner)GetValue(RoundedCornerProperty); }
            set { SetValue(RoundedCornerProperty, value); }
        }
    }
}
