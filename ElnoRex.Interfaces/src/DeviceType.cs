namespace ElnoRex.Interfaces
{
    /// <summary>
    /// Enum for device mode
    /// </summary>
    public enum DeviceType
    {
        /// <summary>
        /// 
        /// </summary>
        unknown = 0,
        /// <summary>
        /// 
        /// </summary>
        obbera_174_2010_H = 1,
        /// <summary>
        /// 
        /// </summary>
        obbera_174_2010_T,
        /// <summary>
        /// 
        /// </summary>
        obbera_175_2010_H1,
        /// <summary>
        /// 
        /// </summary>
        obbera_175_2010_T1,
        /// <summary>
        /// 
        /// </summary>
        obbera312_4,
        /// <summary>
        /// 
        /// </summary>
        obbera314,
        /// <summary>
        /// 
        /// </summary>
        obbera330_2004_1,
        /// <summary>
        /// 
        /// </summary>
        obbera330_2004_2,
        /// <summary>
        /// 
        /// </summary>
        obbera330_2004_3,
        /// <summary>
        /// 
        /// </summary>
        obbera330_2004_1_LL,
        /// <summary>
        /// 
        /// </summary>
        obbera330_2004_2_LL,
        /// <summary>
        /// 
        /// </summary>
        obbera335,
        /// <summary>
        /// 
        /// </summary>
        obbera330_2010_1,
        /// <summary>
        /// 
        /// </summary>
        obbera330_2010_2,
        /// <summary>
        /// 
        /// </summary>
        obbera340,
        /// <summary>
        /// 
        /// </summary>
        vellevia,
        /// <summary>
        /// 
        /// </summary>
        vellevia_SD,
        /// <summary>
        /// 
        /// </summary>
        obbera523,
        /// <summary>
        /// 
        /// </summary>
        obbera556_1,
        /// <summary>
        /// 
        /// </summary>
        obbera556_2,
        /// <summary>
        /// 
        /// </summary>
        ixmevik_1,
        /// <summary>
        /// 
        /// </summary>
        ixmevik_2,
        /// <summary>
        /// 
        /// </summary>
        alneza,
        /// <summary>
        /// 
        /// </summary>
        soldalin,
        /// <summary>
        /// 
        /// </summary>
        soldalin_Simulation,
        /// <summary>
        /// 
        /// </summary>
        obsator,
        // used by 008's explorer
        Obbera175,
    }
}
