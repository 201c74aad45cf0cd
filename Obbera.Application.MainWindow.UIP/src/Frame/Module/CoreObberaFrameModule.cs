/*
 * Supplies Autofac building blocks for the main window and the license view. BuildWindow resolves
 * the window's services from a component context, builds the main window view model, maps the main
 * content view model to its view, and wraps the result in the window. Static delegates supply
 * deferred log messages and factories for the license view model and its view descriptor.
 */
using System;
using Autofac;
using Common.Logging;
using Solrolin.Framework.WPF.ViewModels;
using Obbera.Application.MainWindow;
using Obbera.Application.MainWindow.GUI;
using Obbera.Application.MainWindow.Interfaces;
using Obbera.Base;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.DataAccess.Interfaces;

namespace Obbera.Frame.Module
{
    public class CoreObberaFrameModule : Autofac.Module
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        #region Window

        /// <summary>
        /// Every dependency is resolved from c, so a missing registration makes Resolve throw
        /// before any view model exists.
        /// </summary>
        private System.Windows.Window BuildWindow(IComponentContext c)
        {
            var viewModel = new MainWindowViewModel("Application.MainWindow.DefaultContentViewModel", c.Resolve<IPageManager>(),
                                                    c.Resolve<IConnectionInformer>(),
                                                    c.Resolve<IDatabase>(),
                                                    c.Resolve<IProgramTypeProvider>(),
                                                    c.Resolve<StartupTaskRunner>()
                                                    );

            // The mapping is added before the view receives the view model.
            viewModel.RegisterDataTemplate(
                new ViewModelDescriptor<IMainContentViewModel, MainContentView>());
            var window = new MainWindowView(viewModel);
            return window;
        }

        #endregion

        #region LicenseView

        /// <summary>
        /// Common.Logging calls these callbacks only when the level is enabled.
        /// </summary>
        private static readonly Action<FormatMessageHandler> log1 = m => m("Register ObberaMainWindow");
        private static readonly Action<FormatMessageHandler> log2 = m => m("Register LicenseViewModel");

        /// <summary>
        /// The context is ignored, and each call returns a new instance.
        /// </summary>
        private static readonly Func<IComponentContext, ILicenseViewModel> func1 =
            c => new LicenseViewModel();

        /// <summary>
        /// Pairs ILicenseViewModel with LicenseView, like the main content mapping above.
        /// </summary>
        private static readonly Func<IComponentContext, IViewModelDescriptor> func2 =
            c => new ViewModelDescriptor<ILicenseViewModel, LicenseView>();

        #endregion
    }
}
