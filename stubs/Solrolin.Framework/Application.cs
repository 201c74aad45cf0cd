// Stand-in for the in-house Solrolin.Framework (application contracts and the WPF application run);
// the real library isn't available here.
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Solrolin.Framework
{
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    /// <summary>Progress of the application's loading, shown while it starts; SetFull ends it.</summary>
    public interface ILoadProgress
    {
        void SetFull();
    }

    public interface IFrameworkApplication
    {
        IFrameworkApplication AddExceptionHandler(EventHandler<ExceptionEventArgs> handler);

        IFrameworkApplication SetLoadProgress(ILoadProgress loadProgress);

        void Run();
    }

    public interface IFrameworkApplicationInfoProvider
    {
        string ApplicationName { get; }
        string ApplicationDisplayName { get; }
        string ApplicationVendorName { get; }
        string ApplicationVendorDisplayName { get; }
    }

    public class FrameworkApplicationInfoProvider : IFrameworkApplicationInfoProvider
    {
        public string ApplicationName { get; set; }
        public string ApplicationDisplayName { get; set; }
        public string ApplicationVendorName { get; set; }
        public string ApplicationVendorDisplayName { get; set; }
    }

    /// <summary>
    /// Runs a WPF application: on start-up it executes the entry point (which shows the main
    /// window) and fills the load progress; unhandled exceptions of the UI thread and the
    /// application domain go to the exception handlers (with none, they stay unhandled).
    /// </summary>
    public class FrameworkApplication : IFrameworkApplication
    {
        private readonly List<EventHandler<ExceptionEventArgs>> _handlers = new List<EventHandler<ExceptionEventArgs>>();
        private readonly ICommand _entryPoint;
        private ILoadProgress _loadProgress;

        public FrameworkApplication(IFrameworkApplicationInfoProvider applicationInfo, ICommand entryPoint)
        {
            ApplicationInfo = applicationInfo;
            _entryPoint = entryPoint;
        }

        public IFrameworkApplicationInfoProvider ApplicationInfo { get; private set; }

        public IFrameworkApplication AddExceptionHandler(EventHandler<ExceptionEventArgs> handler)
        {
            _handlers.Add(handler);
            return this;
        }

        public IFrameworkApplication SetLoadProgress(ILoadProgress loadProgress)
        {
            _loadProgress = loadProgress;
            return this;
        }

        public void Run()
        {
            var application = System.Windows.Application.Current ?? new System.Windows.Application();
            application.ShutdownMode = System.Windows.ShutdownMode.OnMainWindowClose;
            application.DispatcherUnhandledException += (sender, e) => e.Handled = OnException(e.Exception);
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => OnException(e.ExceptionObject as Exception);
            application.Startup += (sender, e) =>
            {
                _entryPoint.Execute(null);
                if (_loadProgress != null)
                    _loadProgress.SetFull();
            };
            application.Run();
        }

        private bool OnException(Exception exception)
        {
            foreach (var handler in _handlers)
                handler(this, new ExceptionEventArgs(exception));
            return _handlers.Count > 0;
        }
    }
}
