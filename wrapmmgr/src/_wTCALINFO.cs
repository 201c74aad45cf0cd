/*
 * Wraps a native _TCALINFO record behind an untyped pointer and exposes its scalars, a text
 * buffer, two nested dates and two six-element float arrays. The nested tCalDate and tExpiryDate
 * parts are flattened into separate year, month and day properties, and the arrays are reached
 * through get_/set_ methods that take an index. Every accessor reads or writes native memory
 * directly on each call and falls back to zero, an empty string or a dropped write while the
 * pointer is null. Disposal deletes the record once and zeroes the pointer.
 */
using System;
namespace wrapmmgr{
public unsafe class _WTCALINFO : IDisposable
{
	/// <summary>
	/// Every accessor casts this to a _TCALINFO pointer, so it must point at such a record; the
	/// wrapper deletes it on disposal.
	/// </summary>
	public unsafe void* _m_pData;
	public unsafe byte byUsedPoints 
	{
		get 
		{  
			byte __r__=new byte();
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				__r__ = ( byte)it-> byUsedPoints;
			return( byte)__r__;
		}
		set 
		{ 
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				it-> byUsedPoints = ( byte)value;
		}
	}
	public unsafe string szCalNumber 
	{
		get 
		{  
			_TCALINFO* it = ( _TCALINFO*) this._m_pData;
			if(it != null)
				return new string(it-> szCalNumber);
			return "";
		}
		// Text is written through Module1.SetText with the constant 21 for this buffer, and the
		// getter copies characters up to the first terminator.
		set { _TCALINFO* it = ( _TCALINFO*)this._m_pData; if(it != null) Module1.SetText((byte*)it->szCalNumber, value, 21, false); }
	}
	/// <summary>
	/// Year, month and day are separate properties, so changing a date takes three setter calls and
	/// the record holds a mixed date between them.
	/// </summary>
	public unsafe ushort wCalYear 
	{
		get 
		{  
			ushort __r__=new ushort();
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				__r__ = it-> tCalDate.wYear;
			return( ushort)__r__;
		}
		set 
		{ 
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				it-> tCalDate.wYear = ( ushort)value;
		}
	}
	public unsafe byte byCalMonth 
	{
		get 
		{  
			byte __r__=new byte();
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				__r__ = it-> tCalDate.byMonth;
			return( byte)__r__;
		}
		set 
		{ 
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				it-> tCalDate.byMonth = ( byte)value;
		}
	}
	public unsafe byte byCalDay 
	{
		get 
		{  
			byte __r__=new byte();
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				__r__ = it-> tCalDate.byDay;
			return( byte)__r__;
		}
		set 
		{ 
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				it-> tCalDate.byDay = ( byte)value;
		}
	}
	public unsafe ushort wExpiryYear 
	{
		get 
		{  
			ushort __r__=new ushort();
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				__r__ = it-> tExpiryDate.wYear;
			return( ushort)__r__;
		}
		set 
		{ 
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				it-> tExpiryDate.wYear = ( ushort)value;
		}
	}
	public unsafe byte byExpiryMonth 
	{
		get 
		{  
			byte __r__=new byte();
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				__r__ = it-> tExpiryDate.byMonth;
			return( byte)__r__;
		}
		set 
		{ 
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				it-> tExpiryDate.byMonth = ( byte)value;
		}
	}
	public unsafe byte byExpiryDay 
	{
		get 
		{  
			byte __r__=new byte();
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				__r__ = it-> tExpiryDate.byDay;
			return( byte)__r__;
		}
		set 
		{ 
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				it-> tExpiryDate.byDay = ( byte)value;
		}
	}
	/// <summary>
	/// The native field is an int but the property is uint, so values are reinterpreted bit for bit
	/// in the default unchecked context: a stored -1 reads as 4294967295, and setting 3000000000
	/// stores -1294967296.
	/// </summary>
	public unsafe uint dwPhysVal 
	{
		get 
		{  
			int __r__;
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				__r__ = it-> dwPhysVal;
			else
				__r__ = new int();
			return( uint)__r__;
		}
		set 
		{ 
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				it-> dwPhysVal = ( int)value;
		}
	}
	public unsafe ushort wIsoUnit 
	{
		get 
		{  
			ushort __r__=new ushort();
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				__r__ = it-> wIsoUnit;
			return( ushort)__r__;
		}
		set 
		{ 
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				it-> wIsoUnit = ( ushort)value;
		}
	}
	public unsafe ushort wCalUnit 
	{
		get 
		{  
			ushort __r__=new ushort();
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				__r__ = it-> wCalUnit;
			return( ushort)__r__;
		}
		set 
		{ 
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				it-> wCalUnit = ( ushort)value;
		}
	}
	/// <summary>
	/// Indices outside 0 to 5 are ignored: get returns 0 and set writes nothing, so index 6 or -1
	/// never reaches the array.
	/// </summary>
	public unsafe float get_fTargetValues(		 int byIndex)
	{  
		float __r__=new float();
		_TCALINFO* it = ( _TCALINFO*)this._m_pData;
		if(it != null && (byIndex >= 0 && byIndex < 6))
			__r__ = it-> fTargetValues[byIndex];
		return( float)__r__;
	}
	public unsafe void set_fTargetValues(		 int byIndex, float pfTargetValues)
	{ 
		_TCALINFO* it = ( _TCALINFO*)this._m_pData;
		if(it != null && (byIndex >= 0 && byIndex < 6))
			it-> fTargetValues[byIndex] = ( float)pfTargetValues;
	}
	/// <summary>
	/// Same bounds rule as fTargetValues: only indices 0 to 5 touch fMeteredValues, others read 0
	/// or drop the write.
	/// </summary>
	public unsafe float get_fMeteredValues(int index)
	{  
			float __r__=new float();
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null && (index >= 0 && index < 6))
				__r__ = it->fMeteredValues[index];
			return( float)__r__;
	}
	public unsafe void set_fMeteredValues(int index, float value)
	{ 
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null && (index >= 0 && index < 6))
				it->fMeteredValues[index] = ( float)value;
	}
	public unsafe ushort wAproval 
	{
		get 
		{  
			ushort __r__=new ushort();
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				__r__ = ( ushort)it-> wAproval;
			return( ushort)__r__;
		}
		set 
		{ 
			_TCALINFO* it = ( _TCALINFO*)this._m_pData;
			if(it != null)
				it-> wAproval = ( ushort)value;
		}
	}
	protected unsafe void Cleanup()
	{
		_TCALINFO* ptr = ( _TCALINFO*)this._m_pData;
		if(ptr != null && ptr != (void*)0)
			Module1.delete(ptr);
		this._m_pData = ( void*)0;
	}
	~_WTCALINFO()
	{
		Dispose(false);
	}
	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions] 
	protected virtual unsafe void Dispose(		[System.Runtime.InteropServices.MarshalAs(		System.Runtime.InteropServices.UnmanagedType.U1)]		bool 	Disposing)
	{
		// Both branches delete the record and zero the pointer; the finalizer path reaches the
		// same steps through Cleanup, so one call frees the memory and any later call finds a null
		// pointer.
		if(Disposing == true) {
			_TCALINFO* ptr = ( _TCALINFO*)this._m_pData;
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
}//_WTCALINFO
}
