/*
 * A button hosted by ObberaTaskbar. It keeps a plain reference back to its taskbar and exposes
 * styling values (rounded corners, inner border brush and thickness) as dependency properties. The
 * write-only Selected property swaps the button's Style by resource key.
 */
using System.Windows;
using System.Windows.Controls;

namespace GalteDor
{
    public class ObberaMainTaskBarButton : Button
    {
        #region Properties

        /// <summary>
        /// Plain field, not a dependency property. ObberaTaskbar.AddButton sets it when the button
        /// is added.
        /// </summary>
        private ObberaTaskbar taskbar;
        public ObberaTaskbar TaskBar
        {
            get
            { return taskbar; }
            set
            { taskbar = value; }
        }

        public static readonly DependencyProperty RoundedCornersProperty = DependencyProperty.Register("RoundedCorners", typeof(RoundedCornersEdge), typeof(ObberaMainTaskBarButton), new UIPropertyMetadata());
        public RoundedCornersEdge RoundedCorners
        {
            get { return (RoundedCornersEdge)GetValue(RoundedCornersProperty); }
            set { SetValue(RoundedCornersProperty, value); }
        }

        public static readonly DependencyProperty InnerBorderBrushProperty = DependencyProperty.Register("InnerBorderBrush", typeof(System.Windows.Media.Brush), typeof(ObberaMainTaskBarButton), new UIPropertyMetadata());
        public System.Windows.Media.Brush InnerBorderBrush
        {
            get { return (System.Windows.Media.Brush)GetValue(InnerBorderBrushProperty); }
            set { SetValue(InnerBorderBrushProperty, value); }
        }

        public static readonly DependencyProperty InnerBorderThicknessProperty = DependencyProperty.Register("InnerBorderThickness", typeof(Thickness), typeof(ObberaMainTaskBarButton), new UIPropertyMetadata());
        public Thickness InnerBorderThickness
        {
            get { return (Thickness)GetValue(InnerBorderThicknessProperty); }
            set { SetValue(InnerBorderThicknessProperty, value); }
        }

        /// <summary>
        /// Write-only: the selection state is not stored and shows only through the chosen Style.
        /// Buttons whose Content is not a string always get the inactive circle style, whatever the
        /// value. Text buttons get the active style for true and the inactive function style for
        /// false. Content must be non-null, because GetType is called on it.
        /// </summary>
        public bool Selected
        {
            set
            {
                if (Content.GetType() != typeof(string))
                {
                    Style = (Style)TryFindResource("ButtonStyleMainNavigationInactiveCircle");
                }
                else
                {
                    if (value)
                        Style = (Style)TryFindResource("ButtonStyleMainNavigationActive");
                    else
                        Style = (Style)TryFindResource("ButtonStyleMainNavigationInactiveFunction");
                }
            }
        }
        #endregion
    }
}
