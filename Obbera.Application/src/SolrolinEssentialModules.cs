/*
 * Finds two framework module assemblies by exact file name, ignoring case, loads them through the
 * base scanner and instantiates their module types. Because the base list also holds the entry
 * assembly, its concrete Module types are created too, and each one needs a parameterless
 * constructor.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using Solrolin.Framework.Autofac.Contracts;

namespace Obbera.Application
{
  public class SolrolinEssentialModules : BaseAssemblyScanner, IConfigurationSearcher
  {
    protected override IEnumerable<string> YieldAssemblyNames()
    {
      string tmpFullPath = Find( _baseDirectory, "Solrolin.Framework.Module.dll" );
      if( tmpFullPath != null )
      {
        yield return tmpFullPath;
      }

      tmpFullPath = Find( _baseDirectory, "Solrolin.Common.Application.Module.dll" );
      if( tmpFullPath != null )
      {
        yield return tmpFullPath;
      }
    }

    /// <summary>
    /// The base directory is checked first. Only if the file is missing there are all
    /// subdirectories searched recursively, in the order GetDirectories returns them, with the
    /// first hit winning; the result is null if none is found.
    /// </summary>
    private string Find( string directory, string assembly )
    {
      string tmpFullPath = FindFullPath( directory, assembly );
      if( tmpFullPath != null )
      {
        return tmpFullPath;
      }

      string[] subdirs = Directory.GetDirectories( _baseDirectory, "*", SearchOption.AllDirectories );
      if ( subdirs.Length == 0) return null;

      return subdirs.Select( d => FindFullPath( d, assembly ) ).FirstOrDefault( s => s != null );
    }

    private static string FindFullPath( string directory, string assembly )
    {
      foreach( string fileName in Directory.GetFiles( directory, "*.dll" ) )
      {
        if( Path.GetFileName( fileName ).Equals( assembly, System.StringComparison.InvariantCultureIgnoreCase ) )
          return fileName;
      }

      return null;
    }

    public IEnumerable<Module> Configurations
    {
      get { return AssembliesToScan.SelectMany( a => a.GetTypes().Where( t => t.IsAbstract == false && typeof( Module ).IsAssignableFrom( t ) ) ).Select( t => (Module)System.Activator.CreateInstance( t ) ); }
    }
  }
}
