/*
 * Builds the list of live-reading channels for a T835 device model, taking the temperature unit
 * (and, for the H1 model, the humidity unit) from the settings' ISO unit flag. Every channel comes
 * from one helper that sets its unit, a Precision of -1 and a name looked up by physical-value
 * index, so the per-model methods differ only in which indices and units they list.
 */
#region

using System.Collections.Generic;

using T835UsbSer;
using ElnoRex.Interfaces;
using Obbera.Library.Measurement;

#endregion

namespace ElnoRex.Soldalin.Online
{
	internal sealed class OnlineChannelFactory
	{
		public List<IOnlineChannel> CreateOnlineChannels(T835DeviceType deviceType, T835DeviceSettings t835DeviceSettings)
		{
			// A set ISO flag gives Celsius and a cleared one Fahrenheit; the same flag picks the
			// H1 humidity unit.
			var tempUnit = t835DeviceSettings.IsTemperatureUnitISO ? Unit.GradC : Unit.GradF;

			List<IOnlineChannel> onlineChannels;

			switch (deviceType)
			{
				case T835DeviceType.TYPE_H1:
					var humidityUnitH1 = t835DeviceSettings.IsTemperatureUnitISO ? Unit.RelHumidity : Unit.gradFtw;
					onlineChannels = CreateChannelsH1(tempUnit, humidityUnitH1);
					break;
				case T835DeviceType.TYPE_T1:
					onlineChannels = CreateChannelsT1(tempUnit);
					break;
				case T835DeviceType.TYPE_T2:
					onlineChannels = CreateChannelsT2(tempUnit);
					break;
				// Any other model gets an empty list, so callers must handle zero channels.
				default:
					onlineChannels = new List<IOnlineChannel>();
					break;
			}

			return onlineChannels;
		}

		internal List<IOnlineChannel> CreateChannelsH1(Unit temperatureUnit, Unit humidityUnit)
		{
			// Seven channels with indices 0 to 6 in order: the temperature unit on 0, 3, 4 and 6,
			// the humidity unit on 1 and 5, and a fixed dew-point unit on 2.
			var onlineChannels = new List<IOnlineChannel>
			{
				// internal temp. probe
				CreateOnlineChannel(temperatureUnit, 0),
				
				// internal htr probe
				CreateOnlineChannel(humidityUnit, 1),
				
				// dewpoint 
				CreateOnlineChannel(Unit.Taupunkt, 2),
				
				// surface temp
			    CreateOnlineChannel(temperatureUnit, 3),
				
				// external temp
			    CreateOnlineChannel(temperatureUnit, 4),
				
				// external htr
			    CreateOnlineChannel(humidityUnit, 5),
				
				// environment temp
			    CreateOnlineChannel(temperatureUnit, 6)
			};
			return onlineChannels;
		}

		private List<IOnlineChannel> CreateChannelsT1(Unit temperatureUnit)
		{
			// Only indices 0 and 4, so two channels; T2 builds the same pair.
			var onlineChannels = new List<IOnlineChannel>
			{
				// internal temp.Probe/test-probe (TP0)
				CreateOnlineChannel(temperatureUnit, 0),

				// external temp. probe (TP1)
				CreateOnlineChannel(temperatureUnit, 4)
			};
			return onlineChannels;
		}

		private List<IOnlineChannel> CreateChannelsT2(Unit temperatureUnit)
		{
			var onlineChannels = new List<IOnlineChannel>
			{
				// internal temp.probe (TP0)
				CreateOnlineChannel(temperatureUnit, 0),

				// external temp. probe (TP1)
				CreateOnlineChannel(temperatureUnit, 4)
			};
			return onlineChannels;
		}

		private IOnlineChannel CreateOnlineChannel(Unit unit, int physValIndex)
		{
			return new OnlineChannel
			{
				Unit = unit,
				Precision = -1,
				Name = Soldalin.GetPhysValName(physValIndex)
			};
		}
	}
}
