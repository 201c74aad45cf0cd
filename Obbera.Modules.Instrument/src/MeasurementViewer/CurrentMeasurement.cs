/*
 * Turns measure values into display rows of channel name, localized unit text and raw value, which
 * can be read by index or enumerated. Unit texts are looked up through a dictionary that the
 * caller supplies and that this class adds to.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using Obbera.BusinessObjects.Measurement.Interfaces;
    using Obbera.Library.Measurement;

    public class CurrentMeasurement : IEnumerable<MeasurementValue>
    {
        private readonly List<MeasurementValue> _values;
        /// <summary>
        /// Shared with the caller and written by GetDisplayUnit, so other instances given the same
        /// dictionary reuse its entries.
        /// </summary>
        private readonly Dictionary<Unit, string> _cachedUnitText;

        public MeasurementValue this[int index]
        {
            get
            {
                // An index at or past the end, or any index on an empty list, yields a blank
                // MeasurementValue instead of throwing. A negative index on a non-empty list still
                // reaches the list indexer.
                return _values.Count <= 0 || index >= _values.Count ? new MeasurementValue() : _values[index];
            }
        }

        public CurrentMeasurement(IEnumerable<IMeasureValue> measureValues, Dictionary<Unit, string> cachedUnitText)
        {
            _cachedUnitText = cachedUnitText;
            // ToList maps every value during construction, which is why the cache must be assigned
            // first on the line above.
            _values = measureValues.Select(m => new MeasurementValue
            {
                Name = m.Channel.Name,
                Unit = GetDisplayUnit(m.Channel.Unit),
                Value = m.Value
            }).ToList();
        }

        private string GetDisplayUnit(Unit unit)
        {
            // NoUnit shows as empty text and is never put into the cache.
            if (unit == Unit.NoUnit)
            {
                return string.Empty;
            }

            string result;
            var found = _cachedUnitText.TryGetValue(unit, out result);
            if (!found)
            {
                result = UnitName.GetLocalizedName(unit);
                _cachedUnitText.Add(unit, result);
            }

            return result;
        }

        public IEnumerator<MeasurementValue> GetEnumerator()
        {
            return _values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
