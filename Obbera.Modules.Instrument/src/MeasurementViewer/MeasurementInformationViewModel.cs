/*
 * Copies a protocol's summary into bindable properties for the info tab. Construction and every
 * Stopped event run ReadInformation, which puts a fresh view into the tab and reads instrument,
 * serial number, times, duration, count, remark and emissivity. OnOptionalInformationsChanged,
 * which also runs whenever the optional informations report new values, updates refrigerant,
 * emissivity, pressure mode and remark. The program type fixes once which optional rows are
 * visible, while the emissivity row appears only when it has text. Remark writes straight back to
 * the protocol's Comment.
 */
using System;
using System.Windows;
using Obbera.BusinessObjects.Measurement;
using Obbera.BusinessObjects.Measurement.Interfaces;
using GalteDor;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    /// <summary>
    /// ViewModel that makes available the information of a measurement.
    /// </summary>
    public class MeasurementInformationViewModel : OnlineViewModel
    {
        #region Private Fields
        private readonly IProtocol _protocol;
        private Obbera.Base.ProgramType programType;
        private string _remark;
        private string _instrument;
        private string _serialNumber;
        private DateTime _start;
        private DateTime _end;
        private string _emissivityRange;
        private TimeSpan _duration;
        private int _count;
        private Visibility countVisibility;
        private string _pressureMode;
        private Visibility pressureModeVisibility;
        private string _refrigerant;
        private Visibility refrigerantModeVisibility;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of <see langword="MeasurementInformationViewModel"/>.
        /// 
        /// Attaches to the protocol stop, to refresh the displayed data.
        /// </summary>
        public MeasurementInformationViewModel(IProtocol protocol, Obbera.Base.ProgramType currentProgramType)
            : base(ResourceHandler.GetResourceManager())
        {
            // This runs before the protocol is stored, because it only sets the row visibilities.
            SetProgramType(currentProgramType);
            _protocol = protocol;
            // Reading again after a stop refreshes the end time, duration and count, which may
            // only be final then.
            _protocol.Stopped += OnProtocolStopped;
            _protocol.OptionalInformations.ValuesChanged += OnOptionalInformationsChanged;

            // The tab starts without content; ReadInformation supplies it.
            ObberaTabItem = new ObberaTabItem { Header = localize["Tab.Info.Text"] };

           
            ReadInformation();
        }

        private void SetProgramType(Base.ProgramType programTypeToSet)
        {
            programType = programTypeToSet;

            // Climatic programs hide the count, pressure mode and refrigerant rows; every other
            // program type shows them.
            if (programType == Base.ProgramType.climatic)
            {
                CountVisibility = Visibility.Collapsed;
                PressureModeVisibility = Visibility.Collapsed;
                RefrigerantVisibility = Visibility.Collapsed;
            }
            else
            {
                CountVisibility = Visibility.Visible;
                PressureModeVisibility = Visibility.Visible;
                RefrigerantVisibility = Visibility.Visible;
            }

        
        }
        #endregion

        #region private methods

        private void OnProtocolStopped(object sender, EventArgs e)
        {
            ReadInformation();
        }
        #endregion

        #region public properties

        /// <summary>
        /// Get/Set the Remark
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set
            {
                _remark = value;
                // The remark box updates on every keystroke, so each edit reaches the protocol's
                // Comment immediately.
                _protocol.Comment = _remark;
                OnPropertyChanged("Remark");
            }
        }

        /// <summary>
        /// Get/Set the Instrument
        /// </summary>
        public string Instrument
        {
            get { return _instrument; }
            set
            {
                _instrument = value;
                OnPropertyChanged("Instrument"); }

        }

        /// <summary>
        /// Get/Set the SerialNumber
        /// </summary>
        public string SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                _serialNumber = value;
                OnPropertyChanged("SerialNumber"); }
        }

        /// <summary>
        /// Get/Set the Start
        /// </summary>
        public DateTime Start
        {
            get { return _start; }
            set { _start = value; OnPropertyChanged("Start"); }
        }

        /// <summary>
        /// Get/Set the End
        /// </summary>
        public DateTime End
        {
            get { return _end; }
            set { _end = value; OnPropertyChanged("End"); }
        }

        public string EmissivityRange
        {
            get
            {
                return _emissivityRange;
            }

            set
            {
                _emissivityRange = value;
                OnPropertyChanged(() => EmissivityRange);
                // EmissivityVisibility is derived from this value, so it is announced together
                // with it.
                OnPropertyChanged(()=> EmissivityVisibility);
            }
        }

        /// <summary>
        /// Gets/Sets the Duration
        /// </summary>
        public TimeSpan Duration
        {
            get { return _duration; }
            set
            {
                _duration = value;
                OnPropertyChanged(() => Duration);
                OnPropertyChanged(() => DurationAsString);
            }
        }

        public string DurationAsString
        {
            get
            {
                // The first field holds total hours, so durations over a day keep counting. For
                // example, 1 day 2 h 3 min 4 s gives 26:03:04, and "00" pads to at least two
                // digits, so 101 hours prints all three.
                int days = Duration.Days * 24 + Duration.Hours;
                return String.Format("{0:00}:{1:00}:{2:00}", days, Duration.Minutes, Duration.Seconds);
            }
        }

        /// <summary>
        /// Get/Set the Count
        /// </summary>
        public int Count
        {
            get { return _count; }
            set { _count = value; OnPropertyChanged("Count"); }
        }


        public Visibility CountVisibility {
            get { return countVisibility; }
            set
            {
                // A change is raised only when the value really differs; the pressure-mode and
                // refrigerant visibilities follow the same rule.
                if (countVisibility != value) {
                    countVisibility = value;
                    OnPropertyChanged(() => CountVisibility);
                }
            }
        }
        public Visibility EmissivityVisibility
        {
            get
            {
                // The row is hidden for null or empty text and shown otherwise.
                if(string.IsNullOrEmpty(EmissivityRange))
                    return Visibility.Collapsed;

                return Visibility.Visible;              
            }
            
        }

        /// <summary>
        /// Get/Set the PressureMode
        /// </summary>
        public string PressureMode
        {
            get { return _pressureMode; }
            set
            {
                _pressureMode = value;
                OnPropertyChanged(() => PressureMode);
            }
        }

        public Visibility PressureModeVisibility
        {
            get { return pressureModeVisibility; }
            set
            {
                if (pressureModeVisibility != value)
                {
                    pressureModeVisibility = value;
                    OnPropertyChanged(() => PressureModeVisibility);
                }
            }
        }

        /// <summary>
        /// Get/Set the Refrigerant
        /// </summary>
        public string Refrigerant
        {
            get { return _refrigerant; }
            set
            {
                _refrigerant = value;
                OnPropertyChanged(() => Refrigerant);
            }
        }

        public Visibility RefrigerantVisibility
        {
            get { return refrigerantModeVisibility; }
            set
            {
                if (refrigerantModeVisibility != value)
                {
                    refrigerantModeVisibility = value;
                    OnPropertyChanged(() => RefrigerantVisibility);
                }
            }
        }

        private void ReadInformation()
        {
            // Each call creates a new view with this object as its DataContext and replaces the
            // tab content.
            ObberaTabItem.Content = new MeasurementInformation { DataContext = this };

            Instrument = _protocol.Instrument;
            SerialNumber = _protocol.SerialNumber;
            Start = _protocol.StartTime;
            End = _protocol.EndTime;
            // For example, a start of 10:00:00 and an end of 11:30:15 give 01:30:15.
            Duration = _protocol.EndTime - _protocol.StartTime;
            Count = _protocol.MeasureDataRows.Count;
            // Assigning Remark also writes the same text back to the protocol's Comment.
            Remark = _protocol.Comment;
            // This direct assignment can also clear the value. The handler called next sets it
            // only when it is non-empty, so without this line an empty range would leave an
            // earlier value and its row visible.
            EmissivityRange = _protocol.OptionalInformations.EmissivityRange;

            OnOptionalInformationsChanged(this, EventArgs.Empty);
        }

        private void OnOptionalInformationsChanged(object sender, EventArgs e)
        {
            // Refrigerant and emissivity are overwritten only with non-empty text, so an earlier
            // value stays when the new one is empty.
            if (!string.IsNullOrEmpty(_protocol.OptionalInformations.Refrigerant))
            {
                Refrigerant = _protocol.OptionalInformations.Refrigerant;
            }

            if (!string.IsNullOrEmpty(_protocol.OptionalInformations.EmissivityRange))
            {
                EmissivityRange = _protocol.OptionalInformations.EmissivityRange;
            }

            // A pressure mode other than Absolut or Relativ leaves the previous label unchanged.
            switch (_protocol.OptionalInformations.PressureMode)
            {
                case Obbera.BusinessObjects.Measurement.Interfaces.PressureMode.Absolut:
                    {
                        //Druckmess-Modus: p abs
                        PressureMode = localize["Label.PressureModePAbs.Text"];
                        break;
                    }
                case Obbera.BusinessObjects.Measurement.Interfaces.PressureMode.Relativ:
                    {
                        //Druckmess-Modus: p rel
                        PressureMode = localize["Label.PressureModePRel.Text"];
                        break;
                    }
            }


            // The remark is re-read from the protocol on every optional-information change, and
            // that also writes it back to the protocol's Comment.
            Remark = _protocol.Comment;

        }
        #endregion
    }
}
