/*
 * Holds the name, unit and decimal precision of one online channel for IOnlineChannel; a new
 * instance has an empty name, no unit and precision zero.
 */
using ElnoRex.Interfaces;
using Obbera.Library.Measurement;

namespace ElnoRex
{
    public class OnlineChannel : IOnlineChannel
    {
        public OnlineChannel()
        {
            Precision=0;
            Name=string.Empty;
            Unit=global::Obbera.Library.Measurement.Unit.NoUnit;
        }

        public string Name { get; set; }
        public Unit Unit { get; set; }
        public int Precision { get; set; }
    }
}
