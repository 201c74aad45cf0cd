/*
 * Wraps a native _TPROCNORMBLOCK record behind an untyped pointer, exposing its float fISOValue,
 * its int dwPhysVal as uint and its wDispUnit. All accessors work on native memory directly,
 * reading 0 and ignoring writes while the pointer is null, and disposal deletes the record once
 * and zeroes the pointer.
 */
using System;
namespace wrapmmgr{
public unsafe class _WTPROCNORMBLOCK : IDisposable
{
	public unsafe void* _m_pData;
	public unsafe float fISOValue 
	{
		get 
		{  
			float __r__=new float();
			_TPROCNORMBLOCK* it = ( _TPROCNORMBLOCK*)this._m_pData;
			if(it != null)
				__r__ = it-> fISOValue;
			return( float)__r__;
		}
		set 
		{ 
			_TPROCNORMBLOCK* it = ( _TPROCNORMBLOCK*)this._m_pData;
			if(it != null)
				it-> fISOValue = ( float)value;
		}
	}
	public unsafe uint dwPhysVal 
	{
		get 
		{  
			// The int read and then the uint return reinterpret bits, so a stored -2 comes back as
			// 4294967294.
			int __r__;
			_TPROCNORMBLOCK* it = ( _TPROCNORMBLOCK*)this._m_pData;
			if(it != null)
				__r__ = ( int)it-> dwPhysVal;
			else
				__r__ = new int();
			return( uint)__r__;
		}
		set 
		{ 
			_TPROCNORMBLOCK* it = ( _TPROCNORMBLOCK*)this._m_pData;
			if(it != null)
				it-> dwPhysVal = ( int)value;
		}
	}
	public unsafe ushort wDispUnit 
	{
		get 
		{  
			ushort __r__=new ushort();
			_TPROCNORMBLOCK* it = ( _TPROCNORMBLOCK*)this._m_pData;
			if(it != null)
				__r__ = it-> wDispUnit;
			return( ushort)__r__;
		}
		set 
		{ 
			_TPROCNORMBLOCK* it = ( _TPROCNORMBLOCK*)this._m_pData;
			if(it != null)
				it-> wDispUnit = ( ushort)value;
		}
	}
	protected unsafe void Cleanup()
	{
		_TPROCNORMBLOCK* ptr = ( _TPROCNORMBLOCK*)this._m_pData;
		if(ptr != null && ptr != (void*)0)
			Module1.delete(ptr);
		this._m_pData = ( void*)0;
	}
	~_WTPROCNORMBLOCK()
	{
		Dispose(false);
	}
	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions] 
	protected virtual unsafe void Dispose(		[System.Runtime.InteropServices.MarshalAs(		System.Runtime.InteropServices.UnmanagedType.U1)]		bool 	Disposing)
	{
		if(Disposing == true) {
			_TPROCNORMBLOCK* ptr = ( _TPROCNORMBLOCK*)this._m_pData;
				if(ptr != null && ptr != (void*)0)
					Module1.delete(ptr);
				this._m_pData = ( void*)0;
		}
		else {
			Cleanup();
		}
	}
	public void Dispose()
	{
		Dispose(true);
		// Suppressing finalization after the pointer is zeroed is harmless: a later finalizer
		// would call Cleanup, find a null pointer and delete nothing.
		GC.SuppressFinalize(this);
	}
}//_WTPROCNORMBLOCK
}
