/*
 * Builds an in-memory copy of a probe's calibration record: certificate number, issue and expiry
 * dates, physical value, point count, and one target/metered pair per point. Each pair is
 * converted by WMmgr.ConvertValue from wIsoUnit into wCalUnit. Once the object is built, every
 * setter changes only this object.
 */
namespace ElnoRex.Vellevia
{
    using System;
    using System.Collections.ObjectModel;
    using Obbera.Library.Measurement;
    using wrapmmgr;

    internal class T480AdjustmentData : ElnoRex.Interfaces.IT480AdjustmentData
    {
        public bool _UseAdjustmentData;
        private string _CertificateNumber;

        /// <summary>
        /// All T480Probe.MaxPoints pairs are read, not just the first byUsedPoints, and they are
        /// labelled from "1" upward. UseAdjustmentData is true whenever byUsedPoints is non-zero. A
        /// stored date that is not valid comes back as DateTime.MinValue.
        /// </summary>
        public T480AdjustmentData(_WTCALINFO calinfoData)
        {
            this._AdjustmentValues = new ObservableCollection<ElnoRex.Interfaces.AdjustmentValue>();

            this._Unit = (Unit)calinfoData.wIsoUnit;
            this._UseAdjustmentData = (calinfoData.byUsedPoints != 0);
            this._UsedPoints = calinfoData.byUsedPoints;
            this._CertificateNumber = calinfoData.szCalNumber;
            this._IssueDate = calinfoData.GetCalDate();
            this._ValidUntil = calinfoData.GetExpiryDate();
            this._PhysVal = calinfoData.dwPhysVal;

            // Both variables are reused as ref outputs of ConvertValue for every point. Each
            // AdjustmentValue receives the float values they hold at the moment it is built.
            var soll = 0f;
            var ist = 0f;

            for (int i = 0; i < T480Probe.MaxPoints; i++)
            {
                wrapmmgr.WMmgr.ConvertValue(calinfoData.wIsoUnit, calinfoData.wCalUnit, calinfoData.get_fTargetValues(i), ref soll);
                wrapmmgr.WMmgr.ConvertValue(calinfoData.wIsoUnit, calinfoData.wCalUnit, calinfoData.get_fMeteredValues(i), ref ist);

                var adjPoint = new ElnoRex.Interfaces.AdjustmentValue((i + 1).ToString(), soll, ist);
                this._AdjustmentValues.Add(adjPoint);
            }
        }

        private Unit _Unit;
        public Unit Unit
        {
            get { return _Unit; }
            set { _Unit = value; }
        }

        public bool UseAdjustmentData
        {
            get { return _UseAdjustmentData; }
            set { _UseAdjustmentData = value; }
        }

        public string CertificateNumber
        {
            get { return _CertificateNumber; }
            set { _CertificateNumber = value; }
        }

        private DateTime _IssueDate;
        public DateTime IssueDate
        {
            get { return _IssueDate; }
            set { _IssueDate = value; }
        }

        private DateTime _ValidUntil;
        public DateTime ValidUntil
        {
            get { return _ValidUntil; }
            set { _ValidUntil = value; }
        }

        private int _UsedPoints;
        public int UsedPoints
        {
            get { return _UsedPoints; }
            set { _UsedPoints = value; }
        }

        private ObservableCollection<ElnoRex.Interfaces.AdjustmentValue> _AdjustmentValues;
        public ObservableCollection<ElnoRex.Interfaces.AdjustmentValue> AdjustmentValues
        {
            get { return _AdjustmentValues; }
            set { _AdjustmentValues = value; }
        }

        private uint _PhysVal;
        public uint PhysVal
        {
            get { return _PhysVal; }
            set { _PhysVal = value; }
        }

        /// <summary>
        /// The constructor never sets this, so it stays 0 until assigned.
        /// </summary>
        public int Exponent { get; set; }
    }
}
