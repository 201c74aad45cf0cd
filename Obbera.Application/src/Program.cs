/*
 * Entry point: sets the cleanup switch (argument /cleanup), writes the log to %Temp%\Obbera.Application.log
 * (the file BootStrapper copies after a crash), creates the WPF application and starts the
 * BootStrapper with the module searcher. SolrolinEssentialModules brings the framework's modules
 * and every module of this executable (PageModule); the Core modules come from the Obbera*.dll
 * scan, so each module is registered once.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Common.Logging;
using Common.Logging.Simple;
using Obbera.Base;

namespace Obbera.Application
{
  public static class Program
  {
    [STAThread]
    public static void Main( string[] args )
    {
      UglyGlobals.IsCleanup = args.Any( a => a.Equals( "/cleanup", StringComparison.OrdinalIgnoreCase ) );

      string tmpDir = Environment.GetEnvironmentVariable( "Temp" ) ?? AppDomain.CurrentDomain.BaseDirectory;
      Trace.Listeners.Add( new LogFileListener( Path.Combine( tmpDir, "Obbera.Application.log" ) ) );
      LogManager.Adapter = new TraceLoggerFactoryAdapter( LogLevel.Info, true, true, true, null, false );

      new App().InitializeComponent();

      var searcher = new ModuleSearcher()
        .AddModuleSearcher<SolrolinEssentialModules>()
        .ScanAssembliesForCoreModules();
      BootStrapper.Start( searcher );
    }

    // Appends each line and closes the file again, so that the crash handler can copy the log.
    private class LogFileListener : TraceListener
    {
      private readonly string _path;

      public LogFileListener( string path )
      {
        _path = path;
      }

      public override void Write( string message )
      {
        File.AppendAllText( _path, message );
      }

      public override void WriteLine( string message )
      {
        File.AppendAllText( _path, message + Environment.NewLine );
      }
    }
  }
}
