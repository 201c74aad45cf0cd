/*
 * Describes a measurement protocol: metadata, channels, rows of measure values, optional
 * information and extra parameters, with start and stop events. Channels can be added, inserted or
 * replaced. Recording runs through the recorder that StartRecording returns. ICommentable, which
 * rows and values also implement, supplies the comment text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Obbera.BusinessObjects.Measurement.Interfaces
{
  public interface IProtocol : ICommentable
  {
    IDictionary<string, object> ExtraMeasurementParameters { get; }
    IOptionalInformations OptionalInformations { get; }

    string Name { get; set; }
    string Instrument { get; set; }
    string SerialNumber { get; set; }
    DateTime StartTime { get; set; }
    DateTime EndTime { get; set; }
    int Cycle { get; set; }
    bool IsMeasuring { get; }

    event EventHandler Started;
    event EventHandler Stopped;

    void Clear();
    void ClearWithoutChannels();
    bool AreComputedChannelsChanged { get; set; }
    bool AreCommentsDirty { get; set; }
    
    ObservableCollection<IChannel> Channels { get; }
    ObservableCollection<IChannel> AvailableOnlineChannels { get; set; }
    ObservableCollection<IMeasureDataRow> MeasureDataRows { get; }
    /// <summary>
    /// Gives a per-channel collection of values, separate from the row-based MeasureDataRows.
    /// </summary>
    ObservableCollection<IMeasureValue> GetObservableFor(IChannel channel);

    IMeasureDataRow CreateNewMeasureDataRow();
    IChannel AddAvailableOnlineChannel(IChannel channel);
    IChannel AddAvailableOnlineChannel(Action<IChannel> action);
    
    IChannel CreateNewChannel();
    IChannel AddChannel(IChannel channel);
    /// <summary>
    /// This overload takes an Action&lt;IChannel&gt; instead of an instance, so the caller
    /// configures the channel through a callback.
    /// </summary>
    IChannel AddChannel(Action<IChannel> action);
    IChannel InsertChannel(int index, IChannel channel);
    IChannel UpdateChannel(IChannel oldChannel, IChannel newChannel);

    void RemoveChannelWithMeasurementData(IChannel channelToRemove);
    /// <summary>
    /// The returned recorder is IDisposable and should be disposed when recording ends;
    /// replayPersistedProtocol defaults to false.
    /// </summary>
    IProtocolRecorder StartRecording(bool replayPersistedProtocol = false);
    float ComputeMeanValue(int column);
    float ComputePPDValue(float pmv);
  }

  public interface ICommentable
  {
    string Comment { get; set; }
  }
}
