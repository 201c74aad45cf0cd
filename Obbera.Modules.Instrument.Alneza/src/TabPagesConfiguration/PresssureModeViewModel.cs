/*
 * Shows how pressure is displayed for the normal and vacuum ranges as two pairs of
 * absolute/relative flags, loads them from the device and writes the user's choice back. The host
 * sets Device and Connected. Connecting while the tab is shown, or selecting the tab, runs
 * FillAllList, which sets each pair so that exactly one flag is true. While ReadingData is set,
 * the flag setters neither mark the view dirty nor raise OnValuesChanged, so only user edits count
 * as changes. Every access to ReadingData and every user edit is logged.
 */
using Common.Logging;
using Obbera.Base;
using ElnoRex.Interfaces;
using Obbera.Modules.Instrument.Interfaces;
using GalteDor;

namespace Obbera.Modules.Instrument.Alneza.TabPagesConfiguration
{
	[System.ComponentModel.Composition.Export(typeof(IConfigurationViewModel))]
	[System.ComponentModel.Composition.ExportMetadata("ID", "PressureMode")]
	[System.ComponentModel.Composition.ExportMetadata("RequiredInterfaces", new[] { typeof(IPressureMode) })]
	public sealed class PresssureModeViewModel : BaseConfigurationViewModel
	{
		private static readonly ILog Log = LogManager.GetCurrentClassLogger();

		private IPressureMode _pressureMode;
		private bool _connected;
		private bool _readingData;
		private bool _isThisViewDirty;
		private bool _isNormalAbsolute;
		private bool _isNormalRelative;
		private bool _isVacuumAbsolute;
		private bool _isVacuumRelative;

		public PresssureModeViewModel()
			: base(ResourceHandler.GetResourceManager())
		{
			ObberaTabItem = new ObberaTabItem { Header = localize["Tab.PressureMode.Text"] };
			var view = new PressureModeView { DataContext = this };
			ObberaTabItem.Content = view;
			InfoText = localize["Info.PressureMode.Text"];

			_connected = false;
			ReadingData = false;
			_isThisViewDirty = false;
		}

		public bool IsNormalAbsolute
		{
			get
			{
				return _isNormalAbsolute;
			}
			set
			{
				_isNormalAbsolute = value;
				// Values set by FillAllList arrive here with ReadingData true and are left out of
				// dirty tracking.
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
			get
			{
				return _isNormalRelative;
			}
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
			get
			{
				return _isVacuumAbsolute;
			}
			set
			{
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
			get
			{
				return _isVacuumRelative;
			}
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

		// Wraps _readingData only so that each read and write of the flag is logged.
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

		public override IDevice Device
		{
			get
			{
				return _pressureMode as IDevice;
			}
			set
			{
				// The cast throws if the assigned device does not implement IPressureMode.
				_pressureMode = (IPressureMode)value;
			}
		}

		public override bool Connected
		{
			set
			{
				_connected = value;
				if (!value) // disconnect - do nothing
					return;

				// While the tab is hidden, reading waits until SelectedIndex reports this tab's
				// index.
				if (ObberaTabItem.IsSelected)
					FillAllList();
			}
		}

		public override int SelectedIndex
		{
			set
			{
				if (value == ObberaTabItem.TabIndex)
				{
					FillAllList();
				}
			}
		}

		private void FillAllList()
		{
			if (!_connected)
				return;

			// Guards against a nested load while one is already running.
			if (ReadingData)
				return;

			ReadingData = true;

			Log.Info("ReadingData true");
			if (Device.PressureMode == (int)PressureMode.Relative)
			{
				IsNormalAbsolute = true;
				IsNormalRelative = false;
			}
			else
			{
				IsNormalRelative = true;
				IsNormalAbsolute = false;
			}

			if (Device.VacuumMode == (int)PressureMode.Relative)
			{
				IsVacuumAbsolute = true;
				IsVacuumRelative = false;
			}
			else
			{
				IsVacuumRelative = true;
				IsVacuumAbsolute = false;
			}


			// Reset here as well, even though the setters skip dirty tracking while reading.
			_isThisViewDirty = false;
			ReadingData = false;
			Log.Info("ReadingData false");
		}

		public override bool Apply()
		{
			// With no change since the last load or apply, this counts as success without touching
			// the device.
			if (!_isThisViewDirty)
				return true;

			// Returning false reports that pending changes could not be written while
			// disconnected.
			if (!_connected)
				return false;

			// Each range is written on its own, and absolute is checked first. A range with
			// neither flag set is left unchanged on the device.
			if (IsNormalAbsolute)
			{
				_pressureMode.NormalPressureMode = (PressureMode.Absolut);
			}
			else if (IsNormalRelative)
			{
				_pressureMode.NormalPressureMode = (PressureMode.Relative);
			}

			if (IsVacuumAbsolute)
			{
				_pressureMode.VacuumPressureMode = (PressureMode.Absolut);
			}
			else if (IsVacuumRelative)
			{
				_pressureMode.VacuumPressureMode = (PressureMode.Relative);
			}

			_isThisViewDirty = false;
			return true;
		}
	}
}
