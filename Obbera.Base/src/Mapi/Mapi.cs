using System;
using System.Diagnostics;

namespace Obbera.Base.Mapi
{
    /// <summary>
    /// Opens a new mail in the user's mail program.
    /// </summary>
    public static class Mapi
    {
        /// <summary>
        /// False when no mail program could be started.
        /// </summary>
        public static bool mailto(string address)
        {
            try
            {
                Process.Start("mailto:" + address)?.Dispose();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
