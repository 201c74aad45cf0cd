/*
 * Defines a single measured value and the enums that classify it: its stored type, attribute
 * flags, error or status code, and the measurement identity used by channels. A value links to its
 * channel, timestamp and offset since start, and can be cloned.
 */
using System;
using Obbera.Library.Measurement;

namespace Obbera.BusinessObjects.Measurement.Interfaces
{
  public interface IMeasureValue : ICommentable
  {
    MeasValueType MeasValueType { get; }
    float ValueAsFloat { get; set; }
    bool IsInvalid();
    string Value { get; }
    string ValueAsString { get; set; }
    MeasError MeasError { get; set; }
    MeasValueAttributes Attributes { get; set; }
    IChannel Channel { get; set; }
    DateTime MeasuredAt { get; set; }
    int OffsetSinceStart { get; set; }
    IMeasureValue Clone();
  }

  /// <summary>
  /// Backed by uint; Invalid is 0, so a default-initialised field reads as Invalid.
  /// </summary>
  public enum MeasValueType : uint
  {
    Invalid = 0,
    IsFloat = 1,
    IsString = 2
  }

  /// <summary>
  /// Bit flags where None is 0 and IsDiluted is bit 0, so test for IsDiluted with a mask or
  /// HasFlag, not with equality.
  /// </summary>
  [Flags]
  public enum MeasValueAttributes
  {
    None = 0,
    IsDiluted = 1
  }

  public enum MeasError : uint
  {
    /// <summary>
    /// valid is 0, so a default MeasError means no error.
    /// </summary>
    valid = 0,
    /// <summary>
    /// ext is the base of the extended codes: overrange is 0x80 + 0x01 = 0x81, and wakeup is 0x8A.
    /// </summary>
    ext = 0x80,
    overrange = ext + 0x01,
    underrange = ext + 0x02,
    outrange = ext + 0x03,
    defect = ext + 0x04,
    empty = ext + 0x05,
    /// <summary>
    /// Names after this take implicit values counting up from 0x8A: InvalidMeasuredValue is 0x8B
    /// and the last, SensorBreakage, is 0xAA. Inserting or reordering a name there shifts every
    /// later code.
    /// </summary>
    wakeup = ext + 0x0A,
    // codes the readers and instruments set
    InvalidMeasuredValue, SensorNotPresent, LowerMeasureLimitHit, UpperMeasureLimitHit, LowerMeasuringRange,
    UpperMeasuringRange, DispInvalidSensorUsed, NoData, DeviceNoMeasuringValue, DeviceOff, DeviceOutOfRange,
    DeviceOverloaded, DeviceNotCalibrated, DeviceNotIdentified, MeasNoMeasureResult,
    MeasSlow, MeasTooFast, BatTooWeak, TempTooHigh,
    OutOfSpec, ZeroNotValid, CampareCause, AdjustCause, StabilityCause, Undefined, CalibInstable, OtherError,
    Fail, NotAvailable, Overflow, Underflow, SensorBreakage,
    // section channel flags, combined with |
    measNoReading = 0x100,
    measDisregarded = 0x200,
    measRejected = 0x400
  }

  public enum MeasIdent : uint
  {
    Invalid = 0x0000,
    //user sensors
    UserHCT = 0x0000FF01, //HCT in the user channel range 
    UserSmokeNr1 = 0x0000FF02,
    UserSmokeNr2 = 0x0000FF03,
    UserSmokeNr3 = 0x0000FF04,
    UserSmokeNrAV = 0x0000FF05,
    UserOilDerivat = 0x0000FF06,
    UserGasFlow = 0x0000FF07,
    UserO2Ref = 0x0000FF08,
    UserOperatingHours = 0x0000FF09,
    UserPabsInput = 0x0000FF0A,
    UserStrain = 0x0000FF0B,
    //user calculations
    OilFlowrate = 0xFF0C,
    OilPressure = 0xFF0D,
    GasPower = 0xFF0E,
    OilPower = 0xFF0F,
    //IpAir
    BarPressure = 0xFF10,
    HeightAboveSeaLevel = 0xFF11,
    // FNST Measurement
    // For BC
    FnstQaPoints = 0xFF2E,
    FnstSurfacePoints = 0xFF2F,
    FnstVentilationPoints = 0xFF30,
    // For HC
    FnstHeatcheckResult = 0xFF31,
    // For Surface and Ventilation
    FnstSurfHeight = 0xFF32,
    FnstSurfWidth = 0xFF33,
    FnstSurfDepth = 0xFF34,
    FnstSurfAmbientTemp = 0xFF35,
    FnstSurfArea1 = 0xFF36,
    FnstSurfArea2 = 0xFF37,
    FnstSurfArea3 = 0xFF38,
    FnstSurfArea4 = 0xFF39,
    FnstSurfArea5 = 0xFF3A,
    FnstSurfArea6 = 0xFF3B,
    FnstSurfArea7 = 0xFF3C,
    FnstSurfArea8 = 0xFF3D,
    FnstSurfResult = 0xFF3E,
    FnstSurfArea1Temp = 0xFF3F,
    FnstSurfArea2Temp = 0xFF40,
    FnstSurfArea3Temp = 0xFF41,
    FnstSurfArea4Temp = 0xFF42,
    FnstSurfArea5Temp = 0xFF43,
    FnstSurfArea6Temp = 0xFF44,
    FnstSurfArea7Temp = 0xFF45,
    FnstSurfArea8Temp = 0xFF46,
    FnstSurfPower = 0xFF47,
    // For Ventilation
    FnstVentRefAT = 0xFF48,
    FnstAirDensity = 0xFF49,
    FnstPipeDiameter = 0xFF4A,
    FnstVentOutdoorTemp = 0xFF4B,
    FnstVentQls = 0xFF4C,

    // Instruments
    
    AT = 0x0101,
    VT = 0x0102,
    GT = 0x0103,
    ZT = 0x0104,
    PDiffTemp = 0x0105,
    PAbsTemp = 0x0106,
    AkkuTemp = 0x0107,
    HCT = 0x0108,
    TP = 0x0109,
    O2Temp = 0x010A,
    T1 = 0x010B,
    T2 = 0x010C,
    DTTemp = 0x010D,
    ZFTemp = 0x010E,
    VT_Mean = 0x0113,
    AT_Mean = 0x0114,
    Draught = 0x0301,
    PDiff = 0x0302,
    Pabs = 0x0303,
    FineDraught = 0x0304,
    PumpFlow = 0x0501,
    AkkuVoltage = 0x0601,
    PabsVoltage = 0x0602,
    O2 = 0x0901,
    CO = 0x0902,
    COAmb = 0x0903,
    COUnv = 0x0904,
    H2 = 0x0905,
    NO = 0x0906,
    NO2 = 0x0907,
    SO2 = 0x0908,
    CO2 = 0x0909,
    CXHY = 0x090A,
    H2S = 0x090B,
    Lambda = 0x090C,
    COUndil = 0x090D,
    NOX = 0x090E,
    O2Ref = 0x090F,
    CO2Max = 0x0910,
    NOred = 0x0911,
    COred = 0x0912,
    NO2red = 0x0913,
    SO2red = 0x0914,
    NOXred = 0x0915,
    GI = 0x0916,
    O2N = 0x0917,
    Ratio = 0x0918,
    CO2amb = 0x0919,
    O2add = 0x091A,
    CO2meas = 0x091B,
    CXHYamb = 0x091C,
    COmax = 0x091D,
    EXA = 0x091E,
    O2_Mean = 0x091F,
    /// <summary>
    /// 0xB01 is the same value as 0x0B01.
    /// </summary>
    qA = 0xB01,
    qA25 = 0xB02,
    qR = 0xB03,
    Eff = 0xB04,
    EffNet = 0xB05,
    EffGross = 0xB06,
    eta = 0xB07,
    qAMean = 0xB08,
    qA1 = 0xB09,
    qA2 = 0xB0A,
    qA3 = 0xB0B,
    OpHours = 0xC01,
    ExternalMass = 0x1700,
    /// <summary>
    /// Implicit values follow ExternalMass (0x1700): ComputedChannel is 0x1701, Temperature 0x1702,
    /// Humidity 0x1703 and MMS_REFR_AMOUNT 0x1704. Adding names above them shifts these codes.
    /// </summary>
    ComputedChannel,
    Temperature,
    Humidity,
    // used by 054 (the refrigerant amount channel); its instrument code is not in the code
    MMS_REFR_AMOUNT,
  }
}
