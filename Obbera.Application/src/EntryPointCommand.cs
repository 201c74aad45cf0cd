using System;
using System.Windows;
using System.Windows.Input;
using Autofac;
using Autofac.Core;
using Obbera.Application.Interfaces;

namespace Obbera.Application
{
  /// <summary>
  /// Resolves the window registered as "Application.MainWindow", makes it the application's main
  /// window and shows it. A StartupException thrown while the window is built reaches the user
  /// as its error box, as one thrown during the start does (BootStrapper), and is then rethrown.
  /// </summary>
  public class EntryPointCommand : ICommand
  {
    private readonly IComponentContext _context;

    public EntryPointCommand( IComponentContext context )
    {
      _context = context;
    }

    public event EventHandler CanExecuteChanged
    {
      add { }
      remove { }
    }

    public bool CanExecute( object parameter )
    {
      return true;
    }

    public void Execute( object parameter )
    {
      Window window;
      try
      {
        window = _context.Resolve<Window>( "Application.MainWindow" );
      }
      catch( DependencyResolutionException ex )
      {
        // Autofac wraps what the window's constructor throws.
        var startupException = ex.GetBaseException() as StartupException;
        if( startupException == null )
          throw;
        BootStrapper.ShowError( startupException );
        throw startupException;
      }

      System.Windows.Application.Current.MainWindow = window;
      window.Show();
    }
  }
}
