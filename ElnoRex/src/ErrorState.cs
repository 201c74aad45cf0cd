namespace ElnoRex
{
    /// <summary>
    ///	Beschreibt den derzeitigen Fehlerstatus eines Messgerätes
    /// </summary>
    public struct ErrorState
    {
        /// <summary>
        ///	Das Subsystem, in dem der letzte Fehler
        ///	aufgetreten ist.
        /// </summary>
        public int SubSystemID;
        /// <summary>
        ///	Fehlercode des bisher letzten aufgetretenen Fehlers
        ///	Bei Rückgabe 0, kein Fehler.
        /// </summary>
        public int Number;
        /// <summary>
        /// Aus der Systembibliothek gelesener Fehlertext
        ///	zum Fehlercode.
        /// </summary>
        public string Text;
    }
}
