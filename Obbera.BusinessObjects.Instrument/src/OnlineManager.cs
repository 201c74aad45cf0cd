/*
 * Drives live (online) measurement from an instrument into the current protocol. Start loads the
 * channel layout, starts the device's online mode and a 100 ms dispatcher timer, then opens a
 * recorder. Each tick reads once a full measure cycle has passed and records one row; if cycles
 * were skipped, one extra row repeating the last values is written and the data-lost flag is
 * raised. A device error during configuration raises InstrumentError, and a failed read also stops
 * the session first. Stop and Dispose end the online mode and release the recorder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using Common.Logging;
using Obbera.Base;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel;
using ElnoRex;
using ElnoRex.Interfaces;

namespace Obbera.BusinessObjects.Instrument
{
	public class OnlineManager : IOnlineManager, IDisposable
	{
		private bool _disposed;

		private static readonly ILog Log = LogManager.GetCurrentClassLogger();

		private readonly IOnline _online;
		private readonly IProtocolManager _protocolManager;

		/// <summary>
		/// Length of one measure cycle in milliseconds, as used with AddMilliseconds when stepping
		/// _dateTimeLastRead.
		/// </summary>
		private int _measureCycle;
		private readonly DispatcherTimer _timer;
		private DateTime _dateTimeLastRead; // last virtual online reading time

		/// <summary>
		/// Counts rows recorded from real readings; Stop resets it to zero.
		/// </summary>
		private int _measurecount;

		private DateTime _timeStart;

		private IProtocolRecorder _currentRecorder;

		private List<IOnlineChannel> _onlineChannels;
		private List<IOnlineValue> _lastOnlineValues;
		private DateTime _timeLost;
		private bool _dataLostState;
		private bool _configurationFailed;

		public event EventHandler InstrumentError;
		public event EventHandler DataLostStateChanged;

		public OnlineManager(IOnline online, IProtocolManager protocolManager)
		{
			_online = online;
			_onlineChannels = new List<IOnlineChannel>();
			_protocolManager = protocolManager;

			_measureCycle = 1000;
			IsStarted = false;
			_dateTimeLastRead = DateTime.MinValue;
			_timeLost = DateTime.Now;
			_lastOnlineValues = null;

			// The timer only polls; ReadActualData decides whether a cycle is due, so the tick
			// rate bounds how late a reading may come, not how often rows are written.
			_timer = new DispatcherTimer(DispatcherPriority.Send);
			_timer.Interval = new TimeSpan(0, 0, 0, 0, 100);
			_timer.Tick += OnTimerTick;
		}

		public IOnline Online
		{
			get { return _online; }
		}

		public IProtocolManager ProtocolManager
		{
			get { return _protocolManager; }
		}

		public int MinOnlinecCycle
		{
			// Scales the device's minimum cycle by 1000 to the millisecond unit used by
			// MeasureCycle.
			get { return 1000 * _online.GetMinOnlineCycle(); }
		}

		private void ClearOldData()
		{
			_protocolManager.Protocol.ClearWithoutChannels();
			// Backdating by one cycle plus 1 ms makes the next read due at once: with a 1000 ms
			// cycle, last read is Now - 1001 ms, so last + 1000 < Now.
			_dateTimeLastRead = DateTime.Now.AddMilliseconds(-MeasureCycle - 1);
		}

		/// <summary>
		/// Compares the device's channels with the cached list position by position on name,
		/// precision and unit. Only when the count or any of these differs is the protocol cleared
		/// and its channels rebuilt, each taking its list position as Index. A DeviceException sets
		/// _configurationFailed instead of propagating; Start checks that flag.
		/// </summary>
		public void GetOnlineConfiguration(bool clear)
		{
            Log.Info(m => m("OnlineManager::GetOnlineConfiguration " + clear));
			_configurationFailed = false;

			try
			{
				var onlineChannels = _online.GetOnlineChannels();
				if (clear)
				{
					// Clears recorded rows but keeps channels, so the comparison below still
					// decides whether channels are rebuilt.
					ClearOldData();
				}
				var sameChannels = true;
                if(_onlineChannels.Count == onlineChannels.Count)
                {
				    for (int i = 0; i < onlineChannels.Count; i++)
				    {
					    if (_onlineChannels[i].Name != onlineChannels[i].Name)
					    {
						    sameChannels = false;
					    }
					    if (_onlineChannels[i].Precision != onlineChannels[i].Precision)
					    {
						    sameChannels = false;
					    }
					    if (_onlineChannels[i].Unit != onlineChannels[i].Unit)
					    {
						    sameChannels = false;
					    }
				    }
                }
                else
                {
				    sameChannels = false;
                }
				if (!sameChannels)
				{
					_protocolManager.Protocol.Clear();
					int index = 0;
					while (index < onlineChannels.Count)
					{
						IOnlineChannel currentChannel = onlineChannels[index];
						_protocolManager.Protocol.AddAvailableOnlineChannel
							(ch =>
								 {
									 ch.Precision = currentChannel.Precision;
									 ch.Unit = currentChannel.Unit;
									 ch.Name = currentChannel.Name;
									 ch.Index = index;
								 }
							);
						index += 1;
					}
					// The new list becomes the baseline for the next call; it is replaced only
					// when a difference was found.
					_onlineChannels = onlineChannels;
				}
				Log.Info(m => m("number of channels in protocol " + _protocolManager.Protocol.Channels.Count));
			}
			catch (DeviceException dex)
			{
				Log.Info(m => m("device exception " + dex.DeviceError));
				_configurationFailed = true;
			}
		}

		public void Start(bool clear)
		{
			// Same backdating as ClearOldData, so the first tick after Start reads immediately.
			_dateTimeLastRead = DateTime.Now.AddMilliseconds(- MeasureCycle - 1);
			_lastOnlineValues = null;
			DataLostState = false;
			GetOnlineConfiguration(clear);
			// On failure nothing is started: IsStarted stays false, no recorder exists, and a
			// later Stop returns early.
			if (_configurationFailed)
			{
				if (InstrumentError != null)
				{
					InstrumentError(this, EventArgs.Empty);
				}
				return;
			}
			OSPower.KeepWindowsAlive();
			_online.StartOnline();
			_timer.Start();
			_timeStart = DateTime.Now;
			IsStarted = true;
			// The recorder is opened last; until it exists ReadActualData returns false.
			_currentRecorder = _protocolManager.Protocol.StartRecording(false);
		}

		public void Stop()
		{
			// With no open recording, Stop does nothing, so a repeated Stop or a Stop after a
			// failed Start has no effect.
			if (_currentRecorder == null)
			{
				return;
			}

			OSPower.ResetAliveFlags();
			// Setting the loss time to MinValue first lets the following DataLostState = false
			// pass the one-minute hold at once.
			_timeLost = DateTime.MinValue;
			DataLostState = false;
			_online.StopOnline();
			_timer.Stop();
			_measurecount = 0;
			_timeStart = DateTime.Now;
			IsStarted = false;
			_currentRecorder.Dispose();
			_currentRecorder = null;
		}

		public int MeasureCycle
		{
			get { return _measureCycle; }
			set
			{
				// Zero or negative values are ignored silently and the previous cycle stays.
				if (value > 0)
				{
					_measureCycle = value;
				}
			}
		}
	
		public bool IsStarted{get; private set;}

		private void OnTimerTick(object sender, EventArgs e)
		{
			// A false read (not started, no recorder, device not ready, or a device error) stops
			// the session before InstrumentError is raised.
			if (! ReadActualData())
			{
				Stop();

				if (InstrumentError != null)
				{
					InstrumentError(this, EventArgs.Empty);
				}
			}
		}

		public void Dispose()
		{
			// Only the first Dispose calls Stop.
			if (!_disposed)
			{
				Stop();
			}

			_disposed = true;
		}

		/// <summary>
		/// Turning on is immediate: it records the loss time and raises DataLostStateChanged.
		/// Turning off takes effect only more than one minute after the last loss, so the flag
		/// stays on at least a minute; an earlier off request is dropped, and each later successful
		/// read asks again.
		/// </summary>
		public bool DataLostState
		{
			get { return _dataLostState; }
			private set
			{
				if (_dataLostState != value)
				{
					if (value)
					{
						_dataLostState = true;
						_timeLost = DateTime.Now;
						if (DataLostStateChanged != null)
						{
							DataLostStateChanged(this, EventArgs.Empty);
						}
					}
					else
					{
						if (_timeLost.AddMinutes(1) < DateTime.Now)
						{
							_dataLostState = false;
							if (DataLostStateChanged != null)
							{
								DataLostStateChanged(this, EventArgs.Empty);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns false to end the session, true otherwise. Example with a 1000 ms cycle, last
		/// read T and now T+3500: the last read moves to T+1000; the loop writes one row at T+1000
		/// with the previous values, then steps to T+2000 and T+3000 without rows; the fresh row
		/// gets time T+3000. No row is written for T+2000.
		/// </summary>
		private bool ReadActualData()
		{
			if (! IsStarted || _currentRecorder == null || !_online.IsOnlineReady()) 
			{
				return false; // no more reading, because instrument is disconnected or not online-ready
			}
			if (_dateTimeLastRead.AddMilliseconds(MeasureCycle) > DateTime.Now)
			{
				return true; // nothing to do
			}

			OSPower.KeepWindowsAlive();
			// if u have more than 1 measurecycle, repeat the last online reading for the 'lost' measure cycled
			_dateTimeLastRead = _dateTimeLastRead.AddMilliseconds(MeasureCycle);
			bool dataLost = false;
			while (_dateTimeLastRead.AddMilliseconds(MeasureCycle) < DateTime.Now)
			{
				if (_lastOnlineValues != null)
				{
					DataLostState = true;
					Log.Info("Measure cycle lost");
					if (!dataLost)
					{
						IMeasureDataRow measureDataRowLost = _currentRecorder.GetNewMeasureDataRow();
						// Subtracting the millisecond part truncates the timestamp to a whole
						// second; adding 0.5 before the int cast rounds the seconds since start.
						measureDataRowLost.DateTime = _dateTimeLastRead.AddMilliseconds(-_dateTimeLastRead.Millisecond);
						measureDataRowLost.SecondsSinceStarted = (int)((measureDataRowLost.DateTime - _timeStart).TotalSeconds + 0.5);
						ConvertOnlineValuesToMeasurement(measureDataRowLost, _lastOnlineValues);
						_currentRecorder.AddMeasureDataRow(measureDataRowLost);
					}
				}
				_dateTimeLastRead = _dateTimeLastRead.AddMilliseconds(MeasureCycle);

				dataLost = true;
			}

			// Subject to the one-minute hold in the setter, so the flag may stay on.
			DataLostState = false;

			IMeasureDataRow measureDataRow = _currentRecorder.GetNewMeasureDataRow();
			measureDataRow.DateTime = _dateTimeLastRead.AddMilliseconds(- _dateTimeLastRead.Millisecond);
			measureDataRow.SecondsSinceStarted = (int)((measureDataRow.DateTime - _timeStart).TotalSeconds + 0.5);
			try
			{
				_lastOnlineValues = _online.GetOnlineValues();
				// On a count mismatch the row is still recorded, but with empty values for every
				// channel.
				if (_lastOnlineValues.Count != _protocolManager.Protocol.AvailableOnlineChannels.Count)
				{
					Log.Info(m => m("Expected number of columns " + _protocolManager.Protocol.Channels.Count + " actual number of columns " + _lastOnlineValues.Count));
					HandleOnlineValueCountMismatch(measureDataRow);
				}
				else
				{
					ConvertOnlineValuesToMeasurement(measureDataRow, _lastOnlineValues);
				}
				_currentRecorder.AddMeasureDataRow(measureDataRow);
				_measurecount ++;
				_protocolManager.IsDirty = true;
			}
			catch (DeviceException ex)
			{
                // Only a DeviceException ends the session this way; other exceptions propagate to
                // the timer's caller.
                Log.Error("DeviceException " + ex.DeviceError);
                return false;
			}
			return true;
		}

		/// <summary>
		/// Each protocol channel takes the device value at the channel's own Index, not at the loop
		/// position. A null list or too short a list gives MeasError.empty, and value types other
		/// than float and string carry only their error. When the recorder returns no value object,
		/// that channel is left out of the row.
		/// </summary>
		private void ConvertOnlineValuesToMeasurement(IMeasureDataRow measureDataRow, List<IOnlineValue> onlineValues)
		{
            Log.Info(m => m("OnlineManager::ConvertOnlineValuesToMeasurement"));
			for (int channelIndex = 0; channelIndex < _protocolManager.Protocol.Channels.Count; channelIndex ++)
			{
				int nativeIndex = _protocolManager.Protocol.Channels[channelIndex].Index;
				IMeasureValue value = _currentRecorder.GetNewMeasureValue();
				if (value != null)
				{
					if (!(_protocolManager.Protocol.Channels[channelIndex] is IComputedChannel))
					{
					    if (onlineValues == null || onlineValues.Count <= nativeIndex)
						{
							value.MeasError = MeasError.empty;
						}
						else
						{
							value.MeasError = onlineValues[nativeIndex].MeasError;
							switch (onlineValues[nativeIndex].MeasValueType)
							{
								case MeasValueType.IsFloat:
									value.ValueAsFloat = onlineValues[nativeIndex].ValueAsFloat;
									break;
								case MeasValueType.IsString:
									value.ValueAsString = onlineValues[nativeIndex].ValueAsString;
									break;
							}
						}
						value.Channel = _protocolManager.Protocol.Channels[channelIndex];
					}
					else
					{
						// The recorder's value is replaced by one built from the row as filled so
						// far.
						value = ((IComputedChannel) _protocolManager.Protocol.Channels[channelIndex]).CreateValue(measureDataRow);
					}
					measureDataRow.AddMeasureValue(value);
				}
			}
		}

		/// <summary>
		/// One empty value per channel, computed ones included, keeps the row aligned with the
		/// channel layout when the device returns an unexpected count.
		/// </summary>
		private void HandleOnlineValueCountMismatch(IMeasureDataRow measureDataRow)
		{
			Log.Info(m => m("OnlineManager::HandleOnlineValueCountMismatch"));
			foreach (IChannel ch in _protocolManager.Protocol.Channels)
			{
				IMeasureValue value = _currentRecorder.GetNewMeasureValue();
				value.MeasError = MeasError.empty;
				value.Channel = ch;
				measureDataRow.MeasureValues.Add(value);
			}
		}
	}
}
