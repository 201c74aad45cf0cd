/*
 * Maps each instrument country setting to a 16-bit Windows locale identifier, plus four special
 * settings that are not locales.
 */
namespace Obbera.Application.MainWindow
{
    internal enum Country350 : ushort
    {
        /// <summary>
        /// 0x0407 is the Windows locale ID for German (Germany).
        /// </summary>
        D = 0x0407,
        GB = 0x0809,
        F = 0x040C,
        E = 0x040A,
        NL = 0x0413,
        GUS = 0x0419,
        J = 0x0411,
        I = 0x0410,
        PL = 0x0415,
        A = 0x0C07,
        USA = 0x0409,
        S = 0x041D,
        RC = 0x0804,
        B = 0x080C,
        DK = 0x0406,
        TR = 0x041F,
        CH = 0x0807,
        RO = 0x0418,
        FIN = 0x040B,
        SER = 0x0C1A,
        CZ = 0x0405,
        H = 0x040E,
        BG = 0x0402,
        N = 0x0414,
        RCH = 0x340A,
        KOR = 0x0412,
        SLO = 0x0424,
        HR = 0x041A,
        P = 0x0816,
        /// <summary>
        /// These special values step down by 0x0100 and all end in 0xFF, a low byte that none of
        /// the locale codes above use.
        /// </summary>
        KRO = 0xFEFF,
        LAT = 0xFDFF,
        EMON = 0xFCFF,
        MARITIME = 0xFBFF,
    }
}
