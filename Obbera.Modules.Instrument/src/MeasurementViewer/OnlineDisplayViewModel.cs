/*
 * Turns the protocol's stream of measure data rows into the live display tab. Each row pushed to
 * OnNext is filtered by the channel information and wrapped in a new CurrentMeasurement, and
 * assigning it refreshes the bound view. SelectedDisplayMode switches the protocol between
 * current, minimum, maximum and average values. Zoom is a scale factor persisted in the database
 * config as a whole percentage, read back at construction and written on every change.
 */
using Common.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Obbera.BusinessObjects.Measurement;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using Obbera.Library.Measurement;
using GalteDor;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public class OnlineDisplayViewModel : OnlineViewModel, IObserver<IMeasureDataRow>
    {

        #region Private Fields

        private readonly ObservableProtocol _observableProtocol;
        private int _selectedDisplayMode;

        private CurrentMeasurement _measurement;
        private readonly ChannelFilter _filter;
        private IDatabase _database;
        private readonly Config _config;

        /// <summary>
        /// One dictionary is shared by every CurrentMeasurement built in OnNext, so its contents
        /// outlive each row.
        /// </summary>
        private Dictionary<Unit, string> _cachedUnitText = new Dictionary<Unit, string>();

        #endregion

        #region ctor

        /// <summary>
        /// Instanciates a new OnlineDisplayViewModel
        /// </summary>
        public OnlineDisplayViewModel(ObservableProtocol observableProtocol, ObservableCollection<string> channelInformation, IDatabase database)
            : base(ResourceHandler.GetResourceManager())
        {
            _observableProtocol = observableProtocol;
            // The database must be assigned before Zoom is set below, because the Zoom setter
            // writes to a Config built from it.
            _database = database;
            ObberaTabItem = new ObberaTabItem
            {
                Header = localize["Tab.Display.Text"],
                Content = new OnlineDisplay{DataContext = this}
            };

            // From here on, the protocol pushes rows to the OnNext method below.
            observableProtocol.Subscribe(this);

            _filter = new ChannelFilter(channelInformation);

            _config = new Config(_database);

            var tmpZoom = 100.0f;
            // The stored percentage becomes a factor: "125" gives 1.25. If the text does not
            // parse, TryParse leaves tmpZoom at 0. Setting Zoom here also writes the value
            // straight back to the config.
            float.TryParse(_config.getValue("OnlineDisplay.Zoom", "100"), out tmpZoom);
            this.Zoom = 0.01f * tmpZoom;


        }

        #endregion

        #region public Properties

        public float Zoom
        {
            get {return _zoom;}
            set
            {
                _zoom = value;
                this.OnPropertyChanged("Zoom");
                var config = new Config(_database);
                // The factor is stored as a rounded whole percentage: 1.236 gives 123.6 + 0.5 =
                // 124.1, saved as "124", while 1.234 gives 123.9, saved as "123".
                config.setValue("OnlineDisplay.Zoom", ((int)((100 * value) + 0.5f)).ToString());
            }
        }

        private float _zoom;

        /// <summary>
        /// Get/Set the SelectedDisplayMode
        /// </summary>
        public int SelectedDisplayMode
        {
            get { return _selectedDisplayMode; }
            set
            {
                // Re-selecting the current mode does not resend it to the protocol.
                if(_selectedDisplayMode == value)
                    return;

                _selectedDisplayMode = value;
                ChangeMeasurementMode();
                this.OnPropertyChanged("SelectedDisplayMode");
            }
        }

        private void ChangeMeasurementMode()
        {
            // 3 selects averages, 2 maxima, 1 minima, and 0 or any other value current readings.
            switch (_selectedDisplayMode)
            {
                case 3:
                    _observableProtocol.Averages();
                    break;
                case 2:
                    _observableProtocol.MaximaOnly();
                    break;
                case 1:
                    _observableProtocol.MinimaOnly();
                    break;
                default:
                    _observableProtocol.CurrentValues();
                    break;
            }
        }

        /// <summary>
        /// Get/Set the current Measurement
        /// </summary>
        public CurrentMeasurement Measurement
        {
            get { return _measurement; }
            set
            {
                _measurement = value;
                OnPropertyChanged("Measurement");
            }
        }

        #endregion

        #region Implementation of IObserver<out IMeasureDataRow>

        void IObserver<IMeasureDataRow>.OnNext(IMeasureDataRow value)
        {
            // Each row replaces Measurement with a new object, and that replacement raises
            // PropertyChanged so the view re-renders.
            Measurement = new CurrentMeasurement(_filter.Apply(value), _cachedUnitText);
        }

        void IObserver<IMeasureDataRow>.OnError(Exception error)
        {
        }

        void IObserver<IMeasureDataRow>.OnCompleted()
        {
        }

        #endregion

      
    }
}
