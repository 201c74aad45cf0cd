/*
 * Presents the instrument's energy settings (auto-off, backlight time and brightness) as a
 * configuration tab and writes them back to the device. Connecting or selecting the tab copies the
 * device values into bindable properties while _readingData is true, so a load neither runs the
 * range checks nor raises OnValuesChanged. User edits mark the view dirty. Apply then checks the
 * two time fields, pushes every value to the IEnergyManager and saves it.
 */
namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
	using System;
	using System.ComponentModel.Composition;

	using Common.Logging;

	using Obbera.Library.Measurement;
	using ElnoRex.Interfaces;
	using Obbera.Modules.Instrument.Interfaces;

	using GalteDor;

	[ExportMetadata("ID", "EnergyManager")]
	[ExportMetadata("RequiredInterfaces", new Type[] { typeof(IEnergyManager) })]
	[Export(typeof(IConfigurationViewModel))]

	public sealed class EnergyManagerViewModel : BaseConfigurationViewModel
	{
		private static readonly ILog Log = LogManager.GetCurrentClassLogger();

		private IEnergyManager _energyManager;

		private bool _connected;
		private bool _readingData;

		private bool _isThisViewDirty;
		// The validity flags start false and become true only after a setter gets past its range
		// check, which includes every device load because loads skip the check.
		private bool _isBacklightTimeValid;
		private bool _isAutoOffTimeTimeValid;
		private bool _AutoOffFlag;
		private bool _BacklightFlag;
        private string _AutoOffTime;
        private string _BacklightTime;
        private int _Brightness;

		// The EnergyManager view gets this instance as DataContext, so its bindings resolve to the
		// properties below.
		public EnergyManagerViewModel() : base(ResourceHandler.GetResourceManager())
		{
			ObberaTabItem = new ObberaTabItem
			{ 
				Header = localize["Tab.Energy.Text"] 
			};
			EnergyManager e = new EnergyManager()
			{ 
				DataContext = this 
			};
			ObberaTabItem.Content = e;

			InfoText = localize["Info.Energy.Text"];
		}

		public override IDevice Device
		{
			get { return _energyManager as IDevice; }
			// The explicit cast throws InvalidCastException for a device that does not implement
			// IEnergyManager.
			set { _energyManager = (IEnergyManager)value; }
		}

		public override bool Connected
		{
			set
			{
				_connected = value;
				// A disconnect only records the state; a refresh on reconnect happens here only if
				// the tab is already selected, otherwise SelectedIndex triggers it later.
				if (value == false) return;
				if (ObberaTabItem.IsSelected == true) FillAllList();
			}
		}

		public override int SelectedIndex
		{
			set
			{
				if (value == ObberaTabItem.TabIndex) FillAllList();
			}
		}

		// Refreshes all five properties from the device, returning at once when not connected.
		private void FillAllList()
		{
			if (!_connected) return;

			// damit nicht OnChanged ausgefuehrt wird
			_readingData = true;
			
			// With _readingData set, device values are stored unchecked, e.g. an AutoOffTime of
			// "30" is accepted here and marked valid.
			AutoOffFlag = _energyManager.AutoOffFlag;
			AutoOffTime = _energyManager.AutoOffTime;
			BacklightFlag = _energyManager.BacklightFlag;
			BacklightTime = _energyManager.BacklightTime;
			Brightness = _energyManager.Brightness;

			// Wieder rauf setzen
			_readingData = false;

			// Reset last because each setter above has just set the flag.
			_isThisViewDirty = false;
		}

		//AutoOffFlag
		public bool AutoOffFlag
		{
			get { return _AutoOffFlag; }
			set
			{
				_AutoOffFlag = value;
				OnPropertyChanged("AutoOffFlag");
				// PropertyChanged is always raised, but OnValuesChanged only for user edits; dirty
				// is set either way.
				if (!_readingData) OnValuesChanged();
				_isThisViewDirty = true;
			}
		}

		// BacklightFlag
		public bool BacklightFlag
		{
			get { return _BacklightFlag; }
			set
			{
				_BacklightFlag = value;
				OnPropertyChanged("BacklightFlag");
				if (!_readingData) OnValuesChanged();
				_isThisViewDirty = true;
			}
		}

		// AutoOffTime
		public string AutoOffTime
		{
			get { return _AutoOffTime; }
			set
			{
				// User input must parse as an integer from 5 to 20. "12" passes, "25" fails the
				// range, "abc" throws FormatException and is caught, and null converts to 0 and
				// fails; on failure the old value stays and the localized exception reaches the
				// caller.
				if (!_readingData)
				{
					bool error = false;
					try
					{
						if (Convert.ToInt32(value) > 20 || Convert.ToInt32(value) < 5)
						{
							error = true;
						}
					}
					catch
					{
						error = true;
					}

					if (error)
					{
						_isAutoOffTimeTimeValid = false;
						throw new Exception(localize["AutoOff.AllowedTime.Text"]);
					}
				}

				_AutoOffTime = value;
				OnPropertyChanged("AutoOffTime");
				if (!_readingData) OnValuesChanged();
				_isThisViewDirty = true;
				_isAutoOffTimeTimeValid = true;
			}
		}

		// BacklightTime
		public string BacklightTime
		{
			get { return _BacklightTime; }
			set
			{
				if (!_readingData)
				{
					bool error = false;
					try
					{
						// Same scheme as AutoOffTime, with a range of 1 to 10.
						if (Convert.ToInt32(value) > 10 || Convert.ToInt32(value) < 1)
						{
							error = true;
						}
					}
					catch
					{
						error = true;
					}

					if (error)
					{
						_isBacklightTimeValid = false;
                        throw new Exception(localize["Backlight.AllowedTime.Text"]);
					}
				}

				_BacklightTime = value;
				OnPropertyChanged("BacklightTime");
				if (!_readingData) OnValuesChanged();
				_isThisViewDirty = true;
				_isBacklightTimeValid = true;
			}
		}

		// Brightness
		public int Brightness
		{
			get { return _Brightness; }
			set
			{
				// No range check here; Apply narrows the value to a byte.
				_Brightness = value;
				OnPropertyChanged("Brightness");
				if (!_readingData) OnValuesChanged();
				_isThisViewDirty = true;
			}
		}

		public override bool Apply()
		{
			// A clean view counts as success without touching the device; a dirty one needs a
			// connection.
			if (!_isThisViewDirty)
				return true;

			if (!_connected)
			{
				return false;
			}

			// A rejected time edit leaves its flag false, which blocks Apply until a valid value
			// is entered or the data is reloaded.
			if (!_isBacklightTimeValid || !_isAutoOffTimeTimeValid)
			{
				ErrorBox.ShowError(localize.ResourceManager, (int)ErrorNumbers.ValueOutOfRange);
				return false;
			}

			_energyManager.AutoOffFlag = AutoOffFlag;
			_energyManager.AutoOffTime = AutoOffTime;
			_energyManager.BacklightFlag = BacklightFlag;
			_energyManager.BacklightTime = BacklightTime;
			// In the default unchecked context only the low 8 bits survive, e.g. 300 becomes 44;
			// values from 0 to 255 pass unchanged.
			_energyManager.Brightness = (byte)Brightness;

			// Saved once after all five values are set; dirty is cleared only after the save call
			// returns.
			_energyManager.SaveEnergyManager();
			_isThisViewDirty = false;

			return true;
		}

		public string LabelMinute
		{
			get { return UnitName.GetLocalizedName(Unit.minutes); }
		}

		public bool IsRealDevice
		{
			get 
			{
				// False with no device or with a device of type obsator.
				if (Device == null) return false;
				return Device.DeviceType != DeviceType.obsator; 
			}
		}
	}
}
