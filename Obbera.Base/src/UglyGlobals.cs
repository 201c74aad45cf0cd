namespace Obbera.Base
{
    /// <summary>
    /// Process-wide switches set at start: smoke test (no dialogs; on when the environment
    /// variable smoketest is "true") and cleanup mode.
    /// </summary>
    public static class UglyGlobals
    {
        public static bool IsSmokeTestRunning { get; set; } = SmokeTest.IsRunning;

        public static bool IsCleanup { get; set; }
    }
}
