namespace ElnoRex.Soldalin
{
	/// <summary>
	/// Interface for the measurement settings.
	/// </summary>
	public interface ISoldalinSettings
	{
		/// <summary>
		/// Continuous Mode
		/// </summary>
		bool IsContinuousMode { get; set; }
		/// <summary>
		/// Temperature Unit (°C or °F)
		/// </summary>
		Obbera.Library.Measurement.Unit TemperatureUnit { get; set; }

		/// <summary>
		/// Laser is on
		/// </summary>
		bool IsLaserOn { get; set; }

		/// <summary>
		/// Beeper is on
		/// </summary>
		bool IsAlarmBeeperOn { get; set; }

		/// <summary>
		/// IR-Alarm is on
		/// </summary>
		bool IsIrAlarmOn { get; set; }

		/// <summary>
		/// TC-Alarm is on
		/// </summary>
		bool IsTcAlarmOn { get; set; }

		/// <summary>
		/// DD-Alarm is on
		/// </summary>
		bool IsDDAlarmOn { get; set; }

		/// <summary>
		/// T_TEM_CEM_31
		/// Getting / Stroing in RAM only
		/// </summary>
		bool HasDDAlarm { get; set; }

		/// <summary>
		/// SM-Alarm is on
		/// </summary>
		bool IsSMAlarmOn { get; set; }

		/// <summary>
		/// T_TEM_CEM_31
		/// Getting / Stroing in RAM only
		/// </summary>
		bool HasSMAlarm { get; set; }

		/// <summary>
		/// Backlight (0..1)
		/// </summary>
		float Backlight { get; set; }

		/// <summary>
		/// IR alert low values
		/// </summary>
		float IrAlarmLow { get; set; }

		/// <summary>
		/// IR alert high value
		/// </summary>
		float IrAlarmHigh { get; set; }

		/// <summary>
		/// TC alert low value
		/// </summary>
		float TcAlarmLow { get; set; }

		/// <summary>
		/// TC alert high value
		/// </summary>
		float TcAlarmHigh { get; set; }

		/// <summary>
		/// Dew point alarm
		/// </summary>
		float DDAlarm { get; set; }

		/// <summary>
		/// Surface moisture level alarm
		/// </summary>
		float SMAlarm { get; set; }

		/// <summary>
		/// saves the settings into the T835
		/// </summary>
		void SaveSettings();

		/// <summary>
		/// does a factory reset
		/// </summary>
		void DoFactoryReset();
	}
}
