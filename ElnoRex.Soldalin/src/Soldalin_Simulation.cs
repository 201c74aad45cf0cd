using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.Framework.Archive.DA;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using ElnoRex;
using Obbera.Library.Measurement;
using Obbera.BusinessObjects.Archive.Interfaces;

using ElnoRex.Interfaces;
using ElnoRex.Soldalin.Emissivity;
using ElnoRex.Soldalin.Online;

namespace ElnoRex.Soldalin
{
	#region Settings of the device

	public enum T835DeviceLanguage
	{
		ENGLISH = 0,
		GERMAN = 1,
		FRENCH = 2,
		ITALIAN = 3,
		SPANISH = 4,
		PORTUGUESE = 5,
		RUSSIAN = 6,
		TURKISH = 7,
		CHINESE = 8,
		JAPAN = 9,
		KOREAN = 10,
		DUTCH = 11
	}

	/// <summary>
	/// Device configuration
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode, Pack=1)]
	internal struct T835DeviceSettingsStruct
	{
		public short _bByteArray;
		public short _wAlarmIR_L;
		public short _wAlarmIR_H;
		public short _wAlarmTC_L;
		public short _wAlarmTC_H;
		public short _wAlarmHum_DD;
		public short wAlarmHum_SM;
	}

	#endregion

	/// <summary>
	/// Simulation of the device
	/// </summary>
	public class Soldalin_Simulation : Soldalin, IBasicInfos, IDisposable, ISoldalinSettings, ISoldalinEmissivityTable, IOnline
	{
		#region private fields

		private float emissivityCustomerSetting = 0.1f;

		#endregion

		#region ctor / dtor

		#region constructor

		/// <summary>
		/// cTor
		/// </summary>
		public Soldalin_Simulation()
		{
		}

		#endregion

		#endregion

		#region public methods

		#region public methods - overwritten

		public override void Connect()
		{
		}

		#endregion

		#endregion public methods - overwritten

		#region public properties

		#region public properties - overwritten

		public override ElnoRex.Interfaces.DeviceType DeviceType
		{
			get { return DeviceType.soldalin_Simulation; }
		}

		#endregion

		#region public properties - overwritten

		public override void Disconnect()
		{
		}

		public override void IsAlive()
		{
		}

		public override bool IsConnected
		{
			get { return true; }
		}

		public override bool IsPressureModeSettable
		{
			get { return false; }
		}

		public override string Name
		{
			get { return "Obbera 835 Simulation"; }
		}

		#endregion public properties - overwritten

		#region public properties - overwritten

		public override string SerialNumber
		{
			get { return "12345678"; }
		}

		#endregion

		#endregion

		#region public methods - overwritten

		public override void SerialNumberToConnect(string serialNumber)
		{
		}

		public override void SynchronizeRAM()
		{
			// synchronize RAM
			if (GetDeviceSettings() != null)
			{
				this.WriteSettings(this._deviceSettings);
			}
		}

		public override void WriteEmissivityCustomerSettingIntoDevice()
		{
		}

		#endregion

		#region interface implementation

		#region IDisposable Members

		/// <summary>
		/// left for compatibility reasons.
		/// Use "Disconnect" instead !!
		/// </summary>
		void IDisposable.Dispose()
		{
			this.Disconnect();
		}

		#endregion

		#endregion interface implementation

		#region protected methods

		#region protected methods - overwritten

		protected override T835DeviceSettings ReadSettings()
		{
			String fileName = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), String.Format("{0}.bin", "T835SimulationSettings"));

			T835DeviceSettings setting = new T835DeviceSettings();

			if (!File.Exists(fileName))
			{
				setting.IrAlarmHigh = 222.0f;
				setting.IrAlarmLow = -222.0f;
				setting.IsContinuousMode = false;
				setting.IsTemperatureUnitISO = false;

				WriteSettings(setting);
				return setting;
			}

			using (BinaryReader br = new BinaryReader(File.Open(fileName, FileMode.Open)))
			{
				int settingSize = System.Runtime.InteropServices.Marshal.SizeOf(setting.Settings);

				byte[] bSetting = new byte[settingSize];
				br.Read(bSetting, 0, settingSize);

				object settings = setting.Settings;
				ByteArrayToStructConverter.ByteArrayToStructure(bSetting, ref settings);
				setting.Settings = (T835DeviceSettingsStruct)settings;
			}

			return setting;
		}

		protected override void WriteSettings(T835DeviceSettings setting)
		{
			String fileName = Path.Combine(Environment.GetEnvironmentVariable("TEMP"), String.Format("{0}.bin", "T835SimulationSettings"));

			using (BinaryWriter bw = new BinaryWriter(File.Open(fileName, FileMode.OpenOrCreate, FileAccess.Write)))
			{
				byte[] bSetting = ByteArrayToStructConverter.StructureToByteArray(setting.Settings);
				bw.Write(bSetting);

				// close file
				bw.Close();
			}
		}

		/// <summary>
		/// Checks, if device is connected
		/// 
		/// There is nothing to do here for the simulation
		/// </summary>
		/// <param name="function"></param>
		protected override void ThrowIfNotConnected(string function)
		{
		}

		private bool _dateTimeHasbeenSet = false;

		public override DateTime DateTime
		{
			get
			{
				if (_dateTimeHasbeenSet)
				{
					return DateTime.Now;
				}

				return DateTime.Now.AddHours(-1);
			}
			set
			{
				_dateTimeHasbeenSet = true;
			}
		}


		/// <summary>
		/// Returns the date of the firmware-version
		/// </summary>
		public override DateTime FirmwareDate
		{
			get
			{
				return new DateTime(2000, 4, 1);
			}
		}


		/// <summary>
		/// Returns the firmware-version
		/// </summary>
		public override string FirmwareVersion
		{
			get
			{
				return "0.01";
			}
		}

		#region ISoldalinSettings

		bool ISoldalinSettings.IsContinuousMode
		{
			get
			{
				return base.IsContinuousMode;
			}
			set
			{
				base.IsContinuousMode = value;
			}
		}

		Obbera.Library.Measurement.Unit ISoldalinSettings.TemperatureUnit
		{
			get
			{
				return base.TemperatureUnit;
			}
			set
			{
				base.TemperatureUnit = value;
			}
		}

		bool ISoldalinSettings.IsLaserOn
		{
			get
			{
				return base.IsLaserOn;
			}
			set
			{
				base.IsLaserOn = value;
			}
		}

		bool ISoldalinSettings.IsIrAlarmOn
		{
			get
			{
				return base.IsIrAlarmOn;
			}
			set
			{
				base.IsIrAlarmOn = value;
			}
		}

		bool ISoldalinSettings.IsTcAlarmOn
		{
			get
			{
				return base.IsTcAlarmOn;
			}
			set
			{
				base.IsTcAlarmOn = value;
			}
		}

		bool ISoldalinSettings.IsDDAlarmOn
		{
			get
			{
				return base.IsDDAlarmOn;
			}
			set
			{
				base.IsDDAlarmOn = value;
			}
		}

		bool ISoldalinSettings.IsSMAlarmOn
		{
			get
			{
				return base.IsSMAlarmOn;
			}
			set
			{
				base.IsSMAlarmOn = value;
			}
		}

		float ISoldalinSettings.Backlight
		{
			get
			{
				return base.Backlight;
			}
			set
			{
				base.Backlight = value;
			}
		}

		float ISoldalinSettings.IrAlarmLow
		{
			get
			{
				return base.IrAlarmLow;
			}
			set
			{
				base.IrAlarmLow = value;
			}
		}

		float ISoldalinSettings.IrAlarmHigh
		{
			get
			{
				return base.IrAlarmHigh;
			}
			set
			{
				base.IrAlarmHigh = value;
			}
		}

		float ISoldalinSettings.TcAlarmLow
		{
			get
			{
				return base.TcAlarmLow;
			}
			set
			{
				base.TcAlarmLow = value;
			}
		}

		float ISoldalinSettings.TcAlarmHigh
		{
			get
			{
				return base.TcAlarmHigh;
			}
			set
			{
				base.TcAlarmHigh = value;
			}
		}

		float ISoldalinSettings.DDAlarm
		{
			get
			{
				return base.DDAlarm;
			}
			set
			{
				base.DDAlarm = value;
			}
		}

		float ISoldalinSettings.SMAlarm
		{
			get
			{
				return base.SMAlarm;
			}
			set
			{
				base.SMAlarm = value;
			}
		}

		public override void SaveSettings()
		{
			WriteSettings(GetDeviceSettings());
		}

		public override void DoFactoryReset()
		{
			base.DoFactoryReset();
		}

		#endregion

		#endregion protected methods - overwritten

		#endregion

		/// <summary>
		/// T_TEM_CEM_31
		/// Returns / Stores in RAM only:
		/// ISoldalinSettings.HasDDAlarm
		/// </summary>
		bool ISoldalinSettings.HasDDAlarm { get; set; }

		/// <summary>
		/// T_TEM_CEM_31
		/// Returns / Stores in RAM only:
		/// ISoldalinSettings.HasSMAlarm
		/// </summary>
		bool ISoldalinSettings.HasSMAlarm { get; set; }

		#region properties - real, customer settings

		/// <summary>
		/// Settingvar for customer emissivity
		/// </summary>
		public override float EmissivityCustomerSetting
		{
			get
			{
				return this.emissivityCustomerSetting;
			}
			set
			{
				this.emissivityCustomerSetting = value;
			}
		}

		#endregion

		#region ISoldalinEmissivityTable

		public override void ReadEmissivityTableFromDevice()
		{
			// build emissivityTable
			_emissivityTable = new ObservableCollection<ISoldalinEmissivity>();

			if (!File.Exists(this.EmissivityFileName))
			{
				// create emissivity table
				for (int i = 0; i < 20; ++i)
				{
					var emiss = (float)(0.7f + i / 10.0f);
					while (emiss > 1.5f)
						emiss -= 1.5f;

					T835EmissivityTableEntry e = new T835EmissivityTableEntry() { Name = String.Format("emiss {0}", i), Emissivity = emiss };
					_emissivityTable.Add(e);
				}
			}
			else
			{
				_emissivityTable = this.OpenEmissivityTableFromXml(this.EmissivityFileName);
			}
		}

		public override void WriteEmissivityTableIntoDevice()
		{
			this.SaveEmissivityTableToXml(this.EmissivityFileName, _emissivityTable);
		}

		#endregion ISoldalin EmissivityTable

		private string EmissivityFileName
		{
			get
			{
				return Path.Combine(Environment.GetEnvironmentVariable("TEMP"), String.Format("{0}.xml", "T835EmissivitySettings"));
			}
		}

		#region ISoldalinOnline

		public virtual List<IOnlineChannel> GetOnlineChannels()
		{
			Log.Info("Soldalin_Simulation::GetOnlineChannels");

			var f = new OnlineChannelFactory();
			var channels = f.CreateChannelsH1(Obbera.Library.Measurement.Unit.GradC, Obbera.Library.Measurement.Unit.GradCdiff);
			return channels;
		}

		private int DebugOnlineValueCount { get; set; }

		public override List<IOnlineValue> GetOnlineValues()
		{
			lock (this)
			{
				DebugOnlineValueCount++;

				var channels = GetOnlineChannels();
				var data = new List<IOnlineValue>();

				Random r = new Random();

				for (int idxChannel = 0; idxChannel < channels.Count; ++idxChannel)
				{
					var onlineValue = new OnlineValue();

					Single value = Convert.ToSingle(r.NextDouble() * 200.0);

					if (((DebugOnlineValueCount) % 5 == 0) && idxChannel == 0)
						value = (float)T835MeasValueError.OVER_RANGE;
					if (((DebugOnlineValueCount) % 10 == 0) && idxChannel == 1)
						value = (float)T835MeasValueError.DEFECT_VALUE;
					if (((DebugOnlineValueCount) % 15 == 0) && idxChannel == 2)
						value = (float)T835MeasValueError.NO_VALUE;
					if (((DebugOnlineValueCount) % 20 == 0) && idxChannel == 3)
						value = (float)T835MeasValueError.NO_PROBE;
					if (((DebugOnlineValueCount) % 25 == 0) && idxChannel == 4)
						value = (float)T835MeasValueError.UNDER_RANGE;

					onlineValue.MeasValueType = Obbera.BusinessObjects.Measurement.Interfaces.MeasValueType.IsFloat;
					onlineValue.MeasError = T835ErrorcodeConverter.ConvertValueToMeasError(value);
					onlineValue.ValueAsFloat = value;

					data.Add(onlineValue);
				}

				return data;
			}
		}

		/// <summary>
		/// Minimum online cycle in milliseconds
		/// </summary>
		/// <returns></returns>
		public override int GetMinOnlineCycle()
		{
			return 1;
		}

		public override void StartOnline()
		{
			DebugOnlineValueCount = 0;

			var e = this.EmissivityCustomerSetting;
		}

		public override void StopOnline()
		{
			var e = this.EmissivityCustomerSetting;
			DebugOnlineValueCount = 0;
		}

		/// <summary>
		/// Checks, if the device is readuy for online-mode
		/// (device is in pause)
		/// </summary>
		/// <returns></returns>
		public override bool IsOnlineReady()
		{
			try
			{
				return true;
			}
			catch
			{ }

			return false;
		}

		#endregion ISoldalinOnline		
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	internal unsafe struct T835MeasPointStruct
	{
		public byte byLanguage;
		public fixed byte byLocationCode[40];
		public fixed byte byLocationMatrix[220];
	}

	/// <summary>
	/// Value range of the last value and it's error state.
	/// </summary>
	public enum T835MeasValueError : ushort
	{
		/// <summary>
		/// No error and the measurement value are correct. The other enumeration items show the error.
		/// </summary>
		NO_ERROR = 0,

		//
		// Measurement 13 - 16 ist quality of measurementvalue
		//

		/// <summary>
		/// The measuring range overflow .
		/// </summary>
		OVER_RANGE = 0x8001,

		/// <summary>
		/// The measuring range underflow.
		/// </summary>
		UNDER_RANGE = 0x8002,

		/// <summary>
		/// The measuring range overflow or underflow and the statue of the measuring value is inaccurate,<para> </para>
		/// as the measuring value is beyond the earlier range.
		/// </summary>
		OUT_OF_RANGE = 0x8003,

		/// <summary>
		/// The value is not defined.<para></para>
		/// Although of having measuring value, the statue of measuring value is inaccurate, <para>as there are something wrong in the calculation formula.</para>
		/// </summary>
		DEFECT_VALUE = 0x8004,

		/// <summary>
		/// No measurement value and statue of the measuring value is true.
		/// </summary>
		NO_VALUE = 0x8005,

		/// <summary>
		/// No measurement value and statue of the measuring value is inaccurate, <para> as the dummy value is prepared.</para>
		/// </summary>
		DUMMY_VALUE = 0x8006,

		//
		// Measurement 10- 12 special information of measurementvalue
		//

		/// <summary>
		/// Temperature sensor is unistalled or not connected to the moniter module.
		/// </summary>
		NO_PROBE = 0x8009,

		//
		// Measurement 0 - 15 is the end of measurementvalue
		//

		/// <summary>
		/// The end of status.
		/// </summary>
		END_MARKER = 0x8010,
	}

}
