/*
 * Registers one shared PageManager as IPageManager, built from the page collection registered
 * under "Obbera.ObberaPage", the database and the application config.
 */
using Autofac;
using Common.Logging;
using Obbera.Application.MainWindow.Interfaces;
using Obbera.Modules.Interfaces;

namespace Obbera.Application.MainWindow.Module
{
    public class CorePageManagerModule : Autofac.Module
    {
        private static readonly ILog _log = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            _log.Debug(x => x("Registering module CorePageManagerModule"));

            builder.Register(c => new PageManager(c.Resolve<System.Collections.Generic.IEnumerable<IObberaPage>>("Obbera.ObberaPage"),
                                                             c.Resolve<DataAccess.Interfaces.IDatabase>(),
                                                             c.Resolve<Application.Interfaces.IApplicationConfig>()))
                .As<IPageManager>()
                .SingleInstance();

            // Resolves the same singleton IPageManager and casts it, so navigation and page
            // management share one instance; the cast throws if that instance does not implement
            // INavigationService.
            builder.Register(c => (INavigationService)c.Resolve<IPageManager>())
                .As<INavigationService>();
        }
    }
}
