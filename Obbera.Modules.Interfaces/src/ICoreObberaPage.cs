namespace Obbera.Modules.Interfaces
{
    /// <summary>
    /// A page that the application's page module registers for the page manager.
    /// </summary>
    public interface ICoreObberaPage : IObberaPage
    {
    }
}
