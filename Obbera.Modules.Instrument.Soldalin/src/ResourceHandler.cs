/*
 * Holds the single ResourceManager for this assembly's embedded resources. GetResourceManager and
 * ResourceManagerInstance both return that same instance, which is created once.
 */
namespace Obbera.Modules.Instrument.Soldalin
{
    using System.Reflection;
    using System.Resources;

    internal static class ResourceHandler
    {
        private const string BaseName = "Obbera.Modules.Instrument.Soldalin.Obbera.Modules.Instrument.Soldalin";
        public static readonly ResourceManager ResourceManagerInstance = new ResourceManager(BaseName, Assembly.GetExecutingAssembly());

        public static ResourceManager GetResourceManager()
        {
            return ResourceManagerInstance;
        }
    }
}
