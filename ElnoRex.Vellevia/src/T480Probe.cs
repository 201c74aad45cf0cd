using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Resources;
using Common.Logging;
using Obbera.Base;
using ElnoRex.Interfaces;
using Obbera.Library.Measurement;
using wrapmmgr;

namespace ElnoRex.Vellevia
{
  /// <summary>
  /// Handling of a T480Probe
  /// </summary>
  public class T480Probe : IT480Probe, IT480ProbeType, IDisposable
  {
    private static readonly ILog _log = LogManager.GetCurrentClassLogger();
    
    private static ResourceManager _rm = ResourceHandler.GetResourceManager();

    #region static privates
    /// <summary>
    /// Datatype for the static List of supported ProbeTypes
    /// </summary>
    private static Dictionary<T480ProbeTypes, T480ProbeType> ListProbeTypes = new Dictionary<T480ProbeTypes, T480ProbeType>
    {
      {T480ProbeTypes.EEPDEVIDENT_INVALID,    new T480ProbeType("Invalid"                                                                          , ""                                , new List<Unit> { Unit.GradC, Unit.GradF })},
      {T480ProbeTypes.EEPDEVIDENT_KPRO,    new T480ProbeType("Handheld"                                                                         , ""                                , new List<Unit> { Unit.GradC, Unit.GradF })},
      {T480ProbeTypes.EEPDEVIDENT_KPRO_INT,    new T480ProbeType("Internal"                                                                         , ""                                , new List<Unit> { Unit.GradC, Unit.GradF })},
      {T480ProbeTypes.EEPDEVIDENT_KPRO_16FAN,       new T480ProbeType(Localize.GetText(_rm, "Label.Probe.EEPDEVIDENT_KPRO_16FAN")                        , ""                                , new List<Unit> { Unit.GradC, Unit.GradF })},
      {T480ProbeTypes.EEPDEVIDENT_KPRO_THERM,       new T480ProbeType(Localize.GetText(_rm, "Label.Probe.EEPDEVIDENT_KPRO_THERM" )                      , ""                , new List<Unit> { Unit.GradC, Unit.GradF })},
      {T480ProbeTypes.EEPDEVIDENT_KPRO_12HUM,       new T480ProbeType(Localize.GetText(_rm, "Label.Probe.EEPDEVIDENT_KPRO_12HUM" )                      , ""                , new List<Unit> { Unit.GradC, Unit.GradF })},
      {T480ProbeTypes.EEPDEVIDENT_KPRO_IAQ,         new T480ProbeType(Localize.GetText(_rm, "Label.Probe.EEPDEVIDENT_KPRO_IAQ")                          , ""                                , new List<Unit> { Unit.GradC, Unit.GradF })},
      {T480ProbeTypes.EEPDEVIDENT_KPRO_CO,          new T480ProbeType(Localize.GetText(_rm, "Label.Probe.EEPDEVIDENT_KPRO_CO")                           , ""                                , new List<Unit> { Unit.ppm        , Unit.Percent
                                                                                                                                                                                                    , Unit.PartsPerThousand , Unit.PartsPerBillion })},

      {T480ProbeTypes.EEPDEVIDENT_KPRO_13FLOW,      new T480ProbeType(Localize.GetText(_rm, "Label.Probe.EEPDEVIDENT_KPRO_13FLOW")                       , ""                                , new List<Unit> { Unit.GradC, Unit.GradF })},
      {T480ProbeTypes.EEPDEVIDENT_KPRO_TURB,        new T480ProbeType(Localize.GetText(_rm, "Label.Probe.EEPDEVIDENT_KPRO_TURB")                         , ""                                , new List<Unit> { Unit.GradC, Unit.GradF })},
      {T480ProbeTypes.EEPDEVIDENT_KPRO_GLOB,        new T480ProbeType(Localize.GetText(_rm, "Label.Probe.EEPDEVIDENT_KPRO_GLOB")                         , ""                                , new List<Unit> { Unit.GradC, Unit.GradF })},

      {T480ProbeTypes.EEPDEVIDENT_KPRO_PT100,       new T480ProbeType(Localize.GetText(_rm, "Label.Probe.EEPDEVIDENT_KPRO_PT100")                       , ""                                , new List<Unit> { Unit.GradC, Unit.GradF })},
      {T480ProbeTypes.EEPDEVIDENT_KPRO_LUX,         new T480ProbeType(Localize.GetText(_rm, "Label.Probe.EEPDEVIDENT_KPRO_LUX")                          , ""                                , new List<Unit> { Unit.GradC, Unit.GradF })},
      {T480ProbeTypes.EEPDEVIDENT_KPRO_TC,          new T480ProbeType(Localize.GetText(_rm, "Label.Probe.EEPDEVIDENT_KPRO_TC")                           , ""                                , new List<Unit> { Unit.GradC, Unit.GradF })},
      {T480ProbeTypes.EEPDEVIDENT_KPRO_THANEMO,     new T480ProbeType(Localize.GetText(_rm, "Label.Probe.EEPDEVIDENT_KPRO_THANEMO")                      , ""                                , new List<Unit> { Unit.GradC, Unit.GradF })},
      {T480ProbeTypes.EEPDEVIDENT_KPRO_THCOEFF,     new T480ProbeType(Localize.GetText(_rm, "Label.Probe.EEPDEVIDENT_KPRO_THCOEFF")                      , ""                                , new List<Unit> { Unit.GradC, Unit.GradF })},
    };
    #endregion

    public string ProbeFileName{get;set;}
    /// <summary>
    /// Holds the device
    /// </summary>
    internal Wt480Probe DeviceProbe { get; set; }

    private List<_WTCALINFO> _calinfoData = new List<_WTCALINFO>();
    private ObservableCollection<IT480AdjustmentData> _T480AdjustmentList = new ObservableCollection<IT480AdjustmentData>();

    private const int _maxAdjustmentPoints = 6;
    private string _CertificateNumber;
    private int    _Points;
    private bool   _hasChanged;


    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="deviceProbe">The probe</param>
    internal T480Probe(Wt480Probe deviceProbe)
    {
      DeviceProbe = deviceProbe;
      HasChanged = false;
    }


    /// <summary>
    /// Gets the serial number of the probe
    /// </summary>
    public string ProbeSerialNumber
    {
      get
      {
        if (DeviceProbe == null)
        {
          throw new DeviceException(DeviceError.ProbeIsNull, "Error in ProbeSerialNumber: not connected.");
        }

        try
        {
          return Convert.ToString(DeviceProbe.Serialnumber);
        }
        catch (Exception e)
        {
          throw new DeviceException(DeviceError.UnknownError, "ProbeSerialNumber: " + e.Message);
        }
      }
    }

    /// <summary>
    /// Gets the firmware version of the probe
    /// </summary>
    public string ProbeFimwareVersion
    {
      get
      {
        if (DeviceProbe == null)
        {
          throw new DeviceException(DeviceError.ProbeIsNull, "Error in ProbeFimwareVersion: not connected.");
        }

        try
        {
          UInt16 version = DeviceProbe.FirmwareVersion;
          if (version == 0)
          {
            return "";
          }
          string ver = "";
          ver = Convert.ToString((version & 0xFF00) >> 8);
          ver += ".";
          ver += (version & 0x00FF).ToString("D2");

          return ver;
        }
        catch (Exception e)
        {
          throw new DeviceException(DeviceError.UnknownError, "ProbeFimwareVersion: " + e.Message);
        }
      }
    }

    /// <summary>
    /// Gets/sets the name of the probe
    /// </summary>
    public string ProbeName
    {
      get
      {
        if (DeviceProbe == null)
        {
          throw new DeviceException(DeviceError.ProbeIsNull, "Error in ProbeName: not connected.");
        }

        try
        {
          string name;
          lock (this)
          {
            name = DeviceProbe.AliasName;
          }
          return name;
        }
        catch (Exception e)
        {
          throw new DeviceException(DeviceError.UnknownError, "Get ProbeName: " + e.Message);
        }

      }
      set
      {
        if (DeviceProbe == null)
        {
          throw new DeviceException(DeviceError.ProbeIsNull, "Error in Get ProbeName: not connected.");
        }

        lock (this)
        {
          try
          {
            if (DeviceProbe.AliasName != value)
            {
              DeviceProbe.AliasName = value;
              DeviceProbe.Save();
              HasChanged = true;
            }
          }
          catch (Exception e)
          {
            throw new DeviceException(DeviceError.UnknownError, "Set ProbeName: " + e.Message);
          }
        }
      }
    }

    /// <summary>
    /// Gets localized text of label to display probename to user
    /// </summary>
    public string ProbeNameLabel
    {
      get { return Localize.GetText(_rm, "Label.ProbeName.Text"); }
    }

    /// <summary>
    /// Gets localized text of label to display firmware to user
    /// </summary>
    public string FirmwareVersionLabel
    {
      get { return Localize.GetText(_rm, "Label.FirmwareVersion.Text"); }
    }
    /// <summary>
    /// Gets localized text of label to dispay text to execute adjustment
    /// </summary>
    public string AdjustmentTextLabel
    {
      get { return Localize.GetText(_rm, "Button.Adjustment.Text"); }
    }
    /// <summary>
    /// Gets localized text of label to dispay adjustment instructions
    /// </summary>
    public string AdjustmentHelpLabel
    {
      get { return Localize.GetText(_rm, "Button.Adjustment.Help"); }
    }

    /// <summary>
    /// Gets/sets the firmware build of the probe
    /// </summary>
    public string ProbeFimwareBuild
    {
      get
      {
        return "5";
      }
      set
      {
        throw new DeviceException(DeviceError.ProbeIsNull, "ProbeFirmwareBuild: can't be set");
      }
    }

    /// <summary>
    /// Gets/sets CertificateNumber in memory of currently used instrument
    /// </summary>
    public string CertificateNumber
    {
      get
      {
        return _CertificateNumber;
      }
      set
      {
        lock (this)
        {
          _CertificateNumber = value;
        }
      }
    }

    /// <summary>
    /// Gets/set count of Points used for adjustment
    /// </summary>
    public int Points
    {
      get
      {
        return _Points;
      }
      set
      {
        lock (this)
        {
          _Points = value;
        }
      }
    }

    /// <summary>
    /// Check, if the probe has one or more sensors with invalid adjustments
    /// </summary>
    public bool HasSensorsWithInvalidAdjustment 
    {
      get 
      {
        return SensorPhysvalsWithInvalidAdjustment.Count() != 0;
      }
    }

    /// <summary>
    /// Get the physvals of all sensors with invalid adjustments;
    /// </summary>
    public List<UInt32> SensorPhysvalsWithInvalidAdjustment
    {
      get 
      {
        List<UInt32> results = new List<uint>();
        using (_WEEPCALINFO_KPRO calinfoStruct = this.DeviceProbe.CalInfo)
        {
          for (int iSensorType = 0; iSensorType < calinfoStruct.byChannels; iSensorType++)
          {
            using (_WTCALINFO sensorCalinfo = calinfoStruct.get_tCalInfo(iSensorType))
            {
              // Is adjusment valid?  
              DateTime currentTime = DateTime.Now;
              DateTime expiredDate = sensorCalinfo.GetExpiryDate();
              if (expiredDate < currentTime) 
              {
                results.Add(sensorCalinfo.dwPhysVal);
              }             
            }
          }
        }

        return results;
      }
    }
 
    /// <summary>
    /// Get a message containing the invalid adjusted physvals of the probe
    /// </summary>
    public string InvalidAdjustmentText
    {
      get 
      {
        List<UInt32> invalidAdjustedPhysvals = this.SensorPhysvalsWithInvalidAdjustment;
        if (invalidAdjustedPhysvals.Count <= 0)
        {
          return string.Empty;
        }

        string message = Localize.GetText(_rm, "Label.InvalidPhysvals.Prefix") + "\n";
        string postfix = string.Empty;

        foreach (UInt32 physval in invalidAdjustedPhysvals)
        {
          if ((this.ProbeType == T480ProbeTypes.EEPDEVIDENT_KPRO_INT) &&
              ( (physval == 2164261120) || (physval == 2181038336) ) 
              )
          {
            // Do not show these physvals of the internal probe
            continue;
          }

          postfix += "\n";
          postfix += this.GetPhysValName(physval);
        }

        if (string.IsNullOrEmpty(postfix)) 
        {
          return "";
        }

        message += postfix;
        return message;
      }
    }

    /// <summary>
    /// Get a message containing a warning, that the adjustment is invalid
    /// </summary>
    public string InvalidAdjustmentWarning
    {
      get
      {
        List<UInt32> invalidAdjustedPhysvals = this.SensorPhysvalsWithInvalidAdjustment;
        if (invalidAdjustedPhysvals.Count <= 0)
        {
          return string.Empty;
        }

        return Localize.GetText(_rm, "Label.InvalidPhysvals.Warning"); 
      }
    }

    /// <summary>
    /// Free all handles and dispose the instrument
    /// </summary>
    public void Dispose()
    {
      foreach (_WTCALINFO calinfo in _calinfoData)
      {
        calinfo.Dispose();
      }

      if (DeviceProbe != null)
      {
        DeviceProbe.Dispose();
      }
    }
    #region IT480Probe
    /// <summary>
    /// Codes of the probetypes supported
    /// </summary>
    public T480ProbeTypes ProbeType
    {
      get { return (T480ProbeTypes)DeviceProbe.ProbeType; }
    }

    /// <summary>
    /// Gets the localized name of the currently selected probetype
    /// </summary>
    public string LocalizedProbeTypeName
    {
      get
      {
        T480ProbeTypes key = ProbeType;
        if (ListProbeTypes.ContainsKey(key))
        {
          return ListProbeTypes[key].Name;
        }
        else
        {
          return "Undefined probetype";
        }
      }
    }

    /// <summary>
    /// Gets the filename of the image of the currently selected probetype
    /// </summary>
    public string Image
    {
      get
      {
        T480ProbeTypes key = ProbeType;
        if (ListProbeTypes.ContainsKey(key))
        {
          return "T480Probe_" + key + ".png";
        }
        else
        {
          return "T480Probe_EEPDEVIDENT_INVALID.png";
        }
      }
    }


    /// <summary>
    /// Get all supported Units for the physvals on the connected probe
    /// </summary>
    public IEnumerable<Unit> AdjustmentUnits
    {
      get
      {
        T480ProbeTypes key = ProbeType;
        if (ListProbeTypes.ContainsKey(key))
        {
          return ListProbeTypes[key].AdjustmentUnits;
        }
        else
        {
          return null;
        }
      }
    }

    /// <summary>
    /// Max count of allowed Points
    /// </summary>
    public static int MaxPoints
    {
      get { return _maxAdjustmentPoints; }
    }

    /// <summary>
    /// Max count of allowed Points
    /// </summary>
    public int MaxAdjustmentPoints
    {
      get { return MaxPoints; }
    }

    /// <summary>
    /// Gets the maximal length of the alias name of the probe
    /// </summary>
    public int AliasNameMaxLength
    {
      get { return Wt480.AliasNameMaxLength; }
    }

    /// <summary>
    /// Gets all supported physvals for the connected probe
    /// </summary>
    private List<T480Physval> PhysvalList
    {
      get
      {
        return WMmgr.GetAllPhysVals();
      }
    }
    /// <summary>
    /// Get all supported Units for the physval on the connected probe
    /// </summary>
    /// <param name="physval">The physval</param>
    /// <returns>Returns list of all units</returns>
    public List<UInt16> GetUnitsForPhysval(UInt32 physval)
    {
      return WMmgr.GetUnitsForPhysVal((T480Physval)physval);
    }

    public string GetPhysValName(uint physval)
    {
      return Localize.GetText(_rm, "IDS_PV_" + ((T480Physval)physval).ToString());
    }
    #endregion

    #region Adjustment list
    /// <summary>
    /// Get all physvals and set the adjustment data of all others.
    /// </summary>
    public ObservableCollection<IT480AdjustmentData> T480AdjustmentList
    {
      get
      {
        if (_calinfoData.Count <= 0)
        {
          _calinfoData.Clear();
          _T480AdjustmentList.Clear();

          // Get physvals of connected probe
          Dictionary<T480Physval, bool> physvals = new Dictionary<T480Physval, bool>();
          int calCount = 0;
          using (var physvalStruct = DeviceProbe.PhysVals)
          {
            // Create a list of physvals supported by the intrument
            for (int i=0; i < physvalStruct.byNum; i++)
            {
              var physv = (T480Physval)physvalStruct.get_tPhysVal(i).dwPhysVal;
              physvals.Add(physv, false);
            }

            calCount = physvals.Count;
          }

          using (var calinfoStruct = DeviceProbe.CalInfo)
          {
            for (int i = 0; i < calCount; i++)
            {
              var calinfo = calinfoStruct.get_tCalInfo(i);

              //set all physvals of a single sensor
              KeyValuePair<T480Physval, bool> physv;
              physv = physvals.FirstOrDefault(p => (uint)p.Key == calinfo.dwPhysVal && p.Value == false);
              if (physv.Key != T480Physval.ZERO_ID)
              {
                // Remove from the free physvals list
                physvals.Remove(physv.Key);
                physvals.Add(physv.Key, true);
              }
              else
              {
                //This happens, when neither the RH nor the VP was connected once (and WTCalinfo contained the probeinternal calibration data of the RH or the VP.)
                KeyValuePair<T480Physval, bool> pv;
                pv = physvals.FirstOrDefault(p => p.Value == false);
                if(pv.Key != T480Physval.ZERO_ID)
                {
                  calinfo.dwPhysVal = (uint)pv.Key;
                  if (calinfo.wIsoUnit == 0)
                  {
                    calinfo.wIsoUnit = WMmgr.GetISOUnitbyPH((uint)pv.Key);
                  }
                  // Remove from the free physvals list
                  physvals.Remove(pv.Key);
                  physvals.Add(pv.Key, true);
                }
              }

              _calinfoData.Add(calinfo);
            }
          }
        }

        RebuildAdjustmentList();
        return _T480AdjustmentList;
      }
    }

    /// <summary>
    /// Read all physvals from the probe and setup the AdjustmentData list
    /// </summary>
    private void RebuildAdjustmentList()
    {
      _T480AdjustmentList.Clear();
      foreach (var calinfo in _calinfoData)
      {
        //Do not add PH_DevPacDiff2 and PH_DevPacDiff3
        if ((ProbeType == T480ProbeTypes.EEPDEVIDENT_KPRO_INT) &&
          (calinfo.dwPhysVal == (uint)T480Physval.PH_DevPacDiff2 || calinfo.dwPhysVal == (uint)T480Physval.PH_DevPacDiff3)
          )
        {
          continue;
        }
        
        if (calinfo.dwPhysVal != (uint)T480Physval.PH_DevHum)
        {
          var data = new T480AdjustmentData(calinfo);
          _T480AdjustmentList.Add(data);
        }
      }
    }
    #endregion 

    /// <summary>
    /// Flag, if instrument has changed, so lists must be refreshed
    /// </summary>
    public bool HasChanged
    {
      get { return _hasChanged; }
      set { _hasChanged = value; }
    }

    /// <summary>
    /// Write the adjustment list to the probe
    /// </summary>
    public void SaveCalinfoData()
    {
      bool hasChanged = false;
      foreach (IT480AdjustmentData t480Data in _T480AdjustmentList)
      {
        var calinfo = GetCalInfoByPhysval((T480Physval)t480Data.PhysVal);
        if (calinfo != null)
        {
          if (t480Data.UsedPoints <= 0 || !t480Data.UseAdjustmentData)
          {
            // Delete point
            if (calinfo.byUsedPoints != 0)
            {
              hasChanged = true;
            }
            calinfo.byUsedPoints = 0;
          }
          else
          {
            // Set point
            if (!calinfo.IsEqual(t480Data))
            {
              calinfo.SetData(t480Data);
              hasChanged = true;
            }
          }
        }
      }

      if (hasChanged)
      {
        List<_WTCALINFO> listWithValidCalinfo = new List<_WTCALINFO>();
        List<_WTCALINFO> listWithNonValidCalinfo = new List<_WTCALINFO>();
        foreach (var calinfo in _calinfoData)
        {
          if (calinfo.byUsedPoints > 0)
          {
            listWithValidCalinfo.Add(calinfo);
          }
          else
          {
            listWithNonValidCalinfo.Add(calinfo);
          }
        }
        _calinfoData.Clear();
        _calinfoData.AddRange(listWithValidCalinfo);
        _calinfoData.AddRange(listWithNonValidCalinfo);

        byte countChangedCal = (byte)listWithValidCalinfo.Count;

        var calinfoStruct = DeviceProbe.CalInfo;
        int i = 0;
        try
        {
          foreach (var calinfo in _calinfoData)
          {
            calinfoStruct.set_tCalInfo(i++, calinfo);
          }
          calinfoStruct.byChannels = countChangedCal;
          DeviceProbe.CalInfo = calinfoStruct;
          DeviceProbe.Save();
          calinfoStruct.byChannels = countChangedCal;
          DeviceProbe.CalInfo = calinfoStruct;
          DeviceProbe.Save();
          HasChanged = true;
        }
        finally
        {
          if (calinfoStruct != null)
          {
            calinfoStruct.Dispose();
          }
        }
        _T480AdjustmentList.Clear();
        foreach (var calinfo in _calinfoData)
        {
          calinfo.Dispose();
        }
        _calinfoData.Clear();
        var adjList = T480AdjustmentList;
        if (adjList.Count <= 0)
        {
          _log.FatalFormat("Can't read the adjustment list after saving it.");
        }
      }
    }

    /// <summary>
    /// Get a _WTCALINFO structure of physval
    /// </summary>
    /// <param name="pv">Physval</param>
    /// <returns>Retunrns the _WTCALINFO structure</returns>
    private _WTCALINFO GetCalInfoByPhysval(T480Physval pv)
    {
      _WTCALINFO result = null;
      foreach(var calinfo in _calinfoData)
      {
        if ((uint)pv == calinfo.dwPhysVal)
        {
          result = calinfo;
          break;
        }
      }

      return result;
    }

    /// <summary>
    /// Detrmine the iso standard unit for the physval
    /// </summary>
    /// <param name="dwPhysVal">Physval</param>
    /// <returns>Returns iso standard unit</returns>
    public UInt16 GetISOUnitbyPH(UInt32 dwPhysVal)
    {
      return WMmgr.GetISOUnitbyPH(dwPhysVal);
    }

  }
}
