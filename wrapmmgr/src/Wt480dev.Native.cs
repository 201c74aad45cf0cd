using System;
using System.Collections.Generic;

namespace wrapmmgr
{
	// The other half of the wrapper: the device image is opened through the native mmgrw32 layer (Module1).
	public partial class Wt480dev
	{
		public Wt480dev(string sPath)
		{
			m_sPath = sPath;
			m_probeListFileNames = new List<Wt480ProbeInfo>();
			_Init();
		}

		protected unsafe void _Init()
		{
			_devnative* dev;
			if (Module1.DEV_Open(m_sPath, out dev) >= 0) m_hData = dev;
		}

		/// <summary>Lists the images of the probes the device knows.</summary>
		public void ReadProbeList()
		{
			m_probeListFileNames.Clear();
			Module1.DEV_GetProbeList(m_sPath, m_probeListFileNames);
		}

		private unsafe _eepimg* Image
		{
			get { return m_hData == null ? null : (_eepimg*)((sbyte*)m_hData + 288); }
		}

		private unsafe T Part<T>(string name, T part)
		{
			Module1.DEV_GetPart(Image, name, part);
			return part;
		}

		/// <summary>The owner data the device prints (a copy: the caller disposes it; set and Save to write it).</summary>
		public unsafe _WEEPDEVICEOWNER DeviceOwner
		{
			get { return Part("DeviceOwner", new _WEEPDEVICEOWNER { _m_pData = Module1.Alloc(sizeof(_EEPDEVICEOWNER)) }); }
			set { Module1.DEV_SetPart(Image, "DeviceOwner", value); }
		}

		public unsafe _WEEPENERGYMANGER EnergyManager
		{
			get { return Part("EnergyManager", new _WEEPENERGYMANGER { _m_pData = Module1.Alloc(sizeof(_EEPENERGYMANGER)) }); }
			set { Module1.DEV_SetPart(Image, "EnergyManager", value); }
		}

		public unsafe _WPRINTSETTINGS PrintSettings
		{
			get { return Part("PrintSettings", new _WPRINTSETTINGS { _m_pData = Module1.Alloc(sizeof(_PRINTSETTINGS)) }); }
			set { Module1.DEV_SetPart(Image, "PrintSettings", value); }
		}

		/// <summary>The device's clock; setting it sets the clock at once.</summary>
		public unsafe DateTime SystemTime
		{
			get { return Module1.DEV_GetTime(Image); }
			set { Module1.DEV_SetTime(Image, value); }
		}

		public unsafe DateTime LastService
		{
			get { return Module1.DEV_Get<DateTime>(Image, "LastService"); }
		}

		public unsafe WMmAccuInfo AccuInfo
		{
			get
			{
				return new WMmAccuInfo(Module1.DEV_Get<byte>(Image, "AccuInfo.Type"), Module1.DEV_Get<byte>(Image, "AccuInfo.Capacity"),
					Module1.DEV_Get<float>(Image, "AccuInfo.Voltage"), Module1.DEV_Get<ushort>(Image, "AccuInfo.ChargeCycles"),
					Module1.DEV_Get<byte>(Image, "AccuInfo.ChargeState"), Module1.DEV_Get<float>(Image, "AccuInfo.Temperature"));
			}
		}

		/// <summary>The unit the device shows a physical value in.</summary>
		public unsafe ushort get_ViewUnit(uint physVal)
		{
			return Module1.DEV_Get<ushort>(Image, "ViewUnit." + physVal);
		}

		public unsafe void set_ViewUnit(uint physVal, ushort unit)
		{
			Module1.DEV_Set(Image, "ViewUnit." + physVal, unit);
		}

		/// <summary>The values the device measures now, one per probe channel.</summary>
		public unsafe List<WMmOnlineValue> GetOnlineValues()
		{
			var values = new List<WMmOnlineValue>();
			Module1.DEV_GetOnlineValues(Image, values);
			return values;
		}
	}

	public partial class Wt480Probe
	{
		protected unsafe void _Init()
		{
			_devnative* dev;
			if (Module1.DEV_Open(m_sPath, out dev) >= 0) m_hData = dev;
		}

		public unsafe _WTOPTIONS DeviceOptions
		{
			get { return new _WTOPTIONS { _m_pData = Module1.DEV_GetOptions((_devnative*)m_hData) }; }
		}
	}
}
