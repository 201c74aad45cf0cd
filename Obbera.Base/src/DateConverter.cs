using System;

namespace Obbera.Base
{
    /// <summary>
    /// Converts time specifiers from UTC base to DateTime.
    /// </summary>
    public class DateConverter
    {
        /// <summary>
        /// Converts a time specified in ticks from 1601 to DateTime.
        /// </summary>
        /// <param name="ticks"></param>
        /// <returns></returns>
        public static DateTime From1601(long ticks)
        {
            //create Win UTC zero
            DateTime zero = new DateTime(1601, 1, 1);
            //create delta timespan
            TimeSpan span = new TimeSpan(ticks);
            //add delta timespan
            zero = zero + span;
            return zero;
        }
        /// <summary>
        /// Convert standard .Net DateTime UTS-1601, 100ns ticks
        /// </summary>
        /// <returns>uint Array with 2 elements</returns>
        public static uint[] From1601(DateTime localDate)
        {
            uint[] dival = new uint[2];
            DateTime utcDate = localDate.ToUniversalTime()+ new TimeSpan(localDate.Ticks - localDate.ToUniversalTime().Ticks);
            long ft = utcDate.ToFileTimeUtc();
            dival[0] = (uint)(ft >> 32);
            dival[1] = (uint)(ft & 0xffffffff);
            return dival;
        }
        
        /// <summary>
        /// Converts a time specified in seconds since 1.1.1980 to DateTime.
        /// </summary>
        /// <param name="iSeconds"></param>
        /// <returns></returns>
        public static DateTime From1980(int iSeconds)
        {
            //create Win UTC zero
            DateTime zero = new DateTime(1980, 1, 1, 0, 0, 0);
            //create delta timespan
            TimeSpan span = new TimeSpan(10L*1000*1000*iSeconds);
            //add delta timespan
            DateTime dtRes = zero + span;
            return dtRes;
        }
    }
}
