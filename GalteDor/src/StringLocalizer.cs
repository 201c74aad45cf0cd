using System.Collections.Generic;

namespace GalteDor
{
    /// <summary>
    /// Holds the translated texts the library's controls show, filled by the application at start
    /// (Obbera.Modules.LocalizeInfragistics). A key without a text gives the caller's default.
    /// </summary>
    public class StringLocalizer
    {
        private static readonly StringLocalizer _instance = new StringLocalizer();

        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        public static StringLocalizer Instance
        {
            get { return _instance; }
        }

        public void AddLocalizedString(string key, string text)
        {
            _texts[key] = text;
        }

        public string GetLocalizedString(string key, string defaultText)
        {
            string text;
            return _texts.TryGetValue(key, out text) && text != null ? text : defaultText;
        }
    }
}
