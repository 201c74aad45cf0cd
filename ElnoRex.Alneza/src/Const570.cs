using System;
using System.Collections;

namespace ElnoRex.Alneza
{
    /// <summary>
    /// Constanten fуr die Obbera 570.
    /// </summary>
    public class Const570
    {
        /// <summary>
        /// Maximale Anzahl an Kдltemittel 
        /// </summary>
        public const int MaxNumberOfRefrigerants = 42;

        /// <summary>
        /// Bytegrцsse von einem Kдltemittel 
        /// </summary>
        public const int SizeOneRefrigerant = 127;

        /// <summary>
        /// Bytegrцsse von einem Kдltemittel (mit Prьfsumme)
        /// </summary>
        public const int SizeOneRefrigerantWithChecksum = SizeOneRefrigerant + 2;

        /// <summary>
        /// Max. Lдnge eines im PDF als IText darzustellenden Strings
        /// </summary>
        public const int MaxLengthPrinterText = 24;

        /// <summary>
        /// How many items do we read and keep in RAM ?
        /// </summary>
        public const uint MaxReadMeasVals = 100;

        /// <summary>
        /// Indicator, that folder has no folder (= root)
        /// </summary>
        public const uint NoFolder = (uint)0xffff;

        /// <summary>
        /// Attribute file on the device
        /// </summary>
        public const string AttributeFile = "LONGNAME.ARG";

        /// <summary>
        /// Max length of an attribute (Filename in device without extension)
        /// </summary>
        public const int MaxLengthLongname = 20;

        /// <summary>
        /// Anzahl der mцglichen Kдltemittel im Instrument.
        /// </summary>
        public const int MaxNumberRefrigerentsInstrument = 51;

        /// <summary>
        /// Id of Total Instrument
        /// </summary>
        public const int InstrumentAlneza_2010_ManagerId = 0x60A4;

        /// <summary>
        /// Liste mit den Default - Kдltemitteln.
        /// </summary>
        public static ArrayList DefaultRefrigerants = new ArrayList { 
               "R12", "R22", "R123", "R134A", "R290", "R401A", "R437A", 
                "R401B", "R402A", "R402B", "R404A", "R406A", "R407A", "R427A", 
                "R407C", "R408A", "R409A", "R410A", "R414B", "R416A", "R744", 
                "R744 (CO2)", "R417A", "R420A", "R421A", "R421B", "R422A", 
                "R422B", "R422D", "R424A", "R434A", "R502", "R503", "R507",
                "R600", "R600A", "R438A", "R1234YF","R411A","R413A"
            };
    }

    /// <summary>
    /// Command kind flags for calls to the device. Each value sets only the top bits of a 16-bit
    /// word: 0x8000, 0x4000, 0xA000 and 0xC000. So HRESGET is PUT plus 0x2000, and METHOD is PUT
    /// combined with GET.
    /// </summary>
    internal class ITCMD
    {
        public const UInt16 PROPERTY_PUT = 32768; //ITC_PROPERTY_PUT
        public const UInt16 PROPERTY_GET = 16384 ; //ITC_PROPERTY_GET
        public const UInt16 PROPERTY_HRESGET = 40960 ; //ITC_PROPERTY_HRESGET
        public const UInt16 METHOD = 49152 ; //ITC_METHOD
    }

    /// <summary>
    /// Start values for each physical type. Each base is the previous one plus the size of that
    /// type's block, for example Humidity = 256 + 256 = 512. If a size is changed, every base after
    /// it moves too.
    /// </summary>
    internal class PhysBase
    {
        public const UInt32 Temperature	= 256;
        public const UInt32 Humidity = Temperature + 256;
        public const UInt32 Pressure = Humidity + 256;
        public const UInt32 Current = Pressure + 1024;
        /// <summary>
        /// Time is cast to Int32, so Mass and the bases after it are computed from a signed value.
        /// Current + 1280 is 2560, so the cast does not change the number.
        /// </summary>
        public const Int32 Time = (Int32)(Current + 1280);
        public const UInt32 Mass = Time + 2816;
        public const UInt32 Power = Mass + 512/* MASS_SIZEOFPHYSTYPE*/;
        public const UInt32 COP = Power + 1536;
    }

    /// <summary>
    /// Offsets that are added to a PhysBase value. DP, BP, EVACUATION and VACUUM share their number
    /// with other members, so two names can give the same final value.
    /// </summary>
    internal class Ext
    {
        public const UInt32 Neutral = 0;
        public const UInt32 DP = Neutral + 9;
        public const UInt32 Ambient = Neutral + 11;
        public const UInt32 BP = Neutral + 14;
        public const UInt32 SH = Neutral + 15;
        public const UInt32 SC = Neutral + 16;
        public const UInt32 DeltaT = Neutral + 23;
        public const UInt32 COOLING_POWER = Neutral + 25;
        public const UInt32 HEAT_POWER = Neutral + 26;
        public const UInt32 PRESS_PDIFF = Neutral + 2;
        public const UInt32 PRESS_PABS = Neutral + 3;
        /// <summary>
        /// 14 + 4 + 2 = 20, and VACUUM is 22.
        /// </summary>
        public const UInt32 EVACUATION = Neutral + 14 + 4 + 2;
        public const UInt32 VACUUM = EVACUATION + 2;
    }
}
