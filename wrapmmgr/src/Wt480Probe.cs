/*
 * Wraps a native probe record for managed callers. The constructor stores the caller's path and
 * identity values and then calls _Init. The accessors read and write through the unmanaged block
 * in m_hData, mostly through the image at byte offset 288 inside it. _Exit tears that block down
 * and nulls m_hData; it runs from both Dispose and the finalizer, and its null check makes a
 * second run do nothing. WMmOnlineValue and WMmAccuInfo only hold values fixed by their
 * constructors.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace wrapmmgr
{
	public partial class Wt480Probe : IDisposable
	{
		protected uint		  _serialNumber;
		protected UInt16  _pwDeviceID;		
		protected UInt16  _pwFirmwareVersion;	
		protected UInt16  _pwBuildNumber;		
		protected string m_sPath;
		protected unsafe void* _m_pData;
		/// <summary>
		/// Native block owned by this object, and every image accessor derives its pointer from it.
		/// It is null after _Exit has freed it.
		/// </summary>
		protected unsafe void* m_hData;

		unsafe public Wt480Probe(string sPath, uint serialNumber, UInt16 deviceID, UInt16 firmwareVersion, UInt16 buildNumber)
		{
			m_sPath		= sPath;
			m_hData		= null;
			_serialNumber = serialNumber;
			_pwDeviceID = deviceID;
			_pwFirmwareVersion = firmwareVersion;
			_pwBuildNumber = buildNumber;
			// _Init is called last, once the path and every identity field hold the constructor's
			// values.
			_Init();
		}
	
		/// <summary>
		/// Frees the native block when Dispose was never called; Dispose suppresses this call.
		/// </summary>
		~Wt480Probe()
		{
			_Exit();
		}


		/// <summary>
		/// Both branches run _Exit, so explicit disposal and finalization release the native block
		/// the same way.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if( disposing )
				_Exit();
			else
			{
				this._Exit();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Keeps the finalizer from running _Exit again on a block Dispose has already
			// released.
			GC.SuppressFinalize(this);
		}

		unsafe public int Save()
		{
			// Starts as the failure code 0x80004005, which is returned unchanged when m_hData is
			// null.
			int hr = unchecked((int)0x80004005);
			void* p = m_hData;
			_eepimg* pimg;
			if( null != p )
			{
				// The image lies 288 bytes into the native block; its address goes to Module1.fx
				// and that call's result becomes the return value.
				pimg = (_eepimg*)((byte*)p + 288);
				if( null != pimg ) hr = Module1.fx( pimg );
			};
			return hr;
		}

		unsafe public _WE_DEVICETYPES ProbeType
		{
			get
			{
				// Reads the byte at offset 15 of the options block from DeviceOptions and casts it
				// to _WE_DEVICETYPES; with no options data the result is enum value 0.
				_WTOPTIONS wOption = DeviceOptions; 
				_TOPTIONS* pTemp;
				byte devicetype = 0;
				pTemp = (_TOPTIONS*)wOption._m_pData;
				if(pTemp != null)
				{
					devicetype	= *( (byte*)pTemp + 15);
				}
				return (_WE_DEVICETYPES)devicetype;
			}
		}

		public string ProbeFilePath
		{
			get { return m_sPath;  }
		}

		unsafe public byte byNumOfRows
		{
			get 
			{
				void* p = m_hData;
				_eepimg* pimg;
				// A null block yields a null image pointer rather than null plus 288, so
				// Module1.gf gets null instead of the non-null address 0x120.
				if( null == p ) pimg = null; else
					pimg = (_eepimg*)((byte*)p + 288);
				return Module1.gf( pimg );
			}
		}

		unsafe public string AliasName
		{
			get { 
				void* p = m_hData;
				_eepimg* pimg;
				if( null == p ) pimg = null; else
					pimg = (_eepimg*)((byte*)p + 288);
				return Module1.gd( pimg, 0 );
				}
			set {
				void* p = m_hData;
				_eepimg* pimg;
				if( null == p ) pimg = null; else
					pimg = (_eepimg*)((byte*)p + 288);
				// Hands value to Module1.ge together with an image pointer built the same way as
				// in the getter.
				Module1.ge( pimg, value, 9, 0 );
			}
		}

		public uint Serialnumber
		{
			get { return _serialNumber; }
		}

		public UInt16 DeviceID
		{
			get { return _pwDeviceID; }
		}

		public UInt16 FirmwareVersion
		{
			get { return _pwFirmwareVersion; }
		}

		public UInt16 FirmwareBuildNumber
		{
			get { return _pwBuildNumber; }
		}

		unsafe public UInt16 PrbUsrStgsFlags
		{
			get { 
				void* p = m_hData;
				_eepimg* pimg;
				if( null == p ) pimg = null; else
					pimg = (_eepimg*)((byte*)p + 288);				
				return Module1.gg( pimg, 0 );
			}
			set {
				void* p = m_hData;
				_eepimg* pimg;
				if( null == p ) pimg = null; else
					pimg = (_eepimg*)((byte*)p + 288);
				Module1.gh( pimg, value, 0 ); }
		}

		/// <summary>
		/// Releases the block in a fixed order. For each image (offset 0 and offset 288), a nonzero
		/// first int goes to Module1.lj and a nonzero int at byte 8 goes to Module1.IDClose.
		/// Module1.RAMDSK_UnLoadDriver then gets the bytes at offset 12, and the byte at 28 and the
		/// int at 4 are cleared. Module1.fz and Module1.delete run only after both images, because
		/// the images live inside the block.
		/// </summary>
		unsafe protected void _Exit()
		{
			_devnative* ptr = (_devnative*)m_hData;

			if( null != ptr )
			{
				_eepimg* pimg;
				uint uval;

				/* _devimg1 */
				uval = (uint)*((int*)ptr); 
				// Each handle is zeroed right after release, so a repeated pass over the same
				// block skips it.
				if( 0 != uval ) 
				{ 
					Module1.lj( uval ); 
					*((int*)ptr) = 0;
				}

				uval = (uint)*((int*)((byte*)ptr + 8));   
				if( uval != 0 ) 
				{ 
					Module1.IDClose( uval ); 
					*((int*)((byte*)ptr + 8)) = 0;
				}

				Module1.RAMDSK_UnLoadDriver( (sbyte*)((byte*)ptr + 12) );
				*((byte*)ptr+28) = 0;
				*((int*)ptr + 1) = 0;

				/* _devimg2 */
				pimg = (_eepimg*)((byte*)ptr + 288);

				uval = (uint)*((int*)pimg); 
				if( 0 != uval ) 
				{ 
					Module1.lj( uval ); 
					*((int*)pimg) = 0;
				}

				uval = (uint)*((int*)((byte*)pimg + 8));   
				if( uval != 0 ) 
				{ 
					Module1.IDClose( uval ); 
					*((int*)((byte*)pimg + 8)) = 0;
				}

				Module1.RAMDSK_UnLoadDriver( (sbyte*)((byte*)pimg + 12) );
				*((byte*)pimg+28) = 0;
				*((int*)pimg + 1) = 0;

				/* _devnative */
				Module1.fz( ptr );
				Module1.delete( ptr );

			};

			// With m_hData null, later _Exit calls do nothing and the image accessors pass null
			// on.
			m_hData = null;
		}
	};

	/// <summary>
	/// One reading as passed to the constructor: value, unit, exponent, the PhysValId number and
	/// the serial number. None of them can change afterwards.
	/// </summary>
	public class WMmOnlineValue
	{
		protected float			_value;
		protected Int16 _unit;
		protected Int16 _exponent;
		protected uint	_physVal;
		protected uint	_serialNumber;

		public WMmOnlineValue(float value, Int16 unit, Int16 exponent, uint physval, uint serialNumber)
		{
			_value = value;
			_unit = unit;
			_exponent = exponent;
			_physVal = physval;
			_serialNumber = serialNumber;
		}

		public float Value
		{
			get { return _value; }
		}

		public Int16 Unit
		{
			get { return _unit; }
		}

		public Int16 Exponent
		{
			get { return _exponent; }
		}

		public uint PhysValId
		{
			get { return _physVal; }
		}

		public uint SerialNumber
		{
			get { return _serialNumber; }
		}
	};

	/// <summary>
	/// Holds the six values passed to the constructor; the getters return them unchanged and
	/// nothing alters them later.
	/// </summary>
	public class WMmAccuInfo
	{
		protected byte		_pbyType;
		protected byte		_pbyCapacity;
		protected float		_pfVoltage;
		protected UInt16	_pwChargeCycles;
		protected byte		_pbyChargeState;
		protected float		_pfTemp;

		public WMmAccuInfo(byte pbyType,byte pbyCapacity,float pfVoltage,UInt16 pwChargeCycles,byte pbyChargeState,float pfTemperature)
		{
			_pbyType = pbyType;
			_pbyCapacity = pbyCapacity;
			_pfVoltage = pfVoltage;
			_pwChargeCycles = pwChargeCycles;
			_pbyChargeState = pbyChargeState;
			_pfTemp = pfTemperature;
		}

		public float Voltage
		{
			get { return _pfVoltage; }
		}

		public byte Type
		{
			get { return _pbyType; }
		}

		public byte Capacity
		{
			get { return _pbyCapacity; }
		}

		public UInt16 ChargeCycles
		{
			get { return _pwChargeCycles; }
		}

		public byte ChargeState
		{
			get { return _pbyChargeState; }
		}

		public float Temperature
		{
			get { return _pfTemp; }
		}
	};
}
