/*
 * Decides at startup whether a license prompt is needed, and validates keys typed into it.
 * CheckLicense first shows an error and ends the process once the build's expiry date has passed.
 * It then reads the usage count and dates from the machine config and, for demo installs, picks
 * Welcome, Expired or Update, builds the license view model, attaches an OK command and shows it
 * as the parent's sub-view. The OK command calls CheckKey, which verifies each group through
 * CheckSubSerial, folds the groups into one number and stores the derived set, version and country
 * in static fields that the command then compares per program type.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;

using Solrolin.Framework.WPF.Commands;
using Solrolin.Framework.WPF.ViewModels;
using Obbera.Base;
using Obbera.Modules;
using System.Diagnostics;

using Obbera.DataAccess.Interfaces;
using Obbera.Application.MainWindow.Interfaces;

using Common.Logging;

namespace Obbera.Application.MainWindow
{
    class LicenseManager
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Written by CheckKey and read right after it in the OK command.
        /// </summary>
        private static int _iSet;
        private static int _iVersion;
        private static int _iCountry;

        public static void CheckLicense(ILicenseRelatedConfig config, IViewModel parentView, IProgramTypeProvider programTypeProvider)
        {
            if (DateTime.Now > CurrentVersion.DateExpiry)
            {
                ResourceManager rm = new ResourceManager("Obbera.Application.MainWindow.UIP.Obbera.Application.MainWindow.UIP",
                      Assembly.GetAssembly(Type.GetType(" Obbera.Application.MainWindow.LicenseManager")));
                
                ErrorBox.ShowError(rm, 1008);
                
                Process executable = Process.GetCurrentProcess();
                executable.Kill();
                throw new SystemException("Preliminary test version is expired");
            }

            // Missing values fall back to "0" and to the current time, so a fresh install counts
            // as installed today.
            int iUsageCount = Convert.ToInt32(config.getValueMachine("UsageCount", "0"));
            bool isDemo = config.IsDemo;
            string defaultDate = DateTime.Now.ToString("G", DateTimeFormatInfo.InvariantInfo);
            // Dates are stored and parsed in invariant "G" format, so they round-trip whatever the
            // user's culture is.
            DateTime dateInstall = DateTime.Parse(config.getValueMachine("InstallDate", defaultDate), DateTimeFormatInfo.InvariantInfo);
            var dateLastCall = DateTime.Parse(config.getValueMachine("DateLastCall", defaultDate), DateTimeFormatInfo.InvariantInfo);
            var difference = DateTime.Today - dateInstall.Date;
            // Thirty-day window from install: installed 10 days ago gives 30 - 10 = 20, and
            // installed 35 days ago gives -5.
            int iDaysRemaining = 30 - (int)difference.TotalDays;

            Log.Info(m => m("UsageCount: " + iUsageCount));
            Log.Info(m => m("IsDemo: " + isDemo));
            Log.Info(m => m("DaysRemaining: " + iDaysRemaining));
            Log.Info(m => m("DateInstall: " + dateInstall.ToString("G")));
            Log.Info(m => m("DateLastCall: " + dateLastCall.ToString("G")));

            // Non-demo installs never see the prompt.
            if (!isDemo)
                return;

            LicenseType licenseType;
            // Fewer than two uses shows the welcome text. A last call in the future, a negative
            // remainder, or a remainder above 31 (an install date more than a day ahead) counts as
            // expired.
            if (iUsageCount < 2)
                licenseType = LicenseType.Welcome;
            else if (dateLastCall > DateTime.Now || iDaysRemaining < 0 || iDaysRemaining > 31)
                licenseType = LicenseType.Expired;
            else
                licenseType = LicenseType.Update;

            ILicenseViewModel licenseViewModel = parentView.CreateViewModel<ILicenseViewModel>();
            // DaysRemaining is set before LicenseType because the LicenseType setter reads it to
            // build the Update text.
            licenseViewModel.DaysRemaining = iDaysRemaining;
            licenseViewModel.LicenseType = licenseType;

            licenseViewModel.OK = new DelegateCommand(() =>
            {
                
                var keys = new[] { licenseViewModel.LicenseOne, licenseViewModel.LicenseTwo, licenseViewModel.LicenseThree, licenseViewModel.LicenseFour };
                var licenseKey = keys[0] + "-" + keys[1] + "-" + keys[2] + "-" + keys[3];
                Log.Info("License key entered");

                // CheckKey fills the static fields that the switch below compares, so it must run
                // first.
                bool bKeyValid = CheckKey(keys);
                // just EasyKool and EasyClimate have some key
                if (bKeyValid)
                {
                    // Only these two program types can save a key; for any other type, bKeyValid
                    // stays as CheckKey returned it and the config is left unchanged.
                    switch (programTypeProvider.ProgramType)
                    {
                        case Base.ProgramType.EasyKool:
                            if ((_iSet == 35) && (_iVersion == 85) && (_iCountry == 0))
                            {
                                // Clearing IsDemo makes later starts return before the prompt is
                                // built.
                                config.IsDemo = false;
                                config.LicenseKey = licenseKey;

                                Log.Info(m => m("valid key for obbera EasyKool entered"));
                            }
                            else
                                bKeyValid = false;
                            break;
                        case Base.ProgramType.EasyClimate:
                            if ((_iSet == 35) && (_iVersion == 95) && (_iCountry == 0))
                            {
                                config.IsDemo = false;
                                config.LicenseKey = licenseKey;

                                Log.Info(m => m("valid key for obbera EasyClimate entered"));
                            }
                            else
                                bKeyValid = false;
                            break;
                    }
                }

                // message box, when invalid key entered
                if (!bKeyValid)
                {
                    ResourceManager rm = new ResourceManager("Obbera.Application.MainWindow.UIP.Obbera.Application.MainWindow.UIP",
                        Assembly.GetAssembly(Type.GetType(" Obbera.Application.MainWindow.LicenseManager")));
                    // The error appears only if some group was typed; with all four empty, the
                    // prompt simply closes.
                    if (keys[0].Length > 0 || keys[1].Length > 0 || keys[2].Length > 0 || keys[3].Length > 0)
                    {
                        ErrorBox.ShowError(rm, 1002);
                    }
                }

                // The prompt closes after OK whether or not the key was accepted.
                parentView.SubViewModel = null;
            });

            parentView.SubViewModel = licenseViewModel;
            ResourceManager localizer = new ResourceManager("Obbera.Application.MainWindow.UIP.Obbera.Application.MainWindow.UIP",
                    Assembly.GetAssembly(Type.GetType(" Obbera.Application.MainWindow.LicenseManager")));
            parentView.SubViewModel.DisplayName = Localize.GetText(localizer, "Header.LicenseKey.Text");
        }

        private static bool CheckKey(string[] keys)
        {
            // Reset first, so any early return leaves values of -1, which neither program accepts.
            _iSet = -1;
            _iVersion = -1;
            _iCountry = -1;

            // A key needs exactly four non-null groups of four characters.
            if (keys == null || keys.Length != 4)
                return false;

            for (int iPart = 0; iPart < 4; iPart++)
            {
                if (keys[iPart] == null || keys[iPart].Length != 4)
                    return false;
            }

            long iBuild = 0;
            long iKey = 0;
            for (int iPart = 0; iPart < 4; iPart++)
            {
                // Each group yields its three-digit value (0 to 999), or -1 when its check digit
                // fails.
                long iSub = CheckSubSerial(3, keys[iPart], iPart);
                if (iSub < 0)
                    return false;
                // Base-997 accumulation: the running value is iBuild * 1,000,000 + iKey, and
                // millions are moved into iBuild to keep iKey small.
                iKey *= 997;
                iBuild *= 997;
                iKey += iSub;

                if (iKey > 2400000)
                {
                    iBuild += iKey / 1000000;
                    iKey = iKey % 1000000;
                }
            }

             // Both lines divide iBuild * 1,000,000 + iKey by 41 without forming it, using
             // 1,000,000 = 41 * 24390 + 10. iSet is the remainder and iTmp the quotient.
             long iSet = (iKey % 41 + (iBuild * 10)) % 41;
             long iTmp = iKey / 41 + iBuild * 24390 + iBuild * 10 / 41 + (iBuild * 10 % 41 + iKey % 41) / 41;

            long[] iDigit = new long[16];
            long iDigits = 0;
            // Decimal digits of the quotient, least significant first, at most 16.
            for (; iTmp != 0 && iDigits < 16; iDigits++, iTmp /= 10)
            {
                iDigit[iDigits] = iTmp % 10;
            }

            // The digits are folded into a hash modulo 41387, seeded from the set value. The
            // version is its low byte (0 to 255) and the country is the rest (0 to 161).
            long prime = 3 + iSet;
            for (int i = 0; i < iDigits; i++)
            {
                prime *= 37;
                prime += iDigit[i];
                prime %= 41387;
            }

            _iSet = (int)iSet;
            _iVersion = (int)(prime % 256);
            _iCountry = (int)(prime / 256);

            return true;
        }

        private static int CheckSubSerial(int iBuild, string strPart, int iPart)
        {
            // A non-digit makes Convert.ToInt32 throw, and the catch turns that into -1.
            try
            {
                // Sub-serial number consists of 3 digits and 1 check digit.
                int iDigit = iBuild + iPart;

                if (strPart.Length != 4)
                    return -1;

                // Despite the names, strCheckDigit holds the three value digits and strMagicDigit
                // holds the check digit.
                string strCheckDigit = strPart.Substring(0, 3);
                string strMagicDigit = strPart.Substring(3, 1);
                // Digits are mixed from the third back to the first; the result mod 10 must equal
                // the fourth character.
                for (int i = 2; i >= 0; i--)
                {
                    string strDigit = strPart.Substring(i, 1);
                    int iDigit2 = Convert.ToInt32(strDigit);
                    iDigit *= 13;
                    iDigit += iDigit2;
                    iDigit = 43219 - iDigit;
                    iDigit *= 17;
                    iDigit++;
                    iDigit %= 1019;
                }

                iDigit = iDigit % 10;
                if (iDigit != Convert.ToInt32(strMagicDigit))
                    return -1;

                return Convert.ToInt32(strCheckDigit);
            }
            catch
            {
                return -1;
            }
        }
    }
}
