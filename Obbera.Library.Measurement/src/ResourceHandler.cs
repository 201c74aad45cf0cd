using System.Reflection;
using System.Resources;

namespace Obbera.Library.Measurement
{
  class ResourceHandler
  {
    //
    // Singleton implementation without locking; performance should be more important here
    // as this class is used for unit conversion...
    //

    private ResourceHandler()
    {
      _rm = null;
    }

    private static ResourceManager _rm;
    
    public static ResourceManager GetResourceManager()
    {
      if (_rm == null)
      {
        _rm = new ResourceManager("Obbera.Library.Measurement" + ".Obbera.Library.Measurement", Assembly.GetExecutingAssembly());

        if (_rm == null)
          throw new System.Exception("ResourceManager is null");
      }

      return _rm;
    }
  }
}
