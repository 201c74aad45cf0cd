/*
 * Wraps a native _EEPCALINFO_KPRO record behind an untyped pointer, exposing byChannels as a byte
 * property that reads 0 and ignores writes while the pointer is null.
 */
using System;
namespace wrapmmgr{
public unsafe partial class _WEEPCALINFO_KPRO : IDisposable
{
	public unsafe void* _m_pData;
	public unsafe byte byChannels 
	{
		get 
		{  
			byte __r__=new byte();
			_EEPCALINFO_KPRO* it = ( _EEPCALINFO_KPRO*)this._m_pData;
			if(it != null)
				__r__ = it-> byChannels;
			return( byte)__r__;
		}
		set 
		{ 
			_EEPCALINFO_KPRO* it = ( _EEPCALINFO_KPRO*)this._m_pData;
			if(it != null)
				it-> byChannels = ( byte)value;
		}
	}
	protected unsafe void Cleanup()
	{
		_EEPCALINFO_KPRO* ptr = ( _EEPCALINFO_KPRO*)this._m_pData;
		if(ptr != null && ptr != (void*)0)
			Module1.delete(ptr);
		this._m_pData = ( void*)0;
	}
	~_WEEPCALINFO_KPRO()
	{
		Dispose(false);
	}
	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions] 
	protected virtual unsafe void Dispose(		[System.Runtime.InteropServices.MarshalAs(		System.Runtime.InteropServices.UnmanagedType.U1)]		bool 	Disposing)
	{
		// Both branches delete through Module1.delete and zero the pointer; the finalizer reaches
		// the same steps via Cleanup, so repeat calls find a null pointer and do nothing.
		if(Disposing == true) {
			_EEPCALINFO_KPRO* ptr = ( _EEPCALINFO_KPRO*)this._m_pData;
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
}//_WEEPCALINFO_KPRO
}
