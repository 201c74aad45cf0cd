/*
 * A TabControl that tracks its own rendered width in CalculatedMaxWidth, reduced by 26 when
 * HasClosableTabItems is true. It also exposes a bubbling AddNewPagePressed routed event, which
 * code in the same assembly raises through ThrowAddNewPagePressedEvent.
 */
using System.Windows;
using System.Windows.Controls;

namespace GalteDor
{
    public class ObberaTabControl : TabControl
    {
        public static readonly DependencyProperty HasClosableTabItemsProperty = DependencyProperty.Register("HasClosableTabItems", typeof(bool), typeof(ObberaTabControl), new UIPropertyMetadata() );

        public static readonly RoutedEvent AddNewPagePressedEvent =
            EventManager.RegisterRoutedEvent("AddNewPagePressed", RoutingStrategy.Bubble,
                                             typeof(RoutedEventHandler), typeof(ObberaTabControl));

        public event RoutedEventHandler AddNewPagePressed
        {
            add { AddHandler(AddNewPagePressedEvent, value); }
            remove { RemoveHandler(AddNewPagePressedEvent, value); }
        }

        public static readonly DependencyProperty CalculatedMaxWidthProperty = DependencyProperty.Register("CalculatedMaxWidth", typeof(double), typeof(ObberaTabControl), new UIPropertyMetadata() );

        /// <summary>
        /// When tabs are closable, the setter stores the value minus 26, so reading the property
        /// back does not return what was set. For example, a width of 400 is stored as 374.
        /// Bindings and direct SetValue calls skip this setter and store the raw value.
        /// </summary>
        public double CalculatedMaxWidth
        {
            get { return (double)GetValue(CalculatedMaxWidthProperty); }
            set
            {
                int minusValue = 0;

                if (HasClosableTabItems)
                {
                    minusValue = 26;
                }
                SetValue(CalculatedMaxWidthProperty, (value - minusValue));
            }
        }

        public bool HasClosableTabItems
        {
            get { return (bool)GetValue(HasClosableTabItemsProperty); }
            set { SetValue(HasClosableTabItemsProperty, value); }
        }

        internal void ThrowAddNewPagePressedEvent()
        {
            var newEventArgs = new RoutedEventArgs(AddNewPagePressedEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// Each size change rewrites CalculatedMaxWidth through the CLR setter, so the closable
        /// offset is applied. Toggling HasClosableTabItems on its own does not recompute the width
        /// until the next size change.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);

            this.CalculatedMaxWidth = sizeInfo.NewSize.Width;
        }
    }
}
