/*
 * Turns the scanner's assemblies into Autofac modules: every public, non-abstract type deriving
 * from Module that the subclass filter accepts is passed to the subclass's builder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Solrolin.Framework.Autofac.Contracts;
using Obbera.Application.Bootstrapping;

namespace Obbera.Application
{
  internal abstract class ModuleProvider : IConfigurationSearcher
  {
    private readonly IAssemblyScanner _scanner;
    private readonly Func<Type, bool> _contenderFilter;
    private readonly Func<Type, Module> _moduleBuilder;

    protected ModuleProvider( IAssemblyScanner scanner,  Func<Type, bool> contenderFilter, Func<Type, Module> moduleBuilder)
    {
      _scanner = scanner;
      _contenderFilter = contenderFilter;
      _moduleBuilder = moduleBuilder;
    }

    public IEnumerable<Module> Configurations
    {
      get
      {
        // The query is lazy, so each enumeration scans the types and builds the modules again;
        // GetTypes throws ReflectionTypeLoadException when a type cannot be loaded.
        return _scanner.AssembliesToScan
                       .SelectMany( a => a.GetTypes(), ( a, t ) => new { a, t } )
                       .Where( a =>
                               a.t.IsAbstract == false &&
                               a.t.IsPublic &&
                               typeof( Module ).IsAssignableFrom( a.t ) &&
                               _contenderFilter( a.t ) )
                       .Select( a => _moduleBuilder( a.t ) );
      }
    }
  }
}
