/*
 * Turns the RLT model's geometry and measured data into bindable state for a cross-section
 * drawing: a circle or rectangle outline scaled so its larger extent is 200 pixels, strips of hole
 * markers along chosen sides, and a flat list of grid cells holding formatted values. The
 * constructor subscribes to the model's NotifyDataRead event. Each notification runs one pass in a
 * fixed order: outline size and shape visibility, then grid column and row counts, then the hole
 * lists and finally the point list. The collections are created on first use and then cleared and
 * refilled, so bound views keep the same instances throughout.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows;
using Obbera.Base;
using Obbera.BusinessObjects.Measurement.Interfaces.RLT;
using Obbera.Library.Measurement;

namespace Obbera.Modules.Instrument.MeasurementViewer.RLT
{
    internal sealed class CrossSectionGeometryViewModel : PropertyChangedNotifierObject
    {
        #region Private fields

        /// <summary>
        /// Target size in pixels for the larger outline dimension. It is also used as the factor
        /// when that dimension is zero, which then yields a size of 0.
        /// </summary>
        private const int _MaxFactor = 200;

        private ObservableCollection<Hole> holesHorizontal;

        private ObservableCollection<Hole> holesVertical;

        private int crossSectionHeight;
        
        private int crossSectionWidth;
        
        /// <summary>
        /// Hole strips start Hidden rather than Collapsed, so in WPF they keep their layout space
        /// while invisible; the outline shapes below start Collapsed and take no space.
        /// </summary>
        private Visibility holesBottomVisibility = Visibility.Hidden;

        private Visibility holesLeftVisibility = Visibility.Hidden;

        private Visibility holesRightVisibility = Visibility.Hidden;

        private Visibility holesTopVisibility = Visibility.Hidden;

        private Visibility ellipseVisibility = Visibility.Collapsed;

        private Visibility rectangleVisibility = Visibility.Collapsed;

        /// <summary>
        /// Flat row-by-row list of grid cells; blank cells have an empty PointText and no Value.
        /// </summary>
        private ObservableCollection<MeasurementPoint> measurementPoints;

        private int pointColumns;

        private int pointRows;

        /// <summary>
        /// Guards against attaching the handler to the model twice.
        /// </summary>
        private bool isNotificationActivated;

        private readonly IRltModel _rltModel;

        #endregion

        #region Ctor

        public CrossSectionGeometryViewModel(IRltModel model)
        {
            _rltModel = model;
            // Subscribing here means any later data read on the model updates this view model
            // without a further call.
            ActivateNotification();
        }

        #endregion

        #region Properties
        public ObservableCollection<Hole> HolesHorizontal
        {
            get { return holesHorizontal; }
            set
            {
                if (holesHorizontal != value)
                {
                    holesHorizontal = value;
                    OnPropertyChanged(() => HolesHorizontal);
                }
            }
        }

        public ObservableCollection<Hole> HolesVertical
        {
            get { return holesVertical; }
            set
            {
                if (holesVertical != value)
                {
                    holesVertical = value;
                    OnPropertyChanged(() => HolesVertical);
                }
            }
        }

        public Visibility HolesBottomVisibility
        {
            get { return holesBottomVisibility; }
            set
            {
                if (holesBottomVisibility != value)
                {
                    holesBottomVisibility = value;
                    OnPropertyChanged(() => HolesBottomVisibility);
                }
            }
        }

        public Visibility HolesLeftVisibility
        {
            get { return holesLeftVisibility; }
            set
            {
                if (holesLeftVisibility != value)
                {
                    holesLeftVisibility = value;
                    OnPropertyChanged(() => HolesLeftVisibility);
                }
            }
        }

        public Visibility HolesRightVisibility
        {
            get { return holesRightVisibility; }
            set
            {
                if (holesRightVisibility != value)
                {
                    holesRightVisibility = value;
                    OnPropertyChanged(() => HolesRightVisibility);
                }
            }
        }

        public Visibility HolesTopVisibility
        {
            get { return holesTopVisibility; }
            set
            {
                if (holesTopVisibility != value)
                {
                    holesTopVisibility = value;
                    OnPropertyChanged(() => HolesTopVisibility);
                }
            }
        }

        /// <summary>
        /// Derived on each read: a circle always reports one hole per direction, and every other
        /// geometry reports one per grid column; it raises no change notification of its own.
        /// </summary>
        public int NumberOfHolesHorizontal
        {
            get { return _rltModel.Geometry == GeometryKind.Circle ? 1 : PointColumns; }
        }

        public int NumberOfHolesVertical
        {
            get { return _rltModel.Geometry == GeometryKind.Circle ? 1 : PointRows; }
        }

        public int CrossSectionHeight
        {
            get
            {
                return crossSectionHeight;
            }
            set
            {
                if (crossSectionHeight != value)
                {
                    crossSectionHeight = value;
                    OnPropertyChanged(() => CrossSectionHeight);
                }
            }
        }

        public int CrossSectionWidth
        {
            get { return crossSectionWidth; }
            set
            {
                if (crossSectionWidth != value)
                {
                    crossSectionWidth = value;
                    OnPropertyChanged(() => CrossSectionWidth);
                }
            }
        }

        public Visibility EllipseVisibility
        {
            get { return ellipseVisibility; }
            set
            {
                if (ellipseVisibility != value)
                {
                    ellipseVisibility = value;
                    OnPropertyChanged(() => EllipseVisibility);
                }
            }
        }

        public Visibility RectangleVisibility
        {
            get { return rectangleVisibility; }
            set
            {
                if (rectangleVisibility != value)
                {
                    rectangleVisibility = value;
                    OnPropertyChanged(() => RectangleVisibility);
                }
            }
        }

        public ObservableCollection<MeasurementPoint> MeasurementPoints
        {
            get { return measurementPoints; }
            set
            {
                if (measurementPoints != value)
                {
                    measurementPoints = value;
                    OnPropertyChanged(()=> MeasurementPoints);
                }
            }
        }

        public int PointColumns
        {
            get { return pointColumns; }
            set
            {
                if (pointColumns != value)
                {
                    pointColumns = value;
                    OnPropertyChanged(()=>PointColumns);
                }
            }
        }

        public int PointRows
        {
            get { return pointRows; }
            set
            {
                if (pointRows != value)
                {
                    pointRows = value;
                    OnPropertyChanged(()=>PointRows);
                }
            }
        }

        #endregion

        #region Internal types
        /// <summary>
        /// Marker with only constant text and no per-instance state, which is why CreateHoles can
        /// add the same instance many times.
        /// </summary>
        internal sealed class Hole
        {
            private const string holeText = "o";

            public string HoleText { get { return holeText; } }
        }

        /// <summary>
        /// One grid cell. PointText defaults to the "+" marker, and Value holds the measured number
        /// with one decimal; Value stays null for blank cells.
        /// </summary>
        internal sealed class MeasurementPoint
        {
            public MeasurementPoint()
            {
                PointText = "+";
            }

            public string PointText { get; set; }

            public string Value { get; internal set; }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// A second call while already subscribed does nothing, so the handler never runs twice for
        /// one event.
        /// </summary>
        public void ActivateNotification()
        {
            if (isNotificationActivated == false)
            {
                isNotificationActivated = true;
                _rltModel.NotifyDataRead += OnModelDataNotification;
            }
        }

        /// <summary>
        /// Clears the flag after detaching, so a later ActivateNotification attaches the handler
        /// again.
        /// </summary>
        public void DeactivateNotification()
        {
            _rltModel.NotifyDataRead -= OnModelDataNotification;
            isNotificationActivated = false;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Rebuilds all drawing state from the model. The Circle and Rectangle branches set outline
        /// size, shape visibility and grid dimensions; any other geometry skips both and keeps the
        /// previous values, while holes and points are still rebuilt.
        /// </summary>
        private void OnModelDataNotification(object sender, EventArgs e)
        {
            // Circle geometry
            if (_rltModel.Geometry == GeometryKind.Circle)
            {
                RectangleVisibility = Visibility.Collapsed;
                EllipseVisibility = Visibility.Visible;
                // Scales the diameter to 200 pixels. For a diameter of 0.5 the factor is 400, and
                // 0.5 × 400 rounds to 200; a zero diameter gives factor 200 and size 0.
                var normalizationFactor = _rltModel.Diameter == 0 ? _MaxFactor : (_MaxFactor/_rltModel.Diameter);
                var numberOfPixels = Convert.ToInt32(Math.Round(_rltModel.Diameter*normalizationFactor));

                CrossSectionHeight = numberOfPixels;
                CrossSectionWidth = numberOfPixels;
                // A full axis spans both semi-axes, so 3 points per semi-axis give 6 points across
                // the circle.
                var pointsForAxis = _rltModel.PointsPerSemiAxis * 2;
                if (_rltModel.NumberOfAxes == 1)
                {
                    // With a single axis the points lie along the holes' direction: one row of
                    // columns for left or right holes, one column of rows for top or bottom holes.
                    switch (_rltModel.HolePosition)
                    {
                        case HoleLocation.Left:
                        case HoleLocation.Right:
                            PointColumns = pointsForAxis;
                            PointRows = 1;
                            break;
                        case HoleLocation.Top:
                        case HoleLocation.Bottom:
                            PointColumns = 1;
                            PointRows = pointsForAxis;
                            break;
                        // An unhandled hole position leaves an empty 0 × 0 grid.
                        default:
                            PointColumns = 0;
                            PointRows = 0;
                            break;
                    }
                }
                else
                {
                    // The two crossing axes share a centre cell, so the grid is (2n + 1) square; 3
                    // points per semi-axis give a 7 × 7 grid.
                    PointColumns = pointsForAxis + 1;
                    PointRows = pointsForAxis + 1;
                }
            }
            if (_rltModel.Geometry == GeometryKind.Rectangle)
            {
                EllipseVisibility = Visibility.Collapsed;
                RectangleVisibility = Visibility.Visible;
                // The larger side is scaled to 200 pixels and the other side keeps its ratio;
                // equal sides take the B branch with the same result. For A = 4 and B = 2 the
                // factor is 50, giving width 200 and height 100.
                var normalizationFactor = _rltModel.RectangleA > _rltModel.RectangleB
                                              ? (_rltModel.RectangleA == 0 ? _MaxFactor : (_MaxFactor/_rltModel.RectangleA))
                                              : (_rltModel.RectangleB == 0 ? _MaxFactor : (_MaxFactor/_rltModel.RectangleB));
                
                // Side B maps to height and side A maps to width.
                CrossSectionHeight = Convert.ToInt32(Math.Round(_rltModel.RectangleB * normalizationFactor));
                CrossSectionWidth = Convert.ToInt32(Math.Round(_rltModel.RectangleA * normalizationFactor));
                PointColumns = _rltModel.PointsHorizontal;
                PointRows = _rltModel.PointsVertical;
            }
            // Holes and points are rebuilt after the dimensions above are set, and both read the
            // geometry and counts directly from the model.
            RefreshHoles();
            CreateMeasurementPoints();
        }

        /// <summary>
        /// Resets every side to Hidden first so no strip from an earlier position stays visible. It
        /// then refills the hole lists and shows the strips for the current HolePosition.
        /// </summary>
        private void RefreshHoles()
        {
            HolesLeftVisibility = Visibility.Hidden;
            HolesTopVisibility = Visibility.Hidden;
            HolesRightVisibility = Visibility.Hidden;
            HolesBottomVisibility = Visibility.Hidden;

            CreateHoles();
            switch (_rltModel.HolePosition)
            {
                // An unknown position returns with all four strips hidden, although the hole lists
                // have already been filled.
                default:
                    return;
                case HoleLocation.Left:
                    HolesLeftVisibility = Visibility.Visible;
                    // A two-axis circle also shows the next side clockwise for its second axis:
                    // left adds top, top adds right, right adds bottom, and bottom adds left.
                    if (_rltModel.Geometry == GeometryKind.Circle && _rltModel.NumberOfAxes == 2)
                        HolesTopVisibility = Visibility.Visible;
                    break;
                case HoleLocation.Top:
                    HolesTopVisibility = Visibility.Visible;
                    if (_rltModel.Geometry == GeometryKind.Circle && _rltModel.NumberOfAxes == 2)
                        HolesRightVisibility = Visibility.Visible;
                    break;
                case HoleLocation.Right:
                    HolesRightVisibility = Visibility.Visible;
                    if (_rltModel.Geometry == GeometryKind.Circle && _rltModel.NumberOfAxes == 2)
                        HolesBottomVisibility = Visibility.Visible;
                    break;
                case HoleLocation.Bottom:
                    HolesBottomVisibility = Visibility.Visible;
                    if (_rltModel.Geometry == GeometryKind.Circle && _rltModel.NumberOfAxes == 2)
                        HolesLeftVisibility = Visibility.Visible;
                    break;
            }
        }

        private void CreateHoles()
        {
            // The list is created once and only cleared afterwards, so a bound view keeps the same
            // collection and sees the changes through collection notifications.
            if (HolesHorizontal == null)
                HolesHorizontal = new ObservableCollection<Hole>();
            else
                HolesHorizontal.Clear();
            if (HolesVertical == null)
                HolesVertical = new ObservableCollection<Hole>();
            else
                HolesVertical.Clear();
            // One shared instance is enough because a Hole carries only constant text.
            var hole = new Hole();
            switch (_rltModel.Geometry)
            {
                //Circle has one hole in each direction
                case GeometryKind.Circle:
                    HolesHorizontal.Add(hole);
                    HolesVertical.Add(hole);
                    break;
                //Rectangle has holes in the middle of each column and row
                case GeometryKind.Square:
                // Square and rectangle get one hole per measurement column and per row, counted
                // from the model's point counts rather than from PointColumns and PointRows.
                case GeometryKind.Rectangle:
                    for (int i = 0; i < _rltModel.PointsHorizontal; i++)
                    {
                        HolesHorizontal.Add(hole);
                    }
                    for (int i = 0; i < _rltModel.PointsVertical; i++)
                    {
                        HolesVertical.Add(hole);
                    }
                    break;
            }
        }

        private void CreateMeasurementPoints()
        {
            // Follows the same create-once, clear-later rule as the hole lists.
            if (MeasurementPoints == null)
                MeasurementPoints = new ObservableCollection<MeasurementPoint>();
            else
                MeasurementPoints.Clear();

            // Every geometry other than Circle, including Square, uses the rectangular table
            // layout.
            if (_rltModel.Geometry == GeometryKind.Circle)
                CreateMeasurementPointsCircle();
            else
                CreateMeasurmentPointsRectangle();
        }

        private void CreateMeasurementPointsCircle()
        {
            if (_rltModel.NumberOfAxes == 1)
                CreateMeasurementPointsCircleOneAxis();
            else
                CreateMeasurementPointsCircleTwoAxes();
        }

        private void CreateMeasurementPointsCircleOneAxis()
        {
            // Reads row 0 of the table in index order, one cell per value, each formatted with one
            // decimal in the current culture; 12.34 gives "12.3" where the period is the
            // separator.
            for (var i = 0; i < _rltModel.MeasuredDataTable.Length; i++)
            {
                MeasurementPoints.Add(new MeasurementPoint() { Value = _rltModel.MeasuredDataTable[0, i].Value.ToString("F1") });
            }
        }

        /// <summary>
        /// Builds a (2n + 1) × (2n + 1) plus-shaped grid row by row for n points per semi-axis.
        /// Axis 0's first n values run down the centre column above the middle, and its next n fill
        /// the middle row left of centre. The centre cell is blank. Axis 1's first n values fill
        /// the middle row right of centre, and its last n run down the centre column below. For n =
        /// 2 this adds 25 cells, 8 of them with values.
        /// </summary>
        private void CreateMeasurementPointsCircleTwoAxes()
        {
            var singleAxisValues = _rltModel.PointsPerSemiAxis;

            //First axis
            for (var i = 0; i < singleAxisValues; i++)
            {
                // Each upper row is n blank cells, one value in the centre column, then n more
                // blank cells.
                for (var j = 0; j < singleAxisValues; j++)
                    MeasurementPoints.Add(new MeasurementPoint() { PointText = string.Empty });
                MeasurementPoints.Add(new MeasurementPoint() { Value = _rltModel.MeasuredDataTable[0, i].Value.ToString("F1") });
                for (var j = 0; j < singleAxisValues; j++)
                    MeasurementPoints.Add(new MeasurementPoint() { PointText = string.Empty });
            }

            // The left half of the middle row takes axis 0 indices n to 2n − 1.
            for (var i = 0; i < singleAxisValues; i++)
            {
                MeasurementPoints.Add(new MeasurementPoint() { Value = _rltModel.MeasuredDataTable[0, singleAxisValues + i].Value.ToString("F1") });
            }
            // The crossing cell itself is blank.
            MeasurementPoints.Add(new MeasurementPoint() { PointText = string.Empty });
            // The right half of the middle row takes axis 1 indices 0 to n − 1.
            for (var i = 0; i < singleAxisValues; i++)
            {
                MeasurementPoints.Add(new MeasurementPoint() { Value = _rltModel.MeasuredDataTable[1, i].Value.ToString("F1") });
            }


            //Second axis
            for (var i = 0; i < singleAxisValues; i++)
            {
                // The lower rows mirror the upper ones, taking axis 1 indices n to 2n − 1 down the
                // centre column.
                for (var j = 0; j < singleAxisValues; j++)
                    MeasurementPoints.Add(new MeasurementPoint() { PointText = string.Empty });
                MeasurementPoints.Add(new MeasurementPoint() { Value = _rltModel.MeasuredDataTable[1, singleAxisValues + i].Value.ToString("F1") });
                for (var j = 0; j < singleAxisValues; j++)
                    MeasurementPoints.Add(new MeasurementPoint() { PointText = string.Empty });
            }
        }

        private void CreateMeasurmentPointsRectangle()
        {
            // GetUpperBound returns the last index, hence the + 1 in the loops below; a 3 × 4
            // table gives bounds 2 and 3 and adds 12 cells.
            var numberOfRows = _rltModel.MeasuredDataTable.GetUpperBound(0);
            var numberOfColumns = _rltModel.MeasuredDataTable.GetUpperBound(1);

            for (var i = 0; i < (numberOfRows + 1); i++)
            {
                for (var j = 0; j < (numberOfColumns + 1); j++)
                {
                    // Cells are added in row-major order: all columns of row 0 first, then row 1,
                    // and so on.
                    MeasurementPoints.Add(new MeasurementPoint() { Value = _rltModel.MeasuredDataTable[i, j].Value.ToString("F1") });
                }
            }
        }
        #endregion
    }
}
