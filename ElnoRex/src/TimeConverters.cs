using System;

namespace ElnoRex
{
    /// <summary>
    /// Zeitkonvertierungsklasse
    /// </summary>
    public class TimeConverters
    {
        /// <summary>
        /// Konvertierung von Filetime nach DateTime
        /// </summary>
        /// <param name="uTicks">Ticks zum 01.01.1601 in 100Ns-Einheiten</param>
        /// <returns>Entpechendes Datum</returns>
        public static DateTime FiletimeToDateTime(Int64 uTicks)
        {
            DateTime oDateTime = new DateTime(1601, 1, 1);
            TimeSpan ts = new TimeSpan(uTicks);
            oDateTime = oDateTime + ts;
            return oDateTime;
        }

        /// <summary>
        /// Konvertierung von DateTime nach Filetime
        /// </summary>
        /// <param name="dateTime">Das Datum z.B. zur Archivabelage</param>
        /// <returns>Der entsprechende Filetime-Wert
        /// </returns>
        /// <remarks>In 100 Nanosekundeneinheiten ab dem 01.01.1601</remarks>
        public static Int64 DateTimeToFiletime(DateTime dateTime)
        {
            DateTime oBase = new DateTime(1601, 1, 1);
            Int64 dde = dateTime.Ticks - oBase.Ticks;
            return dde;
        }
    }

}
