/*
 * Runs LicenseCheckOnStartup against a configuration held in a dictionary and a main content model
 * whose CreateViewModel returns a LicenseViewModel for every type. Check writes the usage count,
 * install date and last-call date as invariant general date strings, so each case sets the trial
 * state by day offsets from now. The dialog is then read from SubViewModel, which stays null when
 * no dialog was shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;
using Obbera.Application.MainWindow;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Solrolin.Framework.WPF.ViewModels;
using Xunit;

namespace Obbera.Tests.Start
{
    public class LicenseRulesTests
    {
        private class Config : ILicenseRelatedConfig
        {
            public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
            /// <summary>
            /// Returns the stored string, or the caller's default for a key that was never set.
            /// </summary>
            public string getValueMachine(string strKey, string strDefault) { return Values.TryGetValue(strKey, out var v) ? v : strDefault; }
            public bool IsDemo { get; set; } = true;
            public string LicenseKey { get; set; }
            public bool AutoUpdateCheck { get { return false; } }
            public bool IsUpdateAvailable { get; set; }
            public DateTime LastUpdateCheckDate { get; set; }
            public string HomeText1 { get; set; }
            public string HomeText2 { get; set; }
            public string HomeText3 { get; set; }
            public string HomeLink { get; set; }
            public string HomeIcon { get; set; }
        }

        private class Program : IProgramTypeProvider
        {
            public ProgramType ProgramType { get { return ProgramType.EasyClimate; } }
        }

        // The main content view model as the licence check sees it: it creates the licence dialog's view model and shows it.
        private class Content : IMainContentViewModel
        {
            public Config Config = new Config();
            public event PropertyChangedEventHandler PropertyChanged;
            public string DisplayName { get; set; }
            public IViewModel SubViewModel { get; set; }
            /// <summary>
            /// The cast through object lets the generic method return the licence view model.
            /// </summary>
            public T CreateViewModel<T>() { return (T)(object)new LicenseViewModel(new Program(), Config); }
            public void RegisterDataTemplate(IViewModelDescriptor descriptor) { }
            public string Error { get { return null; } }
            public string this[string columnName] { get { return null; } }
            public ICommand BackCmd { get { return null; } }
        }

        private static Content Check(int usageCount, int installedDaysAgo, int lastCallDaysAgo, bool isDemo = true)
        {
            var content = new Content();
            content.Config.IsDemo = isDemo;
            content.Config.Values["UsageCount"] = usageCount.ToString();
            // The invariant culture's G pattern keeps the stored dates independent of the
            // machine's culture.
            content.Config.Values["InstallDate"] = DateTime.Now.AddDays(-installedDaysAgo).ToString("G", DateTimeFormatInfo.InvariantInfo);
            content.Config.Values["DateLastCall"] = DateTime.Now.AddDays(-lastCallDaysAgo).ToString("G", DateTimeFormatInfo.InvariantInfo);
            new LicenseCheckOnStartup(content, content.Config, new Program()).Run();
            return content;
        }

        /// <summary>
        /// First use gives the welcome text, and 10 days of the trial gone gives the update text.
        /// At 40 days the trial is over, and a last call 2 days in the future counts as expired
        /// even after only 10 days.
        /// </summary>
        [Theory]
        [InlineData(1, 0, 0, "WelcomeLicenseEasyClimate.Text")]
        [InlineData(5, 10, 1, "Info.UpdateLicense.Text")]
        [InlineData(5, 40, 1, "ExpiredLicense.Text")]
        [InlineData(5, 10, -2, "ExpiredLicense.Text")] // the clock was set back
        public void TrialStateDecidesTheLicenceDialog(int usageCount, int installedDaysAgo, int lastCallDaysAgo, string textKey)
        {
            var dialog = (LicenseViewModel)Check(usageCount, installedDaysAgo, lastCallDaysAgo).SubViewModel;

            Assert.StartsWith(dialog.localize[textKey], dialog.InfoText);
            // Days remaining is 30 minus the install age: 30 - 10 = 20, and -10 in the 40-day
            // case, so it is not clamped at zero.
            Assert.Equal(30 - installedDaysAgo, dialog.DaysRemaining);
        }

        [Fact]
        public void LicensedProgramShowsNoDialog()
        {
            // Even with the trial long over, a licensed program gets no dialog.
            Assert.Null(Check(5, 40, 1, isDemo: false).SubViewModel);
        }

        [Fact]
        public void WrongKeyIsRefused()
        {
            Content content = Check(5, 10, 1);
            var dialog = (LicenseViewModel)content.SubViewModel;
            dialog.LicenseOne = "1234";
            dialog.LicenseTwo = "5678";
            dialog.LicenseThree = "9012";
            dialog.LicenseFour = "3456";
            // The global flag is saved here and restored in finally, so later tests see it
            // unchanged even if OK throws.
            bool smokeTest = UglyGlobals.IsSmokeTestRunning;
            UglyGlobals.IsSmokeTestRunning = true; // the error box is logged, not shown
            try
            {
                dialog.OK.Execute(null);
            }
            finally
            {
                UglyGlobals.IsSmokeTestRunning = smokeTest;
            }

            // The key is refused: the program stays a demo and no key is stored.
            Assert.True(content.Config.IsDemo);
            Assert.Null(content.Config.LicenseKey);
        }
    }
}
