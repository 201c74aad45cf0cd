namespace Obbera.Base
{
    /// <summary>
    /// Checks texts that are sent to an instrument.
    /// </summary>
    public static class CharsetChecker
    {
        /// <summary>
        /// The instrument printers print the printable characters of Latin-1 only.
        /// </summary>
        public static bool IsPrintableWithObberaPrinters(string text)
        {
            if (text == null) return true;
            foreach (char c in text)
            {
                if (c < 0x20 || (c > 0x7E && c < 0xA0) || c > 0xFF) return false;
            }
            return true;
        }

        /// <summary>
        /// A device password consists of ASCII letters and digits.
        /// </summary>
        public static bool IsValidDevicePassword(string password)
        {
            if (password == null) return false;
            foreach (char c in password)
            {
                if (!((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z'))) return false;
            }
            return true;
        }
    }
}
