using System.Collections.Generic;
using System.Collections.ObjectModel;
namespace ElnoRex.Interfaces
{
    /// <summary>
    /// 
    /// </summary>
    public enum T480ProbeTypes
    {
        /// <summary>
        /// 
        /// </summary>
        EEPDEVIDENT_INVALID = -1,
        /// <summary>
        /// 
        /// </summary>
        EEPDEVIDENT_KPRO = 1,
        /// <summary>
        /// 
        /// </summary>
        EEPDEVIDENT_KPRO_INT = 2,
        /// <summary>
        /// 
        /// </summary>
        EEPDEVIDENT_KPRO_16FAN = 8,
        /// <summary>
        /// 
        /// </summary>
        EEPDEVIDENT_KPRO_THERM = 9,
        /// <summary>
        /// 
        /// </summary>
        EEPDEVIDENT_KPRO_12HUM = 10,
        /// <summary>
        /// 
        /// </summary>
        EEPDEVIDENT_KPRO_IAQ = 11,
        /// <summary>
        /// 
        /// </summary>
        EEPDEVIDENT_KPRO_CO = 12,
        /// <summary>
        /// 
        /// </summary>
        EEPDEVIDENT_KPRO_13FLOW = 13,
        /// <summary>
        /// 
        /// </summary>
        EEPDEVIDENT_KPRO_TURB = 15,
        /// <summary>
        /// 
        /// </summary>
        EEPDEVIDENT_KPRO_GLOB = 16,
        /// <summary>
        /// 
        /// </summary>
        EEPDEVIDENT_KPRO_LUX = 22,
        /// <summary>
        /// 
        /// </summary>
        EEPDEVIDENT_KPRO_PT100 = 40,
        /// <summary>
        /// 
        /// </summary>
        EEPDEVIDENT_KPRO_TC = 41,
        /// <summary>
        /// 
        /// </summary>
        EEPDEVIDENT_KPRO_THCOEFF = 42,
        /// <summary>
        /// 
        /// </summary>
        EEPDEVIDENT_KPRO_THANEMO = 43
    }

    /// <summary>
    /// 
    /// </summary>
    public interface IT480Probe
    {
        /// <summary>
        /// 
        /// </summary>
        void SaveCalinfoData();
        /// <summary>
        /// 
        /// </summary>
        string ProbeSerialNumber { get; }
        /// <summary>
        /// 
        /// </summary>
        string ProbeFimwareVersion { get; }
        /// <summary>
        /// 
        /// </summary>
        string ProbeFimwareBuild { get; }
        /// <summary>
        /// 
        /// </summary>
        string ProbeName { get; set; }
        /// <summary>
        /// 
        /// </summary>
        int MaxAdjustmentPoints { get; }
        /// <summary>
        /// 
        /// </summary>
        int AliasNameMaxLength { get; }
        /// <summary>
        /// 
        /// </summary>
        ObservableCollection<IT480AdjustmentData> T480AdjustmentList { get; }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="physval"></param>
        /// <returns></returns>
        List<ushort> GetUnitsForPhysval(uint physval);
        /// <summary>
        /// 
        /// </summary>
        /// <param name="dwPhysVal"></param>
        /// <returns></returns>
        ushort GetISOUnitbyPH(uint dwPhysVal);
        /// <summary>
        /// 
        /// </summary>
        /// <param name="physval"></param>
        /// <returns></returns>
        string GetPhysValName(uint physval);

        /// <summary>
        /// 
        /// </summary>
        bool HasChanged { get; set; }

        /// <summary>
        /// 
        /// </summary>
        bool HasSensorsWithInvalidAdjustment { get; }

        /// <summary>
        /// 
        /// </summary>
        List<uint> SensorPhysvalsWithInvalidAdjustment { get; }

        /// <summary>
        /// 
        /// </summary>
        string InvalidAdjustmentText { get;  }

        /// <summary>
        /// 
        /// </summary>
        string InvalidAdjustmentWarning { get; }
    }
}
