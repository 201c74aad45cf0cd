/*
 * Builds the main container registrations for the application. Load adds the application info
 * provider and the framework application, plus aliases for the main and dialog windows. It then
 * adds convention-scanned startup tasks and connection sources, a program type provider, the
 * database and several Config-backed interfaces. Last comes a fallback that resolves any concrete
 * type not registered otherwise. Most registrations are lambdas, so they resolve their
 * dependencies lazily at resolve time rather than in registration order. The database opens once
 * on first resolve, and any failure there becomes a StartupException.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using Autofac;
using Autofac.Features.ResolveAnything;
using Common.Logging;
using Microsoft.Practices.ServiceLocation;
using Solrolin.Framework;
using Obbera.Application;
using Obbera.Application.Bootstrapping;
using Obbera.Application.Interfaces;
using Obbera.Base;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.DataAccess.ModelMDB;
using Obbera.DB;

namespace Obbera.Application.Module
{
    /// <summary>
    /// Core module for the Obbera easySoft7 application.
    /// </summary>
    public class CoreApplicationModule : Autofac.Module
    {
        /// <summary>
        /// Shared by the static helper methods below.
        /// </summary>
        private static readonly ILog _log = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            RegisterApplicationInfoProvider(builder);
            RegisterApplication(builder);
            RegisterMainWindow(builder);
            RegisterDefaultDialogWindow(builder);

            // Each resolve returns the same static scanner object that the convention
            // registrations also scan.
            builder.Register(ctx => ModuleSearcher.AllAssembliesScanner).As<IAssemblyScanner>();
            builder.RegisterGroup<IStartupTask>();
            builder.RegisterFamily<IConnectionSource>("ConnectionSource");
            // The program type comes from the entry assembly, so it reflects the launched
            // executable rather than this library.
            builder.Register(ctx => new ProgramTypeProvider(Assembly.GetEntryAssembly()))
                .As<IProgramTypeProvider>().SingleInstance();


            // A singleton, so the database is opened only once, on first resolve, and every later
            // consumer shares the same instance.
            builder.Register(ctx =>
                {
                    var typeProvider = ctx.Resolve<IProgramTypeProvider>();
                    var modelMdb = new ModelMDB(typeProvider.ProgramType);
                    try
                    {
                        var db = modelMdb.OpenDatabase();
                        // Cleanup runs only when this flag is set and the user answers Yes; the
                        // default button is No.
                        if (UglyGlobals.IsCleanup)
                        {
                            var result = MessageBox.Show(
                                "This command removes unused ARG files. Only use it after creating a backup of your data. Are you sure that you want to proceed?",
                                "cleanup mode", MessageBoxButton.YesNo, MessageBoxImage.Asterisk, MessageBoxResult.No,
                                MessageBoxOptions.None);
                            if (result == MessageBoxResult.Yes)
                            {
                                db.CleanFolder();
                            }
                        }
                        return db;
                    }
                    catch (Exception ex)
                    {
                        LogManager.GetLogger("DbInit").Error("database initialization error", ex);
                        // Only the number travels with the exception; the original exception
                        // survives only in the "DbInit" log entry.
                        throw new StartupException { ErrorNumber = 1011 };
                    }
                })
                .As<IDatabase>()
                .SingleInstance();

            // These are five separate registrations with the default lifetime, so each interface
            // resolve creates its own Config instance.
            builder.RegisterType<Config>().As<IKeyValueStore>();
            builder.RegisterType<Config>().As<ILicenseRelatedConfig>();
            builder.RegisterType<Config>().As<IDeviceReadConfig>();
            builder.RegisterType<Config>().As<IDemoInstrumentAvailable>();
            builder.RegisterType<Config>().As<IMeasureTypesConfig>();

            // Any concrete class not registered above can still be resolved and gets its
            // constructor dependencies injected.
            builder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource());
        }

        private static void RegisterDefaultDialogWindow(ContainerBuilder builder)
        {
            _log.Debug(m => m("  Select the default dialog window."));
            // An alias: each resolve of "Application.DialogWindow" resolves
            // "Application.DefaultDialogWindow" again.
            builder.Register(c => c.Resolve<Window>("Application.DefaultDialogWindow")).Named<Window>("Application.DialogWindow").InstancePerDependency();
        }

        private static void RegisterMainWindow(ContainerBuilder builder)
        {
            _log.Debug(m => m("  Select the default main window."));
            // As a singleton alias, the first main window resolved here is cached and returned
            // from then on.
            builder.Register(c => c.Resolve<Window>("ObberaMainWindow")).Named<Window>("Application.MainWindow").SingleInstance();
        }

        private static void RegisterApplication(ContainerBuilder builder)
        {
            _log.Debug(m => m("  Register application."));

            // Before the application is built, the global ServiceLocator is pointed at the
            // "Application.ServiceLocator" registration. Code that uses ServiceLocator during or
            // after construction therefore finds the container.
            builder.Register(c => BuildFrameworkApplication(c))
                .OnPreparing(handler => { ServiceLocator.SetLocatorProvider(() => handler.Context.Resolve<IServiceLocator>("Application.ServiceLocator")); })
                .Named<IFrameworkApplication>("Application")
                .SingleInstance();

            // Logged at registration time and read from the current process's main module.
            _log.Debug("  Running easysoft on version " + Process.GetCurrentProcess().MainModule.FileVersionInfo.FileVersion);
        }

        private static void RegisterApplicationInfoProvider(ContainerBuilder builder)
        {
            builder.Register(c => new FrameworkApplicationInfoProvider
                                  {
                                      ApplicationName = "Obbera EasyClimate Software AF",
                                      ApplicationDisplayName = "Obbera EasyClimate Software AF",
                                      ApplicationVendorName = "Obbera",
                                      ApplicationVendorDisplayName = "Obbera SE & Co. KGaA",
                                  })
                .Named<IFrameworkApplicationInfoProvider>("Application.InfoProvider")
                .SingleInstance();
        }

        /// <summary>
        /// The same info provider feeds both the application and its directory provider. The
        /// command receives an IComponentContext resolved from c, because the context passed to a
        /// registration lambda is only valid during that resolve.
        /// </summary>
        private static IFrameworkApplication BuildFrameworkApplication(IComponentContext c)
        {
            var applicationInfo = c.Resolve<IFrameworkApplicationInfoProvider>("Application.InfoProvider");
            return new ObberaApplication(
                applicationInfo,
                new ObberaDirectoryProvider(applicationInfo),
                new EntryPointCommand(c.Resolve<IComponentContext>()));
        }
    }
}
