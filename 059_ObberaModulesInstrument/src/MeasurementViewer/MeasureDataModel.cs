using System;
using System.Collections.Generic;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.DB;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class MeasureDataModel
    {
        private readonly IMeasureDataRow _row;
        private readonly List<MeasureValueViewModel> _prependedValues = new List<MeasureValueViewModel>();

        public MeasureDataModel(Config config, IMeasureDataRow row)
        {
            _row = row;
            ConvertMeasureValues(config);
        }

        public MeasureDataModel PrependValue(DateTime value)
        {
            _prependedValues.Add(new MeasureValueViewModel(value));
            return this;
        }
        
        private static void CorrectRounding(IMeasureValue mv)
        {
            int decimals = 0;
            if (mv.Channel.Precision < 0)
            {
                decimals = -mv.Channel.Precision;
            }

            if (decimals >= 0)
                mv.ValueAsFloat = (float)Math.Round(mv.ValueAsFloat, decimals);
        }

        private void ConvertMeasureValues(Config config)
        {
            foreach (var mv in _row.MeasureValues)
            {
                if (mv != null && mv.MeasError == MeasError.OK)
                {
                    CorrectRounding(mv);
                }
            }
        }

        public MeasureValueViewModel this[int index]
        {
            get {
                if (index < _prependedValues.Count)
                    return _prependedValues[index];

                return new MeasureValueViewModel(_row[index - _prependedValues.Count]);
            }
        }
    }
}
