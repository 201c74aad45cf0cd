/*
 * Shows five WBGT readings (ambient, humidity, radiation, WBGT and WBGT S) taken from a protocol's
 * extra measurement parameters, on a tab that stays collapsed until the protocol is flagged as a
 * WBGT measurement. The constructor builds the tab and its view, with this instance as the data
 * context, localizes the labels and then subscribes to the protocol's events. Data is read at once
 * if the protocol is not measuring, and again each time it raises Stopped. Values are rounded to
 * two decimals and units are localized before they are stored through the base Get/Set property
 * store.
 */
using System;
using System.Windows;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.WBGT;
using Obbera.Library.Measurement;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules.Instrument.MeasurementViewer.WBGT
{
    /// <summary>
    /// View model for WBGT MeasurementViewerView.
    /// </summary>
    internal class WbgtViewModel : OnlineViewModel
    {
        #region Constants

        /// <summary>
        /// Used both as the initial tab header and as the resource key for the localized header; it
        /// is the same key as WbgtWbgtLabelKey.
        /// </summary>
        private const string TabWbgtText = "WBGT.WBGT";
        // Sensor labels
        private const string WbgtAmbientLabelKey = "WBGT.AmbientTemp";
        private const string WbgtHumidityLabelKey = "WBGT.HumidityTemp";
        private const string WbgtRadiationLabelKey = "WBGT.RadiationTemp";
        // Index labels
        private const string WbgtWbgtLabelKey = "WBGT.WBGT";
        private const string WbgtWbgtSLabelKey = "WBGT.WBGTS";
        #endregion

        /// <summary>
        /// Keeps ActivateNotification from subscribing the handlers twice; DeactivateNotification
        /// clears it so a later activation subscribes again.
        /// </summary>
        private volatile bool isNotificationActivated;

        private readonly IProtocol protocol;

        /// <summary>
        /// Creates a new <see cref="WbgtViewModel"/> instance.
        /// </summary>
        /// <param name="protocol">Protocol to visualize</param>
        public WbgtViewModel(IProtocol protocol)
            : base(ResourceHandler.GetResourceManager())
        {
            this.protocol = protocol;

            // The tab starts collapsed; only ProcessExtraMeasurementParameters makes it visible.
            ObberaTabItem = new GalteDor.ObberaTabItem
            {
                Header = TabWbgtText,
                Visibility = Visibility.Collapsed
            };

            var wbgtView = new WbgtView
            {
                DataContext = this
            };

            ObberaTabItem.Content = wbgtView;

            // The tab must exist before ActivateNotification runs, because an immediate data read
            // can set its Visibility.
            LocalizeLabelTexts();
            ActivateNotification();
        }

        private void LocalizeLabelTexts()
        {
            // Lookups run in order, so if one throws, it and the labels after it keep their
            // defaults, which are the raw resource keys.
            try
            {
                ObberaTabItem.Header = localize[TabWbgtText];
                AmbientLabel = localize[WbgtAmbientLabelKey];
                HumidityLabel = localize[WbgtHumidityLabelKey];
                RadiationLabel = localize[WbgtRadiationLabelKey];
                WbgtLabel = localize[WbgtWbgtLabelKey];
                WbgtSLabel = localize[WbgtWbgtSLabelKey];
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Subscribe protocol callbacks.
        /// </summary>
        public void ActivateNotification()
        {
            if (!isNotificationActivated)
            {
                // The flag is set even when protocol is null, so later calls do nothing until
                // DeactivateNotification resets it.
                isNotificationActivated = true;

                if (protocol != null)
                {
                    protocol.Started += OnProtocolStarted;
                    protocol.Stopped += OnProtocolStopped;

                    // While a measurement is running, the read is deferred to the Stopped handler.
                    if (!protocol.IsMeasuring)
                    {
                        ProcessProtocolData();
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribe protocol callbacks.
        /// </summary>
        public void DeactivateNotification()
        {
            // Removing a handler that was never added leaves a C# event unchanged, so this is
            // harmless when called without a prior activation.
            if (protocol != null)
            {
                protocol.Stopped -= OnProtocolStopped;
                protocol.Started -= OnProtocolStarted;
            }

            isNotificationActivated = false;
        }

        private void OnProtocolStarted(object sender, EventArgs eventArgs)
        {
        }

        private void OnProtocolStopped(object sender, EventArgs eventArgs)
        {
            // Each stop reads the parameters again, so the properties show the values from the
            // latest run.
            ProcessProtocolData();
        }

        private void ProcessProtocolData()
        {
            if (protocol != null)
            {
                ProcessExtraMeasurementParameters();
            }
        }

        private void ProcessExtraMeasurementParameters()
        {
            // For a non-WBGT protocol the properties are left as they are. Nothing here collapses
            // the tab again once it has been shown.
            if (IsWbgtMeasurement())
            {
                Radiation = TryGetExtraMeasurementValueRounded(WbgtParameterKeys.RadiationValue);
                RadiationUnit = TryGetExtraMeasurementUnitLocalized(WbgtParameterKeys.RadiationUnit);

                Ambient = TryGetExtraMeasurementValueRounded(WbgtParameterKeys.AmbientValue);
                AmbientUnit = TryGetExtraMeasurementUnitLocalized(WbgtParameterKeys.AmbientUnit);

                Humidity = TryGetExtraMeasurementValueRounded(WbgtParameterKeys.HumidityValue);
                HumidityUnit = TryGetExtraMeasurementUnitLocalized(WbgtParameterKeys.HumidityUnit);

                Wbgt = TryGetExtraMeasurementValueRounded(WbgtParameterKeys.WbgtValue);
                WbgtUnit = TryGetExtraMeasurementUnitLocalized(WbgtParameterKeys.WbgtUnit);

                WbgtS = TryGetExtraMeasurementValueRounded(WbgtParameterKeys.WbgtSValue);
                WbgtSUnit = TryGetExtraMeasurementUnitLocalized(WbgtParameterKeys.WbgtSUnit);

                ObberaTabItem.Visibility = Visibility.Visible;
            }
        }

        private bool IsWbgtMeasurement()
        {
            dynamic value;
            // A missing key counts as false. A stored value is converted to bool at run time
            // through the dynamic return.
            if (!protocol.ExtraMeasurementParameters.TryGetValue(WbgtParameterKeys.IsWbgtMeasurement, out value))
            {
                value = false;
            }
            return value;
        }

        private dynamic TryGetExtraMeasurementUnitLocalized(string key)
        {
            // A missing or null unit falls back to Unit.NoUnit, so the localized name is always
            // looked up for a real unit value.
            dynamic value = TryGetExtraMeasurementValue(key) ?? Unit.NoUnit;
            value = UnitName.GetLocalizedName(value);

            return value;
        }

        private object TryGetExtraMeasurementValue(string key)
        {
            object value;
            // On a missing key, TryGetValue sets value to null, which callers replace with their
            // own fallback.
            protocol.ExtraMeasurementParameters.TryGetValue(key, out value);
            return value;
        }

        private dynamic TryGetExtraMeasurementValueRounded(string key)
        {
            dynamic value = Convert.ToDouble(TryGetExtraMeasurementValue(key) ?? 0);
            // Rounds to two decimals with halves going away from zero, then narrows to float: for
            // example 0.125 becomes 0.13 and -0.125 becomes -0.13.
            value = (float) Math.Round(value, 2, MidpointRounding.AwayFromZero);
            return value;
        }

        public float Ambient
        {
            // Reads 0 until a WBGT protocol has been processed.
            get { return Get(() => Ambient, 0.0f); }
            set { Set(() => Ambient, value); }
        }

        public string AmbientLabel
        {
            // Until LocalizeLabelTexts succeeds, the label shows the resource key itself.
            get { return Get(() => AmbientLabel, WbgtAmbientLabelKey); }
            set { Set(() => AmbientLabel, value); }
        }

        public string AmbientUnit
        {
            // The default unit text is the localized name of Unit.NoUnit, the same one used when a
            // unit parameter is missing.
            get { return Get(() => AmbientUnit, UnitName.GetLocalizedName(Unit.NoUnit)); }
            set { Set(() => AmbientUnit, value); }
        }

        public float Humidity
        {
            get { return Get(() => Humidity, 0.0f); }
            set { Set(() => Humidity, value); }
        }

        public string HumidityLabel
        {
            get { return Get(() => HumidityLabel, WbgtHumidityLabelKey); }
            set { Set(() => HumidityLabel, value); }
        }

        public string HumidityUnit
        {
            get { return Get(() => HumidityUnit, UnitName.GetLocalizedName(Unit.NoUnit)); }
            set { Set(() => HumidityUnit, value); }
        }

        public float Radiation
        {
            get { return Get(() => Radiation, 0.0f); }
            set { Set(() => Radiation, value); }
        }

        public string RadiationLabel
        {
            get { return Get(() => RadiationLabel, WbgtRadiationLabelKey); }
            set { Set(() => RadiationLabel, value); }
        }

        public string RadiationUnit
        {
            get { return Get(() => RadiationUnit, UnitName.GetLocalizedName(Unit.NoUnit)); }
            set { Set(() => RadiationUnit, value); }
        }

        public float Wbgt
        {
            // Like the sensor values, the WBGT index is stored already rounded to two decimals.
            get { return Get(() => Wbgt, 0.0f); }
            set { Set(() => Wbgt, value); }
        }

        public string WbgtLabel
        {
            get { return Get(() => WbgtLabel, WbgtWbgtLabelKey); }
            set { Set(() => WbgtLabel, value); }
        }

        public string WbgtUnit
        {
            get { return Get(() => WbgtUnit, UnitName.GetLocalizedName(Unit.NoUnit)); }
            set { Set(() => WbgtUnit, value); }
        }

        public float WbgtS
        {
            get { return Get(() => WbgtS, 0.0f); }
            set { Set(() => WbgtS, value); }
        }

        public string WbgtSLabel
        {
            // Falls back to the WBGT S resource key when localization fails.
            get { return Get(() => WbgtSLabel, WbgtWbgtSLabelKey); }
            set { Set(() => WbgtSLabel, value); }
        }

        public string WbgtSUnit
        {
            // Set from the WBGT S unit parameter, or from the localized no-unit name when that
            // parameter is absent.
            get { return Get(() => WbgtSUnit, UnitName.GetLocalizedName(Unit.NoUnit)); }
            set { Set(() => WbgtSUnit, value); }
        }
    }
}
