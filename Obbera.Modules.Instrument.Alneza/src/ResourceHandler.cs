/*
 * Supplies one lazily created ResourceManager for this assembly's embedded strings, shared by
 * every caller, including the refrigerant page's base constructor.
 */
using System;
using System.Resources;

namespace Obbera.Modules.Instrument.Alneza
{
    internal class ResourceHandler
    {
        private static ResourceManager _rm = null;

        // private constructor to prevent instantiation
        private ResourceHandler()
        {
            _rm = null;
        }

        public static ResourceManager GetResourceManager()
        {
            if (_rm == null)
            {
                // Created on the first request and reused afterwards. The base name must match the
                // embedded resource name, or string lookups fail when they are made.
                _rm = new ResourceManager("Obbera.Modules.Instrument.Alneza.Obbera.Modules.Instrument.Alneza", typeof(ResourceHandler).Assembly);
                if (_rm == null)
                {
                    throw new Exception("ResourceManager is null");
                }
            }
            return (_rm);
        }
    }
}
