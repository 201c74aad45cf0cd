/*
 * Base for classes that collect the assemblies the container is built from. A subclass yields file
 * names or paths, and the base resolves each one to an existing file, loads it and keeps it in a
 * list together with the entry assembly. The list is filled lazily on the first read of
 * AssembliesToScan and reused afterwards. Enumerating the scanner directly returns only what that
 * property has already loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Obbera.Application.Bootstrapping;

namespace Obbera.Application
{
  public abstract class BaseAssemblyScanner : IAssemblyScanner, IEnumerable<Assembly>
  {
    protected readonly string _baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
    private readonly List<string> _allowedSubDirectories = new List<string>();
    protected readonly List<Assembly> _allAssemblies = new List<Assembly>();

    protected BaseAssemblyScanner()
    {
      _allowedSubDirectories.Add("modules");
    }

    /// <summary>
    /// Chains to the parameterless constructor so the modules subfolder is still searched when a
    /// custom base directory is given.
    /// </summary>
    protected BaseAssemblyScanner(string baseDirectory) : this()
    {
      _baseDirectory = baseDirectory;
    }

    public virtual IEnumerable<Assembly> AssembliesToScan
    {
      get
      {
        if( _allAssemblies.Count == 0 )
        {
          FillAssembliesList();
        }

        return _allAssemblies.AsEnumerable();
      }
    }

    protected virtual void FillAssembliesList()
    {
      _allAssemblies.Add( Assembly.GetEntryAssembly() );
      // Names that resolve to no file are dropped before loading; IsAssemblyAllowed runs after
      // LoadFrom, so a rejected assembly is already loaded into the AppDomain.
      _allAssemblies.AddRange(
        YieldAssemblyNames()
          .Select( ConstructPath )
          .Where( path => path != null )
          .Select( Assembly.LoadFrom )
          .Where( IsAssemblyAllowed ) );
    }

    protected virtual bool IsAssemblyAllowed( Assembly assembly )
    {
      return true;
    }

    protected abstract IEnumerable<string> YieldAssemblyNames();

    /// <summary>
    /// Lookup order: the name as given if that file exists, then with .dll appended in the base
    /// directory, then in each allowed subfolder, where the first match wins; null if none matches.
    /// For example, Foo becomes Foo.dll and is tried as base\Foo.dll and then as
    /// base\modules\Foo.dll.
    /// </summary>
    private string ConstructPath( string assemblyFileName )
    {
      if( File.Exists( assemblyFileName ) )
      {
        return assemblyFileName;
      }

      if( assemblyFileName.EndsWith( ".dll" ) == false )
      {
        assemblyFileName += ".dll";
      }

      string fullPath = ReturnFullPathIfExists( this._baseDirectory, assemblyFileName );
      if( fullPath != null )
      {
        return fullPath;
      }

      fullPath = this._allowedSubDirectories.Select( subDir => new { subDir, combinedDirectory = Path.Combine( this._baseDirectory, subDir ) } )
                                            .Select( a => new
                                                          {
                                                            a.subDir,
                                                            a.combinedDirectory,
                                                            fullPath = BaseAssemblyScanner.ReturnFullPathIfExists( a.combinedDirectory, assemblyFileName )
                                                          } )
                                            .Where( a => a.fullPath != null )
                                            .Select( a => a.fullPath )
                                            .FirstOrDefault();

      return fullPath;
    }

    private static string ReturnFullPathIfExists( string path, string assemblyFileName )
    {
      var fullPath = Path.Combine( path, assemblyFileName );
      return File.Exists( fullPath ) ? fullPath : null;
    }

    public IEnumerator<Assembly> GetEnumerator()
    {
      return _allAssemblies.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
