/*
 * Autofac module that registers the main application window, its default content view model and
 * the license dialog. Load registers the main content view model as a singleton under a name, and
 * BuildWindow passes that same name to MainWindowViewModel, so the two strings must stay
 * identical. The window itself is built lazily by BuildWindow, from services resolved out of the
 * container, the first time the named Window is resolved. The license view model and its dialog
 * descriptor are registered separately, the descriptor under the "Application.Dialogs" name.
 */
using Autofac;
using Common.Logging;

using Solrolin.Framework.WPF.ViewModels;

using Obbera.Application.Interfaces;
using Obbera.Application.MainWindow;
using Obbera.Application.MainWindow.Interfaces;
using Obbera.Application.MainWindow.GUI;
using Obbera.Base;
using Obbera.BusinessObjects.Instrument.Interfaces;
using Obbera.DataAccess.Interfaces;

namespace Obbera.Application.MainModule
{
    public class CoreObberaFrameModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            
            Log.Debug(m => m("Register ObberaMainWindow \n\nsome ticks ago the application was launched"));

            RegisterMainWindow(builder);

            // The name given here is the key MainWindowViewModel receives in BuildWindow; renaming
            // one without the other leaves the window without its default content.
            builder.RegisterType<MainContentViewModel>()
                .As<IMainContentViewModel>()
                .Named<IViewModel>("Application.MainWindow.DefaultContentViewModel")
                .SingleInstance();


            Log.Debug(m => m("Register LicenseViewModel"));

            // InstancePerDependency gives every resolve a fresh LicenseViewModel built from the
            // current program type provider and license config.
            builder.Register<ILicenseViewModel>(c => new LicenseViewModel(c.Resolve<IProgramTypeProvider>(), c.Resolve<ILicenseRelatedConfig>())
                         {}).InstancePerDependency();

            // Pairs ILicenseViewModel with LicenseView and registers the pairing as one shared
            // descriptor under "Application.Dialogs".
            builder.Register(c => new ViewModelDescriptor<ILicenseViewModel, LicenseView>() { })
                .Named<IViewModelDescriptor>("Application.Dialogs").SingleInstance();
        }

        private void RegisterMainWindow(ContainerBuilder builder)
        {
           
            
            // SingleInstance means BuildWindow runs once, on the first resolve of
            // "ObberaMainWindow"; later resolves return that same window.
            builder.Register(BuildWindow).Named<System.Windows.Window>("ObberaMainWindow").SingleInstance();
            
        }

        private System.Windows.Window BuildWindow(IComponentContext c)
        {
            
            IMainWindowViewModel viewmodel = new MainWindowViewModel("Application.MainWindow.DefaultContentViewModel", 
                    c.Resolve<IPageManager>(),
                    c.Resolve<IConnectionInformer>(),
                    c.Resolve<IDatabase>(),
                    c.Resolve<IApplicationConfig>(),
                    c.Resolve<Base.StartupTaskRunner>());

            // Done before MainWindowView is created, so the content view model's view pairing is
            // already known when the window is built.
            viewmodel.RegisterDataTemplate(new ViewModelDescriptor<IMainContentViewModel, MainContentView>());
           

            var window = new MainWindowView(viewmodel);


            return window;
        }
        #region fields

        private static readonly ILog Log = LogManager.GetCurrentClassLogger();
        #endregion
    }
}
