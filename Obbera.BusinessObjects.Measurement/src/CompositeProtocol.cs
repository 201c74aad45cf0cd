/*
 * Combines several already recorded protocols into one protocol that cannot record. MergeProtocols
 * is the entry point. It seeds the channel list from the first protocol. It folds each header into
 * accumulating setters: joined instrument and serial lists, earliest start and latest end. It
 * aligns every further protocol's channels and rows to a growing merged channel order. It then
 * replays all rows through an internal Protocol's recorder between the Started and Stopped events,
 * and that internal protocol also backs the per-channel observables.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel;

#endregion

namespace Obbera.BusinessObjects.Measurement
{
	public class CompositeProtocol : IProtocol, ICommentable
	{
		private readonly IDictionary<string, object> extraMeasurementParameters = new Dictionary<string, object>();
		private readonly IOptionalInformations _optionalInformations = new OptionalInformations();
		private string _instrument;
		private string _serialNumber;
		private DateTime _startTime = DateTime.MaxValue;
		private DateTime _endTime = DateTime.MinValue;
		private int _cycle;
		private string _comment = string.Empty;
		private readonly ObservableCollection<IChannel> _channels = new ObservableCollection<IChannel>();

		/// <summary>
		/// Only filled through AddAvailableOnlineChannel or replaced through the setter; merging
		/// does not touch it.
		/// </summary>
		private ObservableCollection<IChannel> _availableOnlineChannels = new ObservableCollection<IChannel>();
		private readonly ObservableCollection<IMeasureDataRow> _measureDataRows = new ObservableCollection<IMeasureDataRow>();
		/// <summary>
		/// Receives the merged channels and rows during MergeProtocols so GetObservableFor can
		/// serve per-channel value series.
		/// </summary>
		private readonly Protocol _internalProtocol = new Protocol();

		#region IProtocol

		internal void MergeProtocols(params IProtocol[] protocols)
		{
			// A single protocol is rejected with InvalidOperationException; merging needs at least
			// two.
			if (protocols.Length <= 1) throw new InvalidOperationException("The composite protocol can only be used if you have more than one protocol to handle");
			InitialProtocolSetup(protocols[0]);
			foreach (var protocol in protocols) SetHeaderData(protocol);

			// The range is only recorded when the values differ and neither is NaN, e.g. 0.95 and
			// 0.97 give "0.95 - 0.97".
			float greatestEmissivity = protocols.Max(p => p.OptionalInformations.Emissivity);
			float lowestEmissivity = protocols.Min(p => p.OptionalInformations.Emissivity);
			if (greatestEmissivity != lowestEmissivity && !float.IsNaN(greatestEmissivity)
				&& !float.IsNaN(lowestEmissivity))
				_optionalInformations.EmissivityRange = string.Format("{0:F2} - {1:F2}", lowestEmissivity, greatestEmissivity);
			foreach (var row in protocols[0].MeasureDataRows) _measureDataRows.Add(row);
			// Each protocol is stratified before its own rows are appended, so the sparse padding
			// for its new channels only reaches rows of earlier protocols.
			foreach (var protocol in protocols.Skip(1))
			{
				StratifyProtocolRelativeToMerged(protocol);
				foreach (var row in protocol.MeasureDataRows) _measureDataRows.Add(row);
			}
			// The rows were only needed as a working set for stratification;
			// ConsumeDataIntoMeasureRows adds them again below.
			_measureDataRows.Clear();

			foreach (var channel in _channels)
			{
				_internalProtocol.AddChannel(channel);
			}

			RaiseStartRecordingEvent();
			ConsumeDataIntoMeasureRows(protocols);
			RaiseEndRecordingEvent();
		}

		public IDictionary<string, object> ExtraMeasurementParameters
		{
			get { return extraMeasurementParameters; }
		}

		public IOptionalInformations OptionalInformations
		{
			get { return _optionalInformations; }
		}

		public string Name { get; set; }

		public string Instrument
		{
			get { return _instrument; }
			set
			{
				// The first value is taken as is; later values are appended with ", " unless
				// already contained as a substring, e.g. "X" then "Y" then "X" gives "X, Y".
				if (_instrument == null) _instrument = value;
				else
				{
					if(!_instrument.Contains(value)) _instrument += ", " + value;
				}
			}
		}

		public int Cycle
		{
			get { return _cycle; }
			set { _cycle = value; }
		}

		public string SerialNumber
		{
			get { return _serialNumber; }
			set
			{
				if (_serialNumber == null) _serialNumber = value;
				else
				{
					if (!_serialNumber.Contains(value)) _serialNumber += ", " + value;
				}
			}
		}

		public DateTime StartTime
		{
			get { return _startTime; }
			set
			{
				// Starting from DateTime.MaxValue, this keeps the earliest time ever assigned;
				// later values are ignored.
				if (value < _startTime) _startTime = value;
			}
		}

		public DateTime EndTime
		{
			get { return _endTime; }
			set
			{
				// Starting from DateTime.MinValue, this keeps the latest time ever assigned.
				if (value > EndTime) _endTime = value;
			}
		}

		public bool IsMeasuring
		{
			get { return false; }
		}

		public event EventHandler Started;
		public event EventHandler Stopped;

		public bool AreCommentsDirty { get; set; }

		public void Clear()
		{
			_channels.Clear();
			_availableOnlineChannels.Clear();
			ClearWithoutChannels();
		}

		/// <summary>
		/// Keeps the channel definitions but drops rows and the internal protocol's data.
		/// </summary>
		public void ClearWithoutChannels()
		{
			_measureDataRows.Clear();
			_internalProtocol.Clear();
		}

		public string Comment
		{
			get { return _comment; }
			set
			{
				// A blank comment is replaced; a non-blank one gets ", " plus the new value
				// appended.
				_comment = !string.IsNullOrWhiteSpace(_comment) ? _comment += ", " + value : value;
			}
		}

		public ObservableCollection<IChannel> Channels
		{
			get { return _channels; }
		}

		public ObservableCollection<IChannel> AvailableOnlineChannels
		{
			get { return _availableOnlineChannels; }
			set { _availableOnlineChannels = value; }
		}

		public ObservableCollection<IMeasureDataRow> MeasureDataRows
		{
			get { return _measureDataRows; }
		}

		public IChannel CreateNewChannel()
		{
			return new Channel();
		}

		public IMeasureDataRow CreateNewMeasureDataRow()
		{
			return new MeasureDataRow();
		}


		public IChannel AddChannel(IChannel channel)
		{
			// The computed flag is set even when an equal channel already exists and nothing is
			// added.
			if (channel is IComputedChannel) AreComputedChannelsChanged = true;
			var alreadyExistingChannel = _channels.FirstOrDefault(c => c.Equals(channel));
			// An equal channel is never added twice; the existing instance is returned instead.
			if (alreadyExistingChannel != null) return alreadyExistingChannel;
			_channels.Add(channel);
			return channel;
		}

		public IChannel AddAvailableOnlineChannel(IChannel channel)
		{
			var alreadyExistingChannel = _availableOnlineChannels.FirstOrDefault(c => c.Equals(channel));
			if (alreadyExistingChannel != null)
			{
				// Duplicates are still added, with "(1)" appended to the incoming channel's name.
				channel.Name += "(1)";
			}
			_availableOnlineChannels.Add(channel);
			return channel;
		}

		public IChannel AddAvailableOnlineChannel(Action<IChannel> action)
		{
			var channel = new Channel();
			action(channel);
			return AddAvailableOnlineChannel(channel);
		}
		IChannel IProtocol.AddChannel(Action<IChannel> action)
		{
			Channel channel = new Channel();
			action(channel);
			return AddChannel(channel);
		}

		private void SetHeaderData(IProtocol protocol)
		{
			Instrument = protocol.Instrument;
			SerialNumber = protocol.SerialNumber;
			StartTime = protocol.StartTime;
			EndTime = protocol.EndTime;
			_optionalInformations.SetAllValues(protocol.OptionalInformations.GetAllValues());
		}

		public void RemoveChannelWithMeasurementData(IChannel channelToRemove)
		{
			Protocol.RemoveColumn(_channels, _measureDataRows, channelToRemove);
		}

		private void StratifyProtocolRelativeToMerged(IProtocol protocol)
		{
			// Pairs every channel with its index in the merged list and in the incoming protocol,
			// -1 where absent. Distinct removes the duplicate entries for channels found in both.
			// SingleOrDefault throws if either side holds two equal channels. Example: merged
			// [A,B], incoming [B,C] gives A(0,-1), B(1,0), C(-1,1).
			var mergerLookupTableList = Channels
				.Select(ChannelIndexTuple)
				.Select(chn => new { chn, newProtocolChannel = protocol.Channels.Select(ChannelIndexTuple).SingleOrDefault(c => c.Item2.Equals(chn.Item2)) })
				.Select(a => new { Channel = a.chn.Item2, OldProtocolindex = a.chn.Item1, NewProtocolIndex = a.newProtocolChannel != null ? a.newProtocolChannel.Item1 : -1 })
				.Concat(protocol.Channels
					.Select(ChannelIndexTuple)
					.Select(chn => new { chn, oldProtocolChannel = this.Channels.Select(ChannelIndexTuple).SingleOrDefault(c => c.Item2.Equals(chn.Item2)) })
					.Select(a => new { Channel = a.chn.Item2, OldProtocolindex = a.oldProtocolChannel != null ? a.oldProtocolChannel.Item1 : -1, NewProtocolIndex = a.chn.Item1 }))
				.Distinct()
				.ToList();
			
			List<Action<IMeasureDataRow>> mergeWithTwoProtocols = new List<Action<IMeasureDataRow>>();
			List<Action<IMeasureDataRow>> mergeOnlyWithNewProtocol = new List<Action<IMeasureDataRow>>();

			// Channels only in the incoming protocol are appended; in the example C becomes index
			// 2 and every earlier row gets a sparse measure at 2.
			foreach (var channel in mergerLookupTableList.Where(chn => chn.OldProtocolindex == -1))
			{
				_channels.Add(channel.Channel);
				var sparseIndex = _channels.Count - 1;
				mergeWithTwoProtocols.Add(mr => mr.AddSparseMeasure(sparseIndex));
			}

			// the values of the new protocol are put into the merged channel order, a missing channel gets a sparse value
			var newProtocolIndexes = _channels.Select(c => mergerLookupTableList.Where(chn => chn.NewProtocolIndex != -1 && chn.Channel.Equals(c)).Select(chn => chn.NewProtocolIndex).DefaultIfEmpty(-1).First()).ToList();
			mergeOnlyWithNewProtocol.Add(mr =>
			{
				var values = mr.MeasureValues.ToList();
				mr.MeasureValues.Clear();
				for (int i = 0; i < newProtocolIndexes.Count; i++)
				{
					// In the example the indexes are [-1,0,1], so incoming values [b,c] become
					// [null,b,c], each value re-pointed to its merged channel.
					var value = newProtocolIndexes[i] == -1 ? null : values[newProtocolIndexes[i]];
					if (value != null) value.Channel = _channels[i];
					mr.MeasureValues.Add(value);
				}
			});
			
			foreach (var r in MeasureDataRows)
				mergeWithTwoProtocols.ForEach(a => a(r));
			foreach (var r in protocol.MeasureDataRows)
				mergeOnlyWithNewProtocol.ForEach(a => a(r));
		}

		private void InitialProtocolSetup(IProtocol protocol)
		{
			foreach(IChannel ch in protocol.Channels)
			{
				_channels.Add(ch);
			}
		}

		/// <summary>
		/// Matches the Select overload that passes the element index.
		/// </summary>
		private static Tuple<int, IChannel> ChannelIndexTuple(IChannel channel, int index)
		{
			return Tuple.Create(index, channel);	
		}

		ObservableCollection<IMeasureValue> IProtocol.GetObservableFor(IChannel channel)
		{
			return _internalProtocol.GetObservableFor(channel);
		}
		IProtocolRecorder IProtocol.StartRecording(bool replayPersistedProtocol)
		{
			throw new NotImplementedException("This kind of protocol cannot record");
		}

		private void RaiseEndRecordingEvent()
		{
			if(Stopped != null)Stopped(this,EventArgs.Empty);
		}

		private void RaiseStartRecordingEvent()
		{
			if (Started != null) Started(this, EventArgs.Empty);
		}


		private void ConsumeDataIntoMeasureRows(IEnumerable<IProtocol> protocols)
		{
			IProtocolRecorder recorder = _internalProtocol.StartRecording(false);
			foreach (IProtocol protocol in protocols)
			{
				foreach (IMeasureDataRow row in protocol.MeasureDataRows)
				{
					TimeSpan diff = row.DateTime - StartTime;
					// Rounded to the nearest second from the earliest start, e.g. 12.6 s gives 13.
					row.SecondsSinceStarted = (int)(diff.TotalSeconds+0.5);
					_measureDataRows.Add(row);
					recorder.AddMeasureDataRow(row);
				}
			}
			// Disposing closes the recording after every protocol's rows have been fed in.
			recorder.Dispose();
		}

		#endregion

		public bool AreComputedChannelsChanged { get; set; }
		public float ComputeMeanValue(int column)
		{
			throw new NotImplementedException();
		}
		public float ComputePPDValue(float pmv)
		{
			throw new NotImplementedException();
		}

		public IChannel InsertChannel(int index, IChannel channel)
		{
			throw new NotImplementedException();
		}

		public IChannel UpdateChannel(IChannel oldChannel, IChannel newChannel)
		{
			int index = _channels.IndexOf(oldChannel);
			// An unknown old channel falls back to AddChannel, which may return an existing equal
			// channel.
			if (index < 0) return AddChannel(newChannel);
			// Replaces in place so the position stays the same; measure rows are not changed.
			_channels[index] = newChannel;
			return newChannel;
		}
	}
}
