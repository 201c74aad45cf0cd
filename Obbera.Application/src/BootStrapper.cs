/*
 * Drives application startup once per process. It checks the executable's folder for duplicate
 * file names, optionally shows a splash screen, initialises the framework with the module
 * searcher's configurations, sets the WPF language and runs the app. Every failure, whether at
 * startup or later through the registered handler, ends in ExceptionHandler. That handler writes a
 * crash dump, logs the error, copies the log file, informs the user or the log and shuts the
 * application down. The splash progress is kept in a static field so the static handler can
 * complete it.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Markup;
using Common.Logging;
using Solrolin.Framework;
using Solrolin.Framework.Autofac;
using Solrolin.Framework.WPF.SplashScreen;
using Obbera.Application.Interfaces;
using Obbera.Base;
using Obbera.Modules;
using LogManager = Common.Logging.LogManager;

namespace Obbera.Application
{
  public class BootStrapper
  {
    private static readonly ILog _log = LogManager.GetCurrentClassLogger();
    private static BootStrapper _bootStrapper;
    private readonly ModuleSearcher _searcher;
    private static ILoadProgress _loadProgress;

    private BootStrapper(ModuleSearcher searcher)
    {
      _searcher = searcher;
    }

    /// <summary>
    /// Later calls return at once, so Run and the one-time metadata override in RunApplication
    /// happen only once.
    /// </summary>
    public static void Start( ModuleSearcher searcher )
    {
      if( _bootStrapper != null )
        return;

      _bootStrapper = new BootStrapper( searcher );
      _bootStrapper.Run();
    }
    private void Run()
    {
      try
      {
        string path = Path.GetDirectoryName( Process.GetCurrentProcess().MainModule.FileName );
        QueryDuplicateFileNames.QueryDuplicates( path );

        RunApplication();
      }
      catch( StartupException exc )
      {
        // A StartupException first shows the error box for its error number and then takes the
        // same path as any other exception.
        ShowError( exc );

        ExceptionHandler( null, new ExceptionEventArgs( exc ) );
      }
      catch( Exception ex )
      {
        ExceptionHandler(null, new ExceptionEventArgs( ex ));
      }
    }
    private static void SetSplashScreenInFramework()
    {
      _loadProgress = SplashScreenLoader.Show();
      FrameworkApplicationBootstrapper.LoadProgress = _loadProgress;
    }
    private void RunApplication()
    {
      // The splash screen is skipped during smoke tests, under a debugger and in cleanup mode;
      // _loadProgress then stays null and is not passed to the app.
      if (UglyGlobals.IsSmokeTestRunning == false && Debugger.IsAttached == false && UglyGlobals.IsCleanup==false)
      {
        SetSplashScreenInFramework();
      }

      IFrameworkApplication app = FrameworkApplicationBootstrapper.Init( "Application", new ConfigurationSearcherStrategy( _searcher ) );

      // WPF defaults FrameworkElement.Language to en-US, so this override makes bindings format
      // numbers and dates in the current culture. OverrideMetadata may be called only once per
      // type.
      FrameworkElement.LanguageProperty.OverrideMetadata(
              typeof( FrameworkElement ),
              new FrameworkPropertyMetadata( XmlLanguage.GetLanguage( CultureInfo.CurrentCulture.IetfLanguageTag ) ) );

      if (app != null)
      {
        if (_loadProgress != null)
        {
          app.AddExceptionHandler(ExceptionHandler)
             .SetLoadProgress(_loadProgress)
             .Run();
        }
        else
        {
          app.AddExceptionHandler(ExceptionHandler)
             .Run();
        }
      }
    }

    internal static void ShowError(StartupException exStart)
    {
      var rm = new ResourceManager("Obbera.Application.Obbera.Application", Assembly.GetAssembly(Type.GetType(" Obbera.Application.Program")));
      ErrorBox.ShowError(rm, exStart.ErrorNumber);
    }

    private static void ExceptionHandler( object sender, ExceptionEventArgs args )
    {
      SetLoadProgressToFull();

      var fileName = CrashDump.DumpToFile();
      Exception exception = args.Exception;
      LogException( exception );

      // If the Temp variable is unset, the base directory is used. The log copy gets a name
      // stamped to the second, and an existing file with that name is overwritten.
      string tmpDir = Environment.GetEnvironmentVariable( "Temp" ) ?? AppDomain.CurrentDomain.BaseDirectory;
      string logFile = Path.Combine( tmpDir, "Obbera.Application.log" );
      string copyPath = Path.Combine( tmpDir,
                                      "ObberaProtocol_" + DateTime.Now.ToString( "yyyy_MM_dd_HH_mm_ss" ) + ".txt" );
      File.Copy( logFile , copyPath, true);

      if (!UglyGlobals.IsSmokeTestRunning)
      {
        var result = new GlobalExceptionDialog
        {
          LogFile = copyPath,
          DumpFile = fileName
        };
        result.ShowDialog();
      }
      else
      {
          _log.Error(m=> m(Format.Exception(exception)));
      }

      // Shutdown is attempted only when a WPF Application object exists.
      if( System.Windows.Application.Current != null )
        System.Windows.Application.Current.Shutdown();

    }

    private static void LogException( Exception exception )
    {
      _log.Error( "Error in Application Startup.", exception );
      // The outer exception only summarises type-load failures, so each loader exception is logged
      // separately.
      if( exception is ReflectionTypeLoadException )
      {
        var ex = (ReflectionTypeLoadException) exception;
        foreach( var loaderException in ex.LoaderExceptions )
        {
          _log.Error( "Error in Application Startup.", loaderException );
        }
      }
    }

    private static void SetLoadProgressToFull()
    {
      if( _loadProgress != null )
      {
        _loadProgress.SetFull();
      }
    }
  }
}
