/*
 * Selects all of a text box's text whenever it gains keyboard focus or is double-clicked. A first
 * click on an unfocused box only gives it focus, so the caret placement does not undo that
 * selection. All three handlers are registered with handledEventsToo set to true, so they still
 * run when template parts have already marked the event handled.
 */
namespace GalteDor
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;

    /// <summary>
    /// This is a text box that selects text when it is clicked.
    /// </summary>
    public class ObberaClickSelectTextBox : TextBox
    {
        /// <summary>
        /// Initializes a new instance of the ObberaClickSelectTextBox class.
        /// </summary>
        public ObberaClickSelectTextBox()
        {
            this.AddHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(SelectivelyIgnoreMouseButton), true);
            this.AddHandler(GotKeyboardFocusEvent, new RoutedEventHandler(SelectAllText), true);
            this.AddHandler(MouseDoubleClickEvent, new RoutedEventHandler(SelectAllText), true);
        }

        /// <summary>
        /// Selectively ignores a mouse button.
        /// </summary>
        /// <param name="sender">The control that sent the mouse event.</param>
        /// <param name="e">The mouse button event arguments.</param>
        private static void SelectivelyIgnoreMouseButton(object sender, MouseButtonEventArgs e)
        {
            // Find the TextBox
            DependencyObject parent = e.OriginalSource as UIElement;

            // The click's original source is usually an element inside the text box's template, so
            // the loop walks up visual parents until it reaches the TextBox; a source that is not
            // a UIElement leaves parent null and the click passes through.
            while (parent != null && !(parent is TextBox))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            if (parent != null)
            {
                TextBox textBox = (TextBox)parent;
                if (!textBox.IsKeyboardFocusWithin)
                {
                    // If the text box is not yet focused, give it the focus and
                    // stop further processing of this click event.
                    textBox.Focus();
                    // Marking the click handled stops the TextBox from setting the caret, which
                    // would otherwise clear the selection SelectAll just made on focus. A click on
                    // a box that already has focus is not handled here and places the caret
                    // normally.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Selects all the text in the TextBox.
        /// </summary>
        /// <param name="sender">The control that originated the event.</param>
        /// <param name="e">The event arguments.</param>
        private static void SelectAllText(object sender, RoutedEventArgs e)
        {
            var textBox = e.OriginalSource as TextBox;
            if (textBox != null)
            {
                textBox.SelectAll();
            }
        }
    }
}
