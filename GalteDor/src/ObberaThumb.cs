/*
 * A Thumb that mirrors mouse-button state in an IsPressed dependency property, so styles can react
 * to pressing. IsPressed becomes true on a mouse-down on the thumb and false on the next mouse-up
 * it receives.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace GalteDor
{
    public class ObberaThumb : Thumb
    {
        public static readonly DependencyProperty IsPressedProperty =
            DependencyProperty.Register("IsPressed", typeof (bool), typeof (ObberaThumb));

        public bool IsPressed
        {
            get { return (bool) GetValue(IsPressedProperty); }
            set { SetValue(IsPressedProperty, value); }
        }

        /// <summary>
        /// Sets IsPressed as a local value, which takes precedence over any style setter for the
        /// same property.
        /// </summary>
        public ObberaThumb()
        {
            IsPressed = false;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            IsPressed = true;
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            IsPressed = false;
        }
    }
}
