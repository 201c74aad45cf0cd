/*
 * Shows the temperature probe type as immersion or surface flags, loads it from the device and
 * writes the user's choice back. Connecting while the tab is shown, or selecting the tab, runs
 * FillAllList. It sets the flag matching the device's Probe value while _readingData is set, so
 * OnValuesChanged is not raised. The flag setters always mark the view dirty, so the load clears
 * that flag when it is done. Apply writes only when something changed and the device is connected.
 */
using Obbera.Base;
using ElnoRex.Interfaces;
using Obbera.Modules.Instrument.Interfaces;
using GalteDor;

namespace Obbera.Modules.Instrument.Alneza.TabPagesConfiguration
{
	[System.ComponentModel.Composition.Export(typeof(IConfigurationViewModel))]
	[System.ComponentModel.Composition.ExportMetadata("ID", "ProbeType")]
	[System.ComponentModel.Composition.ExportMetadata("RequiredInterfaces", new[] { typeof(IProbeType) })]
	public sealed class ProbeTypeViewModel : BaseConfigurationViewModel
	{
		private IProbeType _probeType;
		private bool _connected;
		private bool _readingData;
		private bool _isThisViewDirty;
		private bool _isImmersion;
		private bool _isSurface;

		public ProbeTypeViewModel()
			: base(ResourceHandler.GetResourceManager())
		{
			ObberaTabItem = new ObberaTabItem { Header = localize["Tab.ProbeType.Text"] };
			var view = new ProbeTypeView { DataContext = this };
			ObberaTabItem.Content = view;
			InfoText = localize["Info.ProbeType.Text"];

			_connected = false;
			_readingData = false;
			_isThisViewDirty = false;
		}

		public bool IsImmersion
		{
			get
			{
				return _isImmersion;
			}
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
			get
			{
				return _isSurface;
			}
			set
			{
				_isSurface = value;
				_isThisViewDirty = true;
				if (!_readingData)
					OnValuesChanged();

				OnPropertyChanged("IsSurface");
			}
		}

		public override IDevice Device
		{
			get
			{
				return _probeType as IDevice;
			}
			set
			{
				// The cast throws if the assigned device does not implement IProbeType.
				_probeType = (IProbeType)value;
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

			if (_readingData)
				return;

			_readingData = true;

			// A Probe value other than these two leaves both flags as they were.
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

		public override bool Apply()
		{
			if (!_isThisViewDirty)
				return true;

			// Returning false reports that pending changes could not be written while
			// disconnected.
			if (!_connected)
				return false;

			// Immersion is checked first. With neither flag set, nothing is written, yet the view
			// is still marked clean.
			if (IsImmersion)
			{
				_probeType.Probe = (ProbeTypes.Immersion);
			}
			else if (IsSurface)
			{
				_probeType.Probe = (ProbeTypes.Surface);
			}

			_isThisViewDirty = false;
			return true;
		}
	}
}
