/*
 * Shows whether the instrument measures in normal or combi mode as two boolean choices on a
 * configuration tab, and writes the choice back to the device. When Connected turns true while the
 * tab is selected, or when SelectedIndex reaches this tab, FillAllList reads
 * IMeasureMode.MeasureMode into the flags. It does this with _readingData set, so no
 * OnValuesChanged is raised, and then marks the view clean. User edits set the dirty flag and
 * notify through OnValuesChanged. Apply then writes the selected mode to the device.
 */
using System.ComponentModel.Composition;

using ElnoRex.Interfaces;
using Obbera.Modules.Instrument.Interfaces;

namespace Obbera.Modules.Instrument.TabPagesConfiguration.MeasureMode
{
    [Export(typeof(IConfigurationViewModel))]
    [ExportMetadata("ID", "MeasureMode")]
    [ExportMetadata("RequiredInterfaces", new[] { typeof(IMeasureMode) })]
    public sealed class MeasureModeViewModel : ConfigurationViewModel
    {
        // Device given through the Device property. Assigning a device that does not implement
        // IMeasureMode throws InvalidCastException; FillAllList and Apply need it to be set before
        // they run while connected.
        private IMeasureMode _measureMode;

        private bool _connected;
        // Guards a load in progress: it suppresses OnValuesChanged from the flag setters and makes
        // a nested FillAllList return at once.
        private bool _readingData;

        // Set by both flag setters whether or not a load is running; the reset at the end of
        // FillAllList makes only user edits count.
        private bool _isThisViewDirty;

        #region View Connection Properties

        private bool _isNormalMode;
        private bool _isCombiMode;

        public bool IsNormalMode
        {
            get { return _isNormalMode; }
            set
            {
                _isNormalMode = value;
                _isThisViewDirty = true;
                if (!_readingData)
                    OnValuesChanged();
                OnPropertyChanged("IsNormalMode");
            }
        }

        public bool IsCombiMode
        {
            get { return _isCombiMode; }
            set
            {
                _isCombiMode = value;
                _isThisViewDirty = true;
                if (!_readingData)
                    OnValuesChanged();
                OnPropertyChanged("IsCombiMode");
            }
        }

        #endregion

        /// <summary>
        ///     Standard Constructor
        /// </summary>
        public MeasureModeViewModel()
            : base(ResourceHandler.GetResourceManager())
        {
            ObberaTabItem = new GalteDor.ObberaTabItem { Header = localize["Tab.MeasureMode.Text"] };
            var view = new MeasureModeView();
            view.DataContext = this;
            ObberaTabItem.Content = view;
            
            InfoText = localize["Info.ProbeType.Text"];
            _connected = false;
            _readingData = false;
            _isThisViewDirty = false;
        }

        public override ElnoRex.Device Device
        {
            get { return (ElnoRex.Device)(object)_measureMode; }
            set { _measureMode = (IMeasureMode)value; }
        }

        public override bool Connected
        {
            set
            {
                _connected = value;

                // Losing the connection just stores false; loading and writing are then refused
                // until it becomes true again.
                if (!value)
                {
                    return;
                }

                if (ObberaTabItem.IsSelected)
                    FillAllList();
            }
        }


        // The value is compared with this tab's TabIndex, so only the index of this tab triggers a
        // reload from the device.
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
                

            if (_readingData)
                return;
            _readingData = true;


            // Only the matching flag is set to true; a mode other than Normal or Combi changes
            // neither flag.
            switch (_measureMode.MeasureMode)
            {
                case ElnoRex.Interfaces.MeasureMode.Normal:
                    IsNormalMode = true;
                    IsCombiMode = false;
                    break;
                case ElnoRex.Interfaces.MeasureMode.Combi:
                    IsCombiMode = true;
                    IsNormalMode = false;
                    break;
            }

            _isThisViewDirty = false;
            _readingData = false;

        }

        #region Overrides of ConfigurationViewModel

        public override bool Apply()
        {
            if (!_isThisViewDirty)
                return true;
            // An unchanged view returns true before the connection is checked. A dirty view while
            // disconnected returns false without clearing the dirty state.
            if (!_connected)
                return false;

            // Normal takes precedence when both flags are true. When neither is true, no mode is
            // written but the view still counts as applied.
            if (IsNormalMode)
            {
                _measureMode.MeasureMode = ElnoRex.Interfaces.MeasureMode.Normal;
            }
            else if (IsCombiMode)
            {
                _measureMode.MeasureMode = ElnoRex.Interfaces.MeasureMode.Combi;
            }

            _isThisViewDirty = false;

            return true;
        }
        #endregion
    }
}
