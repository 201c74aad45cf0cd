/*
 * Creates a ResourceManager for this assembly's embedded resources on first request and caches it
 * in a static field, so later calls return the same instance.
 */
using System;
using System.Resources;
using System.Reflection;

namespace ElnoRex.Vellevia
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
        // A base name that matches no embedded resource does not fail here; the error appears only
        // at the first string lookup.
        _rm = new ResourceManager("ElnoRex.Vellevia.ElnoRex.Vellevia", typeof(ResourceHandler).Assembly);
        if (_rm == null)
        {
          throw new Exception("ResourceManager is null");
        }
      }
      return _rm;
    }
  }
}
