using System;
using Obbera.Library.Measurement;

namespace Obbera.DataAccess.Interfaces
{
    /// <summary>
    /// The units the user prefers for shown values.
    /// </summary>
    public interface IUnitConfig
    {
        Unit PreferedTemperature { get; }

        Unit PreferedHumidity { get; }

        Unit PreferedFlow { get; }

        Unit PreferedClimatePressure { get; }

        /// <summary>
        /// Measurements are stored in ISO units whatever the user's units.
        /// </summary>
        bool PersistAlwaysIsoUnits { get; }
    }

    /// <summary>
    /// Settings used when measurements are read from an instrument.
    /// </summary>
    public interface IDeviceReadConfig
    {
        string PreferedRefrigerant { get; }
    }

    /// <summary>
    /// Licence, trial and update-check settings.
    /// </summary>
    public interface ILicenseRelatedConfig
    {
        string getValueMachine(string strKey, string strDefault);

        bool IsDemo { get; set; }

        string LicenseKey { get; set; }

        bool AutoUpdateCheck { get; }

        bool IsUpdateAvailable { get; set; }

        DateTime LastUpdateCheckDate { get; set; }

        string HomeText1 { get; set; }

        string HomeText2 { get; set; }

        string HomeText3 { get; set; }

        string HomeLink { get; set; }

        string HomeIcon { get; set; }
    }

    /// <summary>
    /// Settings that select the measure types offered.
    /// </summary>
    public interface IMeasureTypesConfig
    {
        string getValueMachine(string strKey, string strDefault);

        bool HasHeizungscheck { get; }
    }

    /// <summary>
    /// Per-user key/value settings.
    /// </summary>
    public interface IKeyValueStore
    {
        string getValue(string strKey, string strDefault);

        int setValue(string strKey, string strValue);
    }

    /// <summary>
    /// Whether the demo instrument is offered.
    /// </summary>
    public interface IDemoInstrumentAvailable
    {
        bool HasDemoInstrument { get; }
    }
}
