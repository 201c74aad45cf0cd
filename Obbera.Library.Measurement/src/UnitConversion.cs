/*
 * Converts float values between one base unit per quantity and the units a user sees. Each Unit
 * code is handled by a case in ISOToUser and by the mirrored inverse in UserToISO. User-to-user
 * conversion, resolution mapping and the availability probes are all built on these two switches,
 * so a unit works only if it has a case there; any other unit throws. The identity cases show the
 * base units: °C, metre, square metre, hPa (same as mbar), kg, litre, kW and ppm.
 */
using System;
using System.Resources;

namespace Obbera.Library.Measurement
{
  /// <summary>
  /// The numeric codes are explicit and not contiguous, so a raw code cast to Unit may match no
  /// member. Member names also form the resource keys "Unit.&lt;name&gt;" used by UnitName, so
  /// renaming a member changes its localized lookup. Members without a case in the conversion
  /// switches, such as Seconds or Count, make those switches throw.
  /// </summary>
  public enum Unit : uint
  {
    Absolut = 0,
    GradC = 1,
    GradF = 2,
    RelFeuchte = 3,
    RelHumidity = 4,
    Velocity = 5,
    VelocityE = 6,
    Taupunkt = 7,
    TaupunktE = 8,
    TempDiff = 9,
    SquareCm = 10,
    SpannungV = 11,
    SpannungmV = 12,
    SpannungMicV = 13,
    Seconds = 14,
    Count = 15,
    StromA = 16,
    StrommA = 17,
    lambda = 22,
    mbar = 23,
    hPa = 24,
    psi = 25,
    inch = 26,
    VolStrom = 33,
    VolStromE = 34,
    VolProzCo = 36,
    VolProzCo2 = 37,
    PpmCo = 43,
    PpmCo2 = 44,
    SquareMM = 57,
    Meter = 64,
    Millimeter = 65,
    Micrometer = 66,
    minutes = 69,
    hours = 70,
    massflow = 72,
    LiterPerMin = 73,
    TonsPerDay = 74,
    TonsPerYear = 75,
    DruckTorr = 78,
    DruckInW = 79,
    Zentimeter = 80,
    Foot = 81,
    mmHg = 1000,
    DruckmmW = 82,
    Day = 83,
    Kg = 85,
    SquareInch = 1010,
    SquareFoot = 1011,
    kJperkg = 90,
    VolStromM3PerSec = 91,
    VolStromDm3PerSec = 92,
    DruckInHG = 93,
    DruckKPa = 94,
    SquareMeter = 1012,
    VolStromNorm = 96,
    VolStromENorm = 97,
    VolStromJNorm = 98,
    /// <summary>
    /// TemperatureValueToDiff returns this code for any unit it cannot map.
    /// </summary>
    Invalid = 99,
    VolStromM3PerSecNorm = 100,
    VolStromLiterPerSecNorm = 101,
    Lux = 102,
    FCandela = 103,
    grperfeet3 = 114,
    PowerkW = 117,
    Liter = 118,
    Gallon = 1030,
    Gramm = 124,
    Lb = 125,
    Oz = 126,
    PowerW = 127,
    gperm3 = 129,
    VolProz = 130,
    ppm = 131,
    bar = 133,
    dryHumidity = 134,
    gperGJ = 135,
    mgperkWh = 136,
    Pa = 137,
    mgperm3 = 139,
    MPa = 150,
    micron = 151,
    BTUPerHour = 153,
    Tons = 154,
    Kelvin = 155,
    Drucktaupunkt = 156,
    DrucktaupunktE = 157,
    BTUperLb = 158,
    GrPerLb = 159,
    gradCtw = 160,
    gradFtw = 161,
    rppm = 167,
    mgPerCubicMeter = 168,
    Fuel = 185,
    VolStromm3PerMin = 77,
    VolStromm3PerDay = 188,
    VolStromm3PerYear = 189,
    TonsPerHour = 190,
    KgPerHour = 191,
    KgPerDay = 192,
    KiloOhm_HasDuplicateAt19 = 194,
    OilDerivat = 195,
    KgPerMeter3 = 196,
    GPerMeter3 = 197,
    PoundsPerFoot3 = 1040,
    FootPerMinute = 1050,
    Month = 198,
    Year = 199,
    ppmH = 216,
    LiterPerHour = 208,
    clo = 222,
    ScfPerMMBtu = 512,
    BtuPerBhpHr = 513,
    BtuPerGal = 514,
    BtuPerScf = 515,
    ScfPerHr = 516,
    LbPerHr = 517,
    /// <summary>
    /// The diff units scale temperature differences without an offset; see the GradFdiff cases.
    /// </summary>
    GradCdiff = 10000,
    GradFdiff = 10001,
    // used by the measurement readers; their codes are not known here, these values only keep them apart
    NoUnit = 20000,
    Unknown = 20001,
    notIdentified = 20002,
    measUnitNA = 20003,
    Percent = 20004,
    // used by the instrument pages (D_: the instrument's display units)
    C = 20005, DegreeRankine = 20006, GramPerKilogram = 20007, PressureBabs = 20008, PressureBgabri = 20009,
    VacuumInchHg20 = 20010, VacuumMilliTorr = 20011, D_Celsius = 20012, D_Fahrenheit = 20013, D_HPa = 20014,
    D_mbar = 20015, D_bar = 20016, D_mmHg = 20017, D_InHg = 20018, D_InH20 = 20019, D_inH2O60F = 20020,
    D_InH20Mm = 20021, D_ftH2O60F = 20022, D_Pa = 20023, D_Tdf = 20024, D_Wbt = 20025, D_Dppt = 20026,
    D_Dpt = 20027, D_Gcm3 = 20028, D_Gft3 = 20029, D_performancePoint = 20030, D_mixtureRatio = 20031,
    D_h2o = 20032, D_GrpPoundDryAir = 20033, D_Hr = 20034, D_GW = 20035, D_ms = 20036, D_Fpm = 20037,
    D_PercentRH = 20038,
    // used by 058's EasyClimate geometry list (k-factor bottoms, inch fractions)
    KFactorBottom = 20101, KFactorROvalBottom = 20102, KFactorSquarerBottom = 20103, KFactorSquareBottom = 20104,
    KFactorCircleBottom = 20105, Zoll1_2 = 20106, Zoll3_2 = 20107,
    // used by 038's refrigerant stock (the amount unit of the preferred refrigerant)
    RefrigerantR12 = 20108, RefrigerantR134a = 20109, RefrigerantR404a = 20110, RefrigerantR410a = 20111,
    // used by 067's unit tabs: mercury columns at 60 °F (the 0 °C ones are DruckInHG and mmHg), oil amounts
    HgFarenheit = 20112, MmFarenheit = 20113, Milliliter = 20114, FluidOunce = 20115,
    // used by 054's refrigerant amount (cubic feet)
    cu_ft = 20116,
    // used by 052's Vellevia CO probe (gas fractions)
    PartsPerThousand = 20117, PartsPerBillion = 20118,
    // used by 061's Alneza vacuum units
    MicronHg = 20121, VacuumPSIA = 20122
  }

  public class UnitConversion
  {
    // Unit codes without an own enum member, handled like their counterparts.
    internal const Unit VolStromm3PerMinDuplicate = (Unit)186;
    /// <summary>
    /// Because these are constants they can serve as case labels below. UnitName.RemoveDuplicates
    /// maps both to their named counterparts, since ToString on an undefined code yields only the
    /// number.
    /// </summary>
    internal const Unit VolStromDuplicate = (Unit)187;

    /// <summary>
    /// Converts a base-unit value into the given unit. Each case must stay the exact inverse of the
    /// matching UserToISO case, or UserToUser round trips drift. For example, 20 with GradF gives
    /// 32 + 9·20/5 = 68.
    /// </summary>
    public static float ISOToUser(float fISOValue, Unit units)
    {
      switch (units)
      {
        case Unit.GradC:
          return fISOValue;
        case Unit.gradCtw:
          return fISOValue;
        case Unit.GradF:
          return 32.0f + 9.0f*fISOValue/5.0f;
        case Unit.gradFtw:
          return 32.0f + 9.0f*fISOValue/5.0f;
        case Unit.TaupunktE:
          return 32.0f + 9.0f*fISOValue/5.0f;
        // Kelvin only shifts the offset: 20 gives 293.15.
        case Unit.Kelvin:
          return fISOValue + 273.15f;
        case Unit.Meter:
          return fISOValue;
        case Unit.inch:
          // 0.0254 m gives 1 inch; Foot divides by 0.3048 in the same way.
          return fISOValue/0.0254f;
        case Unit.Foot:
          return fISOValue/0.3048f;
        case Unit.Zentimeter:
          return 100.0f*fISOValue;
        case Unit.Millimeter:
          return 1000.0f*fISOValue;
        case Unit.SquareMeter:
          return fISOValue;
        case Unit.SquareCm:
          // Area factors are the squares of the length factors: 1 m² gives 10000 cm².
          return fISOValue*100.0f*100.0f;
        case Unit.SquareMM:
          return fISOValue*1000.0f*1000.0f;
        // Divides by the hPa per unit: 1.333 hPa gives 1 mmHg.
        case Unit.mmHg:
          return fISOValue/1.333f;
        case Unit.mbar:
        case Unit.hPa:
          return fISOValue;
        case Unit.DruckInHG:
          // Mercury columns divide hPa by the hPa per column unit; 33.860428 hPa gives 1.
          return fISOValue/33.860428f;
        case Unit.HgFarenheit:
          return fISOValue/33.7685f;
        case Unit.MmFarenheit:
          return fISOValue/1.32947f;
        case Unit.DruckInW:
          return fISOValue/2.490889f;
        case Unit.DruckmmW:
          // Derived from inches of water: 2.490889 hPa gives 1, and multiplying by 25.40 gives
          // 25.4.
          return 25.40f*ISOToUser(fISOValue, Unit.DruckInW);
        case Unit.Pa:
          // 1 hPa gives 100 Pa.
          return fISOValue/0.01f;
        case Unit.DruckTorr:
          return fISOValue/1.3332237f;
        case Unit.psi:
          return fISOValue/68.9476f;
        case Unit.DruckKPa:
          // kPa, MPa and bar divide hPa by 10, 10000 and 1000, so 1013 hPa gives 101.3 kPa or
          // 1.013 bar.
          return fISOValue/10.0f;
        case Unit.MPa:
          return fISOValue/10000.0f;
        case Unit.bar:
          return fISOValue/1000.0f;
        case Unit.Velocity:
          return fISOValue;
        case Unit.VelocityE:
        case Unit.FootPerMinute:
          // Two unit codes share one factor; 1 gives 196.85.
          return fISOValue*196.85f;
        case Unit.Liter:
          return fISOValue;
        case Unit.SquareInch:
          return fISOValue/0.00064516f;
        case Unit.SquareFoot:
          return fISOValue/0.09290304f;
        case Unit.Gallon:
          return fISOValue/3.785f;
        case Unit.Milliliter:
          return 1000.0f*fISOValue;
        case Unit.FluidOunce:
          return fISOValue/0.0295735f;
        case Unit.Kg:
          return fISOValue;
        case Unit.Lb:
          // The mass base is kg: 1 kg gives 2.2046 lb, 35.27 oz, 1000 g and 0.001 tons.
          return 2.2046f*fISOValue;
        case Unit.Oz:
          return 35.27396f*fISOValue;
        case Unit.Gramm:
          return 1000.0f*fISOValue;
        case Unit.Tons:
          return 0.001f*fISOValue;
        case Unit.RelFeuchte:
          return fISOValue;
        case Unit.RelHumidity:
          return fISOValue;
        case Unit.KgPerMeter3:
          return fISOValue;
        case Unit.gperm3:
        case Unit.GPerMeter3:
          return fISOValue*1000.0f;
        case Unit.PoundsPerFoot3:
          return 0.06242796f*fISOValue;
        case Unit.grperfeet3:
          return 436.99573f*fISOValue;
        // The Norm variants and the raw duplicate code share the plain unit's factor, so their
        // values convert identically.
        case Unit.VolStromNorm:
        case VolStromDuplicate:
        case Unit.VolStrom:
          return fISOValue;
        case Unit.VolStromENorm:
        case Unit.VolStromE:
          return 0.5885745f*fISOValue;
        case Unit.VolStromJNorm:
        case VolStromm3PerMinDuplicate:
        case Unit.VolStromm3PerMin:
          // Divides the flow base by 60 here and by 3600 in the next group, so 120 gives 2 and
          // about 0.0333.
          return fISOValue/60.0f;
        case Unit.VolStromM3PerSecNorm:
        case Unit.VolStromM3PerSec:
          return fISOValue/(60.0f*60.0f);
        case Unit.VolStromLiterPerSecNorm:
        case Unit.VolStromDm3PerSec:
          // 36 gives 10.
          return fISOValue/3.6f;
        case Unit.dryHumidity:
          return 0.001f*fISOValue;
        case Unit.GrPerLb:
          return 0.0070000133f*fISOValue;
        case Unit.PpmCo:
        case Unit.PpmCo2:
        case Unit.ppm:
          return fISOValue;
        case Unit.VolProzCo:
        case Unit.VolProzCo2:
        case Unit.VolProz:
          // Scales ppm to percent by volume: 10000 gives 1.
          return fISOValue*0.0001f;
        case Unit.kJperkg:
          return fISOValue;
        case Unit.BTUperLb:
          return 0.4299226f*fISOValue;
        case Unit.PowerkW:
          return fISOValue;
        case Unit.PowerW:
          return fISOValue*1000.0f;
        case Unit.BTUPerHour:
          // Divides kW by the kW per unit, so 1 gives about 3412.
          return fISOValue/0.00029307106f;
        case Unit.Taupunkt:
          return fISOValue;
        case Unit.Lux:
          return fISOValue;
        case Unit.GradCdiff:
          return fISOValue;
        // Difference units skip the offset. fEnd - fStart is (32 + 1.8) - 32 = 1.8, so a
        // difference of 10 becomes 18, not 50.
        case Unit.GradFdiff:
          var fStart = ISOToUser(0.0f, Unit.GradF);
          var fEnd = ISOToUser(1.0f, Unit.GradF);
          return fISOValue*(fEnd - fStart);
      }
      // Every unit without a case reaches this line. The availability probes below rely on this
      // exception.
      throw new System.Exception("ISOToUser unit conversion: unit " + units + " is not supported.");
    }

    /// <summary>
    /// Inverse of ISOToUser, case for case: 68 with GradF gives 5·(68 - 32)/9 = 20.
    /// </summary>
    public static float UserToISO(float fUserValue, Unit units)
    {
      switch (units)
      {
        case Unit.GradC:
          return fUserValue;
        case Unit.gradCtw:
          return fUserValue;
        case Unit.GradF:
          return 5.0f*(fUserValue - 32.0f)/9.0f;
        case Unit.gradFtw:
          return 5.0f*(fUserValue - 32.0f)/9.0f;
        case Unit.TaupunktE:
          return 5.0f*(fUserValue - 32.0f)/9.0f;
        case Unit.Kelvin:
          return fUserValue - 273.15f;
        case Unit.Meter:
          return fUserValue;
        case Unit.inch:
          return fUserValue*0.0254f;
        case Unit.Foot:
          return fUserValue*0.3048f;
        case Unit.Zentimeter:
          return 0.01f*fUserValue;
        case Unit.Millimeter:
          return 0.001f*fUserValue;
        case Unit.SquareMeter:
          return fUserValue;
        case Unit.SquareCm:
          return fUserValue/10000.0f;
        case Unit.SquareMM:
          return fUserValue/(1000.0f*1000.0f);
        case Unit.mmHg:
          return 1.333f*fUserValue;
        case Unit.mbar:
        case Unit.hPa:
          return fUserValue;
        case Unit.DruckInHG:
          return fUserValue*33.860428f;
        case Unit.HgFarenheit:
          return fUserValue*33.7685f;
        case Unit.MmFarenheit:
          return fUserValue*1.32947f;
        case Unit.DruckInW:
          return fUserValue*2.490889f;
        case Unit.DruckmmW:
          // Inverse of the mmW case in ISOToUser: 25.4 gives 25.4·2.490889/25.40 ≈ 2.49 hPa.
          return fUserValue*2.490889f/25.40f;
        case Unit.Pa:
          return 0.01f*fUserValue;
        case Unit.DruckTorr:
          return 1.3332237f*fUserValue;
        case Unit.psi:
          return 68.9476f*fUserValue;
        case Unit.DruckKPa:
          return 10.0f*fUserValue;
        case Unit.MPa:
          return 10000.0f*fUserValue;
        case Unit.bar:
          return 1000.0f*fUserValue;

        case Unit.Velocity:
          return fUserValue;
        case Unit.VelocityE:
        case Unit.FootPerMinute:
          return fUserValue/196.85f;
        case Unit.Liter:
          return fUserValue;
        case Unit.SquareInch:
          return fUserValue*0.00064516f;
        case Unit.SquareFoot:
          return fUserValue*0.09290304f;
        case Unit.Gallon:
          return fUserValue*3.785f;
        case Unit.Milliliter:
          return fUserValue/1000.0f;
        case Unit.FluidOunce:
          return fUserValue*0.0295735f;
        case Unit.Kg:
          return fUserValue;
        case Unit.Lb:
          return fUserValue/2.2046f;
        case Unit.Oz:
          return fUserValue/35.27396f;
        case Unit.Gramm:
          return fUserValue/1000.0f;
        case Unit.Tons:
          return fUserValue*1000.0f;
        case Unit.RelFeuchte:
          return fUserValue;
        case Unit.RelHumidity:
          return fUserValue;
        case Unit.KgPerMeter3:
          return fUserValue;
        case Unit.gperm3:
        case Unit.GPerMeter3:
          return fUserValue/1000.0f;
        case Unit.PoundsPerFoot3:
          return fUserValue/0.06242796f;
        case Unit.grperfeet3:
          return fUserValue*0.002288346f;
        case Unit.VolStromNorm:
        case VolStromDuplicate:
        case Unit.VolStrom:
          return fUserValue;
        case Unit.VolStromENorm:
        case Unit.VolStromE:
          // Inverse of the factor 0.5885745, so 1 gives about 1.699.
          return fUserValue/0.5885745f;
        case Unit.VolStromJNorm:
        case VolStromm3PerMinDuplicate:
        case Unit.VolStromm3PerMin:
          return fUserValue*60.0f;
        case Unit.VolStromM3PerSecNorm:
        case Unit.VolStromM3PerSec:
          return fUserValue*(60.0f*60.0f);
        case Unit.VolStromLiterPerSecNorm:
        case Unit.VolStromDm3PerSec:
          return fUserValue*3.6f;
        case Unit.dryHumidity:
          return 1000.0f*fUserValue;
        case Unit.GrPerLb:
          return fUserValue/0.0070000133f;
        case Unit.PpmCo:
        case Unit.PpmCo2:
        case Unit.ppm:
          return fUserValue;
        case Unit.VolProzCo:
        case Unit.VolProzCo2:
        case Unit.VolProz:
          // 1 percent by volume gives 1/0.0001 = 10000 ppm.
          return fUserValue/0.0001f;
        case Unit.kJperkg:
          return fUserValue;
        case Unit.BTUperLb:
          return fUserValue/0.4299226f;
        case Unit.PowerkW:
          return fUserValue;
        case Unit.PowerW:
          return fUserValue/1000.0f;
        case Unit.BTUPerHour:
          return fUserValue*0.00029307106f;
        case Unit.Taupunkt:
          return fUserValue;
        case Unit.Lux:
          return fUserValue;
        case Unit.GradCdiff:
          return fUserValue;
        // Here the span is 5·(1 - 32)/9 - 5·(0 - 32)/9 = 5/9, so a difference of 18 becomes 10.
        case Unit.GradFdiff:
          var fStart = UserToISO(0.0f, Unit.GradF);
          var fEnd = UserToISO(1.0f, Unit.GradF);
          return fUserValue*(fEnd - fStart);
      }
      // Same contract as ISOToUser: unsupported units throw.
      throw new System.Exception("UserToISO unit conversion: unit " + units + " is not supported.");
    }

    //----------------------------------
    // Determine the destination resolution, starting from some given 
    // (source) resolution and a given source and a given destination unit.
    // Return type is a signed byte representing the exponent of 10 (e.g. 2 for 1e2.)
    //----------------------------------
    private static sbyte GetDestinationPrecision(sbyte byResolutionSource, Unit unitSource, Unit unitDestination)
    {
      // It is not possible to give back a useful destination precision for some virtual ISO units.
      // So switch immediately.
      switch (unitSource)
      {
        // For these source units the destination unit is ignored and the source resolution is
        // returned unchanged, so -1 from GradC stays -1.
        case Unit.GradC:
        case Unit.Taupunkt:
        case Unit.gradCtw:
          return byResolutionSource;
      }

      // calculate the distance in getUserValue("0:1")
      var fNormalizedOne = (float) Math.Pow(10, byResolutionSource);
      // The difference between the values at 1 and at 0 cancels any offset and leaves the pure
      // scale per base unit: GradF gives 33.8 - 32 = 1.8, Kelvin gives 1. An unsupported unit
      // throws here.
      var fISOValue = ISOToUser(1.0f, unitSource) - ISOToUser(0.0f, unitSource);
      var fUserValue = ISOToUser(1.0f, unitDestination) - ISOToUser(0.0f, unitDestination);
      // Maps one resolution step of the source unit into the destination unit. From Meter at -3 to
      // inch this gives 0.001/1·39.37 ≈ 0.0394.
      var fNormalizedOneUser = fNormalizedOne/fISOValue*fUserValue;

      // Rounds the decimal exponent to the nearest integer: log10(0.0394) ≈ -1.40 becomes -1, a
      // step of 0.1 inch.
      return (sbyte) Math.Round(Math.Log10(fNormalizedOneUser), 0);
    }

    public static byte GetDestinationNumberOfDecimalDigits(sbyte byExponentSource, Unit unitSource, Unit unitDestination)
    {
      // Negative exponents become that many decimals and positive ones clamp to 0, so -1 gives 1
      // and 2 gives 0.
      return (byte) Math.Max(-1*GetDestinationPrecision(byExponentSource, unitSource, unitDestination), 0);
    }

    public static sbyte GetDestinationExponent(sbyte byExponentSource, Unit unitSource, Unit unitDestination)
    {
      // Same value as the precision, but kept signed so that callers also get positive exponents
      // such as 2 for steps of 100.
      return GetDestinationPrecision(byExponentSource, unitSource, unitDestination);
    }

    /// <summary>
    /// Only five length units have a square counterpart; any other, Micrometer included, throws
    /// NotImplementedException.
    /// </summary>
    public static Unit GetSquareUnit(Unit lengthUnit)
    {
      switch (lengthUnit)
      {
        case Unit.Meter:
          return Unit.SquareMeter;
        case Unit.Zentimeter:
          return Unit.SquareCm;
        case Unit.Millimeter:
          return Unit.SquareMM;
        case Unit.inch:
          return Unit.SquareInch;
        case Unit.Foot:
          return Unit.SquareFoot;
        default:
          throw new NotImplementedException("square unit for " + lengthUnit);
      }
    }

    /// <summary>
    /// Probes by converting 1.0 and swallowing any exception, so true means only that the switch
    /// has a case for the unit.
    /// </summary>
    public static bool IsUserToISOAvailable(Unit isoUnit)
    {
      var bRetVal = false;

      try
      {
        UserToISO(1.0f, isoUnit);
        bRetVal = true;
      }
      catch (Exception)
      {
      }

      return bRetVal;
    }

    public static bool IsISOToUserAvailable(Unit userUnit)
    {
      var bRetVal = false;

      try
      {
        ISOToUser(1.0f, userUnit);
        bRetVal = true;
      }
      catch (Exception)
      {
      }

      return bRetVal;
    }

    /// <summary>
    /// Both units must be supported, because UserToUser runs through both switches.
    /// </summary>
    public static bool IsUserToUserAvailable(Unit unitSource, Unit unitDestination)
    {
      var bRetVal = false;

      try
      {
        UserToUser(1.0f, unitSource, unitDestination);
        bRetVal = true;
      }
      catch (Exception)
      {
      }

      return bRetVal;
    }

    /// <summary>
    /// Goes through the base unit in two steps, so every pair of supported units works without a
    /// table of pairs. For example, 212 GradF gives 100, then 373.15 Kelvin. A call with the same
    /// unit on both sides still passes both steps and may pick up float rounding.
    /// </summary>
    public static float UserToUser(float valueSource, Unit unitSource, Unit unitDestination)
    {
      //
      // First of all, do an ISO conversion because there are more useful ISO than user units.
      //
      var retVal = UserToISO(valueSource, unitSource);

      //
      // Next, convert to the user unit back using ISOToUser.
      //
      var dest = ISOToUser(retVal, unitDestination);

      return dest;
    }

    public static bool IsISOUnit(Unit theUnit)
    {
      var bRetVal = false;

      try
      {
        var Input = 1.0f;
        var Converted = ISOToUser(Input, theUnit);
        // True only for identity cases, which return the input unchanged, so the exact float
        // comparison holds. GradFdiff yields 1.8 and unsupported units land in the catch; both
        // give false.
        bRetVal = (Converted == Input);
      }
      catch
      {
      }
      return bRetVal;
    }

    // converts a unit describing a temperature value (eg GradC) to a unit describing a temperature difference with respective isovalue (eg GradCdiff) 
    public static Unit TemperatureValueToDiff(Unit oldUnit)
    {
      // Only GradC and GradF map; any other unit, Kelvin included, gives Invalid rather than
      // throwing.
      switch (oldUnit)
      {
        case Unit.GradC:
          return Unit.GradCdiff;
        case Unit.GradF:
          return Unit.GradFdiff;
        default:
          return Unit.Invalid;
      }
    }
  }
}
