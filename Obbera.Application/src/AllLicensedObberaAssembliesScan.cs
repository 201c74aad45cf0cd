/*
 * Chooses which assembly files to load: every DLL whose name has the required prefix and doesn't
 * end in Tests, taken from the base directory, from its modules folder and from a folder named
 * modules plus the running executable's name. The three lists are concatenated and exact duplicate
 * paths are removed before the base class loads them.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Obbera.Application
{
  public class AllLicensedObberaAssembliesScan : BaseAssemblyScanner
  {
    protected override IEnumerable<string> YieldAssemblyNames()
    {
      return
      AllBaseDlls()
          .Concat( AllModulesDlls() )
          .Concat( AppSpecificModules() ).Distinct().AsEnumerable();
    }

    private IEnumerable<string> AllBaseDlls()
    {
      return Directory.GetFiles( _baseDirectory, "*.dll" )
        .Where( StartsWithObberaAndIsNoTestDll );
    }

    private IEnumerable<string> AllModulesDlls()
    {
      // The modules folder must exist, because Directory.GetFiles throws otherwise.
      return Directory.GetFiles( Path.Combine( _baseDirectory, "modules" ), "*.dll" )
        .Where( StartsWithObberaAndIsNoTestDll );
    }

    private IEnumerable<string> AppSpecificModules()
    {
      string processName = GetProcessName();
      var dir = Path.Combine( _baseDirectory, "modules" + processName );
      if( !Directory.Exists( dir ) )
        yield break;

      foreach( var fp in Directory.GetFiles( dir, "*.dll" ).Where( StartsWithObberaAndIsNoTestDll ) )
        yield return fp;
    }

    private static string GetProcessName()
    {
      // Example: app.vshost.exe gives app.vshost, which is lowercased and then trimmed to app, so
      // the extra folder is modulesapp.
      var fileInfo = new FileInfo( Process.GetCurrentProcess().MainModule.FileName );
      var processName = Path.GetFileNameWithoutExtension(fileInfo.Name).ToLowerInvariant();
      if (processName.EndsWith( ".vshost" ))
        processName = processName.Replace( ".vshost", string.Empty );
      return processName;
    }

    private static bool StartsWithObberaAndIsNoTestDll( string filePath )
    {
      string fileName = Path.GetFileNameWithoutExtension( filePath );

      return fileName != null && ( fileName.StartsWith( "Obbera" ) || fileName.StartsWith( "ElnoRex" ) ) && !fileName.EndsWith( "Tests" );
    }
  }
}
