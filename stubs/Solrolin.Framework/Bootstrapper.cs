// Stand-in for the in-house Solrolin.Framework (Autofac bootstrapping, the framework's own module and
// the service locator adapter); the real library isn't available here.
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Core;
using Microsoft.Practices.ServiceLocation;
using Solrolin.Framework.Autofac.Contracts;
using Solrolin.Framework.WPF.ViewModels;

namespace Autofac
{
    public static class FrameworkResolveExtensions
    {
        /// <summary>Resolves the service registered under the name (ResolveNamed).</summary>
        public static T Resolve<T>(this IComponentContext context, string serviceName)
        {
            return context.ResolveNamed<T>(serviceName);
        }
    }
}

namespace Solrolin.Framework.Autofac.Contracts
{
    /// <summary>Finds the Autofac modules an application is made of.</summary>
    public interface IConfigurationSearcher
    {
        IEnumerable<global::Autofac.Module> Configurations { get; }
    }
}

namespace Solrolin.Framework.Autofac
{
    /// <summary>Takes the application's modules from a configuration searcher.</summary>
    public class ConfigurationSearcherStrategy
    {
        private readonly IConfigurationSearcher _searcher;

        public ConfigurationSearcherStrategy(IConfigurationSearcher searcher)
        {
            _searcher = searcher;
        }

        public IEnumerable<global::Autofac.Module> Modules
        {
            get { return _searcher.Configurations; }
        }
    }

    public static class FrameworkApplicationBootstrapper
    {
        /// <summary>The splash screen's progress, filled when there is no application to run.</summary>
        public static ILoadProgress LoadProgress { get; set; }

        /// <summary>
        /// Builds the container from the framework's own module and the strategy's modules, gives
        /// each view model descriptor registered by name its data template, and resolves the
        /// application registered under the name; null when none is.
        /// </summary>
        public static IFrameworkApplication Init(string applicationName, ConfigurationSearcherStrategy strategy)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new FrameworkModule());
            foreach (var module in strategy.Modules)
                builder.RegisterModule(module);
            IContainer container = builder.Build();
            ViewModelFactory.Container = container;
            foreach (KeyedService service in container.ComponentRegistry.Registrations.SelectMany(r => r.Services).OfType<KeyedService>()
                .Where(s => s.ServiceType == typeof(IViewModelDescriptor) && s.ServiceKey is string))
                DataTemplates.Register(container.ResolveNamed<IViewModelDescriptor>((string)service.ServiceKey));

            IFrameworkApplication application = container.ResolveOptionalNamed<IFrameworkApplication>(applicationName);
            if (application == null && LoadProgress != null)
                LoadProgress.SetFull();
            return application;
        }
    }

    /// <summary>
    /// The framework's own registrations: the service locator over the container and the default
    /// dialog window.
    /// </summary>
    internal class FrameworkModule : global::Autofac.Module
    {
        // WPF's Window, found by name so that the container also builds where WPF is absent (Mono).
        private static readonly Type WindowType = Type.GetType("System.Windows.Window, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35");

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(c => new AutofacServiceLocator(c.Resolve<IComponentContext>()))
                .Named<IServiceLocator>("Application.ServiceLocator").SingleInstance();
            if (WindowType != null)
                builder.RegisterType(WindowType).Named("Application.DefaultDialogWindow", WindowType).InstancePerDependency();
        }
    }

    internal class AutofacServiceLocator : ServiceLocatorImplBase
    {
        private readonly IComponentContext _context;

        public AutofacServiceLocator(IComponentContext context)
        {
            _context = context;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return key == null ? _context.Resolve(serviceType) : _context.ResolveNamed(key, serviceType);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            var all = (System.Collections.IEnumerable)_context.Resolve(typeof(IEnumerable<>).MakeGenericType(serviceType));
            return all.Cast<object>();
        }
    }
}
