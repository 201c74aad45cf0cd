/*
 * Wraps a fixed set of Autofac modules and hands them back unchanged and in order; an empty
 * argument list yields none.
 */
using System.Collections.Generic;
using Autofac;
using Solrolin.Framework.Autofac.Contracts;

namespace Obbera.Application
{
  public class SimpleModuleProvider : IConfigurationSearcher
  {
    private readonly Module[] _modules;

    public SimpleModuleProvider( params Module[] modules )
    {
      _modules = modules;
    }

    public IEnumerable<Module> Configurations
    {
      get { return _modules; }
    }
  }
}
