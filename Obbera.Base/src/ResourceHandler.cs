/*
 * Lazily creates and caches one ResourceManager for this assembly's Obbera.Base.ObberaBase
 * resources.
 */
using System;
using System.Resources;

namespace Obbera.Base
{
    /// <summary>
    /// Summary description for ResourceHandler.
    /// </summary>
    internal class ResourceHandler
    {
        private static ResourceManager _rm;

        static ResourceHandler()
        {
        }

        private ResourceHandler()
        {
            _rm = null;
        
        }

        public static ResourceManager GetResourceManager()
        {
            if (_rm == null)
            {
                // The constructor does not check that the resources exist; a missing resource set
                // shows up only when a value is first looked up.
                _rm = new ResourceManager("Obbera.Base.ObberaBase", typeof(ResourceHandler).Assembly);
                if (_rm == null)
                    throw new Exception("ResourceManager is null");
            }
          
            return _rm;
        }
    }
}
