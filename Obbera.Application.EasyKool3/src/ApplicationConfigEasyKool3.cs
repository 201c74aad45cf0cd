/*
 * Supplies fixed settings for one application build through IApplicationConfig: display names, a
 * preview image, three home-screen texts looked up in the assembly's embedded resources, allowed
 * culture codes, preferred device families and two flags that are both false.
 */
using System;
using System.Resources;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Obbera.Application.Interfaces;
using Obbera.Base;
using ElnoRex.Interfaces;

namespace Obbera.Application.EasyKool3 {
	public class ApplicationConfigEasyKool3 : IApplicationConfig {
		private ResourceManager _rm;

		public ApplicationConfigEasyKool3() {
			// Created once and shared by all three HomeText getters, which read keys from
			// resources embedded in this same assembly under this base name.
			_rm = new ResourceManager("Obbera.Application.EasyKool3.Obbera.Application.EasyKool3", GetType().Assembly);
		}

		public string ApplicationNameLong {
			get { return "obbera EasyKool Software"; }
		}

		public string ApplicationNameShort {
			get { return "EasyKool"; }
		}

		public ImageSource PreviewImage {
			// Each read builds a new BitmapImage from a pack URI into this assembly's images
			// folder.
			get { return new BitmapImage(new Uri("pack://application:,,,/Obbera.Application.EasyKool3;component/images/PreviewEasykool.png", UriKind.RelativeOrAbsolute)); }
		}

		public string HomeText1 {
			get { return Localize.GetText(_rm, "Preview.Help1.Text"); }
		}

		public string HomeText2 {
			get { return Localize.GetText(_rm, "Preview.Help2.Text"); }
		}

		public string HomeText3 {
			get { return Localize.GetText(_rm, "Preview.Help3.Text"); }
		}

		public string[] AllowedCultures {
			// A new array is built on every read, so a caller that edits it does not change what
			// later reads return.
			get { return new[] { "EN_GB", "DE", "IT", "FR", "ES", "PT", "NL", "DA", "SV", "CS", "HU", "HR", "RU", "JA" }; }
		}

		public DeviceFamily[] PreferredDeviceFamilies {
			get {
				return new[] {
					DeviceFamily.Obbera310,
					DeviceFamily.Obbera175
				};
			}
		}

		public Boolean HasSupportForVelleviaSD {
			get { return false; }
		}

		public Boolean PersistAlwaysIsoUnits {
			get { return false; }
		}
	}
}
