/*
 * Checks for a newer release at most once every seven days, and only when automatic checks are
 * enabled in the license configuration. Check picks a version key and a link key for the program
 * type and starts loading an update page in a WinForms WebBrowser. When the document arrives,
 * OnDocumentLoaded splits its text on '$' and reads the value that follows each key. If the
 * published version is higher than the running executable's file version, it writes a localized
 * notice, the link and a download icon into the home-screen fields of the config. The browser is
 * unhooked and disposed after the first completed document.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;
using Common.Logging;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Localize = Obbera.Base.Localize;

namespace Obbera.Application.MainWindow
{
    internal class ProgramUpdate
    {
        private readonly ProgramType _programType;
        private readonly ILicenseRelatedConfig _licenseConfig;
        private readonly ResourceManager _rm;
        private WebBrowser _webBrowser;
        private string _strDownloadLink;
        private string _strVersion;
        private string _strUpdateLink;
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        public ProgramUpdate(ProgramType programType, ILicenseRelatedConfig licenseConfig)
        {
            Log.Info(m => m("ProgramUpdates::ProgramUpdates"));

            _programType = programType;
            _licenseConfig = licenseConfig;
            // Resource base name used to look up the localized update notice text.
            _rm = new ResourceManager("Obbera.Application.MainWindow.UIP.Obbera.Application.MainWindow.UIP", GetType().Assembly);

            _strDownloadLink = string.Empty;
            _strVersion = string.Empty;
            _strUpdateLink = string.Empty;
        } // function ProgramUpdates

        public void Check()
        {
            Log.Info(m => m("ProgramUpdates::Check"));

            if (!_licenseConfig.AutoUpdateCheck)
            {
                Log.Info(m => m("ProgramUpdates::ProgramUpdates: checking disabled"));
                return;
            }

            // The date is stamped below, when navigation starts, so a failed download still
            // postpones the next attempt by seven days.
            if (_licenseConfig.LastUpdateCheckDate.AddDays(7) > DateTime.Now)
            {
                Log.Info(m => m("ProgramUpdates::ProgramUpdates: not checked (less than 7 days)"));
                return;
            }

            _licenseConfig.IsUpdateAvailable = false;

            // Each program type uses its own pair of keys in the downloaded text; the value that
            // follows each key is the version or the link.
            switch (_programType)
            {
                case ProgramType.EnergyMonitor:
                    _strVersion = "EMONVERSION";
                    _strUpdateLink = "UPDATELINK";
                    break;

                case ProgramType.EasyKool:
                    _strVersion = "EASYKOOLVERSION";
                    _strUpdateLink = "EASYKOOLLINK";
                    break;

                case ProgramType.EasyEmission:
                    _strVersion = "EASYEMISSIONVERSION";
                    _strUpdateLink = "EASYEMISSIONLINK";
                    break;

                case ProgramType.EasyHeat:
                    _strVersion = "EASYHEATVERSION";
                    _strUpdateLink = "EASYHEATLINK";
                    break;

                case ProgramType.EasyClimate:
					_strVersion = "EASYCLIMATEVERSION";
					_strUpdateLink = "EASYCLIMATELINK";
                    break;

                // Unknown program types return before navigation and before the date stamp, so
                // they never trigger a download.
                default:
                    return;
            }
            _webBrowser = new WebBrowser();
            _webBrowser.DocumentCompleted += OnDocumentLoaded;

            _webBrowser.Navigate("https://www.vendor-updates.example/update.htm");
            _licenseConfig.LastUpdateCheckDate = DateTime.Now;
        }

        // called when webcontrol has loaded document: set text for home screen
        private void OnDocumentLoaded(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            Log.Info(m => m("ProgramUpdates::OnDocumentLoaded"));

            try
            {
                var strArticles = _webBrowser.DocumentText;
                if (strArticles.Length == 0)
                {
                    return;
                }

                // Clears the home fields before parsing, so an old update notice disappears when
                // no newer version is found.
                _licenseConfig.HomeText1 = string.Empty;
                _licenseConfig.HomeText2 = string.Empty;
                _licenseConfig.HomeText3 = string.Empty;
                _licenseConfig.HomeLink  = string.Empty;
                _licenseConfig.HomeIcon  = string.Empty;

                // The loop stops one short of the end so that arrIdxs[i + 1] always exists.
                // Example: "X$KEY$2.4.0$LINKKEY$target" gives KEY at index 1, with the version at
                // index 2.
                var arrIdxs = strArticles.Split('$');
                for (var i = 0; i < arrIdxs.Length - 1; i++)
                {
                    if (arrIdxs[i].ToUpperInvariant() == _strVersion)
                    {
                        var fileVersionInfo = Process.GetCurrentProcess().MainModule.FileVersionInfo;

                        var strUpdateVersion = arrIdxs[i + 1].Split('.');

                        // Packs the version into one number as major times 10,000,000 plus minor
                        // times 100,000 plus build. Example: 2.3.45 becomes 20,300,045 and 2.4.0
                        // becomes 20,400,000, so 2.4.0 counts as newer.
                        var iCurrentVersion = 10000000 * fileVersionInfo.FileMajorPart + 100000 * fileVersionInfo.FileMinorPart + fileVersionInfo.FileBuildPart;
                        var iUpdateVersion  = 10000000 * int.Parse(strUpdateVersion[0]) + 100000 * int.Parse(strUpdateVersion[1]) + int.Parse(strUpdateVersion[2]);

                        Log.Info("Program version " + iCurrentVersion + " available version " + iUpdateVersion);

                        if (iUpdateVersion > iCurrentVersion)
                        {
                            // Searches the whole token list again for the link key; if the key
                            // appears more than once, the last occurrence wins.
                            for (var j = 0; j < arrIdxs.Length - 1; j++)
                            {
                                if (arrIdxs[j].ToUpperInvariant() == _strUpdateLink)
                                {
                                    _licenseConfig.HomeText1 = Localize.GetText(_rm, "Label.UpdateText.Text");
                                    _licenseConfig.HomeText2 = " ";
                                    _licenseConfig.HomeText3 = " ";
                                    _licenseConfig.HomeLink  = arrIdxs[j + 1];
                                    _licenseConfig.HomeIcon  = "DOWNLOAD";
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                // Runs on every exit path, so the handler fires only once and the browser is
                // released even after a parse error.
                _webBrowser.DocumentCompleted -= OnDocumentLoaded;
                _webBrowser.Dispose();
                _webBrowser = null;
            }
        } // function OnDocumentLoaded

        private void OnLinkClicked(object sender, EventArgs e)
        {
            Process.Start(_strDownloadLink)?.Dispose();
        }
    }
}
