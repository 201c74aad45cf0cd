/*
 * Builds the per-user data folder path once, from %AppData% plus the vendor and application names;
 * the folder itself is not created here.
 */
using System;
using System.IO;
using Solrolin.Framework;

namespace Obbera.Application
{
  /// <summary>
  /// The application's own data folder: %AppData%\vendor\application, from the info provider.
  /// </summary>
  public class ObberaDirectoryProvider
  {
    public ObberaDirectoryProvider( IFrameworkApplicationInfoProvider applicationInfo )
    {
      // Vendor "V" and name "A" give %AppData%\V\A.
      ApplicationDataDirectory = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.ApplicationData ),
                                               applicationInfo.ApplicationVendorName, applicationInfo.ApplicationName );
    }

    public string ApplicationDataDirectory { get; private set; }
  }
}
