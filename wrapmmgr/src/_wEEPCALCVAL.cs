/*
 * Wraps one native _EEPCALCVAL record reached through an untyped pointer, exposing its byNum byte
 * as a property and freeing the record through the dispose pattern. The property reads 0 and
 * ignores writes while the pointer is null. Every disposal path zeroes the pointer, so a second
 * disposal finds nothing to delete.
 */
using System;
namespace wrapmmgr{
public unsafe class _WEEPCALCVAL : IDisposable
{
	public unsafe void* _m_pData;
	public unsafe byte byNum 
	{
		get 
		{  
			byte __r__=new byte();
			_EEPCALCVAL* it = ( _EEPCALCVAL*)this._m_pData;
			if(it != null)
				__r__ = it-> byNum;
			return( byte)__r__;
		}
		set 
		{ 
			_EEPCALCVAL* it = ( _EEPCALCVAL*)this._m_pData;
			if(it != null)
				it-> byNum = ( byte)value;
		}
	}
	protected unsafe void Cleanup()
	{
		_EEPCALCVAL* ptr = ( _EEPCALCVAL*)this._m_pData;
		if(ptr != null && ptr != (void*)0)
			Module1.delete(ptr);
		this._m_pData = ( void*)0;
	}
	~_WEEPCALCVAL()
	{
		Dispose(false);
	}
	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions] 
	protected virtual unsafe void Dispose(		[System.Runtime.InteropServices.MarshalAs(		System.Runtime.InteropServices.UnmanagedType.U1)]		bool 	Disposing)
	{
		if(Disposing == true) {
			_EEPCALCVAL* ptr = ( _EEPCALCVAL*)this._m_pData;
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
}//_WEEPCALCVAL
}
