/*
 * Hands out one shared ResourceManager for this assembly's resources. It is created on the first
 * call to GetResourceManager and reused afterwards, and the private constructor keeps the class
 * from being instantiated.
 */
using System.Resources;

namespace Obbera.Modules.ProgramSettings
{
    /// <summary>
    /// The resources of the settings pages.
    /// </summary>
    internal class ResourceHandler
    {
        private static ResourceManager _rm;

        private ResourceHandler()
        {
        }

        public static ResourceManager GetResourceManager()
        {
            if (_rm == null)
            {
                _rm = new ResourceManager("Obbera.Modules.ProgramSettings.Obbera.Modules.ProgramSettings", typeof(ResourceHandler).Assembly);
            }
            return _rm;
        }
    }
}
