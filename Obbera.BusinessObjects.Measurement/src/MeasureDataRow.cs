/*
 * Holds one row of measurements: a timestamp, a comment and an ordered list of values with one
 * slot per channel, where a null slot marks a channel with no value. Values added through
 * AddMeasureValue or InsertMeasureValue take the row's DateTime and SecondsSinceStarted at that
 * moment. Setting SecondsSinceStarted later pushes the new offset to every non-null value, but
 * changing DateTime does not touch values already in the row. Clone copies the row and clones each
 * value, keeping null slots in place.
 */
using System.Collections.Generic;
using System.Linq;
using Obbera.BusinessObjects.Measurement.Interfaces;
using System;

namespace Obbera.BusinessObjects.Measurement
{
    public class MeasureDataRow : IMeasureDataRow, ICommentable
    {
        private DateTime _dateTime;
        private readonly List<IMeasureValue> _measureValues;
        private string _comment;
        private int _secondsSinceStarted;

        public MeasureDataRow()
        {
            _dateTime = DateTime.MinValue;
            _measureValues = new List<IMeasureValue>();
            _comment = string.Empty;
        }

        public DateTime DateTime
        {
            get
            {
                return _dateTime;
            }
            set
            {
                _dateTime = value;
            }
        }

        public ICollection<IMeasureValue> MeasureValues
        {
            get { return _measureValues; }
        }

        public int SecondsSinceStarted
        {
            get
            {
                return _secondsSinceStarted;
            }
            set
            {
                _secondsSinceStarted = value;

                foreach (var measureValue in _measureValues)
                {
                    // Null slots left by AddSparseMeasure are skipped.
                    if (measureValue != null)
                        measureValue.OffsetSinceStart = value;
                }
            }
        }

        public IMeasureDataRow Clone()
        {
            var clone = new MeasureDataRow
                            {
                                Comment = Comment,
                                DateTime = _dateTime
                            };
            // Each value is cloned, so the copy can be changed without touching this row's values.
            // Null slots stay null, so channel indexes still line up.
            clone._measureValues.AddRange(MeasureValues.Select(m => m == null ? null : m.Clone()));
            // This is set after the values are added, so the setter also stamps the offset on the
            // cloned values.
            clone.SecondsSinceStarted = _secondsSinceStarted;
            return clone;
        }

        public IMeasureValue this[int index]
        {
            get
            {
                // A read past the end returns null instead of throwing, the same as reading a null
                // slot. A negative index still throws from the list, and the setter below needs an
                // existing index.
                if (index >= _measureValues.Count) { return null; }
                return _measureValues[index];
            }
            set { _measureValues[index] = value; }
        }

        public IMeasureValue CreateNewMeasureValue()
        {
            return new MeasureValue();
        }

        public void AddMeasureValue(IMeasureValue measureValue)
        {
            measureValue.MeasuredAt = DateTime;
            measureValue.OffsetSinceStart = SecondsSinceStarted;

            MeasureValues.Add(measureValue);
        }

        public void InsertMeasureValue(int index, IMeasureValue measureValue)
        {
            measureValue.MeasuredAt = DateTime;
            measureValue.OffsetSinceStart = SecondsSinceStarted;

            _measureValues.Insert(index, measureValue);
        }

        public void AddSparseMeasure(int channelIndex)
        {
            // Inserting a null slot shifts the later channels one place to the right. An index at
            // or past the end adds nothing, since reads there already return null.
            if (channelIndex < _measureValues.Count)
            {
                _measureValues.Insert(index: channelIndex, item: null);
            }
        }

        public string Comment { get; set; }

        public void UpdateMeasureValue(IMeasureValue oldValue, IMeasureValue newValue)
        {
            for (var index = 0; index < _measureValues.Count; index++)
            {
                // Values are matched by reference, not by equality, and only the first match is
                // replaced. If oldValue is not in the row, the row is left unchanged.
                if (!ReferenceEquals(_measureValues[index], oldValue))
                    continue;

                _measureValues[index] = newValue;
                break;
            }
        }
    }
}
