/*
 * Drives a T835 USB instrument through a T835Driver held in InternalDevice, behind the Device base
 * class and several device interfaces. Connect selects a device by serial number and opens it;
 * almost every other member first checks the connection and throws DeviceException with
 * NoConnection when there is none. Device settings, production data, the emissivity table and the
 * measurement store are read from the device on first use and cached in fields. Setters change
 * only these cached objects, and nothing reaches the device until SaveSettings, SynchronizeRAM or
 * one of the Write methods runs. Disconnect clears the caches so the next connection reads fresh
 * data. Online readings and stored protocols are converted into framework values, with device
 * error codes mapped to MeasError.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.DA;
using Obbera.Framework.Archive.DA.Interfaces;
using ElnoRex.Interfaces;
using ElnoRex.Soldalin.Emissivity;
using ElnoRex.Soldalin.Online;
using Obbera.Library.Measurement;

using T835UsbSer;

namespace ElnoRex.Soldalin
{
    /// <summary>
    /// Wraps the .NET interface for obbera 835/810
    /// </summary>

    public class Soldalin : Device, ISoldalinEmissivityTable, ISoldalinSettings, ILanguage, IOnline, IBasicInfos, IDisposable
    {
        #region Private fields

        /// <summary>
        /// Cached emissivity table. It is null until read from the device or assigned, and
        /// Disconnect resets it to null.
        /// </summary>
        protected ObservableCollection<ISoldalinEmissivity> _emissivityTable;
        /// <summary>
        /// Cached device settings. GetDeviceSettings fills this field, and every settings property
        /// reads and modifies this one object.
        /// </summary>
        protected T835DeviceSettings _deviceSettings;
        /// <summary>
        /// GetDeviceSettings assigns this the same object reference as _deviceSettings.
        /// </summary>
        protected T835DeviceSettings _deviceSettingsOrig;
        /// <summary>
        /// Cached production data. It is filled on demand by the ProductionData property and reset
        /// by assigning null.
        /// </summary>
        private T835ProductionData _productionData;

        #endregion

        #region ISoldalinEmissivityTable
        /// <summary>
        /// The getter requires a connection and reads the table from the device on first access.
        /// The setter only replaces the cache, writes nothing to the device, and needs no
        /// connection.
        /// </summary>
        public ObservableCollection<ISoldalinEmissivity> EmissivityTable
        {
            get
            {
                ThrowIfNotConnected("get emissivity table");
                // Null means the table hasn't been read yet or was cleared by Disconnect.
                if (_emissivityTable == null)
                {
                    ReadEmissivityTableFromDevice();
                }
                return _emissivityTable;
            }
            set
            {
                if (_emissivityTable != value)
                {
                    _emissivityTable = value;
                }
            }
        }

        /// <summary>
        /// Sends each entry together with its index and the total count. Two preconditions: the
        /// cache must already hold a table (read or assigned), and every entry must be a
        /// T835EmissivityTableEntry, because for any other ISoldalinEmissivity implementation the
        /// `as` cast yields null.
        /// </summary>
        public virtual void WriteEmissivityTableIntoDevice()
        {
            ThrowIfNotConnected("write emissivity table");
            for (int i = 0; i < _emissivityTable.Count; i++)
            {
                T835EmissivityTableEntry emissEntry = (_emissivityTable[i] as T835EmissivityTableEntry);
                emissEntry.WriteToDevice(i, _emissivityTable.Count, this.InternalDevice);
            }
        }

        public virtual void ReadEmissivityTableFromDevice()
        {
            ThrowIfNotConnected("read emissivity table");
            // A new collection object replaces the old one, so a caller still holding the previous
            // instance keeps the old entries.
            _emissivityTable = new ObservableCollection<ISoldalinEmissivity>();
            // The table holds at most 99 entries, and the same count is passed to each read.
            // Reading stops at the first index the device reports as not read, so the result has
            // between 0 and 99 entries.
            int count = 99;
            for (int index = 0; index < count; index++)
            {
                T835EmissivityTableEntry entry = new T835EmissivityTableEntry();
                bool read = entry.ReadFromDevice(index, count, InternalDevice);
                if (!read)
                {
                    break;
                }
                _emissivityTable.Add(entry);
            }
        }

        /// <summary>
        /// Loads entries from an XML file without touching the cached table. A blank name or a
        /// missing file gives an empty collection. Every element named Emissivity anywhere in the
        /// document becomes one entry.
        /// </summary>
        public virtual System.Collections.ObjectModel.ObservableCollection<ISoldalinEmissivity> OpenEmissivityTableFromXml(string fileName)
        {
            ObservableCollection<ISoldalinEmissivity> ret = new ObservableCollection<ISoldalinEmissivity>();

            if (!string.IsNullOrWhiteSpace(fileName) && File.Exists(fileName))
            {
                XDocument xDoc = XDocument.Load(fileName);

                foreach (XElement emiss in xDoc.Descendants("Emissivity"))
                {
                    T835EmissivityTableEntry entry = new T835EmissivityTableEntry();
                    // A missing Name attribute gives an empty name rather than an exception.
                    entry.Name = (emiss.Attribute("Name") != null) ? emiss.Attribute("Name").Value : string.Empty;
                    // No local depandency on emissivity float values, use invariant culture
                    float emissivity;
                    // The invariant culture reads "0.95" the same way on every system locale. A
                    // missing or unparsable attribute makes TryParse return false and set the
                    // value to 0, so that entry gets emissivity 0.
                    float.TryParse((emiss.Attribute("Emissivity") != null) ? emiss.Attribute("Emissivity").Value : string.Empty, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out emissivity);
                    entry.Emissivity = emissivity;
                    ret.Add(entry);
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns false when the name is blank, the table is null, or writing throws; the
        /// exception is logged, not rethrown. On success the file has a T835_Emissivity root with
        /// one Emissivity element per entry.
        /// </summary>
        public virtual bool SaveEmissivityTableToXml(string fileName, ObservableCollection<ISoldalinEmissivity> emissivityTable)
        {
            bool retVal = !string.IsNullOrWhiteSpace(fileName) && emissivityTable != null;
            if (retVal)
            {
                try
                {
                    Log.Info(string.Format("SaveEmissivityTableToXml, {0}, {1} entries", fileName, emissivityTable.Count));
                    XElement xmlTree = new XElement("T835_Emissivity");

                    foreach (ISoldalinEmissivity entry in emissivityTable)
                    {
                        XElement rootElement = new XElement("Emissivity",
                            new XAttribute("Name", entry.Name),
                            new XAttribute("Emissivity", entry.Emissivity));
                        xmlTree.Add(rootElement);
                    }

                    // Save replaces any existing file with this name.
                    xmlTree.Save(fileName);
                }
                catch (Exception ex)
                {
                    Log.Error(string.Format("Error in SaveEmissivityTableToXml: {0}", ex.Message));
                    retVal = false;
                }
            }
            else
            {
                Log.Info(String.Format("SaveEmissivityTableToXml: Filename is empty or EmissivityTable is null.")); ;
            }
            return retVal;
        }


        #endregion

        #region ISoldalinSettings
        /// <summary>
        /// Like every settings property below, this checks IsConnected first. That short-circuit
        /// keeps GetDeviceSettings from reading the device while disconnected. Get and set work on
        /// the cached settings object, and a new value reaches the device only through SaveSettings
        /// or SynchronizeRAM.
        /// </summary>
        public bool IsContinuousMode
        {
            get
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IsContinuousMode, no connection.");
                }
                return GetDeviceSettings().IsContinuousMode;
            }

            set
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IsContinuousMode, no connection.");
                }
                GetDeviceSettings().IsContinuousMode = value;
            }
        }

        public Unit TemperatureUnit
        {
            get
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in TemperatureUnit, no connection.");
                }
                else
                {
                    // A true ISO flag means Celsius; false means Fahrenheit.
                    return GetDeviceSettings().IsTemperatureUnitISO ? Unit.GradC : Unit.GradF;
                }
            }

            set
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in TemperatureUnit, no connection.");
                }

                // The current flag is the starting value, so the comparison below can detect
                // whether the unit actually changes.
                bool oldIsISOValue = GetDeviceSettings().IsTemperatureUnitISO;
                bool isISOTempUnit = oldIsISOValue;
                switch (value)
                {
                    case Unit.GradC:
                        isISOTempUnit = true;
                        break;
                    case Unit.GradF:
                        isISOTempUnit = false;
                        break;
                    default:
                        // Any unit other than GradC or GradF throws before any setting has been
                        // modified.
                        throw new ArgumentException("Error in TemperatureUnit, wrong temperature unit, should only be GradC or GradF.");
                }

                // The alarm thresholds are converted only when the unit flag really flips, so
                // setting the current unit again leaves them untouched. IrAlarmHigh, IrAlarmLow,
                // TcAlarmHigh, TcAlarmLow and DdHumAlarm are converted; SmHumAlarm keeps its
                // value.
                if (isISOTempUnit != oldIsISOValue)
                {
                    T835DeviceSettings devSettings = GetDeviceSettings();
                    devSettings.IsTemperatureUnitISO = isISOTempUnit;

                    // Switching to ISO converts the stored Fahrenheit thresholds to Celsius; the
                    // else branch converts Celsius thresholds to Fahrenheit.
                    if (isISOTempUnit)
                    {
                        devSettings.IrAlarmHigh = UnitConversion.UserToISO(devSettings.IrAlarmHigh, Unit.GradF);
                        devSettings.IrAlarmLow = UnitConversion.UserToISO(devSettings.IrAlarmLow, Unit.GradF);
                        devSettings.TcAlarmHigh = UnitConversion.UserToISO(devSettings.TcAlarmHigh, Unit.GradF);
                        devSettings.TcAlarmLow = UnitConversion.UserToISO(devSettings.TcAlarmLow, Unit.GradF);
                        devSettings.DdHumAlarm = UnitConversion.UserToISO(devSettings.DdHumAlarm, Unit.GradF);
                    }
                    else
                    {
                        devSettings.IrAlarmHigh = UnitConversion.ISOToUser(devSettings.IrAlarmHigh, Unit.GradF);
                        devSettings.IrAlarmLow = UnitConversion.ISOToUser(devSettings.IrAlarmLow, Unit.GradF);
                        devSettings.TcAlarmHigh = UnitConversion.ISOToUser(devSettings.TcAlarmHigh, Unit.GradF);
                        devSettings.TcAlarmLow = UnitConversion.ISOToUser(devSettings.TcAlarmLow, Unit.GradF);
                        devSettings.DdHumAlarm = UnitConversion.ISOToUser(devSettings.DdHumAlarm, Unit.GradF);
                    }
                }
            }
        }

        public bool IsLaserOn
        {
            get
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IsLaserOn, no connection.");
                }
                return GetDeviceSettings().IsLaserOn;
            }

            set
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IsLaserOn, no connection.");
                }
                GetDeviceSettings().IsLaserOn = value;
            }
        }

        public bool IsAlarmBeeperOn
        {
            get
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IsAlarmBeeperOn, no connection.");
                }
                return GetDeviceSettings().IsAlarmBeeperOn;
            }

            set
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IsAlarmBeeperOn, no connection.");
                }
                GetDeviceSettings().IsAlarmBeeperOn = value;
            }
        }

        public bool IsIrAlarmOn
        {
            get
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IsIrAlarmOn, no connection.");
                }
                return GetDeviceSettings().IsIrAlarmOn;
            }

            set
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IsIrAlarmOn, no connection.");
                }
                GetDeviceSettings().IsIrAlarmOn = value;
            }
        }

        public bool IsTcAlarmOn
        {
            get
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IsTcAlarmOn, no connection.");
                }
                return GetDeviceSettings().IsTcAlarmOn;
            }

            set
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IsTcAlarmOn, no connection.");
                }
                GetDeviceSettings().IsTcAlarmOn = value;
            }
        }

        public bool IsDDAlarmOn
        {
            get
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IsTcAlarmOn, no connection.");
                }
                return GetDeviceSettings().IsDDAlarmOn;
            }

            set
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IsTcAlarmOn, no connection.");
                }
                GetDeviceSettings().IsDDAlarmOn = value;
            }
        }

        public bool IsSMAlarmOn
        {
            get
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IsTcAlarmOn, no connection.");
                }
                return GetDeviceSettings().IsSMAlarmOn;
            }

            set
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IsTcAlarmOn, no connection.");
                }
                GetDeviceSettings().IsSMAlarmOn = value;
            }
        }

        public float Backlight
        {
            get
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in Backlight, no connection.");
                }
                return GetDeviceSettings().Backlight;
            }

            set
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in Backlight, no connection.");
                }
                GetDeviceSettings().Backlight = value;
            }
        }

        /// <summary>
        /// Each get and set of the alarm thresholds is logged with its value. The value is in
        /// whichever temperature unit the settings currently use.
        /// </summary>
        public float IrAlarmLow
        {
            get
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IrAlarmLow, no connection.");
                }
                else
                    Device.Log.InfoFormat("T835.IrAlarmLow.get ==> {0}", GetDeviceSettings().IrAlarmLow);
                return GetDeviceSettings().IrAlarmLow;
            }

            set
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IrAlarmLow, no connection.");
                }
                else
                    Device.Log.InfoFormat("T835.IrAlarmLow.set ==> {0}", value);

                GetDeviceSettings().IrAlarmLow = value;
            }
        }

        public float IrAlarmHigh
        {
            get
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IrAlarmHigh, no connection.");
                }
                else
                    Device.Log.InfoFormat("T835.IrAlarmHigh.get ==> {0}", GetDeviceSettings().IrAlarmHigh);

                return GetDeviceSettings().IrAlarmHigh;
            }

            set
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IrAlarmHigh, no connection.");
                }
                else
                    Device.Log.InfoFormat("T835.IrAlarmHigh.set ==> {0}", value);

                GetDeviceSettings().IrAlarmHigh = value;
            }
        }

        public float TcAlarmLow
        {
            get
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in TcAlarmLow, no connection.");
                }
                else
                    Device.Log.InfoFormat("T835.TcAlarmLow.get ==> {0}", GetDeviceSettings().TcAlarmLow);

                return GetDeviceSettings().TcAlarmLow;
            }

            set
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in TcAlarmLow, no connection.");
                }
                else
                    Device.Log.InfoFormat("T835.TcAlarmLow.set ==> {0}", value);
                GetDeviceSettings().TcAlarmLow = value;
            }
        }

        public float TcAlarmHigh
        {
            get
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in TcAlarmHigh, no connection.");
                }
                else
                    Device.Log.InfoFormat("T835.TcAlarmHigh.get ==> {0}", GetDeviceSettings().TcAlarmHigh);

                return GetDeviceSettings().TcAlarmHigh;
            }

            set
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in TcAlarmHigh, no connection.");
                }
                else
                    Device.Log.InfoFormat("T835.TcAlarmHigh.set ==> {0}", value);
                GetDeviceSettings().TcAlarmHigh = value;
            }
        }

        public float DDAlarm
        {
            get
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in DDAlarm, no connection.");
                }
                else
                    Device.Log.InfoFormat("T835.DdHumAlarm.get ==> {0}", GetDeviceSettings().DdHumAlarm);

                return GetDeviceSettings().DdHumAlarm;
            }

            set
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in DDAlarm, no connection.");
                }
                else
                    Device.Log.InfoFormat("T835.DdHumAlarm.set ==> {0}", value);
                GetDeviceSettings().DdHumAlarm = value;
            }
        }

        public float SMAlarm
        {
            get
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in SMAlarm, no connection.");
                }
                else
                    Device.Log.InfoFormat("T835.SmHumAlarm.get ==> {0}", GetDeviceSettings().SmHumAlarm);

                return GetDeviceSettings().SmHumAlarm;
            }

            set
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in SMAlarm, no connection.");
                }
                else
                    Device.Log.InfoFormat("T835.SmHumAlarm.set ==> {0}", value);
                GetDeviceSettings().SmHumAlarm = value;
            }
        }

        /// <summary>
        /// GetDeviceSettings sets this on the first settings read: true only when the device type
        /// is T835H1. Assigning it afterwards overrides that result.
        /// </summary>
        public bool HasDDAlarm { get; set; }

        /// <summary>
        /// Set together with HasDDAlarm and follows the same rule.
        /// </summary>
        public bool HasSMAlarm { get; set; }

        /// <summary>
        /// Writes the cached settings to the device. If nothing is cached yet, GetDeviceSettings
        /// reads the settings first, and the values just read are written back unchanged.
        /// </summary>
        public virtual void SaveSettings()
        {
            ThrowIfNotConnected("save device settings");
            Log.Info("T835.SaveSettings");
            GetDeviceSettings().WriteToDevice(InternalDevice);
        }

        #endregion

        /// <summary>
        /// Resets the cached settings to fixed defaults and saves them to the device in one call.
        /// The unit flag is set to ISO with no alarm conversion, so the thresholds (for example
        /// IrAlarmHigh 600 and TcAlarmLow -10) are taken as Celsius values. German stays German;
        /// any other language, such as French, becomes English.
        /// </summary>
        public virtual void DoFactoryReset()
        {
            Log.Info(@"T835.DoFactoryReset");
            ThrowIfNotConnected("do factory reset");
            T835DeviceSettings settings = GetDeviceSettings();
            settings.IsContinuousMode = false;
            settings.IsTemperatureUnitISO = true;
            settings.IsLaserOn = true;
            settings.IsAlarmBeeperOn = true;
            settings.IsIrAlarmOn = false;
            settings.IsTcAlarmOn = false;
            settings.IsDDAlarmOn = false;
            settings.IsSMAlarmOn = false;
            settings.Backlight = 1;
            settings.IrAlarmLow = -5;
            settings.IrAlarmHigh = 600;
            settings.TcAlarmLow = -10;
            settings.TcAlarmHigh = 500;
            settings.DdHumAlarm = 40;
            settings.SmHumAlarm = 80;
            if (settings.Language != T835DeviceLanguage.GERMAN)
            {
                settings.Language = T835DeviceLanguage.ENGLISH;
            }

            // This is the same object as settings, because GetDeviceSettings has just cached it.
            _deviceSettings.ReservedFlag = true;

            SaveSettings();
        }

        /// <summary>
        /// Reads the settings from the device on first use and returns the cached object
        /// afterwards. When nothing is cached and the device isn't connected, ReadSettings throws.
        /// </summary>
        protected T835DeviceSettings GetDeviceSettings()
        {
            if (_deviceSettings == null)
            {
                _deviceSettings = ReadSettings();
                _deviceSettingsOrig = _deviceSettings;
                // Both flags get the same value from the device type, and they are only computed
                // when the settings are first read.
                HasDDAlarm = HasSMAlarm = InternalDevice.DeviceType == T835DeviceType.T835H1;
            }
            return _deviceSettings;
        }
        #region ILanguage implementation
        /// <summary>
        /// Maps between the device's language enum and the framework's language enum through the
        /// two converters below. The setter changes only the cached settings.
        /// </summary>
        public ElnoRex.Interfaces.DeviceLanguage Language
        {
            get
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IsContinuousMode, no connection.");
                }
                return ConvertT835DeviceLanguage(GetDeviceSettings().Language);
            }
            set
            {
                if (!IsConnected || GetDeviceSettings() == null)
                {
                    throw new DeviceException(DeviceError.NoConnection, "Error in IsContinuousMode, no connection.");
                }
                GetDeviceSettings().Language = ConvertDeviceLanguage(value);
            }
        }

        /// <summary>
        /// Lists one entry per T835DeviceLanguage value, in enum order, each converted. It needs no
        /// connection. Any device value missing from the converter becomes EnglishUS, so several
        /// such values would produce repeated entries.
        /// </summary>
        public ElnoRex.Interfaces.DeviceLanguage[] PossibleLanguages
        {
            get
            {
                ElnoRex.Interfaces.DeviceLanguage[] languages =
                    new ElnoRex.Interfaces.DeviceLanguage[Enum.GetValues(typeof(T835DeviceLanguage)).Length];
                int i = 0;
                foreach (T835DeviceLanguage lang in Enum.GetValues(typeof(T835DeviceLanguage)))
                {
                    languages[i++] = ConvertT835DeviceLanguage(lang);
                }
                return languages;
            }
        }

        /// <summary>
        /// Device values not handled below keep the EnglishUS default; ENGLISH itself maps to
        /// EnglishUK.
        /// </summary>
        protected ElnoRex.Interfaces.DeviceLanguage ConvertT835DeviceLanguage(T835DeviceLanguage devLang)
        {
            ElnoRex.Interfaces.DeviceLanguage retVal = ElnoRex.Interfaces.DeviceLanguage.EnglishUS;
            switch (devLang)
            {
                case T835DeviceLanguage.ENGLISH:
                    retVal = ElnoRex.Interfaces.DeviceLanguage.EnglishUK;
                    break;
                case T835DeviceLanguage.GERMAN:
                    retVal = ElnoRex.Interfaces.DeviceLanguage.German;
                    break;
                case T835DeviceLanguage.FRENCH:
                    retVal = ElnoRex.Interfaces.DeviceLanguage.French;
                    break;
                case T835DeviceLanguage.ITALIAN:
                    retVal = ElnoRex.Interfaces.DeviceLanguage.Italian;
                    break;
                case T835DeviceLanguage.SPANISH:
                    retVal = ElnoRex.Interfaces.DeviceLanguage.Spanish;
                    break;
                case T835DeviceLanguage.PORTUGUESE:
                    retVal = ElnoRex.Interfaces.DeviceLanguage.Portuguese;
                    break;
                case T835DeviceLanguage.RUSSIAN:
                    retVal = ElnoRex.Interfaces.DeviceLanguage.Russian;
                    break;
                case T835DeviceLanguage.TURKISH:
                    retVal = ElnoRex.Interfaces.DeviceLanguage.Turkish;
                    break;
                case T835DeviceLanguage.CHINESE:
                    retVal = ElnoRex.Interfaces.DeviceLanguage.Chinese;
                    break;
                case T835DeviceLanguage.JAPAN:
                    retVal = ElnoRex.Interfaces.DeviceLanguage.Japanese;
                    break;
                case T835DeviceLanguage.KOREAN:
                    retVal = ElnoRex.Interfaces.DeviceLanguage.Korean;
                    break;
                case T835DeviceLanguage.DUTCH:
                    retVal = ElnoRex.Interfaces.DeviceLanguage.Dutch;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// Framework languages not listed below fall back to ENGLISH. Variants collapse onto one
        /// device language: EnglishUS and EnglishUK both give ENGLISH, and DutchBE gives DUTCH.
        /// </summary>
        protected T835DeviceLanguage ConvertDeviceLanguage(ElnoRex.Interfaces.DeviceLanguage lang)
        {
            T835DeviceLanguage retVal = T835DeviceLanguage.ENGLISH;
            switch (lang)
            {
                case ElnoRex.Interfaces.DeviceLanguage.Chinese:
                    retVal = T835DeviceLanguage.CHINESE;
                    break;
                case ElnoRex.Interfaces.DeviceLanguage.Dutch:
                    retVal = T835DeviceLanguage.DUTCH;
                    break;
                case ElnoRex.Interfaces.DeviceLanguage.DutchBE:
                    retVal = T835DeviceLanguage.DUTCH;
                    break;
                case ElnoRex.Interfaces.DeviceLanguage.EnglishUS:
                    retVal = T835DeviceLanguage.ENGLISH;
                    break;
                case ElnoRex.Interfaces.DeviceLanguage.EnglishUK:
                    retVal = T835DeviceLanguage.ENGLISH;
                    break;
                case ElnoRex.Interfaces.DeviceLanguage.French:
                    retVal = T835DeviceLanguage.FRENCH;
                    break;
                case ElnoRex.Interfaces.DeviceLanguage.German:
                    retVal = T835DeviceLanguage.GERMAN;
                    break;
                case ElnoRex.Interfaces.DeviceLanguage.Italian:
                    retVal = T835DeviceLanguage.ITALIAN;
                    break;
                case ElnoRex.Interfaces.DeviceLanguage.Japanese:
                    retVal = T835DeviceLanguage.JAPAN;
                    break;
                case ElnoRex.Interfaces.DeviceLanguage.Korean:
                    retVal = T835DeviceLanguage.KOREAN;
                    break;
                case ElnoRex.Interfaces.DeviceLanguage.Portuguese:
                    retVal = T835DeviceLanguage.PORTUGUESE;
                    break;
                case ElnoRex.Interfaces.DeviceLanguage.Russian:
                    retVal = T835DeviceLanguage.RUSSIAN;
                    break;
                case ElnoRex.Interfaces.DeviceLanguage.Spanish:
                    retVal = T835DeviceLanguage.SPANISH;
                    break;
                case ElnoRex.Interfaces.DeviceLanguage.Turkish:
                    retVal = T835DeviceLanguage.TURKISH;
                    break;
            }
            return retVal;
        }

        /// <summary>
        /// The three factory arrays are parallel, with ten entries each, and the same index names
        /// one material. Index 4, for example, is "Glass" or "Glas" with emissivity 0.9.
        /// </summary>
        private string[] FactoryEmissivityTableDescriptionEnglish = { "Aluminium", "Cotton", "Cement", "Low carbon steel", "Glass", "Copper oxide", "Plastic", "Paper", "Iron steel", "Clinker" };
        private string[] FactoryEmissivityTableDescriptionGerman = { "Aluminium", "Baumwolle", "Beton", "Eisen", "Glas", "Kupferoxid", "Kunststoff", "Papier", "Stahl", "Ziegelstein" };
        private float[] FactoryEmissivityValues = { 0.04f, 0.77f, 0.6f, 0.24f, 0.9f, 0.87f, 0.94f, 0.95f, 0.2f, 0.93f };

        /// <summary>
        /// Replaces the table contents with name and value pairs taken by index. values must be at
        /// least as long as descriptions. Going through the EmissivityTable property requires a
        /// connection and reads the device table first if it isn't cached. Only the cache changes,
        /// not the device.
        /// </summary>
        private void ResetEmissivityTable(string[] descriptions, float[] values)
        {
            Log.Info("T835.ResetEmissivityTable");
            // clear emissivity list.
            this.EmissivityTable.Clear();
            // add factory defaults.
            for (int i = 0; i < descriptions.Length; i++)
            {
                T835EmissivityTableEntry entry = new T835EmissivityTableEntry();
                entry.Name = descriptions[i];
                entry.Emissivity = values[i];
                this.EmissivityTable.Add((ISoldalinEmissivity)entry);
            }
        }
        #endregion

        #region IOnline
        /// <summary>
        /// The channel list comes from the device type and the cached settings, via
        /// OnlineChannelFactory.
        /// </summary>
        public List<IOnlineChannel> GetOnlineChannels()
        {
            Log.Info("Soldalin.GetOnlineChannels");
            ThrowIfNotConnected("get online channels");
            OnlineChannelFactory factory = new OnlineChannelFactory();
            return factory.CreateOnlineChannels(InternalDevice.DeviceType, GetDeviceSettings());
        }

        /// <summary>
        /// Has three outcomes. It returns null when the device reports no measurement, an empty
        /// list when reading or converting throws (the error is logged), and otherwise the values
        /// for the device type.
        /// </summary>
        public virtual List<IOnlineValue> GetOnlineValues()
        {
            ThrowIfNotConnected("read online values");
            Log.Info("T835.GetOnlineValues");
            T835OnlineMeasurement measurement = new T835OnlineMeasurement();
            try
            {
                return measurement.ReadFromDevice(InternalDevice) ? CreateOnlineValues(InternalDevice.DeviceType, measurement) : null;
            }
            catch (Exception ex)
            {
                Log.Error(string.Format("T835.GetOnlineValues error: {0}", ex.Message));
            }
            return new List<IOnlineValue>();
        }

        /// <summary>
        /// Unknown device types give an empty list. The count of values is logged in every case.
        /// </summary>
        private List<IOnlineValue> CreateOnlineValues(T835DeviceType deviceType, T835OnlineMeasurement measurement)
        {
            List<IOnlineValue> retVal;
            switch (deviceType)
            {
                case T835DeviceType.T835H1:
                    retVal = CreateOnlineValuesH1(measurement);
                    break;
                case T835DeviceType.T835T1:
                    retVal = CreateOnlineValuesT1(measurement);
                    break;
                case T835DeviceType.T835T2:
                    retVal = CreateOnlineValuesT2(measurement);
                    break;
                default:
                    retVal = new List<IOnlineValue>();
                    break;
            }
            Log.InfoFormat("CreateOnlineValues for device Type {0} returned {1} values.", deviceType, retVal.Count);
            return retVal;
        }

        /// <summary>
        /// H1 devices give seven values in a fixed order: IR temperature, humidity, dew point,
        /// ambient temperature, thermocouple temperature, surface moisture, dew point distance.
        /// </summary>
        private List<IOnlineValue> CreateOnlineValuesH1(T835OnlineMeasurement measurement)
        {
            List<IOnlineValue> retVal = new List<IOnlineValue>
            {
                GetOnlineValue(measurement.IrTemp, measurement.IrTempError),
                GetOnlineValue(measurement.Humidity, measurement.HumidityError),
                GetOnlineValue(measurement.DewPoint, measurement.DewPointError),
                GetOnlineValue(measurement.AmbientTemp, measurement.AmbientTempError),
                GetOnlineValue(measurement.TcTemp, measurement.TcTempError),
                GetOnlineValue(measurement.SurfaceMoisture, measurement.SurfaceMoistureError),
                GetOnlineValue(measurement.DewPointDistance, measurement.DewPointDistanceError)
            };
            // Check every value and log errors
            LogMeasValueErrors(new Dictionary<string, T835MeasValueError>
            {
                { "IrTemp", measurement.IrTempError } ,
                { "Humidity", measurement.HumidityError } ,
                { "DewPoint", measurement.DewPointError } ,
                { "AmbientTemp", measurement.AmbientTempError } ,
                { "TcTemp", measurement.TcTempError } ,
                { "SurfaceMoisture", measurement.SurfaceMoistureError } ,
                { "DewPointDistance", measurement.DewPointDistanceError }
            });
            return retVal;
        }

        /// <summary>
        /// T1 devices give IR temperature and thermocouple temperature.
        /// </summary>
        private List<IOnlineValue> CreateOnlineValuesT1(T835OnlineMeasurement measurement)
        {
            List<IOnlineValue> retVal = new List<IOnlineValue>
            {
                GetOnlineValue(measurement.IrTemp, measurement.IrTempError),
                GetOnlineValue(measurement.TcTemp, measurement.TcTempError)
            };
            // Check every value and log errors
            LogMeasValueErrors(new Dictionary<string, T835MeasValueError>
            {
                { "IrTemp", measurement.IrTempError },
                { "TcTemp", measurement.TcTempError }
            });
            return retVal;
        }

        /// <summary>
        /// T2 devices give the same two values as T1, in the same order.
        /// </summary>
        private List<IOnlineValue> CreateOnlineValuesT2(T835OnlineMeasurement measurement)
        {
            List<IOnlineValue> retVal = new List<IOnlineValue>
            {
                GetOnlineValue(measurement.IrTemp, measurement.IrTempError),
                GetOnlineValue(measurement.TcTemp, measurement.TcTempError)
            };
            // Check every value and log errors
            LogMeasValueErrors(new Dictionary<string, T835MeasValueError>
            {
                { "IrTemp", measurement.IrTempError },
                { "TcTemp", measurement.TcTempError }
            });
            return retVal;
        }

        /// <summary>
        /// The measured float is always kept. A device error code that maps to anything other than
        /// valid marks the value type as Invalid.
        /// </summary>
        private OnlineValue GetOnlineValue(float value, T835MeasValueError errorCode)
        {
            OnlineValue ret = new OnlineValue
            {
                ValueAsFloat = value,
                MeasValueType = MeasValueType.IsFloat,
                MeasError = GetMeasValueError(errorCode)
            };
            if (ret.MeasError != Obbera.BusinessObjects.Measurement.Interfaces.MeasError.valid) ret.MeasValueType = MeasValueType.Invalid;
            return ret;
        }

        /// <summary>
        /// Translates the device error code into the framework's MeasError. Codes not listed,
        /// including NO_ERROR, keep the valid default.
        /// </summary>
        private static Obbera.BusinessObjects.Measurement.Interfaces.MeasError GetMeasValueError(T835MeasValueError errorCode)
        {
            Obbera.BusinessObjects.Measurement.Interfaces.MeasError ret = Obbera.BusinessObjects.Measurement.Interfaces.MeasError.valid;
            switch (errorCode)
            {
                case T835MeasValueError.OVER_RANGE:
                    ret = Obbera.BusinessObjects.Measurement.Interfaces.MeasError.MeasSlow;
                    break;
                case T835MeasValueError.UNDER_RANGE:
                    ret = Obbera.BusinessObjects.Measurement.Interfaces.MeasError.MeasTooFast;
                    break;
                case T835MeasValueError.OUT_OF_RANGE:
                    ret = Obbera.BusinessObjects.Measurement.Interfaces.MeasError.BatTooWeak;
                    break;
                case T835MeasValueError.DEFECT_VALUE:
                    ret = Obbera.BusinessObjects.Measurement.Interfaces.MeasError.empty;
                    break;
                case T835MeasValueError.NO_VALUE:
                    ret = Obbera.BusinessObjects.Measurement.Interfaces.MeasError.TempTooHigh;
                    break;
                case T835MeasValueError.NO_PROBE:
                    ret = Obbera.BusinessObjects.Measurement.Interfaces.MeasError.empty;
                    break;
                case T835MeasValueError.DUMMY_VALUE:
                    ret = Obbera.BusinessObjects.Measurement.Interfaces.MeasError.TempTooHigh;
                    break;
                case T835MeasValueError.END_MARKER:
                    ret = Obbera.BusinessObjects.Measurement.Interfaces.MeasError.empty;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Collects every entry whose code isn't NO_ERROR into a single error line. For example,
        /// IrTemp with OVER_RANGE gives "T835 online value errors: IrTemp(OVER_RANGE), ". Nothing
        /// is logged when all codes are NO_ERROR.
        /// </summary>
        private void LogMeasValueErrors(Dictionary<string, T835MeasValueError> valueList)
        {
            StringBuilder errLog = new StringBuilder("T835 online value errors: ", 200);
            bool hasError = false;
            foreach (KeyValuePair<string, T835MeasValueError> keyValue in valueList.Where(p => p.Value != T835MeasValueError.NO_ERROR))
            {
                errLog.Append(keyValue.Key);
                errLog.Append("(");
                errLog.Append(keyValue.Value.ToString());
                errLog.Append("), ");
                hasError = true;
            }
            if (hasError) Device.Log.Error(errLog);
        }

        public override int GetMinOnlineCycle()
        {
            // The minimum online cycle reported for this device is 1.
            return 1;
        }

        public override void StartOnline()
        {
            ThrowIfNotConnected("start online measurement");
            // The emissivity is sent as a byte scaled by 100. 0.95f becomes 94.99999 as a double
            // and rounds to 95; the default of 1 becomes 100. Convert.ToByte throws
            // OverflowException for values outside 0 to 255, such as an emissivity of 3.
            float emissivity = EmissivityOnlineSetting;
            Log.Info("T835.StartOnline with emissivity " + Convert.ToString(emissivity));
            InternalDevice.StartOnlineMeasurement(Convert.ToByte(emissivity * 100d));
        }

        /// <summary>
        /// StopOnline implementation for this device
        /// </summary>
        public override void StopOnline()
        {
            ThrowIfNotConnected("stop online measurement");
            Log.Info("T835.StopOnline");
            InternalDevice.StopOnlineMeasurement();
        }

        /// <summary>
        /// IsOnlineReady implementation for this device
        /// </summary>
        public override bool IsOnlineReady()
        {
            // Reports ready without querying the device or checking the connection.
            try
            {
                return true;
            }
            catch { }
            return false;
        }
        #endregion IOnline


        #region Additional Soldalin properties
        /// <summary>
        /// Get/Set emissivity in Soldalin production data.
        /// </summary>
        public virtual Single EmissivityCustomerSetting
        {
            get
            {
                ThrowIfNotConnected("Get Emissivity Customer Setting");
                // Clearing the cache makes the private getter create and read fresh production
                // data on the next access. This discards any value set earlier but not yet
                // written.
                ProductionData = null; // ProductionData should always freshly be read
                if (ProductionData == null) return 0.9F;
                return ProductionData.EmissivityCustomerSetting;
            }
            // Changes only the cached production data. WriteEmissivityCustomerSettingIntoDevice
            // must run before this property is read again, since the getter re-reads from the
            // device.
            set
            {
                ThrowIfNotConnected("Set Emissivity Customer Setting");
                if (ProductionData != null) ProductionData.EmissivityCustomerSetting = value;
            }
        }

        /// <summary>
        /// Holds the emissivity value, that will be used in the following online measurement.
        /// </summary>
        public virtual float EmissivityOnlineSetting { get; set; }

        /// <summary>
        /// Accessing ProductionData requires a connection, and reads the data from the device first
        /// when nothing is cached.
        /// </summary>
        public virtual void WriteEmissivityCustomerSettingIntoDevice()
        {
            if (ProductionData != null)
            {
                ProductionData.WriteToDevice(this.InternalDevice);
            }
        }

        /// <summary>
        /// Lazily creates the production data and reads it from the device; it stays cached until
        /// null is assigned.
        /// </summary>
        private T835ProductionData ProductionData
        {
            get
            {
                ThrowIfNotConnected("read production data");
                if (_productionData == null)
                {
                    _productionData = new T835ProductionData();
                    _productionData.ReadFromDevice(InternalDevice);
                }
                return _productionData;
            }
            set { _productionData = value; }
        }

        /// <summary>
        /// Get the firmware date from the device. The firmware date can be found in the production data.
        /// </summary>
        public virtual DateTime FirmwareDate
        {
            get
            {
                ThrowIfNotConnected("get firmware date");
                // The firmware date is the production date from the production data, which is read
                // on first access.
                return ProductionData.ProductionDate;
            }
        }

        /// <summary>
        /// Get the firmware version from the device.
        /// </summary>
        public virtual string FirmwareVersion
        {
            get
            {
                ThrowIfNotConnected("get firmware version");
                return InternalDevice.FirmwareVersion;
            }
        }
        #endregion

        #region IDevice

        /// <summary>
        /// Get the current time and set the system time of the device.
        /// </summary>
        public override DateTime DateTime
        {
            get
            {
                ThrowIfNotConnected("get system time");
                // Returns the PC's current local time, not the device clock.
                return DateTime.Now;
            }
            set
            {
                ThrowIfNotConnected("get system time");
                // A COMException from setting the device clock is logged and swallowed, so the
                // caller isn't told the clock wasn't set.
                try
                {
                    InternalDevice.SysClock = value;
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    Device.Log.ErrorFormat("Error in set system time: {0}", ex.Message);
                }
            }
        }

        public override void Connect()
        {
            Log.Info("Trying to connect to T835");

            // Returns early when the driver already reports a connection, so calling Connect twice
            // opens nothing new.
            if (this.InternalDevice != null && this.InternalDevice.IsConnected)
            {
                Log.Info("Already connected to T835, just returning");
                return;
            }

            int deviceCount = T835Driver.GetNumberOfDevices();

            if (deviceCount <= 0) //there's no device
            {
                Log.Error("Not able to connect to T835, Device count is 0");
                throw new DeviceException(DeviceError.NoConnection, "can't connect to T835 Device");
            }

            // A target of 0 means no serial number was chosen, so the first device's serial number
            // (index 0) is used.
            uint snToConnect = _serialNumberToConnect;
            if (snToConnect == 0)
            {
                snToConnect = T835Driver.Get835SerialNumber(0);
                Log.InfoFormat("no serial number to connect is set, defaulting to first found device: {0}", snToConnect);
            }

            bool deviceFound = false;
            int i = 0;
            // Example with 3 devices and the target at index 1. Pass i=0 doesn't match, i becomes
            // 1, and the loop continues. Pass i=1 matches, i becomes 2, and the device is opened.
            // The loop then ends because deviceFound is true. With no match, i reaches deviceCount
            // after the last device and the method throws.
            while (!deviceFound && (i < deviceCount))
            {
                uint sn = T835Driver.Get835SerialNumber(i);
                Log.InfoFormat("T835 device: {0}", sn);
                if (snToConnect == sn)
                {
                    deviceFound = true;
                    Log.Info("T835 device is the right one, connecting.");
                }
                i++;

                if (!deviceFound)
                {
                    if (i < deviceCount) continue;
                    string msg = string.Format("No device with serialnumber {0} connected to PC!", snToConnect);
                    Log.Error(msg);
                    throw new DeviceException(DeviceError.NoConnection, msg);
                }
                InternalDevice = T835Driver.OpenDevice(snToConnect);
                // Pads the serial number to eight digits, so 12345 becomes "00012345". The same
                // string becomes DevicePath.
                _serialNumber = string.Format("{0:D8}", snToConnect);    //pyro serialnumbers are allways 8 digits
                this.DevicePath = _serialNumber;
            }

            if (this.IsConnected)
            {
                // After a successful connection, the device clock is set to the PC time through
                // the DateTime setter.
                this.DateTime = System.DateTime.Now;
            }
        }

        /// <summary>
        /// Empty until Connect sets it to the formatted serial number.
        /// </summary>
        private string _DevicePath = "";
        public override void SerialNumberToConnect(string serialNumber)
        {
            // A null string converts to 0, which selects the first device found. Non-numeric text
            // throws FormatException, and negative or too-large numbers throw OverflowException.
            _serialNumberToConnect = Convert.ToUInt32(serialNumber);
        }

        public string DataPath
        {
            get
            {
                return "";
            }
        }

        public override string DevicePath
        {
            get
            {
                return _DevicePath;
            }
            set
            {
                _DevicePath = value;
            }
        }

        /// <summary>
        /// Type of the device
        /// </summary>
        public override DeviceType DeviceType
        {
            get
            {
                return ElnoRex.Interfaces.DeviceType.soldalin;
            }
        }


        /// <summary>
        /// Disposes the driver and clears the settings, production data, emissivity table and
        /// measurement store, so the next connection reads everything fresh. _serialNumber is kept,
        /// so SerialNumber still returns the last device's number.
        /// </summary>
        public override void Disconnect()
        {
            Log.Info("Disconnecting " + this.SerialNumber);
            if (this.InternalDevice != null)
            {
                this.InternalDevice.Dispose();
                this.InternalDevice = null;
            }
            this.ProductionData = null;
            _deviceSettings = null;
            _emissivityTable = null;
            if (this.MeasPoints != null)
            {
                this.MeasPoints.MeasurePoints.Clear();
                this.MeasPoints = null;
            }
        }

        public override void IsAlive() //No method to check
        {
            // Fails through the base ThrowError when there is no driver or its serial number isn't
            // positive.
            if ((InternalDevice == null) || (InternalDevice.SerialNumber <= 0))
            {
                base.ThrowError(DeviceError.NoConnection);
            }
        }

        public override bool IsConnected
        {
            get
            {
                // This check uses the driver's serial number, while ThrowIfNotConnected uses the
                // driver's own IsConnected flag.
                return (InternalDevice != null) && (InternalDevice.SerialNumber != 0);
            }
        }

        public override string Name
        {
            get
            {                
                // Requires a connection. Device types not listed keep the default name "Obbera
                // 835", and the chosen name is logged.
                ThrowIfNotConnected("device name");
                string retVal = "Obbera 835";
                switch (InternalDevice.DeviceType)
                {
                    case T835DeviceType.T810:
                        retVal = "Obbera 810";
                        break;
                    case T835DeviceType.T826_T1:
                        retVal = "Obbera 826-T1";
                        break;
                    case T835DeviceType.T826_T2:
                        retVal = "Obbera 826-T2";
                        break;
                    case T835DeviceType.T826_T3:
                        retVal = "Obbera 826-T3";
                        break;
                    case T835DeviceType.T826_T4:
                        retVal = "Obbera 826-T4";
                        break;
                    case T835DeviceType.T830_T1:
                        retVal = "Obbera 830-T1";
                        break;
                    case T835DeviceType.T830_T2:
                        retVal = "Obbera 830-T2";
                        break;
                    case T835DeviceType.T830_T3:
                        retVal = "Obbera 830-T3";
                        break;
                    case T835DeviceType.T830_T4:
                        retVal = "Obbera 830-T4";
                        break;
                    case T835DeviceType.T831:
                        retVal = "Obbera 831";
                        break;
                    case T835DeviceType.T835H1:
                        retVal = "Obbera 835-H1";
                        break;
                    case T835DeviceType.T835T2:
                        retVal = "Obbera 835-T2";
                        break;
                    case T835DeviceType.T835T1:
                        retVal = "Obbera 835-T1";
                        break;
                    case T835DeviceType.T836_T1:
                        retVal = "Obbera 836-T1";
                        break;
                    case T835DeviceType.T836_T2:
                        retVal = "Obbera 836-T2";
                        break;
                }
                Device.Log.InfoFormat("Device name: {0}", retVal);
                return retVal;
            }
        }

        /// <summary>
        /// 0 means no serial number was chosen; Connect then uses the first device found.
        /// </summary>
        private uint _serialNumberToConnect;
        /// <summary>
        /// Null until Connect stores the eight-digit formatted serial number.
        /// </summary>
        private string _serialNumber;
        public override string SerialNumber
        {
            get
            {
                return _serialNumber;
            }
        }

        /// <summary>
        /// Writes the cached settings to the device, reading them first if nothing is cached.
        /// </summary>
        public override void SynchronizeRAM()
        {
            Log.Info("T835.SynchronizeRAM");
            ThrowIfNotConnected("Saving settings");
            WriteSettings(GetDeviceSettings());
        }
        #endregion

        #region IDisposable Implementation
        /// <summary>
        /// Reached only through the IDisposable interface. It disposes the driver and drops the
        /// production data but, unlike Disconnect, keeps the settings, emissivity table and
        /// measurement store caches.
        /// </summary>
        void IDisposable.Dispose()
        {
            Log.Info("T835Dispose");
            if (this.InternalDevice != null)
            {
                this.InternalDevice.Dispose();
                this.InternalDevice = null;
                this.ProductionData = null;
            }
        }
        #endregion

        #region Protocol locastion static members
        /// <summary>
        /// Gets the protocol phys val name.
        /// </summary>
        public static string GetPhysValName(int physvalIndex)
        {
            // Indices 0 to 12 map to the PhysvalIDs entries and are localized; any other index
            // gives "!Unknown". An exception from the localization lookup gives an empty string.
            try
            {
                return (physvalIndex >= 0 && physvalIndex < PhysvalIDs.Length) ?
                    Localize.GetText(ResourceHandler.GetResourceManager(), PhysvalIDs[physvalIndex]) : "!Unknown";
            }
            catch
            {
                return "";
            }
        }
        #endregion

        public Soldalin()
        {
            // An online emissivity of 1 is sent to the device as 100 by StartOnline.
            this.EmissivityOnlineSetting = 1;
        }

        /// <summary>
        /// Creates a new settings object filled from the device. GetDeviceSettings calls this only
        /// when nothing is cached.
        /// </summary>
        protected virtual T835DeviceSettings ReadSettings()
        {
            ThrowIfNotConnected("read settings");
            Log.Info("T835.ReadSettings");
            T835DeviceSettings retVal = new T835DeviceSettings();
            retVal.ReadFromDevice(InternalDevice);
            return retVal;
        }

        /// <summary>
        /// A null settings argument is logged as a warning and nothing is written.
        /// </summary>
        protected virtual void WriteSettings(T835DeviceSettings settings)
        {
            ThrowIfNotConnected("write settings");
            if (settings != null)
            {
                Log.Info("T835.WriteSettings");
                settings.WriteToDevice(InternalDevice);
            }
            else
            {
                Log.Warn("T835.WriteSettings: settings are null");
            }
        }


        /// <summary>
        /// Returns the T835 device
        /// </summary>
        internal T835UsbSer.T835Driver InternalDevice { get; set; }

        /// <summary>
        /// Throws device exception when the device is not connected
        /// </summary>
        protected virtual void ThrowIfNotConnected(string function)
        {
            // Logs and throws with the action name filled in; "read settings", for example, gives
            // "Can't read settings, not connected!".
            if ((InternalDevice == null) || !InternalDevice.IsConnected)
            {
                string msg = String.Format("Can't {0}, not connected!", function);
                Device.Log.Error(msg);
                throw new DeviceException(DeviceError.NoConnection, msg);
            }
        }

        /// <summary>
        /// Stores member variable of type T835MeasPoints
        /// </summary>
        public T835MeasPoints MeasPoints { get; set; }

        /// <summary>
        /// Read from device store
        /// </summary>
        /// <returns></returns>
        public T835MeasPoints ReadDeviceStore()
        {
            // Reads the measurement store once and returns the cached object afterwards. It is
            // read again only after Disconnect or after MeasPoints is set to null.
            Log.Info("T835.ReadDeviceStore");
            ThrowIfNotConnected("reading device store");
            if (MeasPoints == null)
            {
                MeasPoints = new T835MeasPoints();
                if (!MeasPoints.ReadFromDevice(this.InternalDevice))
                {
                    // The failed object is dropped before throwing, so the next call tries the
                    // read again.
                    MeasPoints = null;
                    throw new DeviceException(DeviceError.NoConnection, "Can't read device store!");
                }
                Log.Info("Read from device,measure point count: " + Convert.ToString(MeasPoints.MeasurePoints.Count));
            }
            else
            {
                Log.Info("Already read from device ,measure point count: " + Convert.ToString(MeasPoints.MeasurePoints.Count));
            }
            return MeasPoints;
        }

        public T835MeasProtocol FindProtocol(string guid)
        {
            Log.Info("T835.FindProtocol");
            // MeasPoints is used directly, so ReadDeviceStore must have succeeded before this is
            // called.
            T835MeasProtocol retVal = MeasPoints.FindProtocol(guid);
            if (retVal == null)
            {
                Log.Info("     Protocol not found.");
            }
            return retVal;
        }

        /// <summary>
        /// Deserializes a protocol from the device
        /// </summary>
        /// <param name="measProtocol"></param>
        /// <param name="protocol"></param>
        public void ReadProtocol(T835MeasProtocol measProtocol, IProtocol protocol)
        {
            Log.Info("T835.ReadProtocol");
            // Builds a protocol holding a single data row. Start time and end time are both the
            // measurement start, and the cycle is 0.
            protocol.Clear();
            protocol.StartTime = measProtocol.MeasurementStart;
            protocol.EndTime = measProtocol.MeasurementStart;
            protocol.Cycle = 0;
            protocol.Instrument = this.Name;
            protocol.SerialNumber = this.SerialNumber;

            protocol.OptionalInformations.Emissivity = measProtocol.PyroEmissivity;
            Unit tempUnit = Unit.GradC;
            Unit humUnit = Unit.RelHumidity;

            // Protocols not stored in ISO units get Fahrenheit for temperatures and g/m³ for
            // humidity channels.
            if (!measProtocol.TemperatureUnitIsIso)
            {
                tempUnit = Unit.GradF;
                humUnit = Unit.gperm3;
            }
            // The channels must exist before the values below, which address them by index 0 to 12
            // in the PhysvalIDs order.
            CreateProtocolChannels(measProtocol, protocol, tempUnit, humUnit);
            IMeasureDataRow row = protocol.CreateNewMeasureDataRow();
            row.DateTime = measProtocol.MeasurementStart;

            IMeasureValue value = row.CreateNewMeasureValue();
            value.Channel = protocol.Channels[0];
            value.MeasError = GetMeasValueError(measProtocol.PyroIrError);
            value.ValueAsFloat = measProtocol.PyroIr;
            row.AddMeasureValue(value);

            value = row.CreateNewMeasureValue();
            value.Channel = protocol.Channels[1];
            value.MeasError = GetMeasValueError(measProtocol.PyroRhError);
            value.ValueAsFloat = measProtocol.PyroRh;
            row.AddMeasureValue(value);

            value = row.CreateNewMeasureValue();
            value.Channel = protocol.Channels[2];
            value.MeasError = GetMeasValueError(measProtocol.PyroTdError);
            value.ValueAsFloat = measProtocol.PyroTd;
            row.AddMeasureValue(value);

            value = row.CreateNewMeasureValue();
            value.Channel = protocol.Channels[3];
            value.MeasError = GetMeasValueError(measProtocol.PyroAtError);
            value.ValueAsFloat = measProtocol.PyroAt;
            row.AddMeasureValue(value);

            value = row.CreateNewMeasureValue();
            value.Channel = protocol.Channels[4];
            value.MeasError = GetMeasValueError(measProtocol.PyroTcError);
            value.ValueAsFloat = measProtocol.PyroTc;
            row.AddMeasureValue(value);

            value = row.CreateNewMeasureValue();
            value.Channel = protocol.Channels[5];
            value.MeasError = GetMeasValueError(measProtocol.PyroRhsiError);
            value.ValueAsFloat = measProtocol.PyroRhsi;
            row.AddMeasureValue(value);

            value = row.CreateNewMeasureValue();
            value.Channel = protocol.Channels[6];
            value.MeasError = GetMeasValueError(measProtocol.PyroDeltaTdError);
            value.ValueAsFloat = measProtocol.PyroDeltaTd;
            row.AddMeasureValue(value);

            value = row.CreateNewMeasureValue();
            value.Channel = protocol.Channels[7];
            // Min and max values take the error code of their base measurement; PyroIrMin and
            // PyroIrMax, for example, both use PyroIrError.
            value.MeasError = GetMeasValueError(measProtocol.PyroIrError);
            value.ValueAsFloat = measProtocol.PyroIrMin;
            row.AddMeasureValue(value);

            value = row.CreateNewMeasureValue();
            value.Channel = protocol.Channels[8];
            value.MeasError = GetMeasValueError(measProtocol.PyroIrError);
            value.ValueAsFloat = measProtocol.PyroIrMax;
            row.AddMeasureValue(value);

            value = row.CreateNewMeasureValue();
            value.Channel = protocol.Channels[9];
            value.MeasError = GetMeasValueError(measProtocol.PyroRhError);
            value.ValueAsFloat = measProtocol.PyroRhMin;
            row.AddMeasureValue(value);

            value = row.CreateNewMeasureValue();
            value.Channel = protocol.Channels[10];
            value.MeasError = GetMeasValueError(measProtocol.PyroRhError);
            value.ValueAsFloat = measProtocol.PyroRhMax;
            row.AddMeasureValue(value);

            value = row.CreateNewMeasureValue();
            value.Channel = protocol.Channels[11];
            value.MeasError = GetMeasValueError(measProtocol.PyroDeltaTdError);
            value.ValueAsFloat = measProtocol.PyroDeltaTdMin;
            row.AddMeasureValue(value);

            value = row.CreateNewMeasureValue();
            value.Channel = protocol.Channels[12];
            value.MeasError = GetMeasValueError(measProtocol.PyroDeltaTdError);
            value.ValueAsFloat = measProtocol.PyroDeltaTdMax;
            row.AddMeasureValue(value);

            // The row is added to the protocol only after all thirteen values are attached.
            protocol.MeasureDataRows.Add(row);
        }

        /// <summary>
        /// Creates thirteen channels, one per PhysvalIDs index, each with a localized name, the ID
        /// as unique label, and precision -1. Temperature-type channels get temperatureUnit and
        /// humidity-type channels get humidityUnit. Only channels 0, 1 and 6 get alarm limits,
        /// taken from the protocol's min and max values.
        /// </summary>
        private static void CreateProtocolChannels(T835MeasProtocol measProtocol, IProtocol protocol, Unit temperatureUnit, Unit humidityUnit)
        {
            Log.Info("T835.CreateProtocolChannels");
            IChannel channel = protocol.CreateNewChannel();
            channel.Ident = MeasIdent.Temperature;
            channel.Precision = -1;
            channel.Unit = temperatureUnit;
            channel.Name = GetPhysValName(0);
            channel.UniqueLabel = PhysvalIDs[0];
            channel.AlarmLowerLimit = measProtocol.PyroIrMin;
            channel.AlarmUpperLimit = measProtocol.PyroIrMax;
            protocol.AddChannel(channel);
            channel = protocol.CreateNewChannel();
            channel.Ident = MeasIdent.Humidity;
            channel.Precision = -1;
            channel.Unit = humidityUnit;
            channel.Name = GetPhysValName(1);
            channel.UniqueLabel = PhysvalIDs[1];
            channel.AlarmLowerLimit = measProtocol.PyroRhMin;
            channel.AlarmUpperLimit = measProtocol.PyroRhMax;
            protocol.AddChannel(channel);
            channel = protocol.CreateNewChannel();
            channel.Ident = MeasIdent.Temperature;
            channel.Precision = -1;
            channel.Unit = temperatureUnit;
            channel.Name = GetPhysValName(2);
            channel.UniqueLabel = PhysvalIDs[2];
            protocol.AddChannel(channel);
            channel = protocol.CreateNewChannel();
            channel.Ident = MeasIdent.Temperature;
            channel.Precision = -1;
            channel.Unit = temperatureUnit;
            channel.Name = GetPhysValName(3);
            channel.UniqueLabel = PhysvalIDs[3];
            protocol.AddChannel(channel);
            channel = protocol.CreateNewChannel();
            channel.Ident = MeasIdent.Temperature;
            channel.Precision = -1;
            channel.Unit = temperatureUnit;
            channel.Name = GetPhysValName(4);
            channel.UniqueLabel = PhysvalIDs[4];
            protocol.AddChannel(channel);
            channel = protocol.CreateNewChannel();
            channel.Ident = MeasIdent.Humidity;
            channel.Precision = -1;
            channel.Unit = humidityUnit;
            channel.Name = GetPhysValName(5);
            channel.UniqueLabel = PhysvalIDs[5];
            protocol.AddChannel(channel);
            channel = protocol.CreateNewChannel();
            channel.Ident = MeasIdent.Temperature;
            channel.Precision = -1;
            channel.Unit = temperatureUnit;
            channel.Name = GetPhysValName(6);
            channel.UniqueLabel = PhysvalIDs[6];
            channel.AlarmLowerLimit = measProtocol.PyroDeltaTdMin;
            channel.AlarmUpperLimit = measProtocol.PyroDeltaTdMax;
            protocol.AddChannel(channel);
            channel = protocol.CreateNewChannel();
            channel.Ident = MeasIdent.Temperature;
            channel.Precision = -1;
            channel.Unit = temperatureUnit;
            channel.Name = GetPhysValName(7);
            channel.UniqueLabel = PhysvalIDs[7];
            protocol.AddChannel(channel);
            channel = protocol.CreateNewChannel();
            channel.Ident = MeasIdent.Temperature;
            channel.Precision = -1;
            channel.Unit = temperatureUnit;
            channel.Name = GetPhysValName(8);
            channel.UniqueLabel = PhysvalIDs[8];
            protocol.AddChannel(channel);
            channel = protocol.CreateNewChannel();
            channel.Ident = MeasIdent.Humidity;
            channel.Precision = -1;
            channel.Unit = humidityUnit;
            channel.Name = GetPhysValName(9);
            channel.UniqueLabel = PhysvalIDs[9];
            protocol.AddChannel(channel);
            channel = protocol.CreateNewChannel();
            channel.Ident = MeasIdent.Humidity;
            channel.Precision = -1;
            channel.Unit = humidityUnit;
            channel.Name = GetPhysValName(10);
            channel.UniqueLabel = PhysvalIDs[10];
            protocol.AddChannel(channel);
            channel = protocol.CreateNewChannel();
            channel.Ident = MeasIdent.Temperature;
            channel.Precision = -1;
            channel.Unit = temperatureUnit;
            channel.Name = GetPhysValName(11);
            channel.UniqueLabel = PhysvalIDs[11];
            protocol.AddChannel(channel);
            channel = protocol.CreateNewChannel();
            channel.Ident = MeasIdent.Temperature;
            channel.Precision = -1;
            channel.Unit = temperatureUnit;
            channel.Name = GetPhysValName(12);
            channel.UniqueLabel = PhysvalIDs[12];
            protocol.AddChannel(channel);
        }

        /// <summary>
        /// Resource keys for the thirteen protocol channels. GetPhysValName, CreateProtocolChannels
        /// and ReadProtocol all rely on this index order, so reordering or removing an entry
        /// changes which value lands in which channel.
        /// </summary>
        protected static string[] PhysvalIDs =
         {
        "T835.PyroIr.ShortText",
        "T835.Hum.ShortText",
        "T835.Dewpoint.ShortText",
        "T835.Ambienttemp.ShortText",
        "T835.Tctemp.ShortText",
        "T835.SurfaceMoist.ShortText",
        "T835.DewpointDist.ShortText",
        "T835.PyroIrMin.ShortText",
        "T835.PyroIrMax.ShortText",
        "T835.HumMin.ShortText",
        "T835.HumMax.ShortText",
        "T835.DewpointDistMin.ShortText",
        "T835.DewpointDistMax.ShortText",
     };
    }
}
