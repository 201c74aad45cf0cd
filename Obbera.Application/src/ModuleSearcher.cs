/*
 * Fluent collection of module sources handed to the framework at startup. Each Add method appends
 * a provider and returns the same searcher for chaining. The configurations are gathered in that
 * order and copied into a list, so each read runs every provider once.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Solrolin.Framework.Autofac.Contracts;
using Obbera.Application.Bootstrapping;

namespace Obbera.Application
{
  public class ModuleSearcher : IConfigurationSearcher
  {
    // ReSharper disable once InconsistentNaming
    private readonly List<IConfigurationSearcher> _moduleProviders = new List<IConfigurationSearcher>();
    private static IAssemblyScanner _allAssemblies;

    public ModuleSearcher AddModule<T>() where T : Module, new()
    {
      return AddModuleInstance( new T() );
    }

    public ModuleSearcher AddModuleInstance( Module module )
    {
      _moduleProviders.Add( new SimpleModuleProvider( module ) );
      return this;
    }

    public ModuleSearcher AddModuleSearcher<T>() where T : IConfigurationSearcher, new()
    {
      _moduleProviders.Add(new T());
      return this;
    }

    public ModuleSearcher ScanAssembliesForCoreModules()
    {
      _moduleProviders.Add( new AllCoreModules( AllAssembliesScanner ) );
      return this;
    }
    /// <summary>
    /// The scanner is created on first use and kept in a static field, so all users share one
    /// scanner and its assemblies are loaded only once.
    /// </summary>
    public static IAssemblyScanner AllAssembliesScanner
    {
      get { return _allAssemblies ?? ( _allAssemblies = new AllLicensedObberaAssembliesScan() ); }
    }

    IEnumerable<Module> IConfigurationSearcher.Configurations
    {
      get
      {
        return _moduleProviders
          .SelectMany( provider => provider.Configurations )
          .ToList();
      }
    }
  }
}
