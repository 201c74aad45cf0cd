// Stand-in for the in-house Solrolin.Framework (splash screen); the real library isn't available here.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Solrolin.Framework.WPF.SplashScreen
{
    /// <summary>
    /// Shows the application's splash screen while it loads: the user control of the assembly
    /// "&lt;entry assembly&gt;.SplashScreen.dll" beside the executable, or a running progress bar
    /// where there is none. The control is created and shown on the calling thread (the one that
    /// goes on to run the application), so what its constructor sets for the thread, such as the
    /// user interface culture, holds for the application. SetFull on the returned progress closes it.
    /// </summary>
    public static class SplashScreenLoader
    {
        public static ILoadProgress Show()
        {
            UIElement splash = CreateApplicationSplash();
            var window = new Window
            {
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                ShowInTaskbar = false,
                Topmost = true,
                Width = splash == null ? 300 : 480,
                Height = splash == null ? 40 : 300,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Content = splash ?? new ProgressBar { IsIndeterminate = true, Margin = new Thickness(10) }
            };
            window.Show();
            // The application goes on loading on this thread: let the window draw itself first.
            window.Dispatcher.Invoke(new Action(() => { }), DispatcherPriority.Background);
            return new SplashProgress(window);
        }

        private static UIElement CreateApplicationSplash()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry == null)
                return null;
            string path = Path.Combine(Path.GetDirectoryName(entry.Location), entry.GetName().Name + ".SplashScreen.dll");
            if (!File.Exists(path))
                return null;
            Type type = Assembly.LoadFrom(path).GetExportedTypes()
                .FirstOrDefault(t => typeof(UserControl).IsAssignableFrom(t) && !t.IsAbstract);
            return type == null ? null : (UIElement)Activator.CreateInstance(type);
        }

        private class SplashProgress : ILoadProgress
        {
            private readonly Window _window;

            public SplashProgress(Window window)
            {
                _window = window;
            }

            public void SetFull()
            {
                _window.Dispatcher.BeginInvoke(new Action(_window.Close));
            }
        }
    }
}
