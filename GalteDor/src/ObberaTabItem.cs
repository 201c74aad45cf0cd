/*
 * A TabItem carrying two flags, IsClosable and ContentHasChanged, as dependency properties. It
 * also has a virtual CanCloseMethod that returns true unless a subclass overrides it.
 */
using System.Windows;
using System.Windows.Controls;

namespace GalteDor
{
    public class ObberaTabItem : TabItem
    {
        public static readonly DependencyProperty IsClosableProperty = DependencyProperty.Register("IsClosable", typeof(bool), typeof(ObberaTabItem), new UIPropertyMetadata());

        public bool IsClosable
        {
            get { return (bool)GetValue(IsClosableProperty); }
            set { SetValue(IsClosableProperty, value); }
        }

        /// <summary>
        /// Stored only. Nothing in this class sets it, so callers must update it themselves.
        /// </summary>
        public static readonly DependencyProperty ContentHasChangedProperty = DependencyProperty.Register("ContentHasChanged", typeof(bool), typeof(ObberaTabItem), new UIPropertyMetadata());

        public bool ContentHasChanged
        {
            get { return (bool)GetValue(ContentHasChangedProperty); }
            set { SetValue(ContentHasChangedProperty, value); }
        }
        
        public virtual bool CanCloseMethod()
        {
            return true;
        }
    }
}
