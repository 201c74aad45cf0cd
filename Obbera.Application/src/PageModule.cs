/*
 * Registers with Autofac every non-abstract type in the shared scanner's assemblies that passes
 * the DerivesFromType check for the core page interface, exposed as the page service both by type
 * and under a fixed service name.
 */
using System.Linq;
using Autofac;
using Obbera.Application.Bootstrapping;
using Obbera.Base;
using Obbera.Modules.Interfaces;

namespace Obbera.Application
{
    public class PageModule : Module
    {
        private readonly IAssemblyScanner _scanner;

    public PageModule()
    {
      _scanner = ModuleSearcher.AllAssembliesScanner;
    }
        protected override void Load( ContainerBuilder b )
        {
            var assemblies = _scanner.AssembliesToScan.ToArray();
            b.RegisterAssemblyTypes( assemblies )
             .Where( t => t.IsAbstract == false && t.DerivesFromType<ICoreObberaPage>() )
             .As<IObberaPage>()
             .Named<IObberaPage>("Obbera.ObberaPage");
    }
  }
}
