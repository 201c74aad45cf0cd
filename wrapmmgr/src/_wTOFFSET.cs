/*
 * Wraps a native _TOFFSET record behind an untyped pointer, exposing a float offset, a uint view
 * of the int dwPhysVal field and a write-only date. Accessors work on native memory directly and
 * only return 0 or drop writes while the pointer is null; disposal deletes the record once and
 * zeroes the pointer.
 */
using System;
namespace wrapmmgr{
public unsafe class _WTOFFSET : IDisposable
{
	public unsafe void* _m_pData;
	public unsafe float fISOOffset 
	{
		get 
		{  
			float __r__=new float();
			_TOFFSET* it = ( _TOFFSET*)this._m_pData;
			if(it != null)
				__r__ = it-> fISOOffset;
			return( float)__r__;
		}
		set 
		{ 
			_TOFFSET* it = ( _TOFFSET*)this._m_pData;
			if(it != null)
				it-> fISOOffset = ( float)value;
		}
	}
	public unsafe uint dwPhysVal 
	{
		get 
		{  
			int __r__;
			_TOFFSET* it = ( _TOFFSET*)this._m_pData;
			if(it != null)
				__r__ = it-> dwPhysVal;
			else
				__r__ = new int();
			return( uint)__r__;
		}
		set 
		{ 
			_TOFFSET* it = ( _TOFFSET*)this._m_pData;
			if(it != null)
				it-> dwPhysVal = ( int)value;
		}
	}
	/// <summary>
	/// Write-only: only year, month and day are copied and the time of day is dropped; month 1 to
	/// 12 and day 1 to 31 fit the sbyte casts.
	/// </summary>
	public unsafe DateTime tDate 
	{
		set 
		{ 
			_TOFFSET* it = ( _TOFFSET*)this._m_pData;
			if(it != null){
				it-> tDate.wYear = ( ushort)value.Year;
				it-> tDate.byMonth = ( sbyte)value.Month;
				it-> tDate.byDay = (sbyte)value.Day;
			}
		}
	}
	protected unsafe void Cleanup()
	{
		_TOFFSET* ptr = ( _TOFFSET*)this._m_pData;
		if(ptr != null && ptr != (void*)0)
			Module1.delete(ptr);
		this._m_pData = ( void*)0;
	}
	~_WTOFFSET()
	{
		Dispose(false);
	}
	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions] 
	protected virtual unsafe void Dispose(		[System.Runtime.InteropServices.MarshalAs(		System.Runtime.InteropServices.UnmanagedType.U1)]		bool 	Disposing)
	{
		if(Disposing == true) {
			_TOFFSET* ptr = ( _TOFFSET*)this._m_pData;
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
}//_WTOFFSET
}
