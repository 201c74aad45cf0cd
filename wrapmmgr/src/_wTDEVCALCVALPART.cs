/*
 * Wraps a native _TDEVCALCVALPART record behind an untyped pointer and exposes its dwSerial and
 * dwPhysVal fields as uint properties. Reads and writes go directly to native memory, yielding 0
 * and dropping writes while the pointer is null; disposal deletes the record once and zeroes the
 * pointer.
 */
using System;
namespace wrapmmgr{
public unsafe class _WTDEVCALCVALPART : IDisposable
{
	public unsafe void* _m_pData;
	/// <summary>
	/// Stored as int and exposed as uint, so values above 2147483647 are kept by bit pattern:
	/// setting 4294967295 stores -1, which reads back as 4294967295.
	/// </summary>
	public unsafe uint dwSerial 
	{
		get 
		{  
			int __r__;
			_TDEVCALCVALPART* it = ( _TDEVCALCVALPART*)this._m_pData;
			if(it != null)
				__r__ = it-> dwSerial;
			else
				__r__ = new int();
			return( uint)__r__;
		}
		set 
		{ 
			_TDEVCALCVALPART* it = ( _TDEVCALCVALPART*)this._m_pData;
			if(it != null)
				it-> dwSerial = ( int)value;
		}
	}
	public unsafe uint dwPhysVal 
	{
		get 
		{  
			int __r__;
			_TDEVCALCVALPART* it = ( _TDEVCALCVALPART*)this._m_pData;
			if(it != null)
				__r__ = it-> dwPhysVal;
			else
				__r__ = new int();
			return( uint)__r__;
		}
		set 
		{ 
			_TDEVCALCVALPART* it = ( _TDEVCALCVALPART*)this._m_pData;
			if(it != null)
				it-> dwPhysVal = ( int)value;
		}
	}
	protected unsafe void Cleanup()
	{
		_TDEVCALCVALPART* ptr = ( _TDEVCALCVALPART*)this._m_pData;
		if(ptr != null && ptr != (void*)0)
			Module1.delete(ptr);
		this._m_pData = ( void*)0;
	}
	~_WTDEVCALCVALPART()
	{
		Dispose(false);
	}
	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
	protected virtual unsafe void Dispose(		[System.Runtime.InteropServices.MarshalAs(		System.Runtime.InteropServices.UnmanagedType.U1)]		bool 	Disposing)
	{
		if(Disposing == true) {
			_TDEVCALCVALPART* ptr = ( _TDEVCALCVALPART*)this._m_pData;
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
		GC.SuppressFinalize(this);
	}
}//_WTDEVCALCVALPART

}
