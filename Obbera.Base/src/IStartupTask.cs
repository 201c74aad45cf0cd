namespace Obbera.Base
{
    /// <summary>
    /// A task the StartupTaskRunner runs once the main window is loaded.
    /// </summary>
    public interface IStartupTask
    {
        void Run();
    }
}
