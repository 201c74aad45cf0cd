/*
 * Builds the splash screen's content entirely in its constructor. It sets the UI language, paints
 * a packed image as the background and picks a product name and version from the running
 * executable's file name. It then shows a localized pre-release notice with the expiry date, or
 * blanks both slogan lines. The text blocks created by InitializeComponent must exist before any
 * of them is filled.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Obbera.Base;
using Obbera.Base.Localization;
using Obbera.Modules;

namespace Obbera.Application.SplashScreen {
  public partial class ObberaSplashScreen : UserControl {
    public ObberaSplashScreen() {
      // Runs first, so it precedes loading the markup and the localized text lookups below.
      Obbera.Base.Localization.UILanguage.SetUI();
      this.InitializeComponent();
      ResourceManager rm = new ResourceManager("Obbera.Application.SplashScreen.Obbera.Application.SplashScreen", GetType().Assembly);
      this.Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,,/Obbera.Application.SplashScreen;component/images/Splash_BeSure.jpg", UriKind.RelativeOrAbsolute)));

      // Set Product-Name and -Version depending on what program is running
      FileInfo file = new FileInfo(Process.GetCurrentProcess().MainModule.FileName);
      // For example, a process file "Tool.EXE" gives "tool", which matches no case and keeps the
      // markup's own texts.
      string name = Path.GetFileNameWithoutExtension(file.Name).ToLowerInvariant();
      switch (name) {
      case "easyclimate":
        ProgramName.Text = "obbera EasyClimate Software";
        ProgramVersion.Text = "3.4 SP1";
        break;

      case "easykool3":
        ProgramName.Text = "obbera EasyKool Software";
        ProgramVersion.Text = "4.0 SP5 early preview";
        break;

      case "easyheat3":
        ProgramName.Text = "obbera easyheat Software";
        ProgramVersion.Text = "3.0 pre-alpha";
        break;

      case "easyemission3":
        ProgramName.Text = "obbera easyEmission Software";
        ProgramVersion.Text = "3.0 pre-alpha";
        break;

      default:
        break;
      }

      // Show pre-release notice when the release expires within one year
      TimeSpan timelimit = new TimeSpan(365, 0, 0, 0);
      // True when expiry is under 365 days away or already past; with expiry 200 days ahead, now
      // plus 365 days exceeds it.
      if (DateTime.Now + timelimit>CurrentVersion.DateExpiry) {
        Slogan1.Text = Localize.GetText(rm, "Label.PreRelease.Text");
        // "d" gives the current culture's short date pattern.
        Slogan2.Text = Localize.GetText(rm, "Label.ExpiryDate.Text") + ": " + CurrentVersion.DateExpiry.ToString("d", DateTimeFormatInfo.CurrentInfo);
      } else {
        Slogan1.Text = string.Empty;
        Slogan2.Text = string.Empty;
      }

      CopyrightString.Text = "© Obbera SE & Co. KGaA";
    }
  }
}
