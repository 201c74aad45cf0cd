// Stand-in for the in-house Solrolin.Framework (splash screen); the real library isn't available here.
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Solrolin.Framework.WPF.SplashScreen
{
    /// <summary>
    /// Shows a small splash window with a running progress bar on its own UI thread while the
    /// application loads; SetFull on the returned progress closes it.
    /// </summary>
    public static class SplashScreenLoader
    {
        public static ILoadProgress Show()
        {
            var progress = new SplashProgress();
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                try
                {
                    progress.Window = new Window
                    {
                        WindowStyle = WindowStyle.None,
                        ResizeMode = ResizeMode.NoResize,
                        ShowInTaskbar = false,
                        Topmost = true,
                        Width = 300,
                        Height = 40,
                        WindowStartupLocation = WindowStartupLocation.CenterScreen,
                        Content = new ProgressBar { IsIndeterminate = true, Margin = new Thickness(10) }
                    };
                    progress.Window.Closed += (s, e) => Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                    progress.Window.Show();
                }
                finally
                {
                    ready.Set();
                }
                Dispatcher.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            return progress;
        }

        private class SplashProgress : ILoadProgress
        {
            public Window Window;

            public void SetFull()
            {
                if (Window != null)
                    Window.Dispatcher.BeginInvoke(new System.Action(Window.Close));
            }
        }
    }
}
