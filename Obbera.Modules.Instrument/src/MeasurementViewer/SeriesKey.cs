using System.Collections.Generic;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    /// <summary>
    /// Identifies a chart series: the channel's unique name and, for a limit line, its limit value.
    /// </summary>
    public struct SeriesKey
    {
        public readonly string ChannelName;
        public readonly float? LimitValue;

        public SeriesKey(ChannelEventArgs e)
        {
            ChannelName = e.Channel.UniqueName;
            var limit = e as LimitChannelEventArgs;
            LimitValue = limit != null && limit.LimitChanelsModel != null ? limit.LimitChanelsModel.LimitValue : (float?)null;
        }
    }

    public class SeriesKeyComparer : IEqualityComparer<SeriesKey>
    {
        public bool Equals(SeriesKey x, SeriesKey y)
        {
            return x.ChannelName == y.ChannelName && x.LimitValue == y.LimitValue;
        }

        public int GetHashCode(SeriesKey key)
        {
            return (key.ChannelName ?? string.Empty).GetHashCode() ^ key.LimitValue.GetHashCode();
        }
    }

    /// <summary>
    /// Two chart points are the same when they lie on the same channel at the same x value.
    /// </summary>
    public class SeriesPointComparer : IEqualityComparer<SeriesPoint>
    {
        public bool Equals(SeriesPoint x, SeriesPoint y)
        {
            if (x == null || y == null) return ReferenceEquals(x, y);
            return x.Channel == y.Channel && Equals(x.XValue, y.XValue);
        }

        public int GetHashCode(SeriesPoint point)
        {
            return (point.Channel ?? string.Empty).GetHashCode();
        }
    }
}
