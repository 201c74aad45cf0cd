/*
 * Tracks the mouse over a chart canvas and shows a marker, a highlight and a popup at the nearest
 * series point. Each mouse move goes through ObtainDataPosition, which needs an active popup
 * controller and a resolver from SetPointResolver. It then either places the marker and popup or
 * hides everything. A left-button release while the marker is visible shows the highlight and
 * opens the popup's comment section. The popup controller's ReleaseCurrentPoint event hides the
 * highlight again.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using GalteDor;
using Collections = System.Collections;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class CrossHair
    {
        private readonly FrameworkElement _marker;
        private readonly FrameworkElement _markerHighlight;
        private readonly PopupPositioning _popupController;
        private SeriesPointResolver _seriesPointResolver;
        private SeriesPoint _oldDataPos;
        private readonly Collections.Generic.IEqualityComparer<SeriesPoint> _seriesPointComparer =
            new SeriesPointComparer();

        /// <summary>
        /// Both elements start hidden, the canvas gets move and button-up handlers, and the popup
        /// controller is bound to the same canvas.
        /// </summary>
        public CrossHair(FrameworkElement canvas, FrameworkElement marker, Popup markerPopup, FrameworkElement markerHighlight)
        {
            _marker = marker;
            _markerHighlight = markerHighlight;
            _marker.Visibility = Visibility.Hidden;
            _markerHighlight.Visibility = Visibility.Hidden;

            canvas.MouseMove += OnMouseMove;
            Mouse.AddMouseUpHandler(canvas, OnMouseButtonUp);
                
            _popupController = new PopupPositioning(canvas, markerPopup);
            _popupController.ReleaseCurrentPoint += OnCurrentPointReleased;
        }

        /// <summary>
        /// Hides all visuals and drops the resolver, so later mouse moves show nothing until
        /// SetPointResolver supplies a new one.
        /// </summary>
        public void Deactivate()
        {
            TurnOffCrossHair();
            _seriesPointResolver = null;
        }

        public void SetPointResolver(SeriesPointResolver seriesPointResolver)
        {
            _seriesPointResolver = seriesPointResolver;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // While the popup is fixed, moves are ignored and the marker stays on its last point.
            if (_popupController.PopupFixed) return;

            SeriesPoint dataPos;
            bool showOurMarker = ObtainDataPosition(e, out dataPos);

            if (showOurMarker)
            {
                UpdateUIOnNewDataPosition(dataPos);
            }
            else
            {
                // Reached when no resolver is set, positioning is inactive, no point is found or
                // the point lies out of bounds.
                TurnOffCrossHair();
            }
            _oldDataPos = dataPos;
        }

        private void OnMouseButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only the left button counts, and a release with the marker hidden does nothing.
            if (e.ChangedButton != MouseButton.Left) return;

            if (MarkerShown())
            {
                _markerHighlight.Visibility = Visibility.Visible;
                _popupController.ActivateCommentSection();
            }
        }

        /// <summary>
        /// Returns true only when a point was resolved and lies inside the popup controller's
        /// bounds; an off-bounds point is still handed back through dataPosition.
        /// </summary>
        private bool ObtainDataPosition(MouseEventArgs e, out SeriesPoint dataPosition)
        {
            dataPosition = null;
            if (!_popupController.IsPositioningActive
                || _seriesPointResolver.IsNull()) 
                return false;

            dataPosition = _seriesPointResolver.Resolve(e);
            if (dataPosition == null)
            {
                TurnOffCrossHair();
                return false;
            }

            return !_popupController.IsPositionOffBounds(dataPosition);
        }

        private void UpdateUIOnNewDataPosition(SeriesPoint dataPos)
        {
            PositionMarker(dataPos);
            _popupController.PositionPopup(dataPos);
        }

        private void TurnOffCrossHair()
        {
            _marker.Visibility = Visibility.Hidden;
            _markerHighlight.Visibility = Visibility.Hidden;
            _popupController.Deactivate();
        }

        private void PositionMarker(SeriesPoint dataPos)
        {
            _marker.Visibility = Visibility.Visible;
            // The margin places the marker at the point's chart coordinates.
            _marker.Margin = new Thickness
            {
                Left = dataPos.XPosition,
                Top = dataPos.YPosition
            };
            // The highlight sits 7 units up and left of the marker, so a point at (100, 50) gives
            // a highlight margin of (93, 43).
            _markerHighlight.Margin = new Thickness
            {
                Left = dataPos.XPosition - 7,
                Top = dataPos.YPosition - 7
            };
        }

        private void OnCurrentPointReleased(object sender, System.EventArgs e)
        {
            _markerHighlight.Visibility = Visibility.Hidden;
        }

        private bool MarkerShown()
        {
            return _marker.Visibility == Visibility.Visible;
        }
    }
}
