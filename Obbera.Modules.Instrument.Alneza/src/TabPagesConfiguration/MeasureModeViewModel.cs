/*
 * Shows the instrument's measuring mode as two flags, loads it from the device and writes the
 * user's choice back. The host sets Device and Connected. Connecting while the tab is shown, or
 * selecting the tab, then runs FillAllList, which copies the device value into the flags. During
 * that load _readingData suppresses OnValuesChanged, and the dirty flag the setters raise is
 * cleared at the end, so a value just read never counts as a change. Apply writes only when
 * something changed and the device is connected.
 */
using Common.Logging;
using Obbera.Base;
using ElnoRex.Interfaces;
using Obbera.Modules.Instrument.Interfaces;
using GalteDor;

namespace Obbera.Modules.Instrument.Alneza.TabPagesConfiguration
{
	[System.ComponentModel.Composition.Export(typeof(IConfigurationViewModel))]
	[System.ComponentModel.Composition.ExportMetadata("ID", "MeasureMode")]
	[System.ComponentModel.Composition.ExportMetadata("RequiredInterfaces", new[] { typeof(IMeasureMode) })]
	public sealed class MeasureModeViewModel : BaseConfigurationViewModel
	{
		private IMeasureMode _measureMode;
		private bool _connected;
		private bool _readingData;
		private bool _isThisViewDirty;
		private bool _isNormalMode;
		private bool _isCombiMode;

		public MeasureModeViewModel()
			: base(ResourceHandler.GetResourceManager())
		{
			ObberaTabItem = new ObberaTabItem { Header = localize["Tab.MeasureMode.Text"] };
			var view = new MeasureModeView { DataContext = this };
			ObberaTabItem.Content = view;
			InfoText = localize["Info.ProbeType.Text"];

			_connected = false;
			_readingData = false;
			_isThisViewDirty = false;
		}

		public bool IsNormalMode
		{
			get
			{
				return _isNormalMode;
			}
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
			get
			{
				return _isCombiMode;
			}
			set
			{
				_isCombiMode = value;
				_isThisViewDirty = true;
				if (!_readingData)
					OnValuesChanged();

				OnPropertyChanged("IsCombiMode");
			}
		}

		public override IDevice Device
		{
			get
			{
				return _measureMode as IDevice;
			}
			set
			{
				// The cast throws if the assigned device does not implement IMeasureMode.
				_measureMode = (IMeasureMode)value;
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
			if (_readingData)
				return;

			_readingData = true;

			// Example: the device reports CombiMode, so IsCombiMode becomes true. Its setter marks
			// the view dirty but skips OnValuesChanged, and the reset below clears the dirty flag
			// again. Any other mode value leaves both flags unchanged.
			switch (_measureMode.MeasureMode)
			{
				case MeasureMode.Normal:
					IsNormalMode = true;
					IsCombiMode = false;
					break;
				case MeasureMode.Combi:
					IsCombiMode = true;
					IsNormalMode = false;
					break;
			}

			_isThisViewDirty = false;
			_readingData = false;
		}

		public override bool Apply()
		{
			if (!_isThisViewDirty)
				return true;

			// Returning false reports that pending changes could not be written while
			// disconnected.
			if (!_connected)
				return false;

			// Normal is checked first, so it wins if both flags are true. If neither is set,
			// nothing is written, yet the view is still marked clean.
			if (IsNormalMode)
			{
				_measureMode.MeasureMode = MeasureMode.Normal;
			}
			else if (IsCombiMode)
			{
				_measureMode.MeasureMode = MeasureMode.Combi;
			}

			_isThisViewDirty = false;
			return true;
		}
	}
}
