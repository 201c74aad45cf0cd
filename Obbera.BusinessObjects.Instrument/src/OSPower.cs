/*
 * Keeps Windows from going to sleep or blanking the screen while an online measurement records
 * (SetThreadExecutionState); elsewhere there is nothing to keep awake.
 */
using System;
using System.Runtime.InteropServices;

namespace Obbera.BusinessObjects.Instrument
{
    internal static class OSPower
    {
        private const uint ES_CONTINUOUS = 0x80000000;
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;
        private const uint ES_DISPLAY_REQUIRED = 0x00000002;

        [DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(uint esFlags);

        public static void KeepWindowsAlive()
        {
            SetState(ES_SYSTEM_REQUIRED | ES_DISPLAY_REQUIRED);
        }

        public static void ResetAliveFlags()
        {
            SetState(ES_CONTINUOUS);
        }

        private static void SetState(uint flags)
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetThreadExecutionState(flags);
            }
        }
    }
}
