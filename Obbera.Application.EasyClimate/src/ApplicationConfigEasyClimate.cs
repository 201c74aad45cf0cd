/*
 * Answers an application host's configuration queries with fixed values, except for the three home
 * texts. The constructor creates one resource manager, and every home-text getter passes it to
 * Localize.GetText with its own key. Each getter builds its result on every call, so callers
 * always get a new image or array.
 */
using System;
using Obbera.Application.Interfaces;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Resources;
using System.Windows;
using ElnoRex.Interfaces;
using Obbera.Base;

namespace Obbera.Application.EasyClimate
{
    public class ApplicationConfigEasyClimate : IApplicationConfig
    {
        private ResourceManager _rm;
        public ApplicationConfigEasyClimate()
        {
            // The base name is resolved inside this class's own assembly, so the embedded resource
            // must keep this exact name; no lookup happens until a home-text getter runs.
            _rm = new ResourceManager("Obbera.Application.EasyClimate.Obbera.Application.EasyClimate", this.GetType().Assembly);
        }
        public string ApplicationNameLong
        {
            get { return "obbera EasyClimate Software"; }
        }

        public string ApplicationNameShort
        {
            get { return "EasyClimate"; }
        }

        public ImageSource PreviewImage
        {
            get
            {
                // The pack URI points into the named component assembly's images folder, and a new
                // BitmapImage is created on every read.
                BitmapImage ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Obbera.Application.EasyClimate;component/images/PreviewEasyClimate.png", UriKind.RelativeOrAbsolute));
                return ImageSource;
            }
        }

        public string HomeText1
        {
            get
            {
                string text = Localize.GetText(_rm, "Preview.Help1.Text");
                return text;
            }
        }

        public string HomeText2
        {
            get
            {
                string text = Localize.GetText(_rm, "Preview.Help2.Text");
                return text;
            }
        }

        public string HomeText3
        {
            get
            {
                string text = Localize.GetText(_rm, "Preview.Help3.Text");
                return text;
            }
        }


        public string[] AllowedCultures
        {
            get
            {
                // A new array is returned each call, so a caller that changes it does not affect
                // later reads.
                string[] cultures = new string[] {"EN_GB","DE", "IT", "FR", "ES", "PT", "NL", "NL_BE", "DA", "SV",
                "CS", "PL", "JA" ,"ZH", "KO", "RU", "TR" };
                return cultures;
            }
        }

        public DeviceFamily[] PreferredDeviceFamilies
        {
            get
            {
                // A single-element array.
                return new DeviceFamily[] { DeviceFamily.DeltaCalc };
            }
        }

        public bool HasSupportForVelleviaSD
        {
            get { return true; }
        }

        public bool PersistAlwaysIsoUnits
        {
            get
            {
                return true;
            }
        }
    }
}
