/*
 * Defines an attached boolean property that moves keyboard focus to an element when its value
 * turns from false to true, so markup or a view model can request focus by setting it.
 */
using System.Windows;

namespace Obbera.Modules
{
    public class ObberaFocusManager
    {
        private static System.Windows.PropertyChangedCallback ec;

        public static readonly DependencyProperty ForceFocusProperty = DependencyProperty.RegisterAttached("ForceFocus",
            typeof(bool), typeof(ObberaFocusManager), new UIPropertyMetadata()
        {
            PropertyChangedCallback = new System.Windows.PropertyChangedCallback(
                (obj, e) =>
                    {
                        // Only a false-to-true change focuses the element; setting true again
                        // while already true does nothing, so the value must go back to false
                        // before focus can be requested again.
                        if ( (bool)e.NewValue && !(bool)e.OldValue && obj is System.Windows.IInputElement)
                        {
                            ((System.Windows.IInputElement)obj).Focus();
                        }

                        return;
                    }
                )
        }
        );

        public static bool GetForceFocus(DependencyObject obj)
        {
            return (bool)obj.GetValue(ForceFocusProperty);
        }

        public static void SetForceFocus(DependencyObject obj, bool value)
        {
            obj.SetValue(ForceFocusProperty, value);
        }

    }
}
