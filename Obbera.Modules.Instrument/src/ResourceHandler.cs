namespace Obbera.Modules.Instrument
{
    using System;
    using System.Reflection;
    using System.Resources;

    /// <summary>
    /// Hint: set building action none to avoid the compile warings to access this internal class
    /// to prevent exposing the resources with the public class resource
    /// </summary>
    class ResourceHandler
    {
        static ResourceManager _rm;

        static ResourceHandler()
        {
        }

        ResourceHandler()
        {
            _rm = null;
        }

        public static ResourceManager GetResourceManager()
        {
            if (_rm == null)
            {
                _rm = new ResourceManager("Obbera.Modules.Instrument.Obbera.Modules.Instrument", typeof(ResourceHandler).Assembly);
                if (_rm == null)
                {
                    throw new Exception("ResourceManager is null");
                }
            }
            return _rm;
        }
    }


}
