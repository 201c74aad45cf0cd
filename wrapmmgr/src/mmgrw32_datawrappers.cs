/*
 * Wrapper classes over native structures, each holding one untyped pointer in _m_pData and reading
 * or writing members at fixed byte offsets instead of by field name. The offsets leave no padding,
 * as when a four-byte int directly follows a one-byte field at offset 1, so any change to a native
 * layout must be mirrored here by hand. With a null pointer every getter returns 0 or an empty
 * string, and the null-checked setters do nothing. Rel, Destruct, Cleanup and both Dispose
 * branches all run the same sequence: pass the pointer to Module1.delete when it is non-zero, then
 * set it to null.
 */
using System;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace wrapmmgr
{
    /// <summary>
    /// Exposes only the first byte of _TPROCNORMDATA.
    /// </summary>
    public class _WTPROCNORMDATA:IDisposable
    {
    	/// <summary>
    	/// Owned pointer: Dispose frees it, so it must not also be held by another wrapper that
    	/// would free the same block.
    	/// </summary>
    	unsafe public void* _m_pData;

        /// <summary>
        /// Frees and nulls exactly as Dispose(true) does; comparing against IntPtr.Zero is the null
        /// test.
        /// </summary>
        unsafe private void Rel()
        {
            _TPROCNORMDATA* _tpnd = (_TPROCNORMDATA*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_tpnd)
            {
                Module1.delete(_tpnd);
            }
            _m_pData = null;
        }

        /// <summary>
        /// Run by Dispose(false); its steps are the same as Rel's.
        /// </summary>
        unsafe private void Destruct()
        {
            _TPROCNORMDATA* _tpnd = (_TPROCNORMDATA*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_tpnd)
            {
                Module1.delete(_tpnd);
            }
            _m_pData = null;
        }        

        /// <summary>
        /// Offset 0. A return of 0 means either a null pointer or a stored zero, and callers cannot
        /// tell the two apart.
        /// </summary>
        unsafe public byte byNum 
        {
            get
            {
                _TPROCNORMDATA* _tpnd;
                byte r=0;
                _tpnd = (_TPROCNORMDATA*)_m_pData;
                if (_tpnd != null)
                {
                    _TPROCNORMDATA* pP = _tpnd;
                    r=*((byte*)pP);
                }
                return r;
            }
            // A write after Dispose is dropped because the pointer is null by then.
            set
            {
                _TPROCNORMDATA* _tpnd = (_TPROCNORMDATA*)_m_pData;
                if (_tpnd != null)
                {
                    _TPROCNORMDATA* pP = _tpnd;
                    *((byte*)pP) = value;
                    
                }
            }
        }        

        //Operations
        //************************
        // Method:    Cleanup
        // FullName:  wrapmmgr._WTPROCNORMDATA.Cleanup
        // Access:    protected 
        // Returns:   void
        //************************
        unsafe protected void Cleanup()
        {
            // Nulling _m_pData after the delete keeps a later Dispose from freeing the same block
            // again.
            _TPROCNORMDATA* _tpnd = (_TPROCNORMDATA*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_tpnd)
            {
                Module1.delete(_tpnd);
            }
            _m_pData = null;
        }

        [HandleProcessCorruptedStateExceptions()]
        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches end with the pointer freed and null: the true branch does the steps
            // inline and the false branch delegates to Destruct.
            if (disposing)
            {
                _TPROCNORMDATA* _tpnd = (_TPROCNORMDATA*)_m_pData;
                if (IntPtr.Zero != (IntPtr)_tpnd)
                {
                    Module1.delete(_tpnd);
                }
                _m_pData = null;
            }
            else
            {
                this.Destruct();
             }
        }

    	public void Dispose()
        {
            // A second Dispose() finds _m_pData null and skips Module1.delete.
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

    }

    /// <summary>
    /// Fields read here, by byte offset: flag at 0, flag at 1, ushort at 2, ushort at 4 and byte at
    /// 6.
    /// </summary>
    public class _WEEPENERGYMANGER : IDisposable
    {
    	/// <summary>
    	/// Owned pointer to the native struct; it becomes null once any of the release methods has
    	/// run.
    	/// </summary>
    	unsafe public void* _m_pData;

        unsafe private void Rel()
        {
            _EEPENERGYMANGER* _eem = (_EEPENERGYMANGER*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_eem)
            {
                Module1.delete(_eem);
            }
            _m_pData = null;
        }

        unsafe private void Destruct()
        {
            _EEPENERGYMANGER* _eem = (_EEPENERGYMANGER*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_eem)
            {
                Module1.delete(_eem);
            }
            _m_pData = null;
        }        

        /// <summary>
        /// Offset 0, a single byte read and written without any range check.
        /// </summary>
        unsafe public byte bAutoOffFlag 
        {
            get
            {
                _EEPENERGYMANGER* _eem;
                byte r=0;
                _eem = (_EEPENERGYMANGER*)_m_pData;
                if (_eem != null)
                {
                    _EEPENERGYMANGER* pP = _eem;
                    r=*((byte*)pP);
                }
                return r;
            }
            set
            {
                _EEPENERGYMANGER* _eem = (_EEPENERGYMANGER*)_m_pData;
                if (_eem != null)
                {
                    _EEPENERGYMANGER* pP = _eem;
                    *((byte*)pP) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 1, the byte directly after bAutoOffFlag.
        /// </summary>
        unsafe public byte bBacklightFlag 
        {
            get
            {
                _EEPENERGYMANGER* _eem;
                byte r=0;
                _eem = (_EEPENERGYMANGER*)_m_pData;
                if (_eem != null)
                {
                    _EEPENERGYMANGER* pP = _eem;
                    r=*((byte*)pP + 1);
                }
                return r;
            }
            set
            {
                _EEPENERGYMANGER* _eem = (_EEPENERGYMANGER*)_m_pData;
                if (_eem != null)
                {
                    _EEPENERGYMANGER* pP = _eem;
                    *((byte*)pP + 1) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Two bytes at offset 2, read through a ushort* cast of the byte pointer; on little-endian
        /// x86 the bytes 44 and 1 read as 300.
        /// </summary>
        unsafe public ushort wAutoOff 
        {
            get
            {
                _EEPENERGYMANGER* _eem;
                ushort r=0;
                _eem = (_EEPENERGYMANGER*)_m_pData;
                if (_eem != null)
                {
                    _EEPENERGYMANGER* pP = _eem;
                    r=*((ushort*)((byte*)pP + 2));
                }
                return r;
            }
            set
            {
                _EEPENERGYMANGER* _eem = (_EEPENERGYMANGER*)_m_pData;
                if (_eem != null)
                {
                    _EEPENERGYMANGER* pP = _eem;
                    *((ushort*)((byte*)pP + 2)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Two bytes at offset 4, right after wAutoOff.
        /// </summary>
        unsafe public ushort wBacklightTime 
        {
            get
            {
                _EEPENERGYMANGER* _eem;
                ushort r=0;
                _eem = (_EEPENERGYMANGER*)_m_pData;
                if (_eem != null)
                {
                    _EEPENERGYMANGER* pP = _eem;
                    r=*((ushort*)((byte*)pP + 4));
                }
                return r;
            }
            set
            {
                _EEPENERGYMANGER* _eem = (_EEPENERGYMANGER*)_m_pData;
                if (_eem != null)
                {
                    _EEPENERGYMANGER* pP = _eem;
                    *((ushort*)((byte*)pP + 4)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 6; the setter stores any 0-255 value unchecked.
        /// </summary>
        unsafe public byte byBrightness 
        {
            get
            {
                _EEPENERGYMANGER* _eem;
                byte r=0;
                _eem = (_EEPENERGYMANGER*)_m_pData;
                if (_eem != null)
                {
                    _EEPENERGYMANGER* pP = _eem;
                    r=*((byte*)pP + 6);
                }
                return r;
            }
            set
            {
                _EEPENERGYMANGER* _eem = (_EEPENERGYMANGER*)_m_pData;
                if (_eem != null)
                {
                    _EEPENERGYMANGER* pP = _eem;
                    *((byte*)pP + 6) = value;
                    
                }
            }
        }        

        //Operation
        //************************
        // Method:    Cleanup
        // FullName:  wrapmmgr._WEEPENERGYMANGER.Cleanup
        // Access:    protected 
        // Returns:   void
        //************************
        unsafe protected void Cleanup()
        {
            // Same free-and-null steps as the other release methods of this class.
            _EEPENERGYMANGER* _eem = (_EEPENERGYMANGER*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_eem)
            {
                Module1.delete(_eem);
            }
            _m_pData = null;
        }

        [HandleProcessCorruptedStateExceptions()]
        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Either branch leaves _m_pData null, so the wrapper afterwards behaves like one built
            // over a null pointer.
            if (disposing)
            {
                _EEPENERGYMANGER* _eem = (_EEPENERGYMANGER*)_m_pData;
                if (IntPtr.Zero != (IntPtr)_eem)
                {
                    Module1.delete(_eem);
                }
                _m_pData = null;
            }
            else
            {
                this.Destruct();
             }
        }
        
    	public void Dispose()
        {
            // Repeat calls are harmless because the pointer is already null.
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Fields: bDamping at 0, a four-byte eDampingType at 1 and byCount at 5. The int starts right
    /// after one byte, so these offsets only line up with a byte-packed native struct.
    /// </summary>
    public class _WEEPPRBDAMPING : IDisposable
    {
    	unsafe public void* _m_pData;

        unsafe private void Rel()
        {
            _EEPPRBDAMPING* _epd = (_EEPPRBDAMPING*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_epd)
            {
                Module1.delete(_epd);
            }
            _m_pData = null;
        }

        unsafe private void Destruct()
        {
            _EEPPRBDAMPING* _epd = (_EEPPRBDAMPING*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_epd)
            {
                Module1.delete(_epd);
            }
            _m_pData = null;
        }        

        /// <summary>
        /// Offset 0; 0 is also what a null pointer yields.
        /// </summary>
        unsafe public byte bDamping 
        {
            get
            {
                _EEPPRBDAMPING* _epd;
                byte r=0;
                _epd = (_EEPPRBDAMPING*)_m_pData;
                if (_epd != null)
                {
                    _EEPPRBDAMPING* pP = _epd;
                    r=*((byte*)pP);
                }
                return r;
            }
            set
            {
                _EEPPRBDAMPING* _epd = (_EEPPRBDAMPING*)_m_pData;
                if (_epd != null)
                {
                    _EEPPRBDAMPING* pP = _epd;
                    *((byte*)pP) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Read as a signed int and cast to uint, which keeps the bit pattern: a stored -1 comes
        /// back as 4294967295, and the setter's (int) cast turns it back.
        /// </summary>
        unsafe public uint eDampingType 
        {
            get
            {
                int r=0;
                _EEPPRBDAMPING* _epd;
                _epd = (_EEPPRBDAMPING*)_m_pData;
                if (_epd != null)
                {
                    _EEPPRBDAMPING* pP = _epd;
                    r=*((int*)((byte*)pP + 1));
                }
                return (uint) r;
            }
            set
            {
                _EEPPRBDAMPING* _epd = (_EEPPRBDAMPING*)_m_pData;
                if (_epd != null)
                {
                    _EEPPRBDAMPING* pP = _epd;
                    *((int*)((byte*)pP + 1)) = (int)value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 5 = 1 byte of bDamping + 4 bytes of eDampingType.
        /// </summary>
        unsafe public byte byCount 
        {
            get
            {
                _EEPPRBDAMPING* _epd;
                byte r=0;
                _epd = (_EEPPRBDAMPING*)_m_pData;
                if (_epd != null)
                {
                    _EEPPRBDAMPING* pP = _epd;
                    r=*((byte*)pP + 5);
                }
                return r;
            }
            set
            {
                _EEPPRBDAMPING* _epd = (_EEPPRBDAMPING*)_m_pData;
                if (_epd != null)
                {
                    _EEPPRBDAMPING* pP = _epd;
                    *((byte*)pP + 5) = value;
                    
                }
            }
        }        

        //Operations
        //************************
        // Method:    Cleanup
        // FullName:  wrapmmgr._WEEPPRBDAMPING.Cleanup
        // Access:    protected 
        // Returns:   void
        //************************
        unsafe protected void Cleanup()
        {
            // Release steps identical to Dispose(true).
            _EEPPRBDAMPING* _epd = (_EEPPRBDAMPING*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_epd)
            {
                Module1.delete(_epd);
            }
            _m_pData = null;
        }

        [HandleProcessCorruptedStateExceptions()]
        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both paths free the block once and null the pointer.
            if (disposing)
            {
                _EEPPRBDAMPING* _epd = (_EEPPRBDAMPING*)_m_pData;
                if (IntPtr.Zero != (IntPtr)_epd)
                {
                    Module1.delete(_epd);
                }
                _m_pData = null;
            }
            else
            {
                this.Destruct();
             }
        }

    	public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Five UTF-16 text slots at byte offsets 0, 42, 64, 106 and 148; each getter returns an empty
    /// string for a null pointer.
    /// </summary>
    public class _WMEASLOCATIONDATA : IDisposable
    {
    	unsafe public void* _m_pData;

        unsafe private void Rel()
        {
            _MEASLOCATIONDATA* _mld = (_MEASLOCATIONDATA*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_mld)
            {
                Module1.delete(_mld);
            }
            _m_pData = null;
        }

        unsafe private void Destruct()
        {
            _MEASLOCATIONDATA* _mld = (_MEASLOCATIONDATA*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_mld)
            {
                Module1.delete(_mld);
            }
            _m_pData = null;
        }        

        /// <summary>
        /// new String(char*) reads up to the first zero char, so the stored text must end with a
        /// zero inside its slot.
        /// </summary>
        unsafe public String ucszCity 
        {
            get
            {
                _MEASLOCATIONDATA* _mld;
                _mld = (_MEASLOCATIONDATA*)_m_pData;
                if (_mld != null)
                {
                    _MEASLOCATIONDATA* pP = _mld;
                    return new String((char*)pP);
                }
                return "";
            }
            // The 21 passed to SetText matches the slot: 21 chars × 2 bytes = 42 bytes, exactly
            // the gap to ucszPostalCode at 42.
            set { Module1.SetText((byte*)_m_pData + 0, value, 21); }
        }        

        /// <summary>
        /// Slot at 42, sized for 11 chars by its setter.
        /// </summary>
        unsafe public String ucszPostalCode 
        {
            get
            {
                _MEASLOCATIONDATA* _mld;
                _mld = (_MEASLOCATIONDATA*)_m_pData;
                if (_mld != null)
                {
                    _MEASLOCATIONDATA* pP = _mld;
                    return new String((char*)((byte*)pP + 42));
                }
                return "";
            }
            // 11 chars × 2 bytes = 22 bytes, so 42 + 22 = 64, where ucszStreet starts.
            set { Module1.SetText((byte*)_m_pData + 42, value, 11); }
        }        

        unsafe public String ucszStreet 
        {
            get
            {
                _MEASLOCATIONDATA* _mld;
                _mld = (_MEASLOCATIONDATA*)_m_pData;
                if (_mld != null)
                {
                    _MEASLOCATIONDATA* pP = _mld;
                    return new String((char*)((byte*)pP + 64));
                }
                return "";
            }
            // 64 + 21 × 2 = 106, the start of ucszOrderNumber.
            set { Module1.SetText((byte*)_m_pData + 64, value, 21); }
        }        

        unsafe public String ucszOrderNumber 
        {
            get
            {
                _MEASLOCATIONDATA* _mld;
                _mld = (_MEASLOCATIONDATA*)_m_pData;
                if (_mld != null)
                {
                    _MEASLOCATIONDATA* pP = _mld;
                    return new String((char*)((byte*)pP + 106));
                }
                return "";
            }
            // 106 + 42 = 148, the start of ucszContact.
            set { Module1.SetText((byte*)_m_pData + 106, value, 21); }
        }        

        unsafe public String ucszContact 
        {
            get
            {
                _MEASLOCATIONDATA* _mld;
                _mld = (_MEASLOCATIONDATA*)_m_pData;
                if (_mld != null)
                {
                    _MEASLOCATIONDATA* pP = _mld;
                    return new String((char*)((byte*)pP + 148));
                }
                return "";
            }
            // Last slot: 148 + 42 = 190 is the first byte past it.
            set { Module1.SetText((byte*)_m_pData + 148, value, 21); }
        }        

        //Operations
        //************************
        // Method:    Cleanup
        // FullName:  wrapmmgr._WMEASLOCATIONDATA.Cleanup
        // Access:    protected 
        // Returns:   void
        //************************
        unsafe protected void Cleanup()
        {
            // Frees and nulls just as Dispose(true) does.
            _MEASLOCATIONDATA* _mld = (_MEASLOCATIONDATA*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_mld)
            {
                Module1.delete(_mld);
            }
            _m_pData = null;
        }

        [HandleProcessCorruptedStateExceptions()]
        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                _MEASLOCATIONDATA* _mld = (_MEASLOCATIONDATA*)_m_pData;
                if (IntPtr.Zero != (IntPtr)_mld)
                {
                    Module1.delete(_mld);
                }
                _m_pData = null;
            }
            else
            {
                this.Destruct();
             }
        }

    	public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Five consecutive ushorts at offsets 0, 2, 4, 6 and 8. _WHOLEPOSITIONDATA.tLayout hands out
    /// and takes back instances of this wrapper.
    /// </summary>
    public class _WLAYOUTDATA : IDisposable
    {
    	unsafe public void* _m_pData;

        unsafe private void Rel()
        {
            _LAYOUTDATA* _ld = (_LAYOUTDATA*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_ld)
            {
                Module1.delete(_ld);
            }
            _m_pData = null;
        }

        unsafe private void Destruct()
        {
            _LAYOUTDATA* _ld = (_LAYOUTDATA*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_ld)
            {
                Module1.delete(_ld);
            }
            _m_pData = null;
        }        

        /// <summary>
        /// Offset 0; 0 for a null pointer.
        /// </summary>
        unsafe public ushort wAxis 
        {
            get
            {
                _LAYOUTDATA* _ld;
                ushort r=0;
                _ld = (_LAYOUTDATA*)_m_pData;
                if (_ld != null)
                {
                    _LAYOUTDATA* pP = _ld;
                    r=*((ushort*)pP);
                }
                return r;
            }
            set
            {
                _LAYOUTDATA* _ld = (_LAYOUTDATA*)_m_pData;
                if (_ld != null)
                {
                    _LAYOUTDATA* pP = _ld;
                    *((ushort*)pP) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 2.
        /// </summary>
        unsafe public ushort wPointsHorizontal 
        {
            get
            {
                _LAYOUTDATA* _ld;
                ushort r=0;
                _ld = (_LAYOUTDATA*)_m_pData;
                if (_ld != null)
                {
                    _LAYOUTDATA* pP = _ld;
                    r=*((ushort*)((byte*)pP + 2));
                }
                return r;
            }
            set
            {
                _LAYOUTDATA* _ld = (_LAYOUTDATA*)_m_pData;
                if (_ld != null)
                {
                    _LAYOUTDATA* pP = _ld;
                    *((ushort*)((byte*)pP + 2)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 4.
        /// </summary>
        unsafe public ushort wPointsSemiAxis 
        {
            get
            {
                _LAYOUTDATA* _ld;
                ushort r=0;
                _ld = (_LAYOUTDATA*)_m_pData;
                if (_ld != null)
                {
                    _LAYOUTDATA* pP = _ld;
                    r=*((ushort*)((byte*)pP + 4));
                }
                return r;
            }
            set
            {
                _LAYOUTDATA* _ld = (_LAYOUTDATA*)_m_pData;
                if (_ld != null)
                {
                    _LAYOUTDATA* pP = _ld;
                    *((ushort*)((byte*)pP + 4)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 6.
        /// </summary>
        unsafe public ushort wPointsSquare 
        {
            get
            {
                _LAYOUTDATA* _ld;
                ushort r=0;
                _ld = (_LAYOUTDATA*)_m_pData;
                if (_ld != null)
                {
                    _LAYOUTDATA* pP = _ld;
                    r=*((ushort*)((byte*)pP + 6));
                }
                return r;
            }
            set
            {
                _LAYOUTDATA* _ld = (_LAYOUTDATA*)_m_pData;
                if (_ld != null)
                {
                    _LAYOUTDATA* pP = _ld;
                    *((ushort*)((byte*)pP + 6)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 8, the last word this wrapper reaches.
        /// </summary>
        unsafe public ushort wPointsVertical 
        {
            get
            {
                _LAYOUTDATA* _ld;
                ushort r=0;
                _ld = (_LAYOUTDATA*)_m_pData;
                if (_ld != null)
                {
                    _LAYOUTDATA* pP = _ld;
                    r=*((ushort*)((byte*)pP + 8));
                }
                return r;
            }
            set
            {
                _LAYOUTDATA* _ld = (_LAYOUTDATA*)_m_pData;
                if (_ld != null)
                {
                    _LAYOUTDATA* pP = _ld;
                    *((ushort*)((byte*)pP + 8)) = value;
                    
                }
            }
        }        

        //Operations
        //************************
        // Method:    Cleanup
        // FullName:  wrapmmgr._WLAYOUTDATA.Cleanup
        // Access:    protected 
        // Returns:   void
        //************************
        unsafe protected void Cleanup()
        {
            _LAYOUTDATA* _ld = (_LAYOUTDATA*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_ld)
            {
                Module1.delete(_ld);
            }
            _m_pData = null;
        }

        [HandleProcessCorruptedStateExceptions()]
        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Whichever branch runs, a layout obtained through tLayout is freed here and only
            // here.
            if (disposing)
            {
                _LAYOUTDATA* _ld = (_LAYOUTDATA*)_m_pData;
                if (IntPtr.Zero != (IntPtr)_ld)
                {
                    Module1.delete(_ld);
                }
                _m_pData = null;
            }
            else
            {
                this.Destruct();
             }
        }

    	public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
    }

    public partial class _WHOLEPOSITIONDATA : IDisposable
    {
    	/// <summary>
    	/// The same pointer the other half of this partial class uses for tLayout, which reaches
    	/// the field by name rather than by offset.
    	/// </summary>
    	unsafe public void* _m_pData;

        unsafe private void Rel()
        {
            _HOLEPOSITIONDATA* _hpd = (_HOLEPOSITIONDATA*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_hpd)
            {
                Module1.delete(_hpd);
            }
            _m_pData = null;
        }

        unsafe private void Destruct()
        {
            _HOLEPOSITIONDATA* _hpd = (_HOLEPOSITIONDATA*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_hpd)
            {
                Module1.delete(_hpd);
            }
            _m_pData = null;
        }        

        /// <summary>
        /// One int at offset 0, surfaced as uint by reinterpreting its bits; values are not checked
        /// against any enum.
        /// </summary>
        unsafe public uint eHolePosition 
        {
            get
            {
                int r=0;
                _HOLEPOSITIONDATA* _hpd;
                _hpd = (_HOLEPOSITIONDATA*)_m_pData;
                if (_hpd != null)
                {
                    _HOLEPOSITIONDATA* pP = _hpd;
                    r=*((int*)pP);
                }
                return (uint) r;
            }
            set
            {
                _HOLEPOSITIONDATA* _hpd = (_HOLEPOSITIONDATA*)_m_pData;
                if (_hpd != null)
                {
                    _HOLEPOSITIONDATA* pP = _hpd;
                    *((int*)pP) = (int)value;
                    
                }
            }
        }        

        //Operations
        //************************
        // Method:    Cleanup
        // FullName:  wrapmmgr._WHOLEPOSITIONDATA.Cleanup
        // Access:    protected 
        // Returns:   void
        //************************
        unsafe protected void Cleanup()
        {
            // Same release steps as Dispose(true).
            _HOLEPOSITIONDATA* _hpd = (_HOLEPOSITIONDATA*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_hpd)
            {
                Module1.delete(_hpd);
            }
            _m_pData = null;
        }

        [HandleProcessCorruptedStateExceptions()]
        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                _HOLEPOSITIONDATA* _hpd = (_HOLEPOSITIONDATA*)_m_pData;
                if (IntPtr.Zero != (IntPtr)_hpd)
                {
                    Module1.delete(_hpd);
                }
                _m_pData = null;
            }
            else
            {
                this.Destruct();
             }
        }

    	public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// byCon at 0 and a four-byte dwIdent at 1, with no padding between them.
    /// </summary>
    public class _WTCHANNELINFO : IDisposable
    {
    	unsafe public void* _m_pData;

        unsafe private void Rel()
        {
            _TCHANNELINFO* _tci = (_TCHANNELINFO*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_tci)
            {
                Module1.delete(_tci);
            }
            _m_pData = null;
        }

        unsafe private void Destruct()
        {
            _TCHANNELINFO* _tci = (_TCHANNELINFO*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_tci)
            {
                Module1.delete(_tci);
            }
            _m_pData = null;
        }        

        /// <summary>
        /// Offset 0, one byte.
        /// </summary>
        unsafe public byte byCon 
        {
            get
            {
                _TCHANNELINFO* _tci;
                byte r=0;
                _tci = (_TCHANNELINFO*)_m_pData;
                if (_tci != null)
                {
                    _TCHANNELINFO* pP = _tci;
                    r=*((byte*)pP);
                }
                return r;
            }
            set
            {
                _TCHANNELINFO* _tci = (_TCHANNELINFO*)_m_pData;
                if (_tci != null)
                {
                    _TCHANNELINFO* pP = _tci;
                    *((byte*)pP) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Four bytes at offset 1 read as int and reinterpreted as uint, so the full 32-bit range
        /// round-trips through get and set.
        /// </summary>
        unsafe public uint dwIdent 
        {
            get
            {
                int r=0;
                _TCHANNELINFO* _tci;
                _tci = (_TCHANNELINFO*)_m_pData;
                if (_tci != null)
                {
                    _TCHANNELINFO* pP = _tci;
                    r=*((int*)((byte*)pP + 1));
                }
                return (uint) r;
            }
            set
            {
                _TCHANNELINFO* _tci = (_TCHANNELINFO*)_m_pData;
                if (_tci != null)
                {
                    _TCHANNELINFO* pP = _tci;
                    *((int*)((byte*)pP + 1)) = (int)value;
                    
                }
            }
        }        

        //Operations
        //************************
        // Method:    Cleanup
        // FullName:  wrapmmgr._WTCHANNELINFO.Cleanup
        // Access:    protected 
        // Returns:   void
        //************************
        unsafe protected void Cleanup()
        {
            // Same release steps as Dispose(true).
            _TCHANNELINFO* _tci = (_TCHANNELINFO*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_tci)
            {
                Module1.delete(_tci);
            }
            _m_pData = null;
        }

        [HandleProcessCorruptedStateExceptions()]
        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                _TCHANNELINFO* _tci = (_TCHANNELINFO*)_m_pData;
                if (IntPtr.Zero != (IntPtr)_tci)
                {
                    Module1.delete(_tci);
                }
                _m_pData = null;
            }
            else
            {
                this.Destruct();
             }
        }

    	public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
    }

    public partial class _WTPROBE : IDisposable
    {
    	/// <summary>
    	/// The same pointer the other half uses for ChannelInfo, which it reaches by field name.
    	/// </summary>
    	unsafe public void* _m_pData;

        unsafe private void Rel()
        {
            _TPROBE* _tp = (_TPROBE*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_tp)
            {
                Module1.delete(_tp);
            }
            _m_pData = null;
        }

        unsafe private void Destruct()
        {
            _TPROBE* _tp = (_TPROBE*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_tp)
            {
                Module1.delete(_tp);
            }
            _m_pData = null;
        }        

        /// <summary>
        /// Four bytes at offset 5; bytes 0 to 4 are not exposed by offset in this wrapper, and the
        /// value is reinterpreted from int to uint.
        /// </summary>
        unsafe public uint dwSerialNumber 
        {
            get
            {
                int r=0;
                _TPROBE* _tp;
                _tp = (_TPROBE*)_m_pData;
                if (_tp != null)
                {
                    _TPROBE* pP = _tp;
                    r=*((int*)((byte*)pP + 5));
                }
                return (uint) r;
            }
            set
            {
                _TPROBE* _tp = (_TPROBE*)_m_pData;
                if (_tp != null)
                {
                    _TPROBE* pP = _tp;
                    *((int*)((byte*)pP + 5)) = (int)value;
                    
                }
            }
        }        

        //Operations
        //************************
        // Method:    Cleanup
        // FullName:  wrapmmgr._WTPROBE.Cleanup
        // Access:    protected 
        // Returns:   void
        //************************
        unsafe protected void Cleanup()
        {
            // Same release steps as Dispose(true).
            _TPROBE* _tp = (_TPROBE*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_tp)
            {
                Module1.delete(_tp);
            }
            _m_pData = null;
        }

        [HandleProcessCorruptedStateExceptions()]
        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                _TPROBE* _tp = (_TPROBE*)_m_pData;
                if (IntPtr.Zero != (IntPtr)_tp)
                {
                    Module1.delete(_tp);
                }
                _m_pData = null;
            }
            else
            {
                this.Destruct();
             }
        }

    	public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
    }

    public partial class _WMEASNETWORKDATA : IDisposable
    {
    	/// <summary>
    	/// Shared with the other half of the class, whose tHolePositionData, tCalInfoVelocity and
    	/// tProbe reach nested fields by name in this same memory.
    	/// </summary>
    	unsafe public void* _m_pData;

        unsafe private void Rel()
        {
            _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_mnd)
            {
                Module1.delete(_mnd);
            }
            _m_pData = null;
        }

        unsafe private void Destruct()
        {
            _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_mnd)
            {
                Module1.delete(_mnd);
            }
            _m_pData = null;
        }        

        /// <summary>
        /// Six floats at 0, 4, 8, 12, 16 and 20, four bytes apart; a null pointer gives 0 here, not
        /// the NaN the turbulence getters use.
        /// </summary>
        unsafe public float fEdgeSpacingCircleValue 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                float r=0;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    r=*((float*)pP);
                }
                return r;
            }
            set
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    *((float*)pP) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 4.
        /// </summary>
        unsafe public float fEdgeSpacingHorizontalValue 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                float r=0;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    r=*((float*)((byte*)pP + 4));
                }
                return r;
            }
            set
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    *((float*)((byte*)pP + 4)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 8.
        /// </summary>
        unsafe public float fEdgeSpacingSquareValue 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                float r=0;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    r=*((float*)((byte*)pP + 8));
                }
                return r;
            }
            set
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    *((float*)((byte*)pP + 8)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 12.
        /// </summary>
        unsafe public float fEdgeSpacingVerticalValue 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                float r=0;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    r=*((float*)((byte*)pP + 12));
                }
                return r;
            }
            set
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    *((float*)((byte*)pP + 12)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 16.
        /// </summary>
        unsafe public float fUncertaintyChannelValue 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                float r=0;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    r=*((float*)((byte*)pP + 16));
                }
                return r;
            }
            set
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    *((float*)((byte*)pP + 16)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 20, the last float before the text at 24.
        /// </summary>
        unsafe public float fUncertaintyDensityValue 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                float r=0;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    r=*((float*)((byte*)pP + 20));
                }
                return r;
            }
            set
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    *((float*)((byte*)pP + 20)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Read-only text at offset 24, read up to its first zero char; there is no setter, so it
        /// cannot be changed through this wrapper.
        /// </summary>
        unsafe public String ucszMeasPointName 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    return new String((char*)((byte*)pP + 24));
                }
                return "";
            }
        }        

        /// <summary>
        /// Unit words sit at odd offsets from 165 to 183, each Unit followed two bytes later by its
        /// ISO counterpart: 165/167, 169/171, 173/175, 177/179 and 181/183.
        /// </summary>
        unsafe public ushort wEdgeSpacingCircleUnit 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                ushort r=0;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    r=*((ushort*)((byte*)pP + 165));
                }
                return r;
            }
            set
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    *((ushort*)((byte*)pP + 165)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// 167 = 165 + 2.
        /// </summary>
        unsafe public ushort wEdgeSpacingCircleISOUnit 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                ushort r=0;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    r=*((ushort*)((byte*)pP + 167));
                }
                return r;
            }
            set
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    *((ushort*)((byte*)pP + 167)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 169, starting the rectangle pair.
        /// </summary>
        unsafe public ushort wEdgeSpacingRectangleUnit 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                ushort r=0;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    r=*((ushort*)((byte*)pP + 169));
                }
                return r;
            }
            set
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    *((ushort*)((byte*)pP + 169)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 171.
        /// </summary>
        unsafe public ushort wEdgeSpacingRectangleISOUnit 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                ushort r=0;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    r=*((ushort*)((byte*)pP + 171));
                }
                return r;
            }
            set
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    *((ushort*)((byte*)pP + 171)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 173, starting the square pair.
        /// </summary>
        unsafe public ushort wEdgeSpacingSquareUnit 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                ushort r=0;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    r=*((ushort*)((byte*)pP + 173));
                }
                return r;
            }
            set
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    *((ushort*)((byte*)pP + 173)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 175.
        /// </summary>
        unsafe public ushort wEdgeSpacingSquareISOUnit 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                ushort r=0;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    r=*((ushort*)((byte*)pP + 175));
                }
                return r;
            }
            set
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    *((ushort*)((byte*)pP + 175)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 177.
        /// </summary>
        unsafe public ushort wUncertaintyChannelUnit 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                ushort r=0;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    r=*((ushort*)((byte*)pP + 177));
                }
                return r;
            }
            set
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    *((ushort*)((byte*)pP + 177)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 179.
        /// </summary>
        unsafe public ushort wUncertaintyChannelISOUnit 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                ushort r=0;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    r=*((ushort*)((byte*)pP + 179));
                }
                return r;
            }
            set
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    *((ushort*)((byte*)pP + 179)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 181.
        /// </summary>
        unsafe public ushort wUncertaintyDensityUnit 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                ushort r=0;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    r=*((ushort*)((byte*)pP + 181));
                }
                return r;
            }
            set
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    *((ushort*)((byte*)pP + 181)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Offset 183, the last unit word.
        /// </summary>
        unsafe public ushort wUncertaintyDensityISOUnit 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                ushort r=0;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    r=*((ushort*)((byte*)pP + 183));
                }
                return r;
            }
            set
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    *((ushort*)((byte*)pP + 183)) = value;
                    
                }
            }
        }        

        /// <summary>
        /// Read-only text at 185 = 183 + 2, directly after wUncertaintyDensityISOUnit, read up to
        /// its first zero char.
        /// </summary>
        unsafe public String ucszAlias 
        {
            get
            {
                _MEASNETWORKDATA* _mnd;
                _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (_mnd != null)
                {
                    _MEASNETWORKDATA* pP = _mnd;
                    return new String((char*)((byte*)pP + 185));
                }
                return "";
            }
        }        

        //Operations
        //************************
        // Method:    Cleanup
        // FullName:  wrapmmgr._WMEASNETWORKDATA.Cleanup
        // Access:    protected 
        // Returns:   void
        //************************
        unsafe protected void Cleanup()
        {
            // Same release steps as Dispose(true).
            _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
            if (IntPtr.Zero != (IntPtr)_mnd)
            {
                Module1.delete(_mnd);
            }
            _m_pData = null;
        }

        [HandleProcessCorruptedStateExceptions()]
        unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Disposing here frees whatever the owning getter obtained from CopyOf, so a wrapper
            // from tMeasNetworkData must be disposed once and then not used.
            if (disposing)
            {
                _MEASNETWORKDATA* _mnd = (_MEASNETWORKDATA*)_m_pData;
                if (IntPtr.Zero != (IntPtr)_mnd)
                {
                    Module1.delete(_mnd);
                }
                _m_pData = null;
            }
            else
            {
                this.Destruct();
             }
        }

    	public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue 
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
    }
}
