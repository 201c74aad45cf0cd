/*
 * Wraps a native device data block reached through m_hData and exposes its settings as properties.
 * Every property computes the same sub-record pointer, m_hData plus 288 bytes, casts it to
 * _eepimg* and hands it to a Module1 accessor. When m_hData is null the properties pass a null
 * pointer, while Save skips the call. The Probe indexer refreshes the probe list through
 * ReadProbeList and builds a fresh Wt480Probe from the matching Wt480ProbeInfo. _Exit releases
 * both records at offsets 0 and 288, frees the block and nulls m_hData, so a later call finds
 * nothing to release.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace wrapmmgr
{
	public enum E_DAMPINGTYPE : int
	{
		DT_NUM_MEAS_VALUES = 1,
		DT_NUM_SECONDS = 0
	}
	public enum E_GEOMETRYTYPE : int
	{
		GT_SQUARE = 3,
		GT_RECTANGLE = 2,
		GT_NO_GEOMETRY = 1,
		GT_CIRCLE = 0
	}
	public enum E_HOLEPOSITION : int
	{
		LEFT = 3,
		BOTTOM = 2,
		RIGHT = 1,
		TOP = 0
	}
	public enum _WE_MEASPROGSTARTCRITERIA : int
	{
		MPSC_DATETIME = 1,
		MPSC_MANUAL = 0
	}
	public enum _WE_MEASPROGENDCRITERIA : int
	{
		MPEC_NUM_VALUES = 3,
		MPEC_DURATION = 2,
		MPEC_DATETIME = 1,
		MPEC_MANUAL = 0
	}
	public enum _WE_MEASPROGTYPE : int
	{
		MPT_TIME_TRIGGER = 2,
		MPT_TRIGGER = 1,
		MPT_TIME = 0
	}
	public enum _WE_EMeasValWBGT : int
	{
		TEMP_WBGTS = 4,
		TEMP_WBGT = 3,
		TEMP_HUMIDITY = 2,
		TEMP_AMBIENT = 1,
		TEMP_RADIATION = 0
	}
	/// <summary>
	/// Same names and values as E_HOLEPOSITION, so a value can be cast between the two enums
	/// without change.
	/// </summary>
	public enum _W_HOLEPOSITION : int
	{
		LEFT = 3,
		BOTTOM = 2,
		RIGHT = 1,
		TOP = 0
	}
	public enum _WE_EMeasValPMVPPD : int
	{
		PMV_VELOCITY = 3,
		PMV_HUMIDITY = 2,
		PMV_TEMP_AMBIENT = 1,
		PMV_TEMP_RADIATION = 0
	}

	public partial class Wt480dev : IDisposable
    {
        protected string m_sPath;
        /// <summary>
        /// Owned native block. _Exit reads it as _devnative with a second record at byte 288,
        /// releases it and sets the pointer back to null.
        /// </summary>
        protected unsafe void *m_hData;

        /// <summary>
        /// Filled by ReadProbeList; the Probe indexer indexes into it after each refresh.
        /// </summary>
        protected List<Wt480ProbeInfo> m_probeListFileNames;
        protected bool _simulateDevice;
        protected System.ValueType _simulateTime;

        /// <summary>
        /// Both exit callbacks only run _Exit, which nulls m_hData. Whichever of them or Dispose
        /// runs later therefore finds nothing left to release.
        /// </summary>
        private unsafe void ExitCallback()
        {
            this._Exit();
        }

        private unsafe void ExitCallback2()
        {
            this._Exit();
        }

        /// <summary>
        /// Starts with -2147467259 as its result and keeps that value when no native block is held.
        /// Otherwise it returns whatever Module1.fx gives for the record at offset 288.
        /// </summary>
        public unsafe int Save()
        {
            _eepimg *ptr;
            void *ptr1;
            int num = -2147467259;
            ptr1 = this.m_hData;
            if (ptr1 != null)
            {
                ptr = (_eepimg *)((ptr1 != null) ? ((sbyte*)ptr1 + 288) : IntPtr.Zero.ToPointer());
                if (ptr != null)
                {
                    num = Module1.fx(ptr);
                }
            }
            return num;
        }

        /// <summary>
        /// Reads and writes go straight to the native record on every access, as with all settings
        /// properties here; nothing is cached on the managed side. The setter passes the string
        /// along with the constant 41 to Module1.gc.
        /// </summary>
        public unsafe string Sysname
        {
            get
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                return Module1.gb((_eepimg *)ptr1);
            }
            set
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                Module1.gc((_eepimg *)ptr1, value, (uint)41);
            }
        }

        public unsafe string AliasName
        {
            get
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                return Module1.gd((_eepimg *)ptr1, (uint)0);
            }
            set
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                Module1.ge((_eepimg *)ptr1, value, (uint)9, (uint)0);
            }
        }

        /// <summary>
        /// Read-only, with no setter, like TimeFormat further down.
        /// </summary>
        public unsafe byte byNumOfRows
        {
            get
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                return Module1.gf((_eepimg *)ptr1);
            }
        }

        public unsafe byte PasswordActive
        {
            get
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                return Module1.gp((_eepimg *)ptr1, (uint)0);
            }
            set
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                Module1.gq((_eepimg *)ptr1, value, (uint)0);
            }
        }

        public unsafe string Password
        {
            get
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                return Module1.gr((_eepimg *)ptr1, (uint)0);
            }
            set
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                Module1.gs((_eepimg *)ptr1, value, (uint)8, (uint)0);
            }
        }

        public unsafe ushort Language
        {
            get
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                return Module1.gt((_eepimg *)ptr1, (uint)0);
            }
            set
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                Module1.gu((_eepimg *)ptr1, value, (uint)0);
            }
        }

        public unsafe byte ISO_US
        {
            get
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                return Module1.gv((_eepimg *)ptr1, (uint)0);
            }
            set
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                Module1.gw((_eepimg *)ptr1, value, (uint)0);
            }
        }

        public unsafe ushort PrbUsrStgsFlags
        {
            get
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                return Module1.gg((_eepimg *)ptr1, (uint)0);
            }
            set
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                Module1.gh((_eepimg *)ptr1, value, (uint)0);
            }
        }

        public unsafe string ActiveMeasPoint
        {
            get
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                return Module1.gi((_eepimg *)ptr1, (uint)0);
            }
            set
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                Module1.gj((_eepimg *)ptr1, value, (uint)260, (uint)0);
            }
        }

        public unsafe byte DateFormat__byDateOrder
        {
            get
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                return Module1.gk((_eepimg *)ptr1, (uint)0);
            }
            set
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                Module1.gl((_eepimg *)ptr1, value, (uint)0);
            }
        }

        public unsafe ushort DateFormat__Separator
        {
            get
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                return Module1.gm((_eepimg *)ptr1, (uint)0);
            }
            set
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                Module1.gn((_eepimg *)ptr1, value, (uint)0);
            }
        }

        public unsafe byte TimeFormat
        {
            get
            {
                void *ptr = this.m_hData;
                void *ptr1;
                if (ptr != null)
                {
                    ptr1 = (void *)((sbyte *)ptr + 288);
                }
                else
                {
                    ptr1 = IntPtr.Zero.ToPointer();
                }
                return Module1.go((_eepimg *)ptr1);
            }
        }

        /// <summary>
        /// IndexerName gives the indexer the metadata name Probe instead of Item. Every access
        /// reruns ReadProbeList and allocates a new Wt480Probe, so two reads of one index give
        /// distinct objects. An index at or past Count returns null, but a negative index is not
        /// caught, and the List indexer throws ArgumentOutOfRangeException.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Probe")]
        public Wt480Probe this[int index]
        {
            [STAThread]
            get
            {
                this.ReadProbeList();
                if (index >= this.m_probeListFileNames.Count)
                {
                    return null;
                }
                Wt480ProbeInfo item = this.m_probeListFileNames[index];
                return new Wt480Probe(item.FileName, item.SerialNumber, item.DeviceID, item.FirmwareVersion,
                    item.BuildNumber);
            }
        }

        /// <summary>
        /// U1 marshals the bool as one byte; the getter and setter only read and write the field.
        /// </summary>
        public bool SimulateDevice
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this._simulateDevice;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                this._simulateDevice = value;
            }
        }

        /// <summary>
        /// Releases the native block in a fixed order. The block holds two records of one layout:
        /// one at offset 0 and the _eepimg at offset 288. For each record, a nonzero handle at +0
        /// goes to Module1.lj and a nonzero id at +8 goes to IDClose, each zeroed afterwards.
        /// RAMDSK_UnLoadDriver then gets the address at +12, and the byte at +28 and the int at +4
        /// are cleared.
        /// </summary>
        protected unsafe void _Exit()
        {
            _devnative *device = (_devnative *)this.m_hData;
            if (device != null)
            {
                _eepimg *image;
                uint imageId;
                uint imageHandle;
                uint deviceId;
                // Zeroing each field right after closing it means that if a later step throws, a
                // retry skips what was already closed.
                if ((*(int *)device) != 0)
                {
                    Module1.lj((uint)(*(int *)device));
                    *(int *)device = 0;
                }
                deviceId = (uint)(*(int *)((sbyte *)device + 8));
                if (deviceId != 0)
                {
                    Module1.IDClose(deviceId);
                    *(int *)((sbyte *)device + 8) = 0;
                }
                Module1.RAMDSK_UnLoadDriver((sbyte *)device + 12);
                *((sbyte *)device + 28) = 0;
                *(int *)((sbyte *)device + 4) = 0;
                image = (_eepimg *)((sbyte *)device + 288);
                imageHandle = (uint)(*(int *)image);
                if (imageHandle != 0)
                {
                    Module1.lj((uint)(*(int *)image));
                    *(int *)image = 0;
                }
                imageId = (uint)(*(int *)((sbyte *)image + 8));
                if (imageId != 0)
                {
                    Module1.IDClose(imageId);
                    *(int *)((sbyte *)image + 8) = 0;
                }
                Module1.RAMDSK_UnLoadDriver((sbyte *)image + 12);
                *((sbyte *)image + 28) = 0;
                *(int *)((sbyte *)image + 4) = 0;
                // The block reaches Module1.fz only after both records are cleared, and delete
                // then frees it. Nothing may use the old pointer after this point.
                Module1.fz(device);
                Module1.@delete(device);
            }
            // This runs even when m_hData was already null, so a repeated _Exit simply finds null
            // and skips every release.
            this.m_hData = IntPtr.Zero.ToPointer();
        }

        /// <summary>
        /// Both branches call _Exit, so disposing with either flag releases the native block the
        /// same way.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (!disposing)
            {
                this._Exit();
                return;
            }
            else
            {
                this._Exit();
                return;
            }
        }

        /// <summary>
        /// GC.SuppressFinalize tells the runtime not to run a finalizer for this object once the
        /// block has been released.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
