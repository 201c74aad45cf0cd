/*
 * Reports whether a smoke test is running, from an environment variable.
 */
using System;

namespace Obbera.Base
{
    public class SmokeTest
    {
        /// <summary>
        /// Read on every access; only the exact, case-sensitive "true" counts, so unset gives
        /// false.
        /// </summary>
        public static bool IsRunning { get { return Environment.GetEnvironmentVariable("smoketest") == "true"; } }
    }
}
