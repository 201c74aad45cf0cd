/*
 * Runs the instrument's online page and carries a customer emissivity into each measurement start.
 * The constructor copies the connected device's customer setting into EmissivityCustomerSetting,
 * which the page edits through its DataContext. Starting lets the base class decide first and then
 * refuses if EmissivityInputError is set. On success it copies the value both to the device's
 * online setting and to the protocol's optional information.
 */
using System;
using System.Windows.Media;

using Obbera.BusinessObjects.Instrument.Interfaces;
using ElnoRex.Soldalin;
using Obbera.Modules.Interfaces;
using System.Resources;

using Obbera.Base;

namespace Obbera.Modules.Instrument.Soldalin
{
    public class OnlineSoldalinViewModel : OnlineBaseViewModel
    {
        private float emissivityCustomerSetting;

        public OnlineSoldalinViewModel(
            IConnectionInformer connectionInformer,
            IProgramTypeProvider progProvider,
            IArchiveExplorer archiveExplorer,
            BusinessObjects.Measurement.Interfaces.IProtocolManager protocolManager)
            : base(new OnlineControlPanelSoldalin(), connectionInformer, progProvider, archiveExplorer, protocolManager)
        {
            // Read before the DataContext is set; it is 0 when the current device isn't a
            // Soldalin.
            this.EmissivityCustomerSetting = this.ReadEmissivityFromDevice();
            this.Page.DataContext = this;
            var resourceManager = ResourceHandler.ResourceManagerInstance;
            this.EmissivityLabel = Localize.GetText(resourceManager, "Label.Emissivity.Current");
        }

        internal bool EmissivityInputError { get; set; }
        
        public string EmissivityLabel { get; private set; }
        
        public float EmissivityCustomerSetting
        {
            get
            {
                return this.emissivityCustomerSetting;
            }

            set
            {
                // Every assignment clears the error flag, even one within 0.001 of the stored
                // value that changes nothing else.
                this.EmissivityInputError = false;
                
                if (Math.Abs(this.emissivityCustomerSetting - value) > 0.001)
                {
                    this.emissivityCustomerSetting = value;
                    this.OnPropertyChanged("EmissivityCustomerSetting");
                }
            }
        }

        protected override bool Starting()
        {
            bool result = base.Starting();

            // base.Starting always runs first; the error flag can only veto its result.
            result = result && !this.EmissivityInputError;

            if (result)
            {
                var device = this._connectionInformer.CurrentDevice.Device;
                var soldalin = device as ElnoRex.Soldalin.Soldalin;
                // For another device type the start still succeeds, but no emissivity is recorded.
                if (soldalin != null)
                {
                    soldalin.EmissivityOnlineSetting = this.EmissivityCustomerSetting;
                    this._protocolManager.Protocol.OptionalInformations.Emissivity = this.EmissivityCustomerSetting;
                }
            }

            return result;
        }

        public override String GetName()
        {
            return this.localize["Name.InstrumentOnline835.Text"];
        }

        public override ImageSource GetImageSource()
        {
            return new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Instrument.Soldalin;component/images/soldalin.png", UriKind.RelativeOrAbsolute));
        }

        public override int GetIndex()
        {
            return 1250;
        }

		private float ReadEmissivityFromDevice()
        {
			var device = this._connectionInformer.CurrentDevice.Device;
			var soldalin = device as ElnoRex.Soldalin.Soldalin;
			if (soldalin != null)
			{
				return soldalin.EmissivityCustomerSetting;
			}

		    return 0;
		}
    }
}
