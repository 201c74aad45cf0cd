using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using Microsoft.Win32;
using Obbera.Base;
using Obbera.Base.Localization;
using Obbera.DataAccess.Interfaces;
using Obbera.Library.Measurement;
using Obbera.Modules.ProgramSettings;
using Xunit;

namespace Obbera.Tests.Start
{
    /// <summary>
    /// The shell's jobs where their logic runs without WPF: the About page's build date, the home
    /// page's texts, the settings' language list, default favourites and unit names, and the
    /// language in force at start.
    /// </summary>
    [Collection("Registry")]
    public class ShellTests
    {
        private static ResourceManager SettingsResources()
        {
            return new ResourceManager("Obbera.Modules.ProgramSettings.Obbera.Modules.ProgramSettings", typeof(InitStartPage).Assembly);
        }

        // CopyrightViewModel.ActivateWPF: the build date from its assembly's product version, the build number from the file version.
        [Fact]
        public void AboutPageShowsTheBuildNumberAndDateOfItsAssembly()
        {
            FileVersionInfo version = FileVersionInfo.GetVersionInfo(typeof(InitStartPage).Assembly.Location);
            var date = new DateTime(version.ProductMajorPart, version.ProductMinorPart, version.ProductBuildPart);

            string label = Localize.GetText(SettingsResources(), "Label.BuildVersion.Text")
                .Replace("#1", version.FilePrivatePart.ToString()).Replace("#2", date.ToString("d", CultureInfo.InvariantCulture));

            Assert.Contains(version.FilePrivatePart + " ", label);
            Assert.EndsWith(date.ToString("d", CultureInfo.InvariantCulture), label);
        }

        // The product profiles (024, 030; their types need WPF) read their home texts from these resources.
        [Theory]
        [InlineData(@"moduleseasyclimate/Obbera.Application.EasyClimate.dll", "Obbera.Application.EasyClimate.Obbera.Application.EasyClimate")]
        [InlineData(@"moduleseasykool3/Obbera.Application.EasyKool3.dll", "Obbera.Application.EasyKool3.Obbera.Application.EasyKool3")]
        public void HomePageShowsTheProductsTexts(string file, string baseName)
        {
            var rm = new ResourceManager(baseName, Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file)));

            Assert.All(new[] { "Preview.Help1.Text", "Preview.Help2.Text", "Preview.Help3.Text" }, key => Assert.NotEqual(key, Localize.GetText(rm, key)));
        }

        // The language tab (TabPageAutoUpdateT480ViewModel) lists the cultures whose name, upper case
        // with '_' for '-', the product allows (here those of 011, 024 and 030) and English, each
        // named by "Language.<name>.Text".
        [Fact]
        public void LanguageTabNamesEachOfferedLanguage()
        {
            string[] allowed = { "EN_GB", "DE", "IT", "FR", "ES", "PT", "NL", "NL_BE", "DA", "SV", "CS", "PL", "JA", "ZH", "KO", "RU", "TR", "HU", "HR" };
            var imageNames = new Dictionary<int, string> { { 2067, "DutchBE" }, { 2057, "EnglishUK" }, { 9, "EnglishUS" }, { 1033, "EnglishUS" } };

            List<CultureInfo> listed = CultureInfo.GetCultures(CultureTypes.AllCultures)
                .Where(c => allowed.Contains(c.Name.ToUpperInvariant().Replace('-', '_')) || c.LCID == 9).ToList();

            Assert.Equal(allowed.Length + 1, listed.Count);
            Assert.All(listed, c =>
            {
                string key = "Language." + (imageNames.ContainsKey(c.LCID) ? imageNames[c.LCID] : c.EnglishName) + ".Text";
                Assert.NotEqual(key, Localize.GetNeutralText(SettingsResources(), key));
            });
        }

        private class Store : IKeyValueStore
        {
            public readonly Dictionary<string, string> Values = new Dictionary<string, string>();
            public string getValue(string strKey, string strDefault) { string value; return Values.TryGetValue(strKey, out value) ? value : strDefault; }
            public int setValue(string strKey, string strValue) { Values[strKey] = strValue; return 0; }
        }

        // The favourites tab's Default button, then the tab reading FavoriteIndex1..32 (0 = none).
        [Fact]
        public void DefaultFavouritesReplaceTheStoredOnes()
        {
            var store = new Store();
            for (int i = 1; i <= 5; i++)
            {
                store.setValue("FavoriteIndex" + i, (3000 + i).ToString());
                store.setValue("FavoriteDescription" + i, "mine");
            }

            InitStartPage.Restore(store);

            Assert.Equal(new[] { "1000", "2000", "9000" }, Enumerable.Range(1, 32).Select(i => store.getValue("FavoriteIndex" + i, "0")).Where(v => v != "0"));
            Assert.DoesNotContain("mine", store.Values.Values);
        }

        // A language chosen on the settings page is set at the next start by the splash screen
        // (UILanguage.SetUI) on the thread that then runs the program.
        [Fact]
        public void ChosenLanguageBecomesTheUiCultureOfTheStartingThread()
        {
            object stored;
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Obbera"))
                stored = key == null ? null : key.GetValue("UILanguage");
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                UILanguage.LCID = 1031;
                UILanguage.SetUI();
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Obbera"))
                {
                    if (stored == null) key.DeleteValue("UILanguage", false);
                    else key.SetValue("UILanguage", stored, RegistryValueKind.DWord);
                }
            }
        }

        // The unit combo boxes of the settings (TabPageUnitClimate, TabPageUnitRefrigerant).
        [Fact]
        public void UnitListsShowTheUnitsSymbols()
        {
            Assert.Equal("°C", UnitName.GetLocalizedName(Unit.GradC));
            Assert.Equal("°F", UnitName.GetLocalizedName(Unit.GradFdiff));
            Assert.Equal("inHg (60 °F)", UnitName.GetLocalizedName(Unit.HgFarenheit));
        }
    }
}
