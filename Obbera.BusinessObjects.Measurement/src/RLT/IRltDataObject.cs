/*
 * Declares the data read from one RLT protocol file: geometry sizes with display and ISO units,
 * the measured point grid, overall measured values and probe identity. RltDataReader fills it and
 * RltModel exposes it read-only.
 */
using System;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.RLT;
using Obbera.Library.Measurement;

namespace Obbera.BusinessObjects.Measurement.RLT
{
    internal interface IRltDataObject
    {
        #region geometry data

        float Diameter { get; set; }

        Unit DiameterIsoUnit { get; set; }
        
        Unit DiameterUnit { get; set; }

        GeometryKind Geometry { get; set; }

        HoleLocation HolePosition { get; set; }

        int NumberOfAxes { get; set; }

        int PointsHorizontal { get; set; }

        int PointsPerSemiAxis { get; set; }

        int PointsSquare { get; set; }

        int PointsVertical { get; set; }

        float RectangleA { get; set; }

        float RectangleB { get; set; }

        Unit RectangleIsoUnit { get; set; }

        Unit RectangleUnit { get; set; }

        #endregion

        #region measurement data

        /// <summary>
        /// For circles, rows are axes and columns are twice the points per semi-axis; for
        /// rectangles, rows are vertical and columns horizontal points; for any other geometry the
        /// table is 0 by 0.
        /// </summary>
        IMeasuredDataObject[,] MeasuredDataTable { get; set; }

        Unit PointCoorUnit { get; }
        
        System.DateTime TimeStamp { get; set; }

        IMeasurementValue Velocity { get; set; }

        IMeasurementValue VolumeFlow { get; set; }

        /// <summary>
        /// Only set when a second-format file is read.
        /// </summary>
        IMeasurementValue ReferenceVolumeFlow { get; set; }

        /// <summary>
        /// Null for first-format files; for second-format files it is set from the program data, as
        /// are rate and duration.
        /// </summary>
        int? MeasurementType { get; set; }

        long? MeasurementRate { get; set; }

        long? MeasurementDuration { get; set; }

        #endregion

        #region probe data

        uint ProbeIdent { get; set; }

        MeasIdent ProbeSerialNumber { get; set; }

        #endregion
    }
}
