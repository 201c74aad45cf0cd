/*
 * Supplies fixed default values for the application configuration: display names, a preview image,
 * placeholder help lines, the culture codes offered for the UI and feature flags that are all off.
 * Each getter returns a constant or builds a new object on each call, so callers share no state.
 */
using System.Resources;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obbera.Application.Interfaces;
using Obbera.Base;
using ElnoRex.Interfaces;

namespace Obbera.Application
{
  public class ApplicationConfigDefault : IApplicationConfig
  {
    private ResourceManager _rm;

    public ApplicationConfigDefault()
    {
      _rm = new ResourceManager("Obbera.Application.Obbera.Application", GetType().Assembly);
    }

    public string ApplicationNameLong
    {
      get { return "obbera Easysoft Core"; }
    }

    public string ApplicationNameShort
    {
      get { return "EasySoftCore"; }
    }

    public ImageSource PreviewImage
    {
      get
      {
        // A new BitmapImage is created on every read; the pack URI points to an image stored as a
        // resource of another assembly, which must be loadable at run time.
        return new BitmapImage(
          new System.Uri(@"pack://application:,,,/Obbera.Application.MainWindow.UIP;component/images/obbera96.png", System.UriKind.RelativeOrAbsolute));
      }
    }

    public string HomeText1
    {
      get { return "Help line 1"; }
    }

    public string HomeText2
    {
      get { return "Help line 2"; }
    }

    public string HomeText3
    {
      get { return "Help line 3"; }
    }

    public string[] AllowedCultures
    {
      get
      {
        // A fresh array is returned per call, so a caller changing it can't alter what others see.
        return new[]
               {"EN_GB","DE","IT","FR","ES","PT","NL","NL_BE","DA","SV","CS","PL","ZH","RU","TR"};
      }
    }

    public DeviceFamily[] PreferredDeviceFamilies
    {
      get { return new DeviceFamily[] { }; }
    }

    public bool HasSupportForVelleviaSD
    {
      get { return false; }
    }

    public bool PersistAlwaysIsoUnits
    {
      get { return false; }
    }
  }
}
