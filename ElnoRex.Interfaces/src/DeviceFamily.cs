namespace ElnoRex.Interfaces
{

    /// <summary>
    /// Device Family as base for concrete device type
    /// </summary>
    public enum DeviceFamily
    {
        /// <summary>
        /// 
        /// </summary>
        unknown,
        /// <summary>
        /// 
        /// </summary>
        obbera174,
        /// <summary>
        /// 
        /// </summary>
        obbera174_2010,
        /// <summary>
        /// 
        /// </summary>
        obbera175_177,
        /// <summary>
        /// 
        /// </summary>
        obbera175_176_2010,
        /// <summary>
        /// 
        /// </summary>
        obbera330_335_2004,
        /// <summary>
        /// 
        /// </summary>
        obbera340,
        /// <summary>
        /// 
        /// </summary>
        obbera350_2010,
        /// <summary>
        /// 
        /// </summary>
        obbera330_2010,
        /// <summary>
        /// 
        /// </summary>
        obbera435_635_735,
        /// <summary>
        /// 
        /// </summary>
        vellevia,
        /// <summary>
        /// 
        /// </summary>
        obbera556_560,
        /// <summary>
        /// 
        /// </summary>
        alneza,
        /// <summary>
        /// 
        /// </summary>
        obbera580,
        /// <summary>
        /// 
        /// </summary>
        obbera8XX,
        /// <summary>
        /// 
        /// </summary>
        soldalin,
        /// <summary>
        /// 
        /// </summary>
        obsator,
        /// <summary>
        /// 
        /// </summary>
        obberaService,
        /// <summary>
        /// 
        /// </summary>
        Universal,
        // used by the product profiles 030 and 024 (preferred families)
        Obbera310,
        Obbera175,
        DeltaCalc
    }
}
