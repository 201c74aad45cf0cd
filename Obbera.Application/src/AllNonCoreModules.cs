/*
 * Picks all other module types and resolves each one from the given container, where it must be
 * registered.
 */
using System;
using Autofac;

namespace Obbera.Application
{
  internal class AllNonCoreModules : ModuleProvider
  {
    public AllNonCoreModules(Autofac.IComponentContext ctx)
      : base(ModuleSearcher.AllAssembliesScanner, t => t.Name.StartsWith("Core") == false, t => (Module)ctx.Resolve(t)) { }
  }
}
