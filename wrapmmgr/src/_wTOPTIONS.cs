/*
 * Wraps a native _TOPTIONS record behind an untyped pointer and exposes its three int option words
 * as uint, plus a ushort and two byte fields. Each accessor casts the pointer on every call and
 * reads or writes native memory directly, so changes are visible at once to anything sharing the
 * record. While the pointer is null, getters return 0 and setters do nothing. Disposal deletes the
 * record once and zeroes the pointer.
 */
using System;
namespace wrapmmgr{
public unsafe class _WTOPTIONS : IDisposable
{
	public unsafe void* _m_pData;
	/// <summary>
	/// The uint view reinterprets the int field's bits, so a mask with the top bit set such as
	/// 0x80000000 is stored as -2147483648 and reads back unchanged.
	/// </summary>
	public unsafe uint dwDeviceOptions 
	{
		get 
		{  
			int __r__;
			_TOPTIONS* it = ( _TOPTIONS*)this._m_pData;
			if(it != null)
				__r__ = it-> dwDeviceOptions;
			else
				__r__ = new int();
			return( uint)__r__;
		}
		set 
		{ 
			_TOPTIONS* it = ( _TOPTIONS*)this._m_pData;
			if(it != null)
				it-> dwDeviceOptions = ( int)value;
		}
	}
	public unsafe uint dwProductionOptions 
	{
		get 
		{  
			int __r__;
			_TOPTIONS* it = ( _TOPTIONS*)this._m_pData;
			if(it != null)
				__r__ = it-> dwProductionOptions;
			else
				__r__ = new int();
			return( uint)__r__;
		}
		set 
		{ 
			_TOPTIONS* it = ( _TOPTIONS*)this._m_pData;
			if(it != null)
				it-> dwProductionOptions = ( int)value;
		}
	}
	public unsafe uint dwCountryOption 
	{
		get 
		{  
			int __r__;
			_TOPTIONS* it = ( _TOPTIONS*)this._m_pData;
			if(it != null)
				__r__ = it-> dwCountryOption;
			else
				__r__ = new int();
			return( uint)__r__;
		}
		set 
		{ 
			_TOPTIONS* it = ( _TOPTIONS*)this._m_pData;
			if(it != null)
				it-> dwCountryOption = ( int)value;
		}
	}
	public unsafe ushort wMiscOptions 
	{
		get 
		{  
			ushort __r__=new ushort();
			_TOPTIONS* it = ( _TOPTIONS*)this._m_pData;
			if(it != null)
				__r__ = it-> wMiscOptions;
			return( ushort)__r__;
		}
		set 
		{ 
			_TOPTIONS* it = ( _TOPTIONS*)this._m_pData;
			if(it != null)
				it-> wMiscOptions = ( ushort)value;
		}
	}
	public unsafe byte byOptionCounter 
	{
		get 
		{  
			byte __r__=new byte();
			_TOPTIONS* it = ( _TOPTIONS*)this._m_pData;
			if(it != null)
				__r__ = it-> byOptionCounter;
			return( byte)__r__;
		}
		set 
		{ 
			_TOPTIONS* it = ( _TOPTIONS*)this._m_pData;
			if(it != null)
				it-> byOptionCounter = ( byte)value;
		}
	}
	public unsafe byte byDeviceType 
	{
		get 
		{  
			byte __r__=new byte();
			_TOPTIONS* it = ( _TOPTIONS*)this._m_pData;
			if(it != null)
				__r__ = it-> byDeviceType;
			return( byte)__r__;
		}
		set 
		{ 
			_TOPTIONS* it = ( _TOPTIONS*)this._m_pData;
			if(it != null)
				it-> byDeviceType = ( byte)value;
		}
	}
	protected unsafe void Cleanup()
	{
		_TOPTIONS* ptr = ( _TOPTIONS*)this._m_pData;
		if(ptr != null && ptr != (void*)0)
			Module1.delete(ptr);
		this._m_pData = ( void*)0;
	}
	~_WTOPTIONS()
	{
		Dispose(false);
	}
	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions] 
	protected virtual unsafe void Dispose(		[System.Runtime.InteropServices.MarshalAs(		System.Runtime.InteropServices.UnmanagedType.U1)]		bool 	Disposing)
	{
		// Explicit disposal deletes the record directly; the finalizer route reaches the same
		// delete through Cleanup.
		if(Disposing == true) {
			_TOPTIONS* ptr = ( _TOPTIONS*)this._m_pData;
				if(ptr != null && ptr != (void*)0)
					Module1.delete(ptr);
				this._m_pData = ( void*)0;
		}
		else {
			Cleanup();
		}
	}
	/// <summary>
	/// After Dispose the pointer is zero, so the properties keep working but read 0 and drop writes
	/// instead of throwing.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}//_WTOPTIONS
}
