/*
 * Wraps a native _PRINTSETTINGS record held behind an untyped pointer and exposes its seven byte
 * fields and one fixed text buffer as properties. Every accessor casts _m_pData to the record type
 * on each call, so the wrapper holds no copy: reads and writes go straight to native memory. While
 * the pointer is null, byte properties read 0, the text reads as an empty string, and all setters
 * do nothing. Dispose or the finalizer deletes the record via Module1.delete and zeroes the
 * pointer, after which the wrapper behaves as if no record were attached.
 */
using System;
namespace wrapmmgr{
public unsafe class _WPRINTSETTINGS : IDisposable
{
	/// <summary>
	/// Public and untyped, so whatever assigns it must point it at a _PRINTSETTINGS record; the
	/// wrapper deletes that record on disposal, so it must not also be freed elsewhere.
	/// </summary>
	public unsafe void* _m_pData;
	public unsafe byte bPrintMeasPlace 
	{
		get 
		{  
			byte __r__=new byte();
			_PRINTSETTINGS* it = ( _PRINTSETTINGS*)this._m_pData;
			if(it != null)
				__r__ = it-> bPrintMeasPlace;
			return( byte)__r__;
		}
		set 
		{ 
			_PRINTSETTINGS* it = ( _PRINTSETTINGS*)this._m_pData;
			if(it != null)
				it-> bPrintMeasPlace = ( byte)value;
		}
	}
	public unsafe byte bPrintMeasPoint 
	{
		get 
		{  
			byte __r__=new byte();
			_PRINTSETTINGS* it = ( _PRINTSETTINGS*)this._m_pData;
			if(it != null)
				__r__ = it-> bPrintMeasPoint;
			return( byte)__r__;
		}
		set 
		{ 
			_PRINTSETTINGS* it = ( _PRINTSETTINGS*)this._m_pData;
			if(it != null)
				it-> bPrintMeasPoint = ( byte)value;
		}
	}
	public unsafe byte bPrintAdjData 
	{
		get 
		{  
			byte __r__=new byte();
			_PRINTSETTINGS* it = ( _PRINTSETTINGS*)this._m_pData;
			if(it != null)
				__r__ = it-> bPrintAdjData;
			return( byte)__r__;
		}
		set 
		{ 
			_PRINTSETTINGS* it = ( _PRINTSETTINGS*)this._m_pData;
			if(it != null)
				it-> bPrintAdjData = ( byte)value;
		}
	}
	public unsafe byte bPrintGraphics 
	{
		get 
		{  
			byte __r__=new byte();
			_PRINTSETTINGS* it = ( _PRINTSETTINGS*)this._m_pData;
			if(it != null)
				__r__ = it-> bPrintGraphics;
			return( byte)__r__;
		}
		set 
		{ 
			_PRINTSETTINGS* it = ( _PRINTSETTINGS*)this._m_pData;
			if(it != null)
				it-> bPrintGraphics = ( byte)value;
		}
	}
	public unsafe byte bPrintParam 
	{
		get 
		{  
			byte __r__=new byte();
			_PRINTSETTINGS* it = ( _PRINTSETTINGS*)this._m_pData;
			if(it != null)
				__r__ = it-> bPrintParam;
			return( byte)__r__;
		}
		set 
		{ 
			_PRINTSETTINGS* it = ( _PRINTSETTINGS*)this._m_pData;
			if(it != null)
				it-> bPrintParam = ( byte)value;
		}
	}
	public unsafe byte bPrintScaling 
	{
		get 
		{  
			byte __r__=new byte();
			_PRINTSETTINGS* it = ( _PRINTSETTINGS*)this._m_pData;
			if(it != null)
				__r__ = it-> bPrintScaling;
			return( byte)__r__;
		}
		set 
		{ 
			_PRINTSETTINGS* it = ( _PRINTSETTINGS*)this._m_pData;
			if(it != null)
				it-> bPrintScaling = ( byte)value;
		}
	}
	public unsafe byte bPrintProbeCnfg 
	{
		get 
		{  
			byte __r__=new byte();
			_PRINTSETTINGS* it = ( _PRINTSETTINGS*)this._m_pData;
			if(it != null)
				__r__ = it-> bPrintProbeCnfg;
			return( byte)__r__;
		}
		set 
		{ 
			_PRINTSETTINGS* it = ( _PRINTSETTINGS*)this._m_pData;
			if(it != null)
				it-> bPrintProbeCnfg = ( byte)value;
		}
	}
	public unsafe string eszFreeText 
	{
		get 
		{  
			_PRINTSETTINGS* it = ( _PRINTSETTINGS*) this._m_pData;
			// The string constructor copies characters up to the first terminator, so the result
			// is a managed copy that later native edits do not change.
			if(it != null)
				return new string(it-> eszFreeText);
			return "";
		}
		// Writes go through Module1.SetText into the record's own buffer, passing the fixed 41 it
		// uses for this field; with no record attached the value is dropped.
		set { _PRINTSETTINGS* it = ( _PRINTSETTINGS*)this._m_pData; if(it != null) Module1.SetText((byte*)it->eszFreeText, value, 41, false); }
	}
	protected unsafe void Cleanup()
	{
		_PRINTSETTINGS* ptr = ( _PRINTSETTINGS*)this._m_pData;
		if(ptr != null && ptr != (void*)0)
			Module1.delete(ptr);
		this._m_pData = ( void*)0;
	}
	~_WPRINTSETTINGS()
	{
		Dispose(false);
	}
	[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions] 
	protected virtual unsafe void Dispose(		[System.Runtime.InteropServices.MarshalAs(		System.Runtime.InteropServices.UnmanagedType.U1)]		bool 	Disposing)
	{
		if(Disposing == true) {
			_PRINTSETTINGS* ptr = ( _PRINTSETTINGS*)this._m_pData;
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
}//_WPRINTSETTINGS
}
