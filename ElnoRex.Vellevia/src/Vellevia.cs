/*
 * Drives a 480 instrument that appears as a directory. Connect opens the device image through
 * Wt480 and keeps its device object, and members reach it through Device480, which throws
 * NoConnection while none is open. Owner, print and energy settings are read from the image on
 * first use and cached. Setters edit the cache, and each Save method writes back only when the
 * cache differs from the image. Password changes save at once, and unit changes save on request.
 * Disconnect disposes the probe wrappers and caches before the device object. GetOnlineChannels
 * must run before GetOnlineValues.
 */
namespace ElnoRex.Vellevia
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using ElnoRex.Interfaces;
    using Obbera.Base;
    using Obbera.BusinessObjects.Measurement.Interfaces;
    using Obbera.Library.Measurement;
    using wrapmmgr;

    /// <summary>
    /// Driver of the 480: the instrument is a file tree at DevicePath (its device image under
    /// system\device, the protocols in .ARG folders), read and written through wrapmmgr.
    /// The settings the pages change are kept as read from the image until their Save writes them.
    /// </summary>
    public class Vellevia : Device, IBasicInfos, IBasicInfosVellevia, IUnitsVellevia, IPassword, IProbeList,
        IPrinterTextsVellevia, IEnergyManager, IOnline
    {
        #region Fields

        /// <summary>
        /// Bytes per megabyte for the memory figures: for example, 3145728 bytes / MegaByte = 3.
        /// </summary>
        private const int MegaByte = 1024 * 1024;

        /// <summary>
        /// The device object opened by Connect. It is null while disconnected, which is what
        /// IsConnected and Device480 test.
        /// </summary>
        private Wt480dev m_device;
        /// <summary>
        /// Reused by every Probes read. It is cleared and refilled each time, so its wrappers are
        /// disposed by the next read or by Disconnect.
        /// </summary>
        private readonly ObservableCollection<IT480Probe> m_probes = new ObservableCollection<IT480Probe>();
        /// <summary>
        /// Channels from the last GetOnlineChannels call. GetOnlineValues answers one value per
        /// entry, in this order.
        /// </summary>
        private readonly List<OnlineChannel480> m_onlineChannels = new List<OnlineChannel480>();
        /// <summary>
        /// Cached settings, read from the image on first use. Null means not read yet, and
        /// DropChanges disposes and clears them.
        /// </summary>
        private _WEEPDEVICEOWNER m_owner;
        private _WEEPENERGYMANGER m_energyManager;
        private _WPRINTSETTINGS m_printSettings;

        #endregion

        #region Device Members

        /// <summary>
        /// Disconnect runs first, so a second Connect drops the previous device object and any
        /// unsaved cached settings. ThrowError throws, so nothing after a failed check runs.
        /// </summary>
        public override void Connect()
        {
            Log.Info(m => m("Vellevia::Connect " + DevicePath));
            Disconnect();
            if (string.IsNullOrEmpty(DevicePath) || !Directory.Exists(DevicePath))
            {
                ThrowError(DeviceError.NoConnection, "no instrument at '" + DevicePath + "'");
            }

            m_device = new Wt480(DevicePath).device;
            // An existing directory is not enough: an empty Sysname means no device image was
            // found, and the device object is disposed again before the error.
            if (string.IsNullOrEmpty(m_device.Sysname))
            {
                Disconnect();
                ThrowError(DeviceError.NoConnection, "no device image at '" + DevicePath + "'");
            }
        }

        /// <summary>
        /// Probe wrappers and cached settings come from the device object, so they are disposed
        /// before it. Calling this while disconnected is allowed, because each step skips what is
        /// null or empty.
        /// </summary>
        public override void Disconnect()
        {
            ReleaseProbes();
            DropChanges();
            if (m_device != null)
            {
                m_device.Dispose();
                m_device = null;
            }
        }

        /// <summary>
        /// Also fails when the directory has vanished after Connect, for example a removed drive,
        /// even though m_device is still set.
        /// </summary>
        public override void IsAlive()
        {
            if (m_device == null || !Directory.Exists(DevicePath))
            {
                ThrowError(DeviceError.NoConnection, "Vellevia not connected");
            }
        }

        public override bool IsConnected
        {
            get { return m_device != null; }
        }

        public override DeviceType DeviceType
        {
            get { return DeviceType.vellevia; }
        }

        protected override void Dispose(bool disposing)
        {
            Disconnect();
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Root of the instrument's protocol folders (.ARG).
        /// </summary>
        public string DataPath
        {
            get { return DevicePath; }
        }

        /// <summary>
        /// Builds the resource key from the enum name of the physical value. An int with no
        /// T480Physval member gives its digits, so 99 looks up IDS_PV_99.
        /// </summary>
        public static string GetPhysValName(int physVal)
        {
            return Localize.GetText(ResourceHandler.GetResourceManager(), "IDS_PV_" + ((T480Physval)physVal).ToString());
        }

        /// <summary>
        /// Members other than WithHandheld reach the device through here, so before Connect they
        /// throw NoConnection instead of failing on null.
        /// </summary>
        private Wt480dev Device480
        {
            get
            {
                if (m_device == null)
                {
                    ThrowError(DeviceError.NoConnection, "Vellevia not connected");
                }
                return m_device;
            }
        }

        /// <summary>
        /// Writes the whole image. A negative result counts as failure and is shown as eight hex
        /// digits, for example -1 as FFFFFFFF.
        /// </summary>
        private void SaveImage()
        {
            int hr = Device480.Save();
            if (hr < 0)
            {
                ThrowError(DeviceError.CommandFailed, "Vellevia: the device image could not be written (" + hr.ToString("X8") + ")");
            }
        }

        /// <summary>
        /// Disposes the cached settings and nulls the fields, so the next access reads them from
        /// the image again. Edits not yet saved are discarded.
        /// </summary>
        private void DropChanges()
        {
            foreach (IDisposable part in new IDisposable[] { m_owner, m_energyManager, m_printSettings })
            {
                if (part != null)
                {
                    part.Dispose();
                }
            }
            m_owner = null;
            m_energyManager = null;
            m_printSettings = null;
        }

        #region IBasicInfos

        public override string Name
        {
            get { return "obbera 480"; }
        }

        /// <summary>The serial number of the handheld, the instrument's own entry in its probe list (before Connect,
        /// the serial number to connect to).</summary>
        public override string SerialNumber
        {
            get { return WithHandheld(probe => probe.ProbeSerialNumber, base.SerialNumber); }
        }

        public override string FirmwareVersion
        {
            get { return WithHandheld(probe => probe.ProbeFimwareVersion, base.FirmwareVersion); }
        }

        public override DateTime DateTime
        {
            get { return Device480.SystemTime; }
            set { Device480.SystemTime = value; }
        }

        /// <summary>
        /// Walks the probe list from index 0 until the indexer returns null, and reads the first
        /// entry of type EEPDEVIDENT_KPRO. Each wrapper is disposed right after, so read must
        /// produce its value inside the using. With no device or no such entry, the fallback is
        /// returned, so a missing connection does not throw here.
        /// </summary>
        private string WithHandheld(Func<T480Probe, string> read, string none)
        {
            for (int i = 0; m_device != null; i++)
            {
                Wt480Probe deviceProbe = m_device[i];
                if (deviceProbe == null)
                {
                    return none;
                }
                using (var probe = new T480Probe(deviceProbe))
                {
                    if (probe.ProbeType == T480ProbeTypes.EEPDEVIDENT_KPRO)
                    {
                        return read(probe);
                    }
                }
            }
            return none;
        }

        #endregion

        #region IBasicInfosVellevia

        /// <summary>Used memory in MB: the instrument is a drive.</summary>
        public string MemoryUsage
        {
            get
            {
                // Counts the whole drive that holds DevicePath. Integer division truncates, so
                // 1572864 bytes used gives 1.
                var drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(DevicePath)));
                return ((drive.TotalSize - drive.TotalFreeSpace) / MegaByte).ToString();
            }
        }

        public string TotalMemory
        {
            get { return (new DriveInfo(Path.GetPathRoot(Path.GetFullPath(DevicePath))).TotalSize / MegaByte).ToString(); }
        }

        public string BatteryLevel
        {
            get { return Device480.AccuInfo.Capacity.ToString(); }
        }

        public DateTime LastService
        {
            get { return Device480.LastService; }
        }

        public void DoFactoryReset()
        {
            ThrowError(DeviceError.NotImplemented, "DoFactoryReset");
        }

        public bool DoFirmwareUpdate(string file)
        {
            ThrowError(DeviceError.NotImplemented, "DoFirmwareUpdate");
            return false;
        }

        /// <summary>
        /// The first access reads the owner record from the image. The setters below change this
        /// cached object, and SaveDeviceOwner writes it into the image.
        /// </summary>
        private _WEEPDEVICEOWNER Owner
        {
            get { return m_owner ?? (m_owner = Device480.DeviceOwner); }
        }

        public string OwnerName { get { return Owner.ucszContact; } set { Owner.ucszContact = value; } }
        public string OwnerCompany { get { return Owner.ucszCompanyName; } set { Owner.ucszCompanyName = value; } }
        public string OwnerStreet { get { return Owner.ucszStreet; } set { Owner.ucszStreet = value; } }
        public string OwnerCity { get { return Owner.ucszCity; } set { Owner.ucszCity = value; } }
        public string OwnerPlz { get { return Owner.ucszPostalCode; } set { Owner.ucszPostalCode = value; } }
        public string OwnerPhone { get { return Owner.ucszTelNumber; } set { Owner.ucszTelNumber = value; } }
        public string OwnerFax { get { return Owner.ucszFaxNumber; } set { Owner.ucszFaxNumber = value; } }
        public string OwnerMobile { get { return Owner.ucszMobileNumber; } set { Owner.ucszMobileNumber = value; } }
        public string OwnerEmail { get { return Owner.ucszEmailAdr; } set { Owner.ucszEmailAdr = value; } }
        public string OwnerHomepage { get { return Owner.ucszHomepage; } set { Owner.ucszHomepage = value; } }

        /// <summary>
        /// Reads the stored record again and compares it with the cached one. Only if they differ
        /// is the cached record assigned and the image saved, so an unchanged page causes no write.
        /// </summary>
        public void SaveDeviceOwner()
        {
            using (var stored = Device480.DeviceOwner)
            {
                if (!Owner.IsEqual(stored))
                {
                    Device480.DeviceOwner = Owner;
                    SaveImage();
                }
            }
        }

        /// <summary>
        /// Field limits taken from Const480; the owner setters above pass values through unchanged.
        /// </summary>
        public int OwnerNameMaxLength { get { return Const480.MaxLengthOwnerName; } }
        public int OwnerCompanyMaxLength { get { return Const480.MaxLengthOwnerCompany; } }
        public int OwnerStreetMaxLength { get { return Const480.MaxLengthOwnerStreet; } }
        public int OwnerCityMaxLength { get { return Const480.MaxLengthOwnerCity; } }
        public int OwnerPlzMaxLength { get { return Const480.MaxLengthOwnerPlz; } }
        public int OwnerFaxMaxLength { get { return Const480.MaxLengthOwnerFax; } }
        public int OwnerPhoneMaxLength { get { return Const480.MaxLengthOwnerTel; } }
        public int OwnerMobileMaxLength { get { return Const480.MaxLengthOwnerMobile; } }
        public int OwnerEmailMaxLength { get { return Const480.MaxLengthOwnerEmail; } }
        public int OwnerHomepageMaxLength { get { return Const480.MaxLengthOwnerHomePage; } }

        #endregion

        #region IUnitsVellevia

        // the units the device shows temperature, pressure, humidity and flow in; UpdateUnitsOnDevice writes them
        public Unit TemperatureUnit { get { return ViewUnit(T480Physval.TEMP); } set { SetViewUnit(T480Physval.TEMP, value); } }
        public Unit PressureUnit { get { return ViewUnit(T480Physval.PRESS_ABS); } set { SetViewUnit(T480Physval.PRESS_ABS, value); } }
        public Unit HumidityUnit { get { return ViewUnit(T480Physval.HUM); } set { SetViewUnit(T480Physval.HUM, value); } }
        public Unit FlowUnit { get { return ViewUnit(T480Physval.VELOCITY); } set { SetViewUnit(T480Physval.VELOCITY, value); } }

        /// <summary>
        /// The physical value's enum code is passed as uint and the Unit value as ushort, so Unit
        /// members must carry the device's own unit codes.
        /// </summary>
        private Unit ViewUnit(T480Physval physVal)
        {
            return (Unit)Device480.get_ViewUnit((uint)physVal);
        }

        private void SetViewUnit(T480Physval physVal, Unit unit)
        {
            Device480.set_ViewUnit((uint)physVal, (ushort)unit);
        }

        public void UpdateUnitsOnDevice()
        {
            SaveImage();
        }

        #endregion

        #region IPassword

        /// <summary>
        /// Unlike the owner, print and energy settings, each set here saves the image at once.
        /// </summary>
        public string Password
        {
            get { return Device480.Password; }
            set
            {
                Device480.Password = value;
                SaveImage();
            }
        }

        public bool PasswordProtection
        {
            // Any nonzero byte reads as on; setting stores 1 or 0 and saves.
            get { return Device480.PasswordActive != 0; }
            set
            {
                Device480.PasswordActive = (byte)(value ? 1 : 0);
                SaveImage();
            }
        }

        #endregion

        #region IProbeList

        /// <summary>The probes the device knows, read afresh on each call.</summary>
        public ObservableCollection<IT480Probe> Probes
        {
            get
            {
                // Wrappers handed out by an earlier read are disposed first and must not be used
                // after another read. Observers of the same collection see a Clear and then one
                // Add per probe, with indexes read from 0 until the device returns null.
                ReleaseProbes();
                for (int i = 0; ; i++)
                {
                    Wt480Probe deviceProbe = Device480[i];
                    if (deviceProbe == null)
                    {
                        break;
                    }
                    m_probes.Add(new T480Probe(deviceProbe));
                }
                return m_probes;
            }
        }

        /// <summary>
        /// Disposes every wrapper before emptying the collection, so none stays open once it is no
        /// longer listed.
        /// </summary>
        private void ReleaseProbes()
        {
            foreach (T480Probe probe in m_probes)
            {
                probe.Dispose();
            }
            m_probes.Clear();
        }

        #endregion

        #region IPrinterTextsVellevia

        private _WPRINTSETTINGS PrintSettings
        {
            // Read from the image on first use. Setters change this cached object until
            // SavePrintSettings writes it.
            get { return m_printSettings ?? (m_printSettings = Device480.PrintSettings); }
        }

        /// <summary>The 480 prints one free text, the footer.</summary>
        public override int GetPrintTextNumber()
        {
            return 1;
        }

        public int MaxPrintTextLength
        {
            get { return Const480.MaxLengthPrinterText; }
        }

        /// <summary>
        /// iLine is not used: every line maps to the single free text, so GetPrintText(0) and
        /// GetPrintText(3) give the same string.
        /// </summary>
        public override string GetPrintText(int iLine)
        {
            return PrintSettings.eszFreeText;
        }

        public override void SetPrintText(int iLine, string strText)
        {
            // Any iLine writes the same free text; it reaches the image only through
            // SavePrintSettings.
            PrintSettings.eszFreeText = strText;
        }

        /// <summary>
        /// Each flag is a byte in the print settings: nonzero reads as true, and Flag stores 1 or
        /// 0.
        /// </summary>
        public bool MeasureSiteInfo { get { return PrintSettings.bPrintMeasPlace != 0; } set { PrintSettings.bPrintMeasPlace = Flag(value); } }
        public bool MeasurePointInfo { get { return PrintSettings.bPrintMeasPoint != 0; } set { PrintSettings.bPrintMeasPoint = Flag(value); } }
        public bool AdjustmentData { get { return PrintSettings.bPrintAdjData != 0; } set { PrintSettings.bPrintAdjData = Flag(value); } }
        public bool Logo { get { return PrintSettings.bPrintGraphics != 0; } set { PrintSettings.bPrintGraphics = Flag(value); } }
        public bool Parameter { get { return PrintSettings.bPrintParam != 0; } set { PrintSettings.bPrintParam = Flag(value); } }
        public bool Scaling { get { return PrintSettings.bPrintScaling != 0; } set { PrintSettings.bPrintScaling = Flag(value); } }
        public bool ProbeConfiguration { get { return PrintSettings.bPrintProbeCnfg != 0; } set { PrintSettings.bPrintProbeCnfg = Flag(value); } }

        /// <summary>The footer is printed when it has a text.</summary>
        public bool Footer
        {
            get { return !string.IsNullOrEmpty(PrintSettings.eszFreeText); }
            set
            {
                // Setting false empties the free text, so GetPrintText then returns an empty
                // string as well.
                if (!value)
                {
                    PrintSettings.eszFreeText = string.Empty;
                }
            }
        }

        /// <summary>The logo file chosen on the page: neither wrapmmgr nor the page says how a logo reaches the 480,
        /// so it is not sent (the Logo flag is).</summary>
        public string LogoFile
        {
            set { }
        }

        /// <summary>
        /// Works like SaveDeviceOwner: compares with the stored print settings and saves the image
        /// only on a difference.
        /// </summary>
        public void SavePrintSettings()
        {
            using (var stored = Device480.PrintSettings)
            {
                if (!PrintSettings.IsEqual(stored))
                {
                    Device480.PrintSettings = PrintSettings;
                    SaveImage();
                }
            }
        }

        private static byte Flag(bool value)
        {
            return (byte)(value ? 1 : 0);
        }

        #endregion

        #region IEnergyManager

        private _WEEPENERGYMANGER EnergyManager
        {
            // Read from the image on first use. The energy setters change only this cached object
            // until SaveEnergyManager.
            get { return m_energyManager ?? (m_energyManager = Device480.EnergyManager); }
        }

        public bool AutoOffFlag { get { return EnergyManager.bAutoOffFlag != 0; } set { EnergyManager.bAutoOffFlag = Flag(value); } }
        public bool BacklightFlag { get { return EnergyManager.bBacklightFlag != 0; } set { EnergyManager.bBacklightFlag = Flag(value); } }

        /// <summary>Minutes until the device switches itself off.</summary>
        public string AutoOffTime
        {
            get { return EnergyManager.wAutoOff.ToString(); }
            // Convert.ToUInt16 throws for text that is not a number or lies outside 0..65535 (for
            // example "70000"), while null gives 0.
            set { EnergyManager.wAutoOff = Convert.ToUInt16(value); }
        }

        public string BacklightTime
        {
            get { return EnergyManager.wBacklightTime.ToString(); }
            // Same conversion and limits as AutoOffTime.
            set { EnergyManager.wBacklightTime = Convert.ToUInt16(value); }
        }

        public byte Brightness
        {
            get { return EnergyManager.byBrightness; }
            set { EnergyManager.byBrightness = value; }
        }

        /// <summary>
        /// Saves the image only when the cached energy settings differ from those stored.
        /// </summary>
        public void SaveEnergyManager()
        {
            using (var stored = Device480.EnergyManager)
            {
                if (!EnergyManager.IsEqual(stored))
                {
                    Device480.EnergyManager = EnergyManager;
                    SaveImage();
                }
            }
        }

        #endregion

        #region IOnline

        /// <summary>One channel per value the device measures now, named after its physical value.</summary>
        public List<IOnlineChannel> GetOnlineChannels()
        {
            // The previous channels are dropped, and one live read defines the new ones. Index i
            // points to the i-th value, and Precision takes that value's Exponent. A new list is
            // returned, so callers cannot change the stored channels.
            m_onlineChannels.Clear();
            List<WMmOnlineValue> values = Device480.GetOnlineValues();
            for (int i = 0; i < values.Count; i++)
            {
                m_onlineChannels.Add(new OnlineChannel480
                {
                    Name = GetPhysValName((int)values[i].PhysValId),
                    Unit = (Unit)values[i].Unit,
                    Precision = values[i].Exponent,
                    OnlineValueIndex = i
                });
            }
            return new List<IOnlineChannel>(m_onlineChannels);
        }

        public List<IOnlineValue> GetOnlineValues()
        {
            // Values are read again and matched to the stored channels by index. A channel whose
            // index is beyond the new count, or whose value is NaN, gets MeasNoMeasureResult. For
            // example, with three channels and two values, the third is reported with no result.
            // Before any GetOnlineChannels call, the result is empty.
            List<WMmOnlineValue> values = Device480.GetOnlineValues();
            var result = new List<IOnlineValue>();
            foreach (OnlineChannel480 channel in m_onlineChannels)
            {
                var value = new OnlineValue { MeasError = MeasError.MeasNoMeasureResult };
                if (channel.OnlineValueIndex < values.Count && !float.IsNaN(values[channel.OnlineValueIndex].Value))
                {
                    value.ValueAsFloat = values[channel.OnlineValueIndex].Value;
                    value.MeasError = MeasError.valid;
                }
                result.Add(value);
            }
            return result;
        }

        /// <summary>The device gives its values on each read; there is no mode to start.</summary>
        public override void StartOnline()
        {
            // Only checks the connection, throwing NoConnection when it is gone.
            IsAlive();
        }

        /// <summary>
        /// Replaces the base behaviour, which throws NotImplemented, with nothing to do.
        /// </summary>
        public override void StopOnline()
        {
        }

        #endregion
    }
}
