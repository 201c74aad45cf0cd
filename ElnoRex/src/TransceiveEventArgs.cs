using System;

namespace ElnoRex
{
    /// <summary>
    /// EventArgs-Klasse 
    /// </summary>
    public class TransceiveEventArgs : EventArgs
    {
        /// <summary>
        /// Standardkonstruktor mit leerer Nachricht.
        /// </summary>
        public TransceiveEventArgs()
        {
            this.Message = string.Empty;
        }

        /// <summary>
        /// Konstruktor zum Erzeugen von TransceiveEventArgs mit Nachricht.
        /// </summary>
        /// <param name="strMessage">Die Log-Nachricht.</param>
        public TransceiveEventArgs(string strMessage)
        {
            this.Message = strMessage;
        }

        /// <summary>
        /// Gibt die Log-Nachricht an.
        /// </summary>
        /// <sremarks>Readonly: No</sremarks>
        public string Message
        {
            set;
            get;
        }
    }
}
