using System;
using System.IO;
using System.Linq;
using System.Windows;
using Common.Logging;
using Obbera.Base;

namespace Obbera.Application
{
  /// <summary>
  /// Warns when one assembly file name lies in more than one of the folders the modules are
  /// loaded from (the program's folder, modules, modules plus the program's name): such a module
  /// would be loaded and registered twice.
  /// </summary>
  public static class QueryDuplicateFileNames
  {
    private static readonly ILog _log = LogManager.GetCurrentClassLogger();

    public static void QueryDuplicates( string path )
    {
      var duplicates = new[] { path }
        .Concat( Directory.GetDirectories( path, "modules*" ) )
        .SelectMany( dir => Directory.GetFiles( dir, "*.dll" ) )
        .GroupBy( file => Path.GetFileName( file ), StringComparer.OrdinalIgnoreCase )
        .Where( g => g.Count() > 1 )
        .SelectMany( g => g )
        .ToList();
      if( duplicates.Count == 0 )
        return;

      string message = "These files exist more than once:" + Environment.NewLine + string.Join( Environment.NewLine, duplicates );
      _log.Warn( message );
      if( !UglyGlobals.IsSmokeTestRunning )
        MessageBox.Show( message, "Obbera", MessageBoxButton.OK, MessageBoxImage.Warning );
    }
  }
}
