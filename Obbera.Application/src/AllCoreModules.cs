/*
 * Picks module types whose names start with Core and creates each one through its parameterless
 * constructor.
 */
using System;
using Autofac;
using Obbera.Application.Bootstrapping;

namespace Obbera.Application
{
  internal class AllCoreModules : ModuleProvider
  {
    public AllCoreModules( IAssemblyScanner scanner )
      : base( scanner, t => t.Name.StartsWith( "Core" ), t => (Module) Activator.CreateInstance( t ) )
    {
    }
  }
}
