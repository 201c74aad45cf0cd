using System;
using System.Globalization;

namespace Obbera.Base
{
    public static class TimeSpanConverter
    {
        /// <summary>
        /// A duration as hours:minutes:seconds; the hours go on past 24, e.g. "49:05:00".
        /// </summary>
        public static string ToStringHHMMSS(TimeSpan span)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}:{2:00}", (int)span.TotalHours, span.Minutes, span.Seconds);
        }
    }
}
