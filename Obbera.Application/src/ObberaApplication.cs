using System.Windows.Input;
using Solrolin.Framework;

namespace Obbera.Application
{
  /// <summary>
  /// The framework application of Obbera: runs WPF with the entry point that shows the main window.
  /// </summary>
  public class ObberaApplication : FrameworkApplication
  {
    public ObberaApplication( IFrameworkApplicationInfoProvider applicationInfo, ObberaDirectoryProvider directories, ICommand entryPoint )
      : base( applicationInfo, entryPoint )
    {
      Directories = directories;
    }

    public ObberaDirectoryProvider Directories { get; private set; }
  }
}
