/*
 * Maps each supported product to a fixed numeric identifier. Every value is explicit, so the
 * declaration order does not matter, but the numbers themselves must not change.
 */
namespace ElnoRex
{
    /// <summary>
    /// Product identifiers of the supported devices.
    /// </summary>
    public enum ProductID
    {
        /// <summary>
        /// Zero is the value an uninitialised ProductID field holds, so unset data reads as
        /// unknown.
        /// </summary>
        unknown = 0,
        obbera175_177 = 1,
        obbera330_335 = 2,
        obbera435_635_735 = 3,
        obbera845 = 4,
        obberaService = 5,
        obbera580 = 6,
        obbera174 = 7,
        obbera105 = 8,
        obbera556_560 = 9,
        obberaMUFUSBAdapter = 10,
        obbera875_880_881 = 11,
        Saveris = 12,
        obberaUSBSerialAdapter = 13,
        obbera350_2010_CU = 14,
        obbera350_2010_MB = 15,
        obbera340 = 16,
        SaverisTransportFHU = 17,
        SaverisTransportFHU_Update = 18,
        obbera174_2010 = 19,
        obbera330_2010 = 20,
        obbera330_UpdateMode = 21,
        vellevia = 22,
        velleviaUpdate = 23,
        /// <summary>
        /// Several entries like this one lie far above the small consecutive range, so code must
        /// not use these values as a dense array index.
        /// </summary>
        vellevia_SD = 4118,
        /// <summary>
        /// Values do not follow declaration order: obbera882 is 24, while alneza below is 33
        /// and obbera885_890 is 32.
        /// </summary>
        obbera882 = 24,
        obbera175_176_2010 = 25,
        alneza = 33,
        obbera885_890 = 32,
        obberaDustBox = 34,
        obberaDustProbe = 35,
        obbera324_2012 = 36,
        obbera320_2012 = 37,
        soldalin = 38,
        soldalin_Simulation = 4134,
        obbera350_2010_CU_Dev = 4110,
        obbera350_2010_Box_Dev = 4111,
        obbera330_2010_Dev = 4116,
        obbera324_2012_dev = 4132,
        obbera320_2012_dev = 4133,
        obbera350 = 9999,
        obsator = 39321
    }
}
