/*
 * Holds the most recently read RLT data and exposes it read-only through IRltModel. It starts with
 * RltDataObject.NULL; ReadData with a non-blank file name builds a new RltDataReader, replaces the
 * held object with the reader's result, then raises NotifyDataRead. Every property reads through
 * to the object currently held, so values change after each read. A failed read replaces the data
 * with RltDataObject.NULL and still raises the event.
 */
using System;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.RLT;
using Obbera.DataAccess.Interfaces;

namespace Obbera.BusinessObjects.Measurement.RLT
{
    internal sealed class RltModel : IRltModel
    {
        /// <summary>
        /// Starts as the NULL object and is only replaced by the reader's result, which is never
        /// null.
        /// </summary>
        private IRltDataObject rltDataObject = RltDataObject.NULL;

        #region IRltDataObject

        public float Diameter
        {
            get { return rltDataObject.Diameter; }
        }
        
        public GeometryKind Geometry
        {
            get { return rltDataObject.Geometry; }
        }
        
        public HoleLocation HolePosition
        {
            get { return rltDataObject.HolePosition; }
        }
        
        public int NumberOfAxes
        {
            get { return rltDataObject.NumberOfAxes; }
        }
        
        public int PointsHorizontal
        {
            get { return rltDataObject.PointsHorizontal; }
        }
        
        public int PointsPerSemiAxis
        {
            get { return rltDataObject.PointsPerSemiAxis; }
        }
        
        public int PointsVertical
        {
            get { return rltDataObject.PointsVertical; }
        }
        
        public float RectangleA
        {
            get { return rltDataObject.RectangleA; }
        }
        
        public float RectangleB
        {
            get { return rltDataObject.RectangleB; }
        }
        
        public IMeasuredDataObject[,] MeasuredDataTable
        {
            get { return rltDataObject.MeasuredDataTable; }
        }
        
        public Library.Measurement.Unit PointCoorUnit
        {
            get { return rltDataObject.PointCoorUnit; }
        }
        
        public DateTime TimeStamp
        {
            get { return rltDataObject.TimeStamp; }
        }
        
        public IMeasurementValue Velocity
        {
            get { return rltDataObject.Velocity; }
        }

        public IMeasurementValue VolumeFlow
        {
            get { return rltDataObject.VolumeFlow; }
        }
        
        public IMeasurementValue ReferenceVolumeFlow
        {
            get { return rltDataObject.ReferenceVolumeFlow; }
        }
        
        public int? MeasurementType
        {
            get { return rltDataObject.MeasurementType; }
        }
        
        public long? MeasurementRate
        {
            get { return rltDataObject.MeasurementRate; }
        }
        
        public long? MeasurementDuration
        {
            get { return rltDataObject.MeasurementDuration; }
        }

        public uint ProbeIdent
        {
            get { return rltDataObject.ProbeIdent; }
        }

        public MeasIdent ProbeSerialNumber
        {
            get { return rltDataObject.ProbeSerialNumber; }
        }


        #endregion

        public void ReadData(IUnitConfig config, string fileName)
        {
            // Null, empty or whitespace names are ignored: the current data is kept and no event
            // is raised.
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                ReadRltDataFromFile(config, fileName);
            }
        }

        #region implements notification method

        public event EventHandler NotifyDataRead;
        #endregion

        #region private

        private void ReadRltDataFromFile(IUnitConfig config, string fileName)
        {
            var rltReader = new RltDataReader(config);
            rltDataObject = rltReader.ReadData(config, fileName);
            // Copying the delegate first means the null check and the call use the same handler
            // list, even if subscribers change in between.
            EventHandler handler = NotifyDataRead;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        #endregion

    }
}
