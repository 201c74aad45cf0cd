/*
 * Hands out one ResourceManager for this assembly's embedded resources, creating it on the first
 * request and reusing it afterwards.
 */
using System;
using System.Resources;

namespace ElnoRex.Alneza
{
    class ResourceHandler
    {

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
                // Later calls return this cached static instance.
                _rm = new ResourceManager("ElnoRex.Alneza.ElnoRex.Alneza", typeof(ResourceHandler).Assembly);
                if (_rm == null)
                {
                    throw new Exception("ResourceManager is null");
                }
            }
            return _rm;
        }

        private static ResourceManager _rm;
    }
}
