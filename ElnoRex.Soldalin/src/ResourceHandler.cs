/*
 * Hands out one ResourceManager for this assembly's embedded resources, creating it on the first
 * call and reusing it afterwards; the private constructor leaves the static method as the only way
 * in.
 */
using System;
using System.Resources;
using Common.Logging;

namespace ElnoRex.Soldalin
{
    internal class ResourceHandler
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
				_rm =
					new ResourceManager("ElnoRex.Soldalin.ElnoRex.Soldalin",
                        typeof(ResourceHandler).Assembly);

                if (_rm == null)
                {
                    throw new System.Exception("ResourceManager is null");
                }
            }
            return _rm;
        }

        private static ResourceManager _rm;
    }

}
