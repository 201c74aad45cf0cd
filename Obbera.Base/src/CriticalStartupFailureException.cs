/*
 * Exception a startup task throws to make StartupTaskRunner stop and rethrow instead of logging
 * and continuing.
 */
using System;

namespace Obbera.Base
{
    [Serializable]
    public class CriticalStartupFailureException : Exception
    {
        public CriticalStartupFailureException(string message) : base(message)
        {
            
        }

        public CriticalStartupFailureException(string message, Exception inner) : base(message, inner)
        {
            
        }
    }
}
