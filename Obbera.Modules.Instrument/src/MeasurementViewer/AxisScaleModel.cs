/*
 * Tracks the lowest and highest readings seen on one chart axis and turns them into rounded axis
 * limits, grid units and a label format. SetAutoscaleValues only ever widens the stored range, and
 * it applies new limits only while automatic scaling is on. Toggling AutoScaleEnabled runs
 * UpdateAxisMinMaxConfig. That either restores the last automatic limits, or freezes the axis at
 * the limits it currently shows so the user can edit MinValue and MaxValue. Property changes go
 * out through PropertyChanged, and AxisScaleConfigurationChanged fires once per user edit or once
 * per toggle.
 */
using System;
using System.ComponentModel;
using C1.WPF.C1Chart;
using Common.Logging;
using GalteDor;
using Obbera.Modules.Interfaces;
using Obbera.Base;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    /// <summary>
    /// Model for 1 Axis of MeasurementChart - scaling properties: values along axis
    /// </summary>
    public class AxisScaleModel: ILocalizeSupport, INotifyPropertyChanged
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();
        private readonly Axis _axis;
        private bool _autoScaleEnabled = true;
        /// <summary>
        /// Set only while UpdateAxisMinMaxConfig runs, so the MinValue and MaxValue setters it
        /// calls don't each raise AxisScaleConfigurationChanged.
        /// </summary>
        private bool _updatingMinMaxConfig;

        private double _minValue;  // Min value, which is setted by user (if autoScale is enabled, it should be equal to _minAutoValue, else it's free value)
        private double _maxValue;  // Max value, which is also setted by user (analogue of the above)

        private double _minAutoValue; // Min computed bu autoscaling
        private double _maxAutoValue;  // Max computed bu autoscaling
        private double _minScaleValue; // Minimum of values along axis
        private double _maxScaleValue; // Maximum of values along axis
        private int _precision; // precision of input values


        public AxisScaleModel(LocalizerClass localizer, Axis axis)
        {
            _minValue = double.NaN;
            _maxValue = double.NaN;

            _minAutoValue = double.NaN;
            _maxAutoValue = double.NaN;

            _minScaleValue = double.NaN;
            _maxScaleValue = double.NaN;

            // Starts far below any real precision, so the first call to SetAutoscaleValues
            // replaces it; after that it only grows.
            _precision = - 1000;

            _axis = axis;
            // The chart's own automatic limits stay off in both modes; this model always sets Min
            // and Max itself.
            _axis.AutoMin = false;
            _axis.AutoMax = false;
            this.localize = localizer;
        }
        // PROPERTIES:

        public bool AutoScaleEnabled
        {
            get
            {
                return _autoScaleEnabled;
            }
            set
            {
                _autoScaleEnabled = value;
                UpdateAxisMinMaxConfig();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler AxisScaleConfigurationChanged;

        public bool AutoScaleDisabled
        {
            get
            {
                return !_autoScaleEnabled;
            }
        }

        public double MinValue
        {
            get
            {
                return _minValue;
            }
            set
            {
                _minValue = value;
                // With autoscale on, the user value is stored but the axis keeps the automatic
                // limit.
                if (!_autoScaleEnabled)
                    _axis.Min = _minValue;

                Raise("MinValue");
            }
        }

        public double MaxValue
        {
            get
            {
                return _maxValue;
            }
            set
            {
                _maxValue = value;
                if (!_autoScaleEnabled)
                    _axis.Max = _maxValue;

                Raise("MaxValue");
            }
        }
        /// <summary>
        /// Configurates axis from autoscale values
        /// </summary>
        /// <param name="minVal">Minimum along axis</param>
        /// <param name="maxVal">Maximum along axis</param>
        /// <param name="precision">measurement precision</param>
        public void SetAutoscaleValues(double minVal, double maxVal, int precision)
        {
            // Extreme double values are rejected before they can widen the stored range; an
            // inverted pair is also ignored.
            if(minVal == double.MinValue)
                return; // on this case all valuea along axis are invalid

            if (minVal == double.MaxValue)
                return;  // on this case all valuea along axis are invalid

            if (maxVal == double.MinValue)
                return; // on this case all valuea along axis are invalid

            if(maxVal == double.MaxValue)
                return; // on this case all valuea along axis are invalid

            if (maxVal < minVal)
                return;

            // NaN marks that no reading has been accepted yet; afterwards the stored range only
            // widens and never shrinks.
            if (Double.IsNaN(_minScaleValue)) // it's first assignment
                _minScaleValue = minVal;
            else if (minVal < _minScaleValue)
                _minScaleValue = minVal;

            if (Double.IsNaN(_maxScaleValue)) // it's first assignment
                _maxScaleValue = maxVal;
            else if (maxVal > _maxScaleValue)
                _maxScaleValue = maxVal;

            if (precision > _precision)
                _precision = precision;

            if (_autoScaleEnabled)
            {
                // axis settings 
                double rastr = Math.Pow(10, _precision);
                // The step handed to Autoscale is ten to the power of the precision, so precision
                // -2 gives 0.01.
                Autoscale autoscale = new Autoscale(_minScaleValue, _maxScaleValue, rastr);

                _axis.Max = autoscale.Max;
                _axis.Min = autoscale.Min;

                _minAutoValue = autoscale.Min;
                _maxAutoValue = autoscale.Max;

                // The range is split into ten major and fifty minor divisions: limits 0 and 100
                // give a major unit of 10 and a minor unit of 2.
                _axis.MajorUnit = (autoscale.Max - autoscale.Min) / 10;
                _axis.MinorUnit = (autoscale.Max - autoscale.Min) / 50;

                // Decimal places are one fewer than the negated precision: precision -3 gives
                // "F2", while -1 and above give "F0".
                if (_precision < -1)
                {
                    _axis.AnnoFormat = "F" + (-1 * (_precision + 1)).ToString();
                }
                else
                    _axis.AnnoFormat = "F0";
            }
        }

        public LocalizerClass localize
        {
            get;
            private set;
        }

        #region private members

            private void UpdateAxisMinMaxConfig()
            {
                // Property notifications raised from here go out alone; the single configuration
                // event is raised at the end instead.
                _updatingMinMaxConfig = true;
                Raise("AutoScaleEnabled");
                Raise("AutoScaleDisabled");

                if (_autoScaleEnabled) // if autoscale enabled, max and min of axis will be automatically setted
                {
                    _axis.AutoMax = false;
                    _axis.AutoMin = false;

                    // Reapplies the last automatic limits; if no reading has been accepted yet,
                    // these are still NaN.
                    _axis.Max = _maxAutoValue;
                    _axis.Min = _minAutoValue;
                    _axis.MajorUnit = (_maxAutoValue - _minAutoValue)/10;
                    _axis.MinorUnit = (_maxAutoValue - _minAutoValue)/50;

                    // Set through the properties so bindings see the limits; since autoscale is
                    // on, the setters leave the axis untouched.
                    MinValue = _minAutoValue;
                    MaxValue = _maxAutoValue;
                }
                else // if autoscale disabled, max and min of axis will be setted by user
                {
                    // Takes the limits the chart actually shows as the starting user values; with
                    // autoscale off, the setters write them back to Min and Max, freezing the
                    // axis.
                    MinValue = _axis.ActualMin;
                    MaxValue = _axis.ActualMax;

                    _axis.AutoMax = false;
                    _axis.AutoMin = false;
                }

                _updatingMinMaxConfig = false;
                AxisScaleConfigurationChanged.Raise(this);
            }

            private void Raise(String propertyName)
            {
                PropertyChanged.Raise(this, propertyName);
                // Outside a mode switch, each property change also counts as a configuration
                // change.
                if (!_updatingMinMaxConfig)
                    AxisScaleConfigurationChanged.Raise(this);
            }
        #endregion

    }
}
