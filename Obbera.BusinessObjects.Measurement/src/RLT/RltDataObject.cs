/*
 * Carries the setup and results of one RLT measurement: the duct geometry with its dimensions and
 * units, point counts, a two-dimensional table of measured points, timestamp, probe identity and
 * the derived velocity and volume flows. A nested placeholder type, exposed through the shared
 * NULL field, gives callers a non-null instance whose numbers are NaN and whose units are NoUnit.
 * The unit of point coordinates is not stored in the main type but follows from the chosen
 * geometry.
 */
namespace Obbera.BusinessObjects.Measurement.RLT
{
    using global::System;

    using Interfaces;
    using Interfaces.RLT;

    using Library.Measurement;

    internal sealed class RltDataObject : IRltDataObject
    {
        /// <summary>
        /// One placeholder instance is created for the whole process and handed out wherever NULL
        /// is used.
        /// </summary>
        public static readonly IRltDataObject NULL = new RltDataObjectNull();

        /// <summary>
        /// Placeholder for "no data": measurement fields hold NaN, NoUnit, None, Invalid or
        /// MinValue, so they can be told apart from any real measurement.
        /// </summary>
        private sealed class RltDataObjectNull : IRltDataObject
        {
            internal RltDataObjectNull()
            {
                this.Diameter               = float.NaN;
                this.DiameterIsoUnit        = Unit.NoUnit;
                this.DiameterUnit           = Unit.NoUnit;
                this.Geometry               = GeometryKind.None;
                // The point table stays null here, so code reading MeasuredDataTable must handle
                // null rather than an empty array.
                this.MeasuredDataTable      = null;
                this.PointCoorUnit          = Unit.NoUnit;
                this.ProbeSerialNumber      = MeasIdent.Invalid;
                this.RectangleA             = float.NaN;
                this.RectangleB             = float.NaN;
                this.RectangleIsoUnit       = Unit.NoUnit;
                this.RectangleUnit          = Unit.NoUnit;
                this.TimeStamp              = DateTime.MinValue;
                // Velocity and VolumeFlow get real objects holding NaN, so their string forms can
                // be read without a null check. ReferenceVolumeFlow is not set and stays null.
                this.Velocity               = new MeasurementValue(0, float.NaN, Unit.NoUnit, float.NaN);
                this.VolumeFlow             = new MeasurementValue(0, float.NaN, Unit.NoUnit, float.NaN);
                // Type, rate and duration are nullable, and null here means "not given". Integer
                // members the constructor does not assign, such as NumberOfAxes, the point counts
                // and ProbeIdent, keep their default of zero.
                this.MeasurementType        = null;
                this.MeasurementRate        = null;
                this.MeasurementDuration    = null;
            }

            public float Diameter { get; set; }
            public Unit DiameterIsoUnit { get; set; }
            public Unit DiameterUnit { get; set; }
            public GeometryKind Geometry { get; set; }
            public HoleLocation HolePosition { get; set; }
            public int NumberOfAxes { get; set; }
            public int PointsHorizontal { get; set; }
            public int PointsPerSemiAxis { get; set; }
            public int PointsSquare { get; set; }
            public int PointsVertical { get; set; }
            public float RectangleA { get; set; }
            public float RectangleB { get; set; }
            public Unit RectangleIsoUnit { get; set; }
            public Unit RectangleUnit { get; set; }
            public IMeasuredDataObject[,] MeasuredDataTable { get; set; }
            /// <summary>
            /// Unlike the main type, the placeholder stores this unit, and it stays NoUnit because
            /// the setter is private.
            /// </summary>
            public Unit PointCoorUnit { get; private set; }
            public DateTime TimeStamp { get; set; }

            public IMeasurementValue Velocity { get; set; }

            public IMeasurementValue VolumeFlow { get; set; }

            public IMeasurementValue ReferenceVolumeFlow { get; set; }

            public int? MeasurementType { get; set; }

            public long? MeasurementRate { get; set; }

            public long? MeasurementDuration { get; set; }

            public uint ProbeIdent { get; set; }

            public MeasIdent ProbeSerialNumber { get; set; }
        }
        #region Implementation of IRltDataObject

        public float Diameter { get; set; }

        public Unit DiameterIsoUnit { get; set; }

        public Unit DiameterUnit { get; set; }

        public GeometryKind Geometry { get; set; }

        public HoleLocation HolePosition { get; set; }

        public int NumberOfAxes { get; set; }

        public int PointsHorizontal { get; set; }

        public int PointsPerSemiAxis { get; set; }

        public int PointsSquare { get; set; }

        public int PointsVertical { get; set; }

        public float RectangleA { get; set; }

        public float RectangleB { get; set; }

        public Unit RectangleIsoUnit { get; set; }

        public Unit RectangleUnit { get; set; }

        public IMeasuredDataObject[,] MeasuredDataTable { get; set; }

        /// <summary>
        /// Has no setter: the unit of point coordinates is chosen from Geometry each time it is
        /// read, so a later change of Geometry or of the matching unit changes the result. For
        /// example, Circle returns DiameterUnit, while Square and Rectangle both return
        /// RectangleUnit.
        /// </summary>
        public Unit PointCoorUnit
        {
            get
            {
                switch (this.Geometry)
                {
                    case GeometryKind.Circle:
                        return this.DiameterUnit;
                    case GeometryKind.None:
                        return Unit.NoUnit;
                    case GeometryKind.Square:
                        return this.RectangleUnit;
                    case GeometryKind.Rectangle:
                        return this.RectangleUnit;
                    // Any GeometryKind value not listed above gives NoUnit, the same as None.
                    default:
                        return Unit.NoUnit;
                }
            }
        }

        public DateTime TimeStamp { get; set; }

        public IMeasurementValue Velocity { get; set; }

        public IMeasurementValue VolumeFlow { get; set; }

        public IMeasurementValue ReferenceVolumeFlow { get; set; }

        public int? MeasurementType { get; set; }

        public long? MeasurementRate { get; set; }

        public long? MeasurementDuration { get; set; }

        public uint ProbeIdent { get; set; }

        public MeasIdent ProbeSerialNumber { get; set; }

        #endregion
    }
}
