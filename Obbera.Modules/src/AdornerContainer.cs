/*
 * Hosts one UIElement as the sole visual child of an adorner. The Child setter moves the
 * visual-tree registration from the old element to the new one. Layout measures the child but
 * always reports the adorned element's render size, then stretches the child over the whole final
 * size.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Obbera.Modules
{
    /// <summary>
    /// Adorner that shows one child element over the adorned element, sized to it.
    /// </summary>
    public class AdornerContainer : Adorner
    {
        private UIElement _child;

        public AdornerContainer(UIElement adornedElement) : base(adornedElement)
        {
        }

        public UIElement Child
        {
            get { return _child; }
            set
            {
                // Removing the old child before adding the new one keeps at most one visual child.
                if (_child != null)
                {
                    RemoveVisualChild(_child);
                }
                _child = value;
                if (_child != null)
                {
                    AddVisualChild(_child);
                }
            }
        }

        protected override int VisualChildrenCount
        {
            get { return _child == null ? 0 : 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            // The index is ignored; with a count of zero or one, only index 0 is ever valid.
            return _child;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            if (_child != null)
            {
                _child.Measure(constraint);
            }
            // The desired size follows the adorned element, not the child's own measure.
            return AdornedElement.RenderSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            if (_child != null)
            {
                _child.Arrange(new Rect(finalSize));
            }
            return finalSize;
        }
    }
}
