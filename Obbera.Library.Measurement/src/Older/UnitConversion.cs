/*
 * Converts float measurements between a fixed base unit per quantity and the unit a user picks,
 * and defines the numeric codes that identify each unit. ISOToUser and UserToISO are inverse
 * switches over the same set of Unit members, each pair using one shared factor.
 * UnitName.GetLocalizedName builds its resource key from the member name, so both the numeric
 * codes and the spelling of each member carry meaning. Units that neither switch lists pass
 * through unchanged, since both methods start from the input value.
 */
namespace Obbera.Library.Measurement
{
    /// <summary>
    /// Stored as uint, with every code written out and gaps left between ranges. Renumbering
    /// changes the code a unit has, and renaming a member changes the "Unit." resource key used for
    /// its localized name.
    /// </summary>
    public enum Unit:uint
    {
    Absolut =      0,
    GradC = 1,
    GradF = 2,
    RelFeuchte = 3,
    RelHumidity = 4,
    Velocity = 5,
    VelocityE = 6,
    TempDiff = 9,


    SpannungV = 0x0B,
    SpannungmV = 0x0C,
	SpannungMicV= 0x0D,
    Seconds = 0x0E,
    StromA = 0x10,
    StrommA = 0x11,

    lambda = 0x16,
    mbar = 0x17,
    hPa = 0x18,
    psi = 0x19,
    inch = 0x1a,

    VolStrom = 0x21,
    VolStromE = 0x22,

    Meter = 0x40,
    Millimeter = 0x41,
    Micron = 0x42,
    Russzahl = 0x43,
    AbgasVerlust = 0x44,
    minutes = 0x45,
    hours = 0x46,

    massflow = 0x48,
    LiterPerMin = 0x49,
    TonsPerDay = 0x4A,
    TonsPerYear = 0x4B,

    DruckTorr = 0x4E,
    DruckInW = 0x4F,
    
    Zentimeter = 0x50,
    Foot = 0x51,
    DruckmmW = 0x52,
    Day = 0x53,
    Kg = 0x55,

    VolStrom3PerSec = 0x5B,
    DruckInHG = 0x5D,
    DruckKPa = 0x5E,
    
    
    Invalid = 0x63,
    
    Lux = 0x66,
    FCandela = 0x67,
    
    PowerkW = 0x75, 
    
    Gramm = 0x7C,
    Lb = 0x7D,
    Oz = 0x7E,

    VolProz = 0x82,
    ppm = 0x83,
    bar = 0x85,
    
    gperGJ = 0x87,
    mgperkWh = 0x88,
    Pa = 0x89,
    mgperm3 = 0x8B,
    
    /// <summary>
    /// Differs from Micron (0x42) only by letter case. ToString returns each name exactly as
    /// written, so the two get separate resource keys.
    /// </summary>
    micron = 0x97,
    Kelvin = 0x9B,
    rppm = 0xA7,
    mgPerCubicMeter = 0xA8,
    Fuel = 0xB9,
    VolStromm3PerMin = 0xBA,// m_s1 abbreviation
    VolStromm3PerHour = 0xBB, // m_s2 abbreviation
    VolStromm3PerDay= 0xBC, // m_s3 abbreviation
    VolStromm3PerYear = 0xBD, // m_s4 abbreviation
    TonsPerHour = 0xBE,
    KgPerHour = 0xBF,
    KgPerDay = 0xC0,
    OilDerivat = 0xC3,
    Month = 0xC6,
    Year = 0xC7,

    ppmH = 0xC8,
    
    LiterPerHour = 0xD0,

    mmHg = 0x3E8,
    SquareInch = 0x3F2,
    SquareFoot = 0x3F3,
    MPa = 0x3FC,
    Gallon = 0x406,
    PoundsPerFoot3 = 0x410,
    FootPerMinute = 0x41A
    }

    public class UnitConversion
    {
        /// <summary>
        /// Returns the base-unit value expressed in the chosen unit. Units without a case, for
        /// example Kelvin, VolProz or Invalid, come back as the same number. Converting back with
        /// UserToISO gives the input again, apart from float rounding.
        /// </summary>
        public static float ISOToUser(float fISOValue, Unit units)
        {
            float f_NewValue = fISOValue;
            switch(units)
            {
                case Unit.GradF:
                    // Base temperature is degrees Celsius. For example, 100 becomes 32 + 900 / 5 =
                    // 212.
                    f_NewValue = 32 + (9 * fISOValue)/5;
                    break;
                case Unit.inch:
                    // Base length is the metre and base area is the square metre. For example,
                    // 0.0254 m becomes 1 inch.
                    f_NewValue = fISOValue / 0.0254F;
                    break;
                case Unit.Foot:
                    f_NewValue = fISOValue/0.3048F;
                    break;
                case Unit.SquareInch:
                    f_NewValue = fISOValue/0.00064516F;
                    break;			
                case Unit.SquareFoot:
                    f_NewValue = fISOValue/0.09290304F;
                    break;
                case Unit.DruckInHG:
                    f_NewValue = fISOValue/33.86F;
                    break;
                case Unit.DruckInW:
                    f_NewValue = fISOValue/2.491F;
                    break;
                case Unit.DruckmmW:
                    f_NewValue = 25.4F * fISOValue / 2.491F;
                    break;
                case Unit.Pa:
                    // Base pressure is the hectopascal (mbar), since Pa, kPa, bar and MPa all
                    // scale from it by powers of ten. For example, 1 becomes 1 / 0.01 = 100 Pa,
                    // and 1013.25 becomes about 14.70 psi.
                    f_NewValue = fISOValue/ 0.01F;
                    break;
                case Unit.mmHg:
                    f_NewValue = fISOValue/1.333F;
                    break;
                case Unit.psi:
                    f_NewValue = fISOValue/68.94757F;
                    break;
                case Unit.DruckKPa:
                    f_NewValue = fISOValue/10F;
                    break;
                case Unit.bar:
                    f_NewValue = fISOValue/1000.0F;
                    break;
                case Unit.DruckTorr:
                    f_NewValue = fISOValue/1.33322F;
                    break;
                case Unit.MPa:
                    f_NewValue = fISOValue/10000.0F;
                    break;
                case Unit.Lb:
                    // Base mass is the kilogram. For example, 1 kg becomes 2.2046 lb, 35.27 oz or
                    // 1000 g.
                    f_NewValue = 2.2046F * fISOValue;
                    break;
                case Unit.Oz:
                    f_NewValue = 35.27396F * fISOValue;
                    break;
                case Unit.Gramm:
                    f_NewValue = 1000 * fISOValue;
                    break;
                case Unit.FootPerMinute:
                    // Base speed is metres per second. For example, 0.00508 m/s becomes 1 ft/min.
                    f_NewValue = fISOValue / 0.00508F;
                    break;
                case Unit.Gallon:
                    // Base volume is the litre, and base density is kilograms per cubic metre.
                    f_NewValue = fISOValue / 3.785F;
                    break;
                case Unit.PoundsPerFoot3:
                    f_NewValue = 0.06242796F * fISOValue;
                    break;
            }
            return f_NewValue;
        }

        /// <summary>
        /// Inverse of ISOToUser. It divides where that method multiplies and multiplies where it
        /// divides, so any factor changed here must also be changed there. Unlisted units return
        /// the input unchanged.
        /// </summary>
        public static float UserToISO(float fUserValue, Unit units)
        {
            float f_NewValue = fUserValue;
            switch(units)
            {
                case Unit.GradF:
                    // For example, 212 °F gives 5 * 180 / 9 = 100 °C.
                    f_NewValue = 5 * (fUserValue - 32)/9;
                    break;
                case Unit.inch:
                    f_NewValue = fUserValue * 0.0254F;
                    break;
                case Unit.Foot:
                    f_NewValue = fUserValue * 0.3048F;
                    break;
                case Unit.SquareInch:
                    f_NewValue = fUserValue * 0.00064516F;
                    break;			
                case Unit.SquareFoot:
                    f_NewValue = fUserValue * 0.09290304F;
                    break;
                case Unit.DruckInHG:
                    f_NewValue = fUserValue * 33.86F;
                    break;
                case Unit.DruckInW:
                    f_NewValue = 2.491F * fUserValue;
                    break;
                case Unit.DruckmmW:
                    // Millimetres of water are first turned into inches (divide by 25.4) and then
                    // into hPa. For example, 25.4 becomes 2.491.
                    f_NewValue = 2.491F * fUserValue / 25.4F;
                    break;
                case Unit.Pa:
                    f_NewValue = 0.01F * fUserValue;
                    break;
                case Unit.mmHg:
                    f_NewValue = 1.333F * fUserValue;
                    break;
                case Unit.psi:
                    f_NewValue = 68.94757F * fUserValue;
                    break;
                case Unit.DruckKPa:
                    f_NewValue = 10F * fUserValue;
                    break;
                case Unit.bar:
                    f_NewValue = 1000F * fUserValue;
                    break;
                case Unit.DruckTorr:
                    f_NewValue = 1.33322F * fUserValue;
                    break;
                case Unit.MPa:
                    f_NewValue = 10000.0F * fUserValue;
                    break;
                case Unit.Lb:
                    f_NewValue = fUserValue/2.2046F;
                    break;
                case Unit.Oz:
                    f_NewValue = fUserValue/35.27396F;
                    break;
                case Unit.Gramm:
                    f_NewValue = fUserValue/1000;
                    break;
                case Unit.FootPerMinute:
                    f_NewValue = 0.00508F * fUserValue;
                    break;
                case Unit.Gallon:
                    f_NewValue = 3.785F * fUserValue;
                    break;
                case Unit.PoundsPerFoot3:
                    f_NewValue = fUserValue/0.06242796F;
                    break;
            }
            return f_NewValue;
        }
    }
}
