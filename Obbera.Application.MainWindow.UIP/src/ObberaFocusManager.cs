/*
 * Defines an attached boolean property, ForceFocus, that gives keyboard focus to an input element
 * when its value changes from false to true. A view model can then move focus by flipping a bound
 * flag.
 */
using System.Windows.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Application.MainWindow
{
    public class ObberaFocusManager
    {
        public static readonly DependencyProperty ForceFocusProperty =
                        DependencyProperty.RegisterAttached("ForceFocus", typeof(bool), typeof(ObberaFocusManager),
                        new UIPropertyMetadata {
                            PropertyChangedCallback =
                                (obj, e) => {
                                    // Only the rising edge focuses; setting true while the value
                                    // is already true does nothing, and objects that are not input
                                    // elements are ignored.
                                    if((bool)e.NewValue && (bool)e.OldValue == false && obj is IInputElement) {
                                        ((IInputElement)obj).Focus();
                                    }
                                }
                        });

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
