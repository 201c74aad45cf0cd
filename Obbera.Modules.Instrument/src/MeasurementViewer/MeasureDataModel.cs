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
            // The row is shown as it is: the value text already has the channel's precision, and rounding
            // the stored values here would change the protocol before it is saved or exported.
            _row = row;
        }

        public MeasureDataModel PrependValue(DateTime value)
        {
            _prependedValues.Add(new MeasureValueViewModel(value));
            return this;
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
