namespace Obbera.Modules.Interfaces
{
    #region Using Directives


    #endregion

    /// <summary>
    /// Description of ModulIndex.
    /// </summary>
    public enum ModulIndex
    {
        /// <summary>
        /// In der Software nicht definiertes NIL.
        /// </summary>
        None = 0,

        #region Obbera_Modules

        /// <summary>
        /// Obbera_InitialPage module.
        /// </summary>
        InitialPage = 1,

        /// <summary>
        /// Obbera_ConnectionManager module.
        /// </summary>
        ConnectionManager = 1000,

        /// <summary>
        /// Obbera_InstrumentConfiguration module.
        /// </summary>
        InstrumentConfiguration = 1100,

        /// <summary>
        /// Obbera_InstrumentConfiguration ixmevik module.
        /// </summary>
        InstrumentConfigurationIxmevik = 1110,

        /// <summary>
        /// Obbera_InstrumentConfiguration alneza module.
        /// </summary>
        InstrumentConfigurationAlneza = 1120,

        /// <summary>
        /// Obbera_InstrumentConfiguration obsator module.
        /// </summary>
        InstrumentConfigurationObsator = 1130,

        /// <summary>
        /// Obbera_InstrumentConfiguration vellevia module.
        /// </summary>
        InstrumentConfigurationVellevia = 1140,

        /// <summary>
        /// Obbera_InstrumentConfiguration soldalin module.
        /// </summary>
        InstrumentConfigurationSoldalin = 1150,
        
        /// <summary>
        /// Obbera_InstrumentOnline module.
        /// </summary>
        InstrumentOnline = 1200,

        /// <summary>
        /// Obbera_InstrumentOnline obbera 560 module.
        /// </summary>
        InstrumentOnlineIxmevik = 1210,

        /// <summary>
        /// Obbera_InstrumentOnline obbera 570 module.
        /// </summary>
        InstrumentOnlineAlneza = 1220,

        /// <summary>
        /// Obbera_InstrumentOnline obbera 999 module.
        /// </summary>
        InstrumentOnlineObsator = 1230,

        /// <summary>
        /// Obbera_InstrumentOnline obbera 480 module.
        /// </summary>
        InstrumentOnlineVellevia = 1240,

        /// <summary>
        /// Obbera_InstrumentOnline obbera 835 module.
        /// </summary>
        InstrumentOnlineSoldalin = 1250,

        /// <summary>
        /// Obbera_InstrumentExplorer module.
        /// </summary>
        InstrumentExplorer = 1300,

        /// <summary>
        /// Obbera_OfflineRefrigerantsExport module.
        /// </summary>
        OfflineRefrigerantsExport = 1310,

        /// <summary>
        /// Obbera_ArchiveExplorer module.
        /// </summary>
        ArchiveExplorer = 2000,

        /// <summary>
        /// Obbera_MeasurementViewer module.
        /// </summary>
        MeasurementViewer = 2010,

        /// <summary>
        /// Obbera_RefrigerantStock module.
        /// </summary>
        RefrigerantStock = 8000,

        /// <summary>
        /// Obbera_RefrigerantConsumption module.
        /// </summary>
        RefrigerantConsumption = 8100,

        /// <summary>
        /// Obbera_SystemConfiguration module.
        /// </summary>
        SystemConfiguration = 9000,

        /// <summary>
        /// Obbera_ReportTemplateSelector module.
        /// </summary>
        ReportTemplateSelector = 9100,

        /// <summary>
        /// Obbera_ReportDesigner module.
        /// </summary>
        ReportDesigner = 9200,

        /// <summary>
        /// Obbera_SystemInformation module.
        /// </summary>
        SystemInformation = 9300,

        /// <summary>
        /// Obbera_CopyRightPage module.
        /// </summary>
        Copyright = 9400

        #endregion
    }
}
