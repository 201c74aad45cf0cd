/*
 * Managed wrappers that each own one pointer to a native record and expose its fields as
 * properties, reading and writing the native memory in place rather than keeping managed copies.
 * Every accessor casts the untyped pointer to the record type on each call and checks it for null
 * first. With no record, getters yield 0, an empty string or DateTime.MinValue, and setters do
 * nothing. Int32 native counts surface as UInt32 through reinterpreting casts, time fields convert
 * between DateTime and a 64-bit file time, and character buffers are exposed as read-only strings.
 * Disposal releases the record through NativeHeap.Delete and nulls the pointer, after which the
 * wrapper behaves as empty.
 */
using System;
using System.Runtime.InteropServices;
namespace wrapmmgr
{
/// <summary>
/// Wraps a native record holding a min, max and mean single-precision value; each property is a
/// direct pass-through to the matching field.
/// </summary>
public unsafe class _WMEAS_RESULT : IDisposable
{
/// <summary>
/// Owning pointer to the native record, public so callers can attach one. Whatever is stored here
/// is released by NativeHeap.Delete on disposal, so it must be a block that call can free. It must
/// not also be held by another wrapper or freed elsewhere, or it would be released twice.
/// </summary>
public unsafe void* _m_pData;

/// <summary>
/// Releases the native record and clears the pointer, leaving the wrapper empty so later reads
/// return defaults and writes are ignored.
/// </summary>
private unsafe void MMROPERATOR_EQUAL()
{
_MEAS_RESULT* _pBase = (_MEAS_RESULT*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return; 
}

/// <summary>
/// Performs the same release as the other teardown methods; Dispose takes this path when called
/// with false.
/// </summary>
private unsafe void MMRDESTRUCTOR()
{
_MEAS_RESULT* _pBase = (_MEAS_RESULT*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return;}

/// <summary>
/// Each access goes straight to native memory, so a value set here is seen by any native code
/// holding the same record.
/// </summary>
public unsafe Single fMin {
get {
_MEAS_RESULT* _pBase = (_MEAS_RESULT*)(_m_pData); 
Single _value=0;
                    // A detached wrapper returns 0, which looks the same as a stored zero; check
                    // _m_pData for null to tell them apart.
                    if (_pBase != null) {
_value = _pBase->fMin; 
}
                    return _value;}
set {
_MEAS_RESULT* _pBase = (_MEAS_RESULT*)(_m_pData); 
// With no record attached the assignment is dropped without any error, so a write to a disposed
// wrapper is silently lost.
if (_pBase != null) {
_pBase->fMin = value; 
}
                }
            }

public unsafe Single fMax {
get {
_MEAS_RESULT* _pBase = (_MEAS_RESULT*)(_m_pData); 
Single _value=0;
                    if (_pBase != null) {
_value = _pBase->fMax; 
}
                    return _value;}
set {
_MEAS_RESULT* _pBase = (_MEAS_RESULT*)(_m_pData); 
if (_pBase != null) {
_pBase->fMax = value; 
}
                }
            }

public unsafe Single fMean {
get {
_MEAS_RESULT* _pBase = (_MEAS_RESULT*)(_m_pData); 
Single _value=0;
                    if (_pBase != null) {
_value = _pBase->fMean; 
}
                    return _value;}
set {
_MEAS_RESULT* _pBase = (_MEAS_RESULT*)(_m_pData); 
if (_pBase != null) {
_pBase->fMean = value; 
}
                }
            }

/// <summary>
/// Protected release for derived classes; calling it again finds a null pointer and does nothing.
/// </summary>
protected unsafe void Cleanup()
{
_MEAS_RESULT* _pBase = (_MEAS_RESULT*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return; 
}
/// <summary>
/// Both branches end in the same delete-and-null sequence: true (from the public Dispose) frees
/// inline, false goes through MMRDESTRUCTOR, so the flag does not change the outcome here.
/// </summary>
[System.Runtime.ExceptionServices.
HandleProcessCorruptedStateExceptions]
protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] 
bool   _bDisposing) { 
if (_bDisposing)
{
_MEAS_RESULT* _pBase = (_MEAS_RESULT*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
}
else
{
MMRDESTRUCTOR(); 
}
}
/// <summary>
/// Frees the native record and tells the runtime this object needs no finalization; afterward the
/// accessors only return defaults.
/// </summary>
public void Dispose() {
Dispose(true);
GC.SuppressFinalize(this); } 
}


/// <summary>
/// Wraps a native record of type and criteria codes, a rate, start and end times, a duration and a
/// record count.
/// </summary>
public unsafe class _WMEASPROGDATA : IDisposable
{
/// <summary>
/// Same ownership rule as the other wrappers: the pointee is deleted on disposal, so it must be
/// freeable by NativeHeap.Delete and held by one wrapper only.
/// </summary>
public unsafe void* _m_pData;

private unsafe void MMROPERATOR_EQUAL()
{
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return; 
}

private unsafe void MMRDESTRUCTOR()
{
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return;}

public unsafe UInt16 eMeasProgType {
get {
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
UInt16 _value=0;
                    if (_pBase != null) {
// The getter narrows the native value to 16 bits with an explicit cast, while the setter assigns
// the UInt16 directly. A native value wider than 16 bits would lose its upper bits when read.
_value = (UInt16)_pBase->eMeasProgType; 
}
                    return _value;}
set {
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->eMeasProgType = value; 
}
                }
            }

public unsafe UInt32 dwMeasRate {
get {
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
// The native field is a signed Int32; it is read into an Int32 and reinterpreted as UInt32 on
// return, so a native -1 reads as 4294967295.
Int32 _value=0;
                    if (_pBase != null) {
_value = _pBase->dwMeasRate; 
}
                    return (UInt32)_value;}
set {
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
if (_pBase != null) {
// The reverse cast keeps the bit pattern: in the default unchecked context, 3000000000 is stored
// as -1294967296 and reads back as 3000000000.
_pBase->dwMeasRate = (Int32)value; 
}
                }
            }

public unsafe UInt16 eMeasStartCriteria {
get {
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
UInt16 _value=0;
                    if (_pBase != null) {
_value = (UInt16)_pBase->eMeasStartCriteria; 
}
                    return _value;}
set {
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->eMeasStartCriteria = value; 
}
                }
            }

public unsafe UInt16 eMeasEndCriteria {
get {
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
UInt16 _value=0;
                    if (_pBase != null) {
_value = (UInt16)_pBase->eMeasEndCriteria; 
}
                    return _value;}
set {
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->eMeasEndCriteria = value; 
}
                }
            }

/// <summary>
/// The native field holds a file time (100-nanosecond ticks since 1601-01-01 UTC), and the getter
/// turns it into a UTC DateTime; for example, 10,000,000 becomes 1601-01-01 00:00:01. A negative
/// native value makes FromFileTimeUtc throw.
/// </summary>
public unsafe DateTime tStartTime { get { var p = (_MEASPROGDATA*)_m_pData; return p == null ? DateTime.MinValue : DateTime.FromFileTimeUtc(p->tStartTime); } set {
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
if (_pBase != null) {
// ToFileTimeUtc first converts a Local-kind value to UTC and takes other kinds as they are. It
// throws for dates before 1601, which includes the DateTime.MinValue a detached getter returns, so
// copying that default into a live wrapper throws.
_pBase->tStartTime = value.ToFileTimeUtc();
}
}}

/// <summary>
/// Uses the same file-time conversion and the same null default as tStartTime, applied to the
/// end-time field.
/// </summary>
public unsafe DateTime tEndTime { get { var p = (_MEASPROGDATA*)_m_pData; return p == null ? DateTime.MinValue : DateTime.FromFileTimeUtc(p->tEndTime); } set {
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->tEndTime = value.ToFileTimeUtc();
}
}}

public unsafe UInt32 dwDuration {
get {
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
Int32 _value=0;
                    if (_pBase != null) {
// Same signed-to-unsigned reinterpretation as dwMeasRate; the bit pattern is unchanged in both
// directions.
_value = _pBase->dwDuration; 
}
                    return (UInt32)_value;}
set {
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->dwDuration = (Int32)value; 
}
                }
            }

public unsafe UInt32 dwNumRecords {
get {
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
Int32 _value=0;
                    if (_pBase != null) {
// Same Int32-to-UInt32 reinterpretation, so a negative native count shows up as a large unsigned
// number.
_value = _pBase->dwNumRecords; 
}
                    return (UInt32)_value;}
set {
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->dwNumRecords = (Int32)value; 
}
                }
            }

/// <summary>
/// Protected release with the same delete-then-null sequence, so a repeated call does nothing.
/// </summary>
protected unsafe void Cleanup()
{
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return; 
}
/// <summary>
/// Both flag values free the record and null the pointer, the false case by way of MMRDESTRUCTOR.
/// </summary>
[System.Runtime.ExceptionServices.
HandleProcessCorruptedStateExceptions]
protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] 
bool   _bDisposing) { 
if (_bDisposing)
{
_MEASPROGDATA* _pBase = (_MEASPROGDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
}
else
{
MMRDESTRUCTOR(); 
}
}
public void Dispose() {
Dispose(true);
GC.SuppressFinalize(this); } 
}


public unsafe partial class _WMEASPROTOCOLHEADER : IDisposable
{
/// <summary>
/// Owning pointer; it is released on disposal, so it must point to a block NativeHeap.Delete can
/// free and must not be owned by another wrapper.
/// </summary>
public unsafe void* _m_pData;

private unsafe void MMROPERATOR_EQUAL()
{
_MEASPROTOCOLHEADER* _pBase = (_MEASPROTOCOLHEADER*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return; 
}

private unsafe void MMRDESTRUCTOR()
{
_MEASPROTOCOLHEADER* _pBase = (_MEASPROTOCOLHEADER*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return;}

/// <summary>
/// Reinterprets the native Int32 count as UInt32 on read and back on write, keeping the bits.
/// </summary>
public unsafe UInt32 dwNumRecords {
get {
_MEASPROTOCOLHEADER* _pBase = (_MEASPROTOCOLHEADER*)(_m_pData); 
Int32 _value=0;
                    if (_pBase != null) {
_value = _pBase->dwNumRecords; 
}
                    return (UInt32)_value;}
set {
_MEASPROTOCOLHEADER* _pBase = (_MEASPROTOCOLHEADER*)(_m_pData); 
if (_pBase != null) {
_pBase->dwNumRecords = (Int32)value; 
}
                }
            }

public unsafe UInt32 dwNumParams {
get {
_MEASPROTOCOLHEADER* _pBase = (_MEASPROTOCOLHEADER*)(_m_pData); 
Int32 _value=0;
                    if (_pBase != null) {
_value = _pBase->dwNumParams; 
}
                    return (UInt32)_value;}
set {
_MEASPROTOCOLHEADER* _pBase = (_MEASPROTOCOLHEADER*)(_m_pData); 
if (_pBase != null) {
_pBase->dwNumParams = (Int32)value; 
}
                }
            }

/// <summary>
/// Converts between the native file-time value and a UTC DateTime; a detached wrapper yields
/// DateTime.MinValue, and the setter throws for dates before 1601.
/// </summary>
public unsafe DateTime tTimeStamp { get { var p = (_MEASPROTOCOLHEADER*)_m_pData; return p == null ? DateTime.MinValue : DateTime.FromFileTimeUtc(p->tTimeStamp); } set {
_MEASPROTOCOLHEADER* _pBase = (_MEASPROTOCOLHEADER*)(_m_pData); 
if (_pBase != null) {
_pBase->tTimeStamp = value.ToFileTimeUtc();
}
}}

/// <summary>
/// Read-only property. The getter copies characters from the native buffer up to its first null
/// character into a new managed string, so later native changes do not reach the returned value. A
/// detached wrapper yields an empty string.
/// </summary>
public unsafe String ucszMeasLocName {
get {String fv="";
_MEASPROTOCOLHEADER* _pBase = (_MEASPROTOCOLHEADER*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszMeasLocName);
return fv;}
}

/// <summary>
/// Same null-terminated copy as ucszMeasLocName; it has no setter, so this text can only be changed
/// natively.
/// </summary>
public unsafe String ucszMeasPtName {
get {String fv="";
_MEASPROTOCOLHEADER* _pBase = (_MEASPROTOCOLHEADER*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszMeasPtName);
return fv;}
}

/// <summary>
/// Read-only copy up to the first null character; returns an empty string when no record is
/// attached.
/// </summary>
public unsafe String ucszMeasProgName {
get {String fv="";
_MEASPROTOCOLHEADER* _pBase = (_MEASPROTOCOLHEADER*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszMeasProgName);
return fv;}
}

/// <summary>
/// Deletes the record and nulls the pointer; repeating the call is a no-op.
/// </summary>
protected unsafe void Cleanup()
{
_MEASPROTOCOLHEADER* _pBase = (_MEASPROTOCOLHEADER*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return; 
}
/// <summary>
/// Either flag value ends in the same release; true frees inline, false calls MMRDESTRUCTOR.
/// </summary>
[System.Runtime.ExceptionServices.
HandleProcessCorruptedStateExceptions]
protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] 
bool   _bDisposing) { 
if (_bDisposing)
{
_MEASPROTOCOLHEADER* _pBase = (_MEASPROTOCOLHEADER*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
}
else
{
MMRDESTRUCTOR(); 
}
}
public void Dispose() {
Dispose(true);
GC.SuppressFinalize(this); } 
}


public unsafe partial class _WMEASNETWORKPROTOCOLDATA : IDisposable
{
/// <summary>
/// Owning pointer to the native record. Disposal deletes it, so one block must belong to exactly
/// one wrapper.
/// </summary>
public unsafe void* _m_pData;

private unsafe void MMROPERATOR_EQUAL()
{
_MEASNETWORKPROTOCOLDATA* _pBase = (_MEASNETWORKPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return; 
}

private unsafe void MMRDESTRUCTOR()
{
_MEASNETWORKPROTOCOLDATA* _pBase = (_MEASNETWORKPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return;}

/// <summary>
/// Signed native count exposed as UInt32 through bit-preserving casts; a native -1 reads as
/// 4294967295.
/// </summary>
public unsafe UInt32 dwNumMeasPoints {
get {
_MEASNETWORKPROTOCOLDATA* _pBase = (_MEASNETWORKPROTOCOLDATA*)(_m_pData); 
Int32 _value=0;
                    if (_pBase != null) {
_value = _pBase->dwNumMeasPoints; 
}
                    return (UInt32)_value;}
set {
_MEASNETWORKPROTOCOLDATA* _pBase = (_MEASNETWORKPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->dwNumMeasPoints = (Int32)value; 
}
                }
            }

/// <summary>
/// Direct single-precision pass-through; reads give 0 and writes are dropped when no record is
/// attached.
/// </summary>
public unsafe Single fVelocityUncertaintyValue {
get {
_MEASNETWORKPROTOCOLDATA* _pBase = (_MEASNETWORKPROTOCOLDATA*)(_m_pData); 
Single _value=0;
                    if (_pBase != null) {
_value = _pBase->fVelocityUncertaintyValue; 
}
                    return _value;}
set {
_MEASNETWORKPROTOCOLDATA* _pBase = (_MEASNETWORKPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->fVelocityUncertaintyValue = value; 
}
                }
            }

public unsafe Single fVolFlowUncertaintyValue {
get {
_MEASNETWORKPROTOCOLDATA* _pBase = (_MEASNETWORKPROTOCOLDATA*)(_m_pData); 
Single _value=0;
                    if (_pBase != null) {
_value = _pBase->fVolFlowUncertaintyValue; 
}
                    return _value;}
set {
_MEASNETWORKPROTOCOLDATA* _pBase = (_MEASNETWORKPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->fVolFlowUncertaintyValue = value; 
}
                }
            }

/// <summary>
/// Each name getter copies the native characters up to the first null into a new string, or returns
/// an empty string when detached; none of them can be set from here.
/// </summary>
public unsafe String ucszMeasLocName {
get {String fv="";
_MEASNETWORKPROTOCOLDATA* _pBase = (_MEASNETWORKPROTOCOLDATA*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszMeasLocName);
return fv;}
}

public unsafe String ucszMeasNetworkName {
get {String fv="";
_MEASNETWORKPROTOCOLDATA* _pBase = (_MEASNETWORKPROTOCOLDATA*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszMeasNetworkName);
return fv;}
}

public unsafe String ucszMeasPtName {
get {String fv="";
_MEASNETWORKPROTOCOLDATA* _pBase = (_MEASNETWORKPROTOCOLDATA*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszMeasPtName);
return fv;}
}

/// <summary>
/// File-time conversion as in the other wrappers: the getter returns a UTC DateTime, and the setter
/// converts Local values to UTC and throws before 1601.
/// </summary>
public unsafe DateTime tTimeStamp { get { var p = (_MEASNETWORKPROTOCOLDATA*)_m_pData; return p == null ? DateTime.MinValue : DateTime.FromFileTimeUtc(p->tTimeStamp); } set {
_MEASNETWORKPROTOCOLDATA* _pBase = (_MEASNETWORKPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->tTimeStamp = value.ToFileTimeUtc();
}
}}

/// <summary>
/// Releases and nulls, so a later call or Dispose finds nothing left to free.
/// </summary>
protected unsafe void Cleanup()
{
_MEASNETWORKPROTOCOLDATA* _pBase = (_MEASNETWORKPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return; 
}
/// <summary>
/// Both paths delete the record and clear the pointer, so the flag changes only which code runs,
/// not the end state.
/// </summary>
[System.Runtime.ExceptionServices.
HandleProcessCorruptedStateExceptions]
protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] 
bool   _bDisposing) { 
if (_bDisposing)
{
_MEASNETWORKPROTOCOLDATA* _pBase = (_MEASNETWORKPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
}
else
{
MMRDESTRUCTOR(); 
}
}
public void Dispose() {
Dispose(true);
GC.SuppressFinalize(this); } 
}


public unsafe partial class _WMEASURINGTURBULENCEPROTOCOLDATA : IDisposable
{
/// <summary>
/// Owning pointer; the block it points to is deleted on disposal and must be freeable by
/// NativeHeap.Delete.
/// </summary>
public unsafe void* _m_pData;

private unsafe void MMROPERATOR_EQUAL()
{
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return; 
}

private unsafe void MMRDESTRUCTOR()
{
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return;}

/// <summary>
/// Single-precision pass-through read and written in place; a detached wrapper reads 0 and ignores
/// writes.
/// </summary>
public unsafe Single fDraughtRating {
get {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
Single _value=0;
                    if (_pBase != null) {
_value = _pBase->fDraughtRating; 
}
                    return _value;}
set {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->fDraughtRating = value; 
}
                }
            }

public unsafe Single fMeanFlowVelocity {
get {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
Single _value=0;
                    if (_pBase != null) {
_value = _pBase->fMeanFlowVelocity; 
}
                    return _value;}
set {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->fMeanFlowVelocity = value; 
}
                }
            }

public unsafe Single fMeanTemperature {
get {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
Single _value=0;
                    if (_pBase != null) {
_value = _pBase->fMeanTemperature; 
}
                    return _value;}
set {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->fMeanTemperature = value; 
}
                }
            }

public unsafe Single fTurbulence {
get {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
Single _value=0;
                    if (_pBase != null) {
_value = _pBase->fTurbulence; 
}
                    return _value;}
set {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->fTurbulence = value; 
}
                }
            }

public unsafe String ucszMeasLocName {
get {String fv="";
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszMeasLocName);
return fv;}
}

public unsafe String ucszMeasPtName {
get {String fv="";
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszMeasPtName);
return fv;}
}

public unsafe DateTime tTimeStamp { get { var p = (_MEASURINGTURBULENCEPROTOCOLDATA*)_m_pData; return p == null ? DateTime.MinValue : DateTime.FromFileTimeUtc(p->tTimeStamp); } set {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->tTimeStamp = value.ToFileTimeUtc();
}
}}

/// <summary>
/// Exposed as a byte, so the value spans 0 to 255 with no conversion either way.
/// </summary>
public unsafe byte bySecsMeasured {
get {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
Byte _value=0;
                    if (_pBase != null) {
_value = _pBase->bySecsMeasured; 
}
                    return _value;}
set {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->bySecsMeasured = value; 
}
                }
            }

/// <summary>
/// The Int32 native field round-trips through UInt32 casts with its bits unchanged, so values above
/// 2147483647 are stored as negative numbers natively.
/// </summary>
public unsafe UInt32 dwSerNr {
get {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
Int32 _value=0;
                    if (_pBase != null) {
_value = _pBase->dwSerNr; 
}
                    return (UInt32)_value;}
set {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->dwSerNr = (Int32)value; 
}
                }
            }

/// <summary>
/// Read-only copy of the native characters up to the first null; it is empty when no record is
/// attached.
/// </summary>
public unsafe String ecAlias {
get {String fv="";
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ecAlias);
return fv;}
}

/// <summary>
/// The unit fields carry raw 16-bit codes unchanged in both directions; no translation to unit
/// names happens here.
/// </summary>
public unsafe UInt16 wFlowVelocityUnit {
get {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
UInt16 _value=0;
                    if (_pBase != null) {
_value = _pBase->wFlowVelocityUnit; 
}
                    return _value;}
set {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->wFlowVelocityUnit = value; 
}
                }
            }

public unsafe UInt16 wFlowVelocityISOUnit {
get {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
UInt16 _value=0;
                    if (_pBase != null) {
_value = _pBase->wFlowVelocityISOUnit; 
}
                    return _value;}
set {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->wFlowVelocityISOUnit = value; 
}
                }
            }

public unsafe UInt16 wTemperatureUnit {
get {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
UInt16 _value=0;
                    if (_pBase != null) {
_value = _pBase->wTemperatureUnit; 
}
                    return _value;}
set {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->wTemperatureUnit = value; 
}
                }
            }

public unsafe UInt16 wTemperatureISOUnit {
get {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
UInt16 _value=0;
                    if (_pBase != null) {
_value = _pBase->wTemperatureISOUnit; 
}
                    return _value;}
set {
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->wTemperatureISOUnit = value; 
}
                }
            }

/// <summary>
/// Same release sequence: delete only when the pointer is non-null, then null it.
/// </summary>
protected unsafe void Cleanup()
{
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return; 
}
/// <summary>
/// The true and false flags lead to the same delete-and-null result.
/// </summary>
[System.Runtime.ExceptionServices.
HandleProcessCorruptedStateExceptions]
protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] 
bool   _bDisposing) { 
if (_bDisposing)
{
_MEASURINGTURBULENCEPROTOCOLDATA* _pBase = (_MEASURINGTURBULENCEPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
}
else
{
MMRDESTRUCTOR(); 
}
}
public void Dispose() {
Dispose(true);
GC.SuppressFinalize(this); } 
}


public unsafe partial class _WMEASPMVDATA : IDisposable
{
/// <summary>
/// Owning pointer deleted on disposal; assigning one that another wrapper also holds would lead to
/// a double release.
/// </summary>
public unsafe void* _m_pData;

private unsafe void MMROPERATOR_EQUAL()
{
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return; 
}

private unsafe void MMRDESTRUCTOR()
{
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return;}

/// <summary>
/// Raw 16-bit code passed through to the native field; 0 on read and no write when detached.
/// </summary>
public unsafe UInt16 wUnitClothIsolation {
get {
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
UInt16 _value=0;
                    if (_pBase != null) {
_value = _pBase->wUnitClothIsolation; 
}
                    return _value;}
set {
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->wUnitClothIsolation = value; 
}
                }
            }

public unsafe UInt16 wUnitActivity {
get {
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
UInt16 _value=0;
                    if (_pBase != null) {
_value = _pBase->wUnitActivity; 
}
                    return _value;}
set {
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->wUnitActivity = value; 
}
                }
            }

/// <summary>
/// The six probe alias getters each copy a native character buffer up to its first null into a new
/// string, returning an empty string when detached.
/// </summary>
public unsafe String ucszAliasProbe1 {
get {String fv="";
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszAliasProbe1);
return fv;}
}

public unsafe String ucszAliasProbe2 {
get {String fv="";
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszAliasProbe2);
return fv;}
}

public unsafe String ucszAliasProbe3 {
get {String fv="";
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszAliasProbe3);
return fv;}
}

public unsafe String ucszAliasProbe4 {
get {String fv="";
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszAliasProbe4);
return fv;}
}

public unsafe String ucszAliasProbe5 {
get {String fv="";
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszAliasProbe5);
return fv;}
}

public unsafe String ucszAliasProbe6 {
get {String fv="";
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszAliasProbe6);
return fv;}
}

/// <summary>
/// Read-only; the native text is copied once per call, so repeated reads allocate a fresh string
/// each time.
/// </summary>
public unsafe String ucszMeasLocName {
get {String fv="";
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszMeasLocName);
return fv;}
}

public unsafe String ucszMeasPMVName {
get {String fv="";
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszMeasPMVName);
return fv;}
}

public unsafe String ucszMeasPtName {
get {String fv="";
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
if (_pBase != null)
fv= new String(_pBase->ucszMeasPtName);
return fv;}
}

/// <summary>
/// Deletes the record and nulls the pointer, after which every string getter returns an empty
/// string.
/// </summary>
protected unsafe void Cleanup()
{
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return; 
}
/// <summary>
/// Both flag values free the record and leave the pointer null.
/// </summary>
[System.Runtime.ExceptionServices.
HandleProcessCorruptedStateExceptions]
protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] 
bool   _bDisposing) { 
if (_bDisposing)
{
_MEASPMVDATA* _pBase = (_MEASPMVDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
}
else
{
MMRDESTRUCTOR(); 
}
}
public void Dispose() {
Dispose(true);
GC.SuppressFinalize(this); } 
}


public unsafe partial class _WMEASPMVPROTOCOLDATA : IDisposable
{
/// <summary>
/// Owning pointer for the protocol record; it is released by NativeHeap.Delete on disposal and
/// nulled afterward.
/// </summary>
public unsafe void* _m_pData;

private unsafe void MMROPERATOR_EQUAL()
{
_MEASPMVPROTOCOLDATA* _pBase = (_MEASPMVPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return; 
}

private unsafe void MMRDESTRUCTOR()
{
_MEASPMVPROTOCOLDATA* _pBase = (_MEASPMVPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return;}

/// <summary>
/// 16-bit code read from and written to native memory in place; detached reads give 0.
/// </summary>
public unsafe UInt16 wUnitClothIsolation {
get {
_MEASPMVPROTOCOLDATA* _pBase = (_MEASPMVPROTOCOLDATA*)(_m_pData); 
UInt16 _value=0;
                    if (_pBase != null) {
_value = _pBase->wUnitClothIsolation; 
}
                    return _value;}
set {
_MEASPMVPROTOCOLDATA* _pBase = (_MEASPMVPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->wUnitClothIsolation = value; 
}
                }
            }

public unsafe UInt16 wUnitActivity {
get {
_MEASPMVPROTOCOLDATA* _pBase = (_MEASPMVPROTOCOLDATA*)(_m_pData); 
UInt16 _value=0;
                    if (_pBase != null) {
_value = _pBase->wUnitActivity; 
}
                    return _value;}
set {
_MEASPMVPROTOCOLDATA* _pBase = (_MEASPMVPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) {
_pBase->wUnitActivity = value; 
}
                }
            }

/// <summary>
/// Release followed by null, so repeated calls do not delete twice.
/// </summary>
protected unsafe void Cleanup()
{
_MEASPMVPROTOCOLDATA* _pBase = (_MEASPMVPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
return; 
}
/// <summary>
/// Dispose(true) frees inline and Dispose(false) calls MMRDESTRUCTOR; both end with no record
/// attached.
/// </summary>
[System.Runtime.ExceptionServices.
HandleProcessCorruptedStateExceptions]
protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] 
bool   _bDisposing) { 
if (_bDisposing)
{
_MEASPMVPROTOCOLDATA* _pBase = (_MEASPMVPROTOCOLDATA*)(_m_pData); 
if (_pBase != null) { 
NativeHeap.Delete(_pBase);
}
_m_pData = null; 
}
else
{
MMRDESTRUCTOR(); 
}
}
/// <summary>
/// Releases the native record and suppresses finalization for this object.
/// </summary>
public void Dispose() {
Dispose(true);
GC.SuppressFinalize(this); } 
}



}
