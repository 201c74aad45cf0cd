using System.Globalization;
using System.Threading;
using Microsoft.Win32;

namespace Obbera.Base.Localization
{
    /// <summary>
    /// The user interface language chosen by the user (LCID, 0 = language of the operating
    /// system), kept in the user's registry.
    /// </summary>
    public static class UILanguage
    {
        private const string KeyName = @"Software\Obbera";

        public static int LCID
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(KeyName))
                {
                    object value = key == null ? null : key.GetValue("UILanguage");
                    return value is int ? (int)value : 0;
                }
            }
            set
            {
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(KeyName))
                {
                    key.SetValue("UILanguage", value, RegistryValueKind.DWord);
                }
            }
        }

        /// <summary>
        /// Sets the user interface culture of the current thread to the chosen language.
        /// </summary>
        public static void SetUI()
        {
            int lcid = LCID;
            if (lcid != 0)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(lcid);
            }
        }
    }
}
