using System;
using System.Resources;
using System.Reflection;

namespace Obbera.Modules
{
    class ResourceHandler
    {
        private static ResourceManager _rm;

        static ResourceHandler()
        {
        }

        /// <summary>
        /// private constructor to force access via static methods
        /// </summary>
        private ResourceHandler()
        {
            _rm = null;
        }

        /// <summary>
        /// returns the resource manager for obbera modules
        /// </summary>
        /// <returns>instance of resource manager</returns>
        public static ResourceManager GetResourceManager()
        {
            if (_rm == null)
            {
                _rm = new ResourceManager("Obbera.Modules.Obbera.Modules", Assembly.GetExecutingAssembly());
                if (_rm == null)
                {
                    throw new Exception("ResourceManager is null");
                }
            }
            return _rm;
        }
    }
}
