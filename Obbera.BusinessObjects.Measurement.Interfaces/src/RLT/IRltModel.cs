/*
 * Exposes a measured cross-section: its geometry and point layout, a two-dimensional table of
 * measured points, velocity and flow values, timing and probe details. ReadData loads it from a
 * file with a unit config, and NotifyDataRead is the event for listeners.
 */
using System;
using Obbera.DataAccess.Interfaces;
using Obbera.Library.Measurement;

namespace Obbera.BusinessObjects.Measurement.Interfaces.RLT
{
  public interface IRltModel
  {
    float Diameter { get; }
    GeometryKind Geometry { get; }
    HoleLocation HolePosition { get; }
    int NumberOfAxes { get; }
    int PointsHorizontal { get; }
    int PointsPerSemiAxis { get;}
    int PointsVertical { get;}
    float RectangleA { get;}
    float RectangleB { get;}
    IMeasuredDataObject[,] MeasuredDataTable { get;}
    Unit PointCoorUnit { get; }
    DateTime TimeStamp { get; }
    IMeasurementValue Velocity { get;}
    IMeasurementValue VolumeFlow { get;}
    IMeasurementValue ReferenceVolumeFlow { get;}

    /// <summary>
    /// These members are nullable, unlike the rest, so an absent value stays distinct from zero.
    /// </summary>
    int? MeasurementType { get; }
    long? MeasurementRate { get; }    // in Milliseconds
    long? MeasurementDuration { get; } // in Milliseconds
    uint ProbeIdent { get; }
    MeasIdent ProbeSerialNumber { get; }

    void ReadData(IUnitConfig config, String fileName);

    event EventHandler NotifyDataRead;
  }
}
