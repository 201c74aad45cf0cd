/*
 * Creates one shared ResourceManager for the archive module's resources on first request and
 * returns that instance to every later caller. The private constructor keeps the class from being
 * instantiated.
 */
using System.Resources;

namespace Obbera.Modules.Archive
{
    internal class ResourceHandler
    {
        private static ResourceManager _rm;

        private ResourceHandler()
        {
            _rm = null;
        }

        public static ResourceManager GetResourceManager()
        {
            if (_rm == null)
            {
                _rm = new ResourceManager("Obbera.Modules.Archive.Obbera.Modules.Archive", typeof(ResourceHandler).Assembly);
                if (_rm == null)
                {
                    throw new System.Exception("ResourceManager is null");
                }
            }
            return _rm;
        }
    }
}
