/*
 * Presents the instrument's probe type as two boolean choices on a configuration tab and writes
 * the chosen type back to the device. The device is assigned through Device. Values are loaded in
 * FillAllList whenever Connected becomes true while the tab is selected, or when SelectedIndex
 * matches this tab's index. FillAllList sets the matching flag with _readingData on, so loading
 * raises no OnValuesChanged, and it leaves the view clean. A later user change marks the view
 * dirty, and Apply pushes the choice to IProbeType.Probe.
 */
using System.ComponentModel.Composition;

using ElnoRex.Interfaces;
using Obbera.Modules.Instrument.Interfaces;
using ProbeTypes = ElnoRex.Interfaces.ProbeTypes;

namespace Obbera.Modules.Instrument.TabPagesConfiguration.ProbeType
{
    [Export(typeof(IConfigurationViewModel))]
    [ExportMetadata("ID", "ProbeType")]
    [ExportMetadata("RequiredInterfaces", new[] { typeof(ILanguage) })]
    public sealed class ProbeTypeViewModel : ConfigurationViewModel
    {
        // Device set by the Device property and read by FillAllList and Apply. Both dereference
        // it, so a device must be assigned before either runs while connected. The Device setter
        // throws InvalidCastException if the assigned device does not implement IProbeType.
        private IProbeType _probeType;

        private bool _connected;
        // True while FillAllList copies the device value into the flags. It stops the flag setters
        // from raising OnValuesChanged and stops FillAllList from re-entering itself.
        private bool _readingData;

        // Every flag change sets this, even during a load. FillAllList clears it afterwards, so
        // only changes made outside a load stay pending for Apply.
        private bool _isThisViewDirty;

        #region View Connection Properties

        private bool _isImmersion;
        private bool _isSurface;

        public bool IsImmersion
        {
            get { return _isImmersion; }
            set 
            { 
                _isImmersion = value;
                _isThisViewDirty = true;
                if (!_readingData)
                    OnValuesChanged();
                OnPropertyChanged("IsImmersion");
            }
        }

        public bool IsSurface
        {
            get { return _isSurface; }
            set 
            {
                _isSurface = value;
                _isThisViewDirty = true;
                if (!_readingData)
                    OnValuesChanged();
                OnPropertyChanged("IsSurface");
            }
        }
        #endregion

        /// <summary>
        ///     Standard Constructor
        /// </summary>
        public ProbeTypeViewModel()
            : base(ResourceHandler.GetResourceManager())
        {
            ObberaTabItem = new GalteDor.ObberaTabItem { Header = localize["Tab.ProbeType.Text"] };
            var view = new ProbeTypeView();
            view.DataContext = this;
            ObberaTabItem.Content = view;

            InfoText = localize["Info.ProbeType.Text"];
            _connected = false;
            _readingData = false;
            _isThisViewDirty = false;
        }

        public override ElnoRex.Device Device
        {
            get { return (ElnoRex.Device)(object)_probeType; }
            set { _probeType = (IProbeType)value; }
        }

        public override bool Connected
        {
            set
            {
                _connected = value;

                // A disconnect only records the state; the flags keep their last loaded values.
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
                // Loads only when the selected index equals this tab's own TabIndex; selecting any
                // other tab does nothing here.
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

            
            // A probe value other than these two leaves both flags as they were.
            switch (_probeType.Probe)
            {
                case ProbeTypes.Immersion:
                    IsImmersion = true;
                    IsSurface = false;
                    break;
                case ProbeTypes.Surface:
                    IsSurface = true;
                    IsImmersion = false;
                    break;
            }

            _isThisViewDirty = false;
            _readingData = false;

        }

        #region Overrides of ConfigurationViewModel

        public override bool Apply()
        {
            // With nothing changed, Apply succeeds without touching the device. A change made
            // while disconnected returns false and stays dirty, so a later Apply can still write
            // it.
            if (!_isThisViewDirty)
                return true;
            if (!_connected)
                return false;

            // If neither flag is set, nothing is written, but the view is still marked clean
            // below.
            if (IsImmersion)
            {
                _probeType.Probe = ProbeTypes.Immersion;
            }
            else if (IsSurface)
            {
                _probeType.Probe = ProbeTypes.Surface;
            }
            _isThisViewDirty = false;
            
            return true;
        }
        #endregion
    }
}
