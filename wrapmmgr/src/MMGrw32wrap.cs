/*
 * Exposes blocks of native memory to managed code as typed properties. Each wrapper class holds
 * one raw pointer and reads or writes floats, integers and strings at fixed byte offsets from it.
 * Every getter checks the pointer first and returns zero or an empty string when it is null, and
 * every setter then does nothing, so a wrapper with no block attached behaves as all-default.
 * Dispose releases the block through Module1.delete and nulls the pointer right after, so a second
 * Dispose and any later property access take the null path. The offsets describe packed layouts,
 * so changing one means rechecking every later offset in the same class.
 */
using System;
using System.Runtime.InteropServices;

namespace wrapmmgr
{
    /// <summary>
    /// Views a native block as four consecutive floats at byte offsets 0, 4, 8 and 12, which
    /// together cover 16 bytes. An instance owns whatever block is stored in _m_pData and deletes
    /// it on Dispose.
    /// </summary>
    public unsafe class _WMEASNETWORKPOINTDATA : IDisposable
    {
        /// <summary>
        /// Address of the native block. It is public so callers attach a block by assigning it.
        /// Whatever is stored here is deleted by this object, so it must be a block Module1.delete
        /// can release. Assigning a new address without disposing first leaves the previous block
        /// for someone else to free.
        /// </summary>
        public void* _m_pData = null;

        /// <summary>
        /// Deletes the block and clears the pointer. Clearing it makes any further call to this or
        /// the other teardown methods skip the delete rather than hand the same address over twice.
        /// </summary>
        private unsafe void delfinalizer()
        {
            _MEASNETWORKPOINTDATA * pData = ((_MEASNETWORKPOINTDATA*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        /// <summary>
        /// This is the path Dispose(false) takes. Like the disposing branch, it deletes the block
        /// only when the pointer is set and then nulls it.
        /// </summary>
        private unsafe void finalizer()
        {
            _MEASNETWORKPOINTDATA * pData = ((_MEASNETWORKPOINTDATA*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        public float fError
        {
            get
            {
                // The zero default is what callers see when no block is attached. It cannot be
                // told apart from a stored 0.0f.
                float ret = (float)0;
                _MEASNETWORKPOINTDATA * pData = ((_MEASNETWORKPOINTDATA*)_m_pData);
                // With no offset added, the cast reads the block's first four bytes as a float.
                if (pData != null) ret = (float)*(float *)pData;
                return ret;
            }

            set
            {
                _MEASNETWORKPOINTDATA * pData = ((_MEASNETWORKPOINTDATA*)_m_pData);
                // On a null pointer the assignment is silently dropped, and no error reaches the
                // caller.
                if (pData != null)*((float*)pData) = value;
            }
        }

        public float fValue
        {
            get
            {
                float ret = (float)0;
                _MEASNETWORKPOINTDATA * pData = ((_MEASNETWORKPOINTDATA*)_m_pData);
                // The pointer is cast to byte* before adding, so +4 means four bytes. On the
                // struct pointer, +4 would step over four whole structs.
                if (pData != null) ret = (float)*(float *)((byte*)pData + 4);
                return ret;
            }

            set
            {
                _MEASNETWORKPOINTDATA * pData = ((_MEASNETWORKPOINTDATA*)_m_pData);
                // Writes the four bytes that begin right after fError.
                if (pData != null)*((float*)((byte*)pData + 4)) = value;
            }
        }

        public float fXPos
        {
            get
            {
                float ret = (float)0;
                _MEASNETWORKPOINTDATA * pData = ((_MEASNETWORKPOINTDATA*)_m_pData);
                // Third float, at 4 + 4 = 8.
                if (pData != null) ret = (float)*(float *)((byte*)pData + 8);
                return ret;
            }

            set
            {
                _MEASNETWORKPOINTDATA * pData = ((_MEASNETWORKPOINTDATA*)_m_pData);
                // Same offset as the getter. Both must change together if the layout moves.
                if (pData != null)*((float*)((byte*)pData + 8)) = value;
            }
        }

        public float fYPos
        {
            get
            {
                float ret = (float)0;
                _MEASNETWORKPOINTDATA * pData = ((_MEASNETWORKPOINTDATA*)_m_pData);
                // Last float, at offset 12. It ends at byte 16.
                if (pData != null) ret = (float)*(float *)((byte*)pData + 12);
                return ret;
            }

            set
            {
                _MEASNETWORKPOINTDATA * pData = ((_MEASNETWORKPOINTDATA*)_m_pData);
                if (pData != null)*((float*)((byte*)pData + 12)) = value;
            }
        }

        /// <summary>
        /// Performs the same release-and-clear as Dispose. It is protected so a derived class can
        /// free the block early, and a later Dispose then finds null and skips the delete.
        /// </summary>
        protected unsafe void Cleanup()
        {
            _MEASNETWORKPOINTDATA * pData = ((_MEASNETWORKPOINTDATA*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual unsafe void Dispose(
            [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
			// Both branches end with the block deleted and the pointer null. The true branch does
			// the steps inline and the false branch calls finalizer(). Because the null check
			// comes before the delete, calling Dispose twice frees the block once.
			if (disposing) {
                _MEASNETWORKPOINTDATA * pData = ((_MEASNETWORKPOINTDATA*)_m_pData);
                if(pData != null)Module1.delete(pData);
                _m_pData = null;
			}
            else {
                finalizer();
            }
        }

        //Implement IDisposable.
        public void Dispose()
        {
            // The block is freed before SuppressFinalize, so the runtime skips finalization for an
            // object whose native memory is already gone.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

namespace wrapmmgr
{
    /// <summary>
    /// Views a native block as ten fixed-size UTF-16 text fields laid end to end. Each setter's
    /// length argument times two bytes equals the gap to the next field's offset; for example, 21
    /// characters × 2 = 42 bytes, so the second field starts at 42. The last field starts at 438
    /// with length 49, so the layout reaches byte 438 + 98 = 536.
    /// </summary>
    public unsafe class _WEEPDEVICEOWNER : IDisposable
    {
        /// <summary>
        /// The owned block pointer. It follows the same ownership rule as the other wrappers:
        /// Dispose deletes whatever address is stored here.
        /// </summary>
        public void* _m_pData = null;

        private unsafe void delfinalizer()
        {
            // Release-and-clear. A repeated call sees null and does nothing.
            _EEPDEVICEOWNER * pData = ((_EEPDEVICEOWNER*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        private unsafe void finalizer()
        {
            // Reached from Dispose(false). It deletes the block when present and nulls the
            // pointer.
            _EEPDEVICEOWNER * pData = ((_EEPDEVICEOWNER*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        public string ucszCompanyName
        {
            get
            {
                _EEPDEVICEOWNER * pData = ((_EEPDEVICEOWNER*)_m_pData);
                // new string(char*) copies characters from the field start up to the first zero
                // character. The returned length therefore depends on where that terminator sits,
                // not on the field size.
                if (pData != null)
                    return new string((char*)pData);
                return "";
            }
            // The text is written by Module1.SetText, given the field's byte address and a length
            // of 21. How overlong input is handled is decided there.
            set { if (_m_pData != null) Module1.SetText((byte*)_m_pData + 0, value, 21); }
        }

        public string ucszContact
        {
            get
            {
                _EEPDEVICEOWNER * pData = ((_EEPDEVICEOWNER*)_m_pData);
                // Offset 42 is the first field's 21 characters × 2 bytes.
                if (pData != null)
                    return new string((char*)((byte*)pData + 42));
                return "";
            }
            // Second field, also length 21, so the next one starts at 42 + 42 = 84.
            set { if (_m_pData != null) Module1.SetText((byte*)_m_pData + 42, value, 21); }
        }

        public string ucszStreet
        {
            get
            {
                _EEPDEVICEOWNER * pData = ((_EEPDEVICEOWNER*)_m_pData);
                // Third field at 84. It is still 21 characters wide, so it spans 42 bytes.
                if (pData != null)
                    return new string((char*)((byte*)pData + 84));
                return "";
            }
            set { if (_m_pData != null) Module1.SetText((byte*)_m_pData + 84, value, 21); }
        }

        public string ucszCity
        {
            get
            {
                _EEPDEVICEOWNER * pData = ((_EEPDEVICEOWNER*)_m_pData);
                // Fourth field at 84 + 42 = 126.
                if (pData != null)
                    return new string((char*)((byte*)pData + 126));
                return "";
            }
            // Last of the 21-character fields. It ends at 126 + 42 = 168.
            set { if (_m_pData != null) Module1.SetText((byte*)_m_pData + 126, value, 21); }
        }

        public string ucszPostalCode
        {
            get
            {
                _EEPDEVICEOWNER * pData = ((_EEPDEVICEOWNER*)_m_pData);
                // Starts at 168, right where the previous field ends.
                if (pData != null)
                    return new string((char*)((byte*)pData + 168));
                return "";
            }
            // This field is shorter, with a length of 11. It spans 22 bytes, so the next field
            // starts at 168 + 22 = 190.
            set { if (_m_pData != null) Module1.SetText((byte*)_m_pData + 168, value, 11); }
        }

        public string ucszTelNumber
        {
            get
            {
                _EEPDEVICEOWNER * pData = ((_EEPDEVICEOWNER*)_m_pData);
                // Offset 190 follows from the 11-character field before it.
                if (pData != null)
                    return new string((char*)((byte*)pData + 190));
                return "";
            }
            // Length 25 means 50 bytes, so the next field starts at 190 + 50 = 240.
            set { if (_m_pData != null) Module1.SetText((byte*)_m_pData + 190, value, 25); }
        }

        public string ucszFaxNumber
        {
            get
            {
                _EEPDEVICEOWNER * pData = ((_EEPDEVICEOWNER*)_m_pData);
                if (pData != null)
                    return new string((char*)((byte*)pData + 240));
                return "";
            }
            // Another 25-character field: 240 + 50 = 290.
            set { if (_m_pData != null) Module1.SetText((byte*)_m_pData + 240, value, 25); }
        }

        public string ucszMobileNumber
        {
            get
            {
                _EEPDEVICEOWNER * pData = ((_EEPDEVICEOWNER*)_m_pData);
                if (pData != null)
                    return new string((char*)((byte*)pData + 290));
                return "";
            }
            // Ends at 290 + 50 = 340, where the longest fields begin.
            set { if (_m_pData != null) Module1.SetText((byte*)_m_pData + 290, value, 25); }
        }

        public string ucszEmailAdr
        {
            get
            {
                _EEPDEVICEOWNER * pData = ((_EEPDEVICEOWNER*)_m_pData);
                // The first of two 49-character fields, starting at 340.
                if (pData != null)
                    return new string((char*)((byte*)pData + 340));
                return "";
            }
            // Length 49 spans 98 bytes, so the following field starts at 340 + 98 = 438.
            set { if (_m_pData != null) Module1.SetText((byte*)_m_pData + 340, value, 49); }
        }

        public string ucszHomepage
        {
            get
            {
                _EEPDEVICEOWNER * pData = ((_EEPDEVICEOWNER*)_m_pData);
                if (pData != null)
                    return new string((char*)((byte*)pData + 438));
                return "";
            }
            // Final field. Writing it touches bytes up to 438 + 98 = 536.
            set { if (_m_pData != null) Module1.SetText((byte*)_m_pData + 438, value, 49); }
        }

        /// <summary>
        /// Same delete-and-null as Dispose. Disposing afterwards finds null and frees nothing.
        /// </summary>
        protected unsafe void Cleanup()
        {
            _EEPDEVICEOWNER * pData = ((_EEPDEVICEOWNER*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual unsafe void Dispose(
            [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
			// The disposing path inlines the release. The other path calls finalizer(), which does
			// the same steps, so the block is freed exactly once either way.
			if (disposing) {
                _EEPDEVICEOWNER * pData = ((_EEPDEVICEOWNER*)_m_pData);
                if(pData != null)Module1.delete(pData);
                _m_pData = null;
			}
            else {
                finalizer();
            }
        }

        //Implement IDisposable.
        public void Dispose()
        {
            // Frees the text block, then tells the runtime that no finalization is needed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

namespace wrapmmgr
{
    public unsafe partial class _WMEASPOINTDATA : IDisposable
    {
        /// <summary>
        /// The owned block pointer. Setting it hands the block to this wrapper, which deletes it on
        /// Dispose.
        /// </summary>
        public void* _m_pData = null;

        private unsafe void delfinalizer()
        {
            // Release-and-clear. Nulling the pointer makes every later getter return 0.
            _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        private unsafe void finalizer()
        {
            // Target of Dispose(false). It has the same effect as the disposing branch.
            _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        public byte bHumidityMeasured
        {
            get
            {
                byte ret = (byte)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // First of three single-byte values at offsets 0, 1 and 2. The raw byte is
                // returned, not converted to bool, so any nonzero value passes through unchanged.
                if (pData != null) ret = (byte)*(byte *)pData;
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((byte*)pData) = value;
            }
        }

        public byte bPressureMeasured
        {
            get
            {
                byte ret = (byte)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // Offset 1, the byte after bHumidityMeasured.
                if (pData != null) ret = (byte)*(byte *)((byte*)pData + 1);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((byte*)((byte*)pData + 1)) = value;
            }
        }

        public byte bTemperatureMeasured
        {
            get
            {
                byte ret = (byte)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // Offset 2, the last of the leading bytes.
                if (pData != null) ret = (byte)*(byte *)((byte*)pData + 2);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((byte*)((byte*)pData + 2)) = value;
            }
        }

        public uint eGeometry
        {
            get
            {
                int ret = 0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // The int starts at offset 3, directly after the three single bytes, which shows
                // the layout is packed with no padding. The four bytes are read as int and
                // reinterpreted as uint, so a stored -1 comes back as 4294967295.
                if (pData != null) ret = (int)*(int *)((byte*)pData + 3);
                return (uint)ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // In the default unchecked context, the cast to int keeps the bit pattern. Values
                // above int.MaxValue are stored unchanged as raw bits.
                if (pData != null)*((int*)((byte*)pData + 3)) = (int)value;
            }
        }

        public float fFlowRateCorrectionFactorValue
        {
            get
            {
                float ret = (float)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // The floats follow the int in 4-byte steps: 3 + 4 = 7, then 11, 15, 19, 23, 27,
                // 31, 35, 39 and 43. The last one ends at byte 47.
                if (pData != null) ret = (float)*(float *)((byte*)pData + 7);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((float*)((byte*)pData + 7)) = value;
            }
        }

        public float fGeometryDiameterValue
        {
            get
            {
                float ret = (float)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // Offset 11 is 7 + 4.
                if (pData != null) ret = (float)*(float *)((byte*)pData + 11);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((float*)((byte*)pData + 11)) = value;
            }
        }

        public float fGeometryRectangleAValue
        {
            get
            {
                float ret = (float)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // Offset 15 is 11 + 4.
                if (pData != null) ret = (float)*(float *)((byte*)pData + 15);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((float*)((byte*)pData + 15)) = value;
            }
        }

        public float fGeometryRectangleBValue
        {
            get
            {
                float ret = (float)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // Offset 19 is 15 + 4.
                if (pData != null) ret = (float)*(float *)((byte*)pData + 19);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((float*)((byte*)pData + 19)) = value;
            }
        }

        public float fGeometrySquareValue
        {
            get
            {
                float ret = (float)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // Offset 23 is 19 + 4.
                if (pData != null) ret = (float)*(float *)((byte*)pData + 23);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((float*)((byte*)pData + 23)) = value;
            }
        }

        public float fHumidityValue
        {
            get
            {
                float ret = (float)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // Offset 27 is 23 + 4.
                if (pData != null) ret = (float)*(float *)((byte*)pData + 27);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((float*)((byte*)pData + 27)) = value;
            }
        }

        public float fPitotFactorValue
        {
            get
            {
                float ret = (float)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // Offset 31 is 27 + 4.
                if (pData != null) ret = (float)*(float *)((byte*)pData + 31);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((float*)((byte*)pData + 31)) = value;
            }
        }

        public float fPowerValue
        {
            get
            {
                float ret = (float)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // Offset 35 is 31 + 4.
                if (pData != null) ret = (float)*(float *)((byte*)pData + 35);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((float*)((byte*)pData + 35)) = value;
            }
        }

        public float fPressureValue
        {
            get
            {
                float ret = (float)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // Offset 39 is 35 + 4.
                if (pData != null) ret = (float)*(float *)((byte*)pData + 39);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((float*)((byte*)pData + 39)) = value;
            }
        }

        public float fTemperatureValue
        {
            get
            {
                float ret = (float)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // The last float, at 43. It occupies bytes 43 through 46.
                if (pData != null) ret = (float)*(float *)((byte*)pData + 43);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((float*)((byte*)pData + 43)) = value;
            }
        }

        public ushort wGeometryDiameterUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // The ushort unit words start at offset 326, well past the floats. They run in
                // 2-byte steps up to 352. Each quantity has a plain unit word directly followed by
                // its ISO counterpart, so the pairs sit at 326/328, 330/332, 334/336, 338/340,
                // 342/344, 346/348 and 350/352.
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 326);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 326)) = value;
            }
        }

        public ushort wGeometryDiameterISOUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // ISO counterpart of wGeometryDiameterUnit, 2 bytes later.
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 328);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 328)) = value;
            }
        }

        public ushort wGeometryRectangleUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // Rectangle unit pair, at 330 and 332.
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 330);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 330)) = value;
            }
        }

        public ushort wGeometryRectangleISOUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 332);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 332)) = value;
            }
        }

        public ushort wGeometrySquareUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // Square unit pair, at 334 and 336.
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 334);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 334)) = value;
            }
        }

        public ushort wGeometrySquareISOUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 336);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 336)) = value;
            }
        }

        public ushort wHumidityUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // Humidity unit pair, at 338 and 340.
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 338);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 338)) = value;
            }
        }

        public ushort wHumidityISOUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 340);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 340)) = value;
            }
        }

        public ushort wPowerUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // Power unit pair, at 342 and 344.
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 342);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 342)) = value;
            }
        }

        public ushort wPowerISOUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 344);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 344)) = value;
            }
        }

        public ushort wPressureUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // Pressure unit pair, at 346 and 348.
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 346);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 346)) = value;
            }
        }

        public ushort wPressureISOUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 348);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 348)) = value;
            }
        }

        public ushort wTemperatureUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                // The final pair, at 350 and 352. The last word ends at byte 354.
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 350);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 350)) = value;
            }
        }

        public ushort wTemperatureISOUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 352);
                return ret;
            }

            set
            {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 352)) = value;
            }
        }

        /// <summary>
        /// Frees the block early. A later Dispose finds the pointer null and does not delete again.
        /// </summary>
        protected unsafe void Cleanup()
        {
            _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual unsafe void Dispose(
            [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
			// Either branch leaves the block deleted and the pointer null. The false branch simply
			// delegates to finalizer().
			if (disposing) {
                _MEASPOINTDATA * pData = ((_MEASPOINTDATA*)_m_pData);
                if(pData != null)Module1.delete(pData);
                _m_pData = null;
			}
            else {
                finalizer();
            }
        }

        //Implement IDisposable.
        public void Dispose()
        {
            // Releases the measurement block before suppressing finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

namespace wrapmmgr
{
    /// <summary>
    /// Views a 7-byte native block: a float at 0, a ushort at 4 and a signed byte at 6. An instance
    /// owns the block stored in _m_pData.
    /// </summary>
    public unsafe class _WTMEASVALUE : IDisposable
    {
        /// <summary>
        /// The owned block pointer. It is deleted on Dispose and must be releasable by
        /// Module1.delete.
        /// </summary>
        public void* _m_pData = null;

        private unsafe void delfinalizer()
        {
            // Release-and-clear, so repeated teardown calls delete only once.
            _TMEASVALUE * pData = ((_TMEASVALUE*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        private unsafe void finalizer()
        {
            // Path used by Dispose(false). It has the same effect as the disposing branch.
            _TMEASVALUE * pData = ((_TMEASVALUE*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        public float fValue
        {
            get
            {
                float ret = (float)0;
                _TMEASVALUE * pData = ((_TMEASVALUE*)_m_pData);
                // Reads offset 0 as a float. It returns 0 when no block is attached.
                if (pData != null) ret = (float)*(float *)pData;
                return ret;
            }

            set
            {
                _TMEASVALUE * pData = ((_TMEASVALUE*)_m_pData);
                if (pData != null)*((float*)pData) = value;
            }
        }

        public ushort wUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _TMEASVALUE * pData = ((_TMEASVALUE*)_m_pData);
                // The ushort sits right after the 4-byte float.
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 4);
                return ret;
            }

            set
            {
                _TMEASVALUE * pData = ((_TMEASVALUE*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 4)) = value;
            }
        }

        public sbyte byExp
        {
            get
            {
                sbyte ret = (sbyte)0;
                _TMEASVALUE * pData = ((_TMEASVALUE*)_m_pData);
                // Read as a signed byte, so a stored byte of 255 comes back as -1.
                if (pData != null) ret = (sbyte)*(sbyte *)((byte*)pData + 6);
                return ret;
            }

            set
            {
                _TMEASVALUE * pData = ((_TMEASVALUE*)_m_pData);
                // A negative value is written as its two's-complement byte.
                if (pData != null)*((sbyte*)((byte*)pData + 6)) = value;
            }
        }

        /// <summary>
        /// Early release. Dispose afterwards sees null.
        /// </summary>
        protected unsafe void Cleanup()
        {
            _TMEASVALUE * pData = ((_TMEASVALUE*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual unsafe void Dispose(
            [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
			// Both branches delete the block when present and clear the pointer.
			if (disposing) {
                _TMEASVALUE * pData = ((_TMEASVALUE*)_m_pData);
                if(pData != null)Module1.delete(pData);
                _m_pData = null;
			}
            else {
                finalizer();
            }
        }

        //Implement IDisposable.
        public void Dispose()
        {
            // Frees the block, then suppresses finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

namespace wrapmmgr
{
    /// <summary>
    /// Exposes one read-only zero-terminated 8-bit string stored at the start of a native block. An
    /// instance owns the block and deletes it on Dispose.
    /// </summary>
    public unsafe class _WEEPALIASSET : IDisposable
    {
        /// <summary>
        /// The owned block pointer. Dispose deletes whatever is stored here.
        /// </summary>
        public void* _m_pData = null;

        private unsafe void delfinalizer()
        {
            // Release-and-clear. A second call does nothing.
            _EEPALIASSET * pData = ((_EEPALIASSET*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        private unsafe void finalizer()
        {
            // Reached from Dispose(false). It deletes the block when present and nulls the
            // pointer.
            _EEPALIASSET * pData = ((_EEPALIASSET*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        public string chAliasName
        {
            get
            {
                _EEPALIASSET * pData = ((_EEPALIASSET*)_m_pData);
                // new string(sbyte*) reads bytes up to the first zero byte and decodes them with
                // the platform's default encoding. There is no setter, so the text can be changed
                // only in native memory.
                if (pData != null)
                    return new string((sbyte*)pData);
                return "";
            }
        }

        /// <summary>
        /// Same release as Dispose. Afterwards chAliasName returns an empty string.
        /// </summary>
        protected unsafe void Cleanup()
        {
            _EEPALIASSET * pData = ((_EEPALIASSET*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual unsafe void Dispose(
            [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
			// The disposing path inlines the release. The other path calls finalizer() with the
			// same effect.
			if (disposing) {
                _EEPALIASSET * pData = ((_EEPALIASSET*)_m_pData);
                if(pData != null)Module1.delete(pData);
                _m_pData = null;
			}
            else {
                finalizer();
            }
        }

        //Implement IDisposable.
        public void Dispose()
        {
            // Frees the alias block, then suppresses finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

namespace wrapmmgr
{
    public unsafe partial class _WMEAS_PARAM : IDisposable
    {
        /// <summary>
        /// The owned block pointer. Assigning it gives this wrapper responsibility for deleting the
        /// block.
        /// </summary>
        public void* _m_pData = null;

        private unsafe void delfinalizer()
        {
            // Release-and-clear, so later teardown calls skip the delete.
            _MEAS_PARAM * pData = ((_MEAS_PARAM*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        private unsafe void finalizer()
        {
            // Path taken by Dispose(false). It deletes the block and nulls the pointer.
            _MEAS_PARAM * pData = ((_MEAS_PARAM*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        public uint dwSerialNumber
        {
            get
            {
                int ret = 0;
                _MEAS_PARAM * pData = ((_MEAS_PARAM*)_m_pData);
                // Offset 0 is read as int and returned as uint with the same bits, so -1 in memory
                // reads as 4294967295.
                if (pData != null) ret = (int)*(int *)pData;
                return (uint)ret;
            }

            set
            {
                _MEAS_PARAM * pData = ((_MEAS_PARAM*)_m_pData);
                if (pData != null)*((int*)pData) = (int)value;
            }
        }

        public uint dwPhysVal
        {
            get
            {
                int ret = 0;
                _MEAS_PARAM * pData = ((_MEAS_PARAM*)_m_pData);
                // The second 4-byte integer, at offset 4. It uses the same int-to-uint
                // reinterpretation.
                if (pData != null) ret = (int)*(int *)((byte*)pData + 4);
                return (uint)ret;
            }

            set
            {
                _MEAS_PARAM * pData = ((_MEAS_PARAM*)_m_pData);
                if (pData != null)*((int*)((byte*)pData + 4)) = (int)value;
            }
        }

        public ushort wUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _MEAS_PARAM * pData = ((_MEAS_PARAM*)_m_pData);
                // The unit word sits at offset 22. These properties do not read bytes 8 through
                // 21.
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 22);
                return ret;
            }

            set
            {
                _MEAS_PARAM * pData = ((_MEAS_PARAM*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 22)) = value;
            }
        }

        public ushort wViewUnit
        {
            get
            {
                ushort ret = (ushort)0;
                _MEAS_PARAM * pData = ((_MEAS_PARAM*)_m_pData);
                // The view unit follows 2 bytes after wUnit, at 24.
                if (pData != null) ret = (ushort)*(ushort *)((byte*)pData + 24);
                return ret;
            }

            set
            {
                _MEAS_PARAM * pData = ((_MEAS_PARAM*)_m_pData);
                if (pData != null)*((ushort*)((byte*)pData + 24)) = value;
            }
        }

        public sbyte byExp
        {
            get
            {
                sbyte ret = (sbyte)0;
                _MEAS_PARAM * pData = ((_MEAS_PARAM*)_m_pData);
                // A signed byte at 26, right after wViewUnit. A stored 255 reads as -1.
                if (pData != null) ret = (sbyte)*(sbyte *)((byte*)pData + 26);
                return ret;
            }

            set
            {
                _MEAS_PARAM * pData = ((_MEAS_PARAM*)_m_pData);
                if (pData != null)*((sbyte*)((byte*)pData + 26)) = value;
            }
        }

        /// <summary>
        /// Early release. A later Dispose finds null and frees nothing.
        /// </summary>
        protected unsafe void Cleanup()
        {
            _MEAS_PARAM * pData = ((_MEAS_PARAM*)_m_pData);
            if(pData != null)Module1.delete(pData);
            _m_pData = null;
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected virtual unsafe void Dispose(
            [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
			// Either branch leaves the block deleted once and the pointer null.
			if (disposing) {
                _MEAS_PARAM * pData = ((_MEAS_PARAM*)_m_pData);
                if(pData != null)Module1.delete(pData);
                _m_pData = null;
			}
            else {
                finalizer();
            }
        }

        //Implement IDisposable.
        public void Dispose()
        {
            // Frees the parameter block, then tells the runtime that no finalization is needed.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
