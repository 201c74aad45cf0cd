/*
 * Lets the user choose, separately for normal and vacuum pressure, whether the device reports
 * absolute or relative values, and writes both choices back. Each reference is held as a pair of
 * boolean flags. FillAllList fills both pairs from IPressureMode when Connected turns true on the
 * selected tab or when SelectedIndex reaches this tab. The flag setters mark the view dirty and
 * raise OnValuesChanged only when no load is running, and ReadingData is read and written through
 * a logging wrapper. Apply writes both references whenever anything is dirty, and nothing is
 * written when the view is clean.
 */
using System.ComponentModel.Composition;

using Common.Logging;
using ElnoRex.Interfaces;
using Obbera.Modules.Instrument.Interfaces;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    [Export(typeof(IConfigurationViewModel))]
    [ExportMetadata("ID", "PressureMode")]
    [ExportMetadata("RequiredInterfaces", new[] { typeof(IPressureMode) })]
    public sealed class PresssureModeViewModel : ConfigurationViewModel
    {
        // Device assigned through Device; a device lacking IPressureMode makes the setter throw
        // InvalidCastException. FillAllList and Apply dereference it.
        private IPressureMode _pressureMode;

        private bool _connected;
        private bool _readingData;

        // Set only by flag changes made outside a load, and cleared by a completed load or by
        // Apply.
        private bool _isThisViewDirty;
        // One logger shared by all instances, used to trace flag changes and every access to
        // ReadingData.
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        #region View Connection Properties

        private bool _isNormalAbsolute;
        private bool _isNormalRelative;
        private bool _isVacuumAbsolute;
        private bool _isVacuumRelative;

        public bool IsNormalAbsolute
        {
            get { return _isNormalAbsolute; }
            set
            {
                // During a load the value is stored and PropertyChanged is raised, but the view
                // stays clean and no OnValuesChanged fires. Only a user change counts as an edit.
                _isNormalAbsolute = value;
                if (!ReadingData)
                {
                    Log.Info("IsNormalAbsolute changed");
                    _isThisViewDirty = true;

                    OnValuesChanged();
                }
                OnPropertyChanged("IsNormalAbsolute");
            }
        }

        public bool IsNormalRelative
        {
            get { return _isNormalRelative; }
            set
            {
                _isNormalRelative = value;
                if (!ReadingData)
                {
                    Log.Info("IsNormalRelative changed");
                    _isThisViewDirty = true;
                    
                    OnValuesChanged();
                }
                OnPropertyChanged("IsNormalRelative");
            }
        }

        public bool IsVacuumAbsolute
        {
            get { return _isVacuumAbsolute; }
            set
            {
                // The vacuum pair follows the same rule as the normal pair: dirty marking and
                // OnValuesChanged happen only outside a load.
                _isVacuumAbsolute = value;
                if (!ReadingData)
                {
                    Log.Info("IsVacuumAbsolute changed");
                    _isThisViewDirty = true;
                    OnValuesChanged();
                }
                OnPropertyChanged("IsVacuumAbsolute");
            }
        }

        public bool IsVacuumRelative
        {
            get { return _isVacuumRelative; }
            set
            {
                _isVacuumRelative = value;
                if (!ReadingData)
                {
                    Log.Info("IsVacuumRelative changed");
                    _isThisViewDirty = true;
                    OnValuesChanged();
                }
                OnPropertyChanged("IsVacuumRelative");
            }
        }

        // Every access to _readingData goes through here so that each read and write is logged.
        // Each flag setter reads it once, so every flag change adds a get_ReadingData log line.
        private bool ReadingData
        {
            get
            {
                Log.Info("get_ReadingData " + _readingData);
                return _readingData;
            }
            set
            {
                Log.Info("set_ReadingData " + value);
                _readingData = value;
            }
        }
        #endregion

        /// <summary>
        ///     Standard Constructor
        /// </summary>
        public PresssureModeViewModel()
            : base(ResourceHandler.GetResourceManager())
        {
            ObberaTabItem = new GalteDor.ObberaTabItem { Header = localize["Tab.PressureMode.Text"] };
            var view = new PressureModeView();
            view.DataContext = this;
            ObberaTabItem.Content = view;

            InfoText = localize["Info.PressureMode.Text"];
            _connected = false;
            // Goes through the logging property, so even construction writes a set_ReadingData log
            // line.
            ReadingData = false;
            _isThisViewDirty = false;
        }

        public override ElnoRex.Device Device
        {
            get { return (ElnoRex.Device)(object)_pressureMode; }
            set { _pressureMode = (IPressureMode)value; }
        }

        public override bool Connected
        {
            set
            {
                _connected = value;

                if (!value)
                {
                    return;
                }

                if (ObberaTabItem.IsSelected)
                    FillAllList();
            }
        }


        public override int SelectedIndex
        {
            set
            {
                if (value == ObberaTabItem.TabIndex)
                    FillAllList();

            }
        }

        private void FillAllList()
        {
            if (!_connected)
            {
                return;
            }


            // Returns at once if a load is already running, so nested calls cannot restart it.
            if (ReadingData)
                return;
            ReadingData = true;
            Log.Info("ReadingData true");

            var pressureMode = _pressureMode.NormalPressureMode;

            // Each case sets both flags of the pair, so exactly one of them ends up true. Example:
            // a device normal mode of Relativ gives IsNormalRelative true and IsNormalAbsolute
            // false. Any other value leaves the pair unchanged.
            switch (pressureMode)
            {
                case PressureMode.Absolute:
                    IsNormalAbsolute = true;
                    IsNormalRelative = false;
                    break;
                case PressureMode.Relativ:
                    IsNormalRelative = true;
                    IsNormalAbsolute = false;
                    break;
            }

            // The vacuum reference is read in a separate device call and mapped the same way,
            // independent of the normal result.
            switch (_pressureMode.VacuumPressureMode)
            {
                case PressureMode.Absolute:
                    IsVacuumAbsolute = true;
                    IsVacuumRelative = false;
                    break;
                case PressureMode.Relativ:
                    IsVacuumRelative = true;
                    IsVacuumAbsolute = false;
                    break;
            }

            // The setters skip dirty marking during a load, so this reset only discards edits made
            // before the reload. Those edits have just been overwritten with the device's values.
            _isThisViewDirty = false;
            ReadingData = false;
            Log.Info("ReadingData false");

        }

        #region Overrides of ConfigurationViewModel

        public override bool Apply()
        {
            // A clean view succeeds without any device call. A dirty view while disconnected fails
            // and stays dirty.
            if (!_isThisViewDirty)
                return true;
            if (!_connected)
                return false;

            // Both references are written whenever either pair changed. In each pair Absolute wins
            // if both flags are true, and nothing is written for a pair with neither flag set.
            if (IsNormalAbsolute)
            {
                _pressureMode.NormalPressureMode = PressureMode.Absolute;
            }
            else if (IsNormalRelative)
            {
                _pressureMode.NormalPressureMode = PressureMode.Relativ;
            }

            if (IsVacuumAbsolute)
            {
                _pressureMode.VacuumPressureMode = PressureMode.Absolute;
            }
            else if (IsVacuumRelative)
            {
                _pressureMode.VacuumPressureMode = PressureMode.Relativ;
            }
            _isThisViewDirty = false;

            return true;
        }
        #endregion
    }
}
