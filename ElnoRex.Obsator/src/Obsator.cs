/*
 * Simulates a measuring instrument by answering the Device base class and its interfaces with
 * fixed or generated values, without any hardware behind it. GetOnlineChannels defines six
 * channels and seeds a list of start values, one per channel. Each later GetOnlineValues call
 * returns one reading per channel in the same order, and each new numeric reading is a small
 * random step from the previous one, drawn through GetSimulatedValue. Clock offset, language and
 * unit settings live in fields, so values that are set are read back, while connect, online
 * start/stop and printer-text writes do nothing. Printer lines come back one at a time after a
 * delay, and the refrigerant list is packed into a byte block with a small header and fixed-width
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Obbera.Library.Measurement;
using ElnoRex.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces;

namespace ElnoRex.Obsator
{
    [ProductID("9999")]
    public class Obsator : Device, IBasicInfos, IOnline, ILanguage, IPrinterTexts, IRefrigerants, IUnits
	{
        #region Klassenspezifische Attribute/Propertys/Methoden
		/// <summary>
		/// Simulierte Datum-/Uhrzeitabweichung in Minuten
		/// </summary>
		private int _dateTimeError = 2;
		
		/// <summary>
		/// Last good pressure reading of channel PAbs, starting at 910 like the channel's seed.
		/// Only valid readings update it, so after a run of defective readings the pressure walk
		/// resumes from the last good value.
		/// </summary>
		float fLastValue1 = 910;  // muss float sein

		// Zufalls-Generator für Simulation der Werte
		private static readonly Random _random = new Random(DateTime.Now.Millisecond);

		/// <summary>
		/// Simulation: für jeden simulierten Messwert wird ein Zwischenwert gehalten, und ein um +/- increment/2 verändertes Neues berechnet
		/// </summary>
		/// <param name="lastValue"></param>
		/// <param name="minValue"></param>
		/// <param name="maxValue"></param>
		/// <param name="increment"></param>
		/// <returns></returns>
		private static float GetSimulatedValue(float lastValue, float minValue, float maxValue, float increment)
		{
			// Steps accumulate on nextValue instead of restarting from lastValue. If a step leaves
			// the range, the next try moves on from that out-of-range point. The loop ends only
			// when the value lies inside [minValue, maxValue], bounds included.
			float nextValue = lastValue;
			
			do
			{
				// NextDouble lies in [0,1), so each step lies in [-increment/2, +increment/2). For
				// example, with increment 1, lastValue 910 and a draw of 0.8, the result is 910 +
				// 0.3 = 910.3.
				nextValue += (float)(increment * (_random.NextDouble() - 0.5));
			}
			while (nextValue < minValue || nextValue > maxValue);
			return nextValue;
		}

		#endregion

		#region Properties

		public override string Name
		{
			get { return "obbera 999"; }
		}

		public override string SerialNumber
		{
			get { return "12345678"; }
		}

		public override DateTime DateTime
		{
			// Returns local now plus _dateTimeError minutes, so by default a PC time of 10:00
			// reads as 10:02.
			get { return DateTime.Now.AddMinutes((double)_dateTimeError); }
			// The assigned value is ignored and only the offset is cleared, so from then on the
			// device reports the PC's own time.
			set { _dateTimeError = 0; }
		}

		public DateTime FirmwareDate
		{
			get	{ return new DateTime(2010, 5, 1); }	
		}

		public string FirmwareVersion
		{
			get	{ return "4.11"; }
		}

		#endregion

		#region IOnline Members

		/// <summary>
		/// Aufbau der Kanalliste für online Anzeige
		/// </summary>
		/// <returns></returns>		
		public List<IOnlineChannel> GetOnlineChannels()
		{
			// A new list is created on every call, so calling GetOnlineChannels again resets every
			// simulated value to its start value. It must run before GetOnlineValues, which
			// indexes this list.
			_simulatedMeasureValues = new List<float>();
			List<IOnlineChannel> lstOnlineChannel = new List<IOnlineChannel>();
			// Each Add right after a channel puts that channel's start value at the same index: AT
			// 0, PAbs 1, NO2 2, Fuel 3, Humidity 4, DeltaT 5.
			IOnlineChannel channel01 = new OnlineChannel { Name = "AT", Precision = -1, Unit = Unit.GradC };
			_simulatedMeasureValues.Add(20.1f);
			IOnlineChannel channel02 = new OnlineChannel { Name = "PAbs", Precision = 0, Unit = Unit.mbar };
			_simulatedMeasureValues.Add(910f);
			IOnlineChannel channel03 = new OnlineChannel { Name = "NO2", Precision = 0, Unit = Unit.measUnitNA };
			_simulatedMeasureValues.Add(0f);
			IOnlineChannel channel04 = new OnlineChannel { Name = "Fuel", Precision = 0, Unit = Unit.NoUnit };
			_simulatedMeasureValues.Add(0f);
			IOnlineChannel channel05 = new OnlineChannel { Name = "Humidity", Precision = -2, Unit = Unit.Percent };
			_simulatedMeasureValues.Add(40f);
			IOnlineChannel channel06 = new OnlineChannel { Name = "DeltaT", Precision = -1, Unit = Unit.GradCdiff };
			_simulatedMeasureValues.Add(0f);

			// The order of this list must match the order of the values in GetOnlineValues,
			// because readings are paired with channels by position.
			lstOnlineChannel.Add(channel01);
			lstOnlineChannel.Add(channel02);
			lstOnlineChannel.Add(channel03);
            lstOnlineChannel.Add(channel04);
			lstOnlineChannel.Add(channel05);
			lstOnlineChannel.Add(channel06);
			return lstOnlineChannel;
		}

		/// <summary>
		/// Simulierte Liste mit letzten Werten, Startwerte werden in GetOnlineChannels gesetzt
		/// </summary>
		private List<float> _simulatedMeasureValues;
		private int _counter = 0;              
		public List<IOnlineValue> GetOnlineValues()
		{
			List<IOnlineValue> lstResults = new List<IOnlineValue>();
			// AT walks between 5 and 21 in steps of at most ±0.5, starting from 20.1. The result
			// is written back so the next call continues from it.
			IOnlineValue value01 = new OnlineValue { MeasError = MeasError.valid, MeasValueType = MeasValueType.IsFloat, ValueAsFloat = GetSimulatedValue(_simulatedMeasureValues[0], 5, 21, 1) };
			_simulatedMeasureValues[0] = value01.ValueAsFloat;

			// künstlichen Fehleranteil einbauen
			_counter++;
			IOnlineValue value02 = new OnlineValue();

			// _counter is raised before this test, so within each cycle of 30 calls the counts 20
			// to 29 give a defective PAbs reading and all other counts a numeric one. For example,
			// calls 1–19 are good, 20–29 are defective, call 30 is good (30 % 30 = 0), and calls
			// 31–49 are good again.
			if (_counter % 30 >= 20)
			{
				value02.MeasError = MeasError.defect;
			}
			else
			{
				value02.MeasError = MeasError.valid;
				value02.MeasValueType = MeasValueType.IsFloat;
				// Pressure walks between 900 and 920 starting from fLastValue1, not from the list
				// entry.
				value02.ValueAsFloat = GetSimulatedValue(this.fLastValue1, 900, 920, 1);
				this.fLastValue1 = value02.ValueAsFloat;
			}
			_simulatedMeasureValues[1] = value02.ValueAsFloat;

			// NO2 always reports a defective sensor and carries no value, and Fuel always reports
			// the same text reading.
			IOnlineValue value03 = new OnlineValue { MeasError = MeasError.defect };
			IOnlineValue value04 = new OnlineValue { MeasError = MeasError.valid, MeasValueType = MeasValueType.IsString, ValueAsString = "Heizöl EL" };
			// Humidity and DeltaT move in steps of at most ±0.05, within 20..70 and -10..10
			// respectively.
			IOnlineValue value05 = new OnlineValue { MeasError = MeasError.valid, MeasValueType = MeasValueType.IsFloat, ValueAsFloat = GetSimulatedValue(_simulatedMeasureValues[4], 20, 70, 0.1f) };
			_simulatedMeasureValues[4] = value05.ValueAsFloat;
			IOnlineValue value06 = new OnlineValue { MeasError = MeasError.valid, MeasValueType = MeasValueType.IsFloat, ValueAsFloat = GetSimulatedValue(_simulatedMeasureValues[5], -10, 10, 0.1f) };
			_simulatedMeasureValues[5] = value06.ValueAsFloat;

			lstResults.Add(value01);
			lstResults.Add(value02);
			lstResults.Add(value03);
			lstResults.Add(value04);
			lstResults.Add(value05);
			lstResults.Add(value06);

			return lstResults;
		}


		public bool IsCriticalState
		{
			get { return false; }
		}

		/// <summary>
		/// Gibt das kleinste Zeitintervall zurück, mit dem minimal abgefragt werden kann.
		/// </summary>
		/// <returns></returns>
		public override int GetMinOnlineCycle()
		{
			return 1;
		}

		/// <summary>
		/// Wird durch Anwendung gestartet und muss durch Gerät starten
		/// des Online-Modus realisiert werden
		/// </summary>
		public override void StartOnline()
		{
		}
		/// <summary>
		/// Wird durch Anwendung gestoppt und muss durch Gerät beenden des 
		/// Online-Modus realisiert werden
		/// </summary>
		public override void StopOnline()
		{
		}

		#endregion
        
        #region ILanguage

    	public DeviceLanguage[] PossibleLanguages
		{
			get
			{
				// A new array is built on every read, so a caller may change it without affecting
				// later reads. The index order is the order in which the languages are offered.
				DeviceLanguage[] languages = new DeviceLanguage[28];
				languages[0] = DeviceLanguage.EnglishUS;
				languages[1] = DeviceLanguage.EnglishUK;
				languages[2] = DeviceLanguage.German;
				languages[3] = DeviceLanguage.Dutch;
				languages[4] = DeviceLanguage.DutchBE;
				languages[5] = DeviceLanguage.French;
				languages[6] = DeviceLanguage.Italian;
				languages[7] = DeviceLanguage.Spanish;
				languages[8] = DeviceLanguage.Portuguese;
				languages[9] = DeviceLanguage.Swedish;
				languages[10] = DeviceLanguage.Norwegian;
				languages[11] = DeviceLanguage.Danish;
				languages[12] = DeviceLanguage.Finnish;
				languages[13] = DeviceLanguage.Japanese;
				languages[14] = DeviceLanguage.Korean;
				languages[15] = DeviceLanguage.Chinese;
				languages[16] = DeviceLanguage.Polish;
				languages[17] = DeviceLanguage.Czech;
				languages[18] = DeviceLanguage.Slovak;
				languages[19] = DeviceLanguage.Russian;
				languages[20] = DeviceLanguage.Croatian;
				languages[21] = DeviceLanguage.Hungarian;
				languages[22] = DeviceLanguage.Slovenian;
				languages[23] = DeviceLanguage.Serbian;
				languages[24] = DeviceLanguage.Bulgarian;
				languages[25] = DeviceLanguage.Romanian;
				languages[26] = DeviceLanguage.Greek;
				languages[27] = DeviceLanguage.Turkish;
				return languages;
			}
		}

		/// <summary>
		/// Holds the value set through Language. It starts at German and accepts any value without
		/// checking it against PossibleLanguages.
		/// </summary>
		DeviceLanguage _actualLanguage = DeviceLanguage.German;
		// Deutsch
		public DeviceLanguage Language
		{
			get { return _actualLanguage; }
			set { _actualLanguage = value; }
		}
        #endregion

        #region IPrinterTexts

		/// <summary>
		/// Maximalgröße simulierte PrintTexte
		/// </summary>
		private const int MaxPrintTextNumber = 4;

    	/// <summary>
		/// Maximale Anzahl der Textzeilen, die der Drucker besitzt
		/// </summary>
		/// <returns>Anzahl maximaler Zeilen</returns>
		public override int GetPrintTextNumber()
		{
			return MaxPrintTextNumber;
		}
		/// <summary>
		/// Maximale Länge einer Textzeile auf dem Drucker
		/// </summary>
		/// <returns>Anzahl maximaler Zeichen pro Zeile</returns>
		public int MaxPrintTextLength
		{
			get { return 24; }
		}

		/// <summary>
		/// liefert Zeile [iLine] vom Minidrucker
		/// </summary>
		/// <param name="iLine"> angeforderte Zeile </param>
		/// <returns> enthaltener Text </returns>
		public override string GetPrintText(int iLine)
		{
			// Lines outside 0..3 are rejected by these Demand checks before any delay happens.
			NValidate.Framework.Demand.That(iLine, "iLine").IsGreaterThanOrEqualTo(0);
			NValidate.Framework.Demand.That(iLine, "iLine").IsLessThan(MaxPrintTextNumber);

			// Each line read blocks the calling thread for 400 ms, so reading all four lines takes
			// about 1.6 s.
			Thread.Sleep(400);   // Simulation: Verzögerung der einzelnen Texte
			switch (iLine)
			{
				case 0:
					return "Obbera AG";
				case 1:
					return "Musterstraße 1";
				case 2:
					return "12345 Musterstadt";
				case 3:
					return "www.device-maker.example";
				default:
					return String.Empty;
			}
		}

		/// <summary>
		/// Written texts are discarded, and GetPrintText keeps returning its fixed lines.
		/// </summary>
		public override void SetPrintText(int iLine, string strText)
		{
		}

		#endregion

		#region IRefrigerants Members

		public int NumberOfAllowedRefrigerants
		{
			// Reports room for 40 refrigerants while the simulated list holds 13.
			get { return 40; }
		}

		public bool IsH2OUsed()
		{
			return true;
		}

		public bool IsAmmoniakAllowed()
		{
			return false;
		}

		// Zur Simulation wird für die Verwaltung im 999 hier eine Liste mit Kältemitteln angelegt
		private string[] _refrigerants  = new string[]{"R11", "R12", "R13", "R134a", "R401A",  "R401B",  "R401C" , "R422C",
															"R500", "R502", "R718",   "R744",  "R1270" };

		public byte[] Refrigerants
		{
			// gibt generell den Art-ID-String der verwendeten Kältemittel zurück.
			get
			{
				int nAnzahlRefrigerants = _refrigerants.Length;
				int nByteLength = 129;

				// The block is a 4-byte header plus 129 bytes per entry. With 13 names that gives
				// 4 + 13 × 129 = 1681 bytes.
				byte[] refrigerantBytes = new byte[4 + nAnzahlRefrigerants * nByteLength];
				// Anfangswert von Null setzen
				for (int i = 0; i < refrigerantBytes.Length; i++)
				{
					refrigerantBytes[i] = 0;
				}
				// Anzahl der Einträge
				refrigerantBytes[0] = (byte)nAnzahlRefrigerants;
				refrigerantBytes[1] = 0;
				// Abstand der Einträge
				refrigerantBytes[2] = (byte)nByteLength;
				refrigerantBytes[3] = 0;

				// Each name's bytes are written twice per entry, once at the entry start and again
				// 10 bytes further on. For example, "R12" as entry 1 fills bytes 133–135 and
				// 143–145, and the rest of its 129 bytes stays zero.
				for (int ii = 0; ii < nAnzahlRefrigerants; ii++)
				{
					byte[] baRefrigerantIDString = Codepage.StringToAscii(_refrigerants[ii], 437);
					for (int iChar = 0; iChar < baRefrigerantIDString.Length; iChar++)
					{
						refrigerantBytes[4 + ii * nByteLength + iChar] = baRefrigerantIDString[iChar];
						refrigerantBytes[4 + ii * nByteLength + 10 + iChar] = baRefrigerantIDString[iChar];
					}
				}
				return refrigerantBytes;
			}
			set
			{ }
		}

		#endregion

		#region IUnits Members

		/// <summary>
		/// Gibt an, in welcher Einheit die Temperaturwerte am Gerät eingestellt sind.
		/// </summary>
		/// <value>Einstellung der Temperatureinheit</value>
		private Unit _temperatureUnit = Unit.GradC;
		/// <summary>
		/// These unit settings only store whatever is assigned. GetOnlineChannels keeps reporting
		/// its own fixed units regardless of them.
		/// </summary>
		private Unit _pressureUnit = Unit.bar;
		private Unit _vacuumUnit = Unit.Pa;
		private Unit _weightUnit = Unit.Gramm;

		public Unit TemperatureUnit
		{
			get { return _temperatureUnit; }
			set { _temperatureUnit = value; }
		}

		/// <summary>
		/// Die am Gerät momentan eingestellte Einheit für Druck.
		/// </summary>
		/// <value>Einstellung der Druck-Einheit</value>		
		public Unit PressureUnit
		{
			get { return _pressureUnit; }
			set { _pressureUnit = value; }
		}

		/// <summary>
		/// Die am Gerät momentan eingestellte Einheit für Vakuum.
		/// </summary>
		/// <value>Einstellung der Vakuum-Einheit</value>
		public Unit VacuumUnit
		{
			get { return _vacuumUnit; }
			set { _vacuumUnit = value; }
		}

		/// <summary>
		/// Die am Gerät momentan eingestellte Gewichts-Einheit.
		/// </summary>
		/// <value>Einstellung der Gewichts-Einheit</value>		
		public Unit WeightUnit
		{
			get { return _weightUnit; }
			set { _weightUnit = value; }
		}

		#endregion
        
        #region IDevice Members

        public override string ActualRefrigerant
        {
            // Fixed name that does not appear in the _refrigerants list.
            get { return "R4711"; }
        }
        
		public override int PressureMode
		{
			// The base member is typed int, so the PressureModeType value Both is returned as its
			// integer value.
			get { return (int)PressureModeType.Both; }
		}


		/// <summary>
		/// Connect, Disconnect and IsAlive do nothing, so connection checks always return without
		/// error and without hardware.
		/// </summary>
		public override void Connect()
		{
		}


		public override void Disconnect()
		{
		}


		public override void IsAlive()
		{
		}



		#endregion
    }
}
