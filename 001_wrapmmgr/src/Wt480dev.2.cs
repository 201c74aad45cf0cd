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

		public void ReadProbeList()
		{
			m_probeListFileNames.Clear();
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
