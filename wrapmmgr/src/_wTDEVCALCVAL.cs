/*
 * Wraps a native _TDEVCALCVAL record behind an untyped pointer, exposing its label text read-only
 * and its wUnit and eOp fields for reading and writing. Each access goes straight to native
 * memory, returning 0 or an empty string and ignoring writes while the pointer is null, and
 * disposal deletes the record once and zeroes the pointer.
 */
using System;
namespace wrapmmgr{
public unsafe class _WTDEVCALCVAL : IDisposable
{
	public unsafe void* _m_pData;
	/// <summary>
	/// Has no setter, so the label can only be changed in the native record; each get returns a new
	/// managed copy up to the first terminator.
	/// </summary>
	public unsafe string chLabel 
	{
		get 
		{  
			_TDEVCALCVAL* it = ( _TDEVCALCVAL*) this._m_pData;
			if(it != null)
				return new string(it-> chLabel);
			return "";
		}
	}
	public unsafe ushort wUnit 
	{
		get 
		{  
			ushort __r__=new ushort();
			_TDEVCALCVAL* it = ( _TDEVCALCVAL*)this._m_pData;
			if(it != null)
				__r__ = it-> wUnit;
			return( ushort)__r__;
		}
		set 
		{ 
			_TDEVCALCVAL* it = ( _TDEVCALCVAL*)this._m_pData;
			if(it != null)
				it-> wUnit = ( ushort)value;
		}
	}
	public unsafe byte eOp 
	{
		get 
		{  
			byte __r__=new byte();
			_TDEVCALCVAL* it = ( _TDEVCALCVAL*)this._m_pData;
			if(it != null)
				__r__ = it-> eOp;
			return( byte)__r__;
		}
		set 
		{ 
			_TDEVCALCVAL* it = ( _TDEVCALCVAL*)this._m_pData;
			if(it != null)
				it-> eOp = ( byte)value;
		}
	}
	protected unsafe void Cleanup()
	{
		_TDEVCALCVAL* ptr = ( _TDEVCALCVAL*)this._m_pData;
		if(ptr != null && ptr != (void*)0)
			Module1.delete(ptr);
		this._m_pData = ( void*)0;
	}
	~_WTDEVCALCVAL()
	{
		Dispose(false);
	}
	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions] 
	protected virtual unsafe void Dispose(		[System.Runtime.InteropServices.MarshalAs(		System.Runtime.InteropServices.UnmanagedType.U1)]		bool 	Disposing)
	{
		if(Disposing == true) {
			_TDEVCALCVAL* ptr = ( _TDEVCALCVAL*)this._m_pData;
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
}//_WTDEVCALCVAL
}
