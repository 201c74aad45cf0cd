/*
 * Holds one measurement protocol: its channels, the rows recorded for them and header data such as
 * name, instrument and time span. A channel's column is its position in Channels, so each row's
 * value for a channel is read as row[index]. Rows come in only through the Recorder that
 * StartRecording returns, which raises Started, feeds rows to Add and raises Stopped when
 * disposed. Per-channel value collections are built on first request and then kept current by Add
 * and by the channel update and removal methods. Comments set on channels mark the protocol
 * through AreCommentsDirty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.BusinessObjects.Measurement.Interfaces.ComputedChannel;

namespace Obbera.BusinessObjects.Measurement
{
	public class Protocol : IProtocol, ICommentable
	{
		private readonly IDictionary<string, object> _extraMeasurementParameters = new Dictionary<string, object>();
		private readonly IOptionalInformations _optionalInformations = new OptionalInformations();
		private readonly ObservableCollection<IChannel> _channels = new ObservableCollection<IChannel>();
		/// <summary>
		/// Not readonly because the AvailableOnlineChannels setter can replace it; Clear empties
		/// whichever collection is assigned at that time.
		/// </summary>
		private ObservableCollection<IChannel> _availableOnlineChannels = new ObservableCollection<IChannel>();
		private readonly ObservableCollection<IMeasureDataRow> _measureDataRows = new ObservableCollection<IMeasureDataRow>();
		/// <summary>
		/// Cache of GetObservableFor results, keyed by channel; Add appends to every entry, so an
		/// entry stays current only while its channel keeps the same position in _channels.
		/// </summary>
		private readonly Dictionary<IChannel, ObservableCollection<IMeasureValue>> _observables = new Dictionary<IChannel, ObservableCollection<IMeasureValue>>();

		public Protocol()
		{
			Comment = string.Empty;
			// Start at the extremes so the first row passed to Add sets both bounds, e.g. a single
			// row at 10:00 gives StartTime = EndTime = 10:00; ClearWithoutChannels restores these
			// values.
			StartTime = DateTime.MaxValue;
			EndTime = DateTime.MinValue;
			// Only channels that arrive as NewItems of this collection get the handler, so any
			// channel added by Add, Insert or index assignment has its comments tracked.
			_channels.CollectionChanged += (s, e) =>
			{
				if (e.NewItems != null) foreach (IChannel channel in e.NewItems) channel.CommentChanged += OnValueCommented;
			};
		}

		/// <summary>A value of one of the channels got a comment (the comment editor sets it).</summary>
		private void OnValueCommented(object sender, EventArgs e)
		{
			AreCommentsDirty = true;
		}

		public IDictionary<string, object> ExtraMeasurementParameters { get { return _extraMeasurementParameters; } }
		public IOptionalInformations OptionalInformations { get { return _optionalInformations; } }
		public string Name { get; set; }
		public string Instrument { get; set; }
		public string SerialNumber { get; set; }
		public DateTime StartTime { get; set; }
		public DateTime EndTime { get; set; }
		public int Cycle { get; set; }
		public bool IsMeasuring { get; private set; }
		public string Comment { get; set; }
		public bool AreComputedChannelsChanged { get; set; }
		public bool AreCommentsDirty { get; set; }

		public event EventHandler Started;
		public event EventHandler Stopped;

		public ObservableCollection<IChannel> Channels { get { return _channels; } }
		public ObservableCollection<IChannel> AvailableOnlineChannels
		{
			get { return _availableOnlineChannels; }
			set { _availableOnlineChannels = value; }
		}
		public ObservableCollection<IMeasureDataRow> MeasureDataRows { get { return _measureDataRows; } }

		public void Clear()
		{
			_channels.Clear();
			_availableOnlineChannels.Clear();
			// Clear empties both channel lists and then the data; ClearWithoutChannels keeps the
			// channel definitions and resets rows, cache and time span.
			ClearWithoutChannels();
		}

		public void ClearWithoutChannels()
		{
			_measureDataRows.Clear();
			_observables.Clear();
			StartTime = DateTime.MaxValue;
			EndTime = DateTime.MinValue;
		}

		/// <summary>The values of one channel, kept up to date while rows are recorded.</summary>
		public ObservableCollection<IMeasureValue> GetObservableFor(IChannel channel)
		{
			ObservableCollection<IMeasureValue> values;
			if (!_observables.TryGetValue(channel, out values))
			{
				// The channel's position is the column read from every row, e.g. the third channel
				// reads row[2]; the result is cached, so later rows reach it through Add.
				int index = _channels.IndexOf(channel);
				// Null values are left out, the same rule Add follows, so the collection holds
				// only the values that exist.
				values = new ObservableCollection<IMeasureValue>(_measureDataRows.Select(r => r[index]).Where(v => v != null));
				_observables[channel] = values;
			}
			return values;
		}

		public IMeasureDataRow CreateNewMeasureDataRow()
		{
			return new MeasureDataRow();
		}

		public IChannel CreateNewChannel()
		{
			return new Channel();
		}

		public IChannel AddAvailableOnlineChannel(IChannel channel)
		{
			// A channel equal to one already listed is still added, with "(1)" appended to its
			// name.
			if (_availableOnlineChannels.Any(c => c.Equals(channel)))
			{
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

		public IChannel AddChannel(IChannel channel)
		{
			// Set before the duplicate check, so even an equal computed channel that is not added
			// marks the computed channels as changed.
			if (channel is IComputedChannel) AreComputedChannelsChanged = true;
			var alreadyExistingChannel = _channels.FirstOrDefault(c => c.Equals(channel));
			// The existing equal instance is returned in place of the argument, so callers should
			// go on with the returned channel.
			if (alreadyExistingChannel != null) return alreadyExistingChannel;
			_channels.Add(channel);
			return channel;
		}

		public IChannel AddChannel(Action<IChannel> action)
		{
			var channel = new Channel();
			action(channel);
			return AddChannel(channel);
		}

		public IChannel InsertChannel(int index, IChannel channel)
		{
			// Inserts at the given position without the Equals check that AddChannel makes.
			_channels.Insert(index, channel);
			return channel;
		}

		public IChannel UpdateChannel(IChannel oldChannel, IChannel newChannel)
		{
			int index = _channels.IndexOf(oldChannel);
			// An old channel that is not present makes this behave like AddChannel with the new
			// one.
			if (index < 0) return AddChannel(newChannel);
			_channels[index] = newChannel;
			// The old channel's cached values are dropped; the new channel gets its own cache
			// entry on its first GetObservableFor call.
			_observables.Remove(oldChannel);
			return newChannel;
		}

		public void RemoveChannelWithMeasurementData(IChannel channelToRemove)
		{
			// The cache entry is dropped only when the channel was found and its column removed.
			if (RemoveColumn(_channels, _measureDataRows, channelToRemove)) _observables.Remove(channelToRemove);
		}

		/// <summary>Removes a channel and its value from each row, by the channel's index (the merged protocol does the same).</summary>
		internal static bool RemoveColumn(IList<IChannel> channels, IEnumerable<IMeasureDataRow> rows, IChannel channelToRemove)
		{
			// Works on positions: the channel's index is the column removed from every row, and
			// rows with fewer values than that are left as they are.
			int index = channels.IndexOf(channelToRemove);
			if (index < 0) return false;
			foreach (var row in rows)
			{
				if (index < row.MeasureValues.Count) row.MeasureValues.Remove(row[index]);
			}
			channels.RemoveAt(index);
			return true;
		}

		public IProtocolRecorder StartRecording(bool replayPersistedProtocol = false)
		{
			// A replay of a saved protocol records rows without counting as measuring, so
			// IsMeasuring stays false; Started is raised in both cases.
			IsMeasuring = !replayPersistedProtocol;
			if (Started != null) Started(this, EventArgs.Empty);
			// The caller must dispose the recorder, usually with using, to end measuring and raise
			// Stopped.
			return new Recorder(this);
		}

		/// <summary>Mean of the valid values of a column; NaN when the column has none.</summary>
		public float ComputeMeanValue(int column)
		{
			// Only valid float values that are not NaN count; for example 2.0, an invalid value
			// and 4.0 give (2.0 + 4.0) / 2 = 3.0, and a column with no such value gives NaN.
			var values = _measureDataRows
				.Select(r => r[column])
				.Where(v => v != null && v.MeasError == MeasError.valid && v.MeasValueType == MeasValueType.IsFloat && !float.IsNaN(v.ValueAsFloat))
				.Select(v => (double)v.ValueAsFloat)
				.ToList();
			return values.Count == 0 ? float.NaN : (float)values.Average();
		}

		/// <summary>Predicted percentage of dissatisfied for a PMV (ISO 7730).</summary>
		public float ComputePPDValue(float pmv)
		{
			// The result falls to its minimum of 5 at pmv 0 (100 - 95·e^0) and is the same for pmv
			// and -pmv; pmv 1 gives 100 - 95·e^-0.25143, about 26.1.
			return (float)(100 - 95 * Math.Exp(-0.03353 * Math.Pow(pmv, 4) - 0.2179 * Math.Pow(pmv, 2)));
		}

		private void Add(IMeasureDataRow row)
		{
			// The time span widens only outward, so rows may arrive in any order.
			if (row.DateTime < StartTime) StartTime = row.DateTime;
			if (row.DateTime > EndTime) EndTime = row.DateTime;
			_measureDataRows.Add(row);
			foreach (var observable in _observables)
			{
				// Each cached channel's column is looked up again for every row, and null values
				// are skipped as in GetObservableFor.
				var value = row[_channels.IndexOf(observable.Key)];
				if (value != null) observable.Value.Add(value);
			}
		}

		private sealed class Recorder : IProtocolRecorder
		{
			private readonly Protocol _protocol;

			public Recorder(Protocol protocol)
			{
				_protocol = protocol;
			}

			public IMeasureDataRow GetNewMeasureDataRow() { return _protocol.CreateNewMeasureDataRow(); }
			public IMeasureValue GetNewMeasureValue() { return new MeasureValue(); }
			public void AddMeasureDataRow(IMeasureDataRow measureDataRow) { _protocol.Add(measureDataRow); }

			/// <summary>
			/// Ends measuring and raises Stopped on the protocol, so disposing the recorder closes
			/// what StartRecording opened.
			/// </summary>
			public void Dispose()
			{
				_protocol.IsMeasuring = false;
				if (_protocol.Stopped != null) _protocol.Stopped(_protocol, EventArgs.Empty);
			}
		}
	}
}
