/*
 * Wraps a plain text or number as an ILocalizableString that returns the same text for every
 * dispatcher, so fixed values such as names or counts can sit beside resource strings, for example
 * as parameters of a ClientString.
 */
using Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Framework.Archive.BL
{
    /// <summary>
    /// Non-localized String which is Displayed as is, without any localization
    /// </summary>
    public class AsIsString : ILocalizableString
    {
        //---------------------------------------------------------------------
        #region public
        //---------------------------------------------------------------------
        public AsIsString(string strNonLocalizedString)
        {
            m_strNonLocalizedString = strNonLocalizedString;
        }
        //---------------------------------------------------------------------

        public AsIsString(int iNonLocalizedValue)
        {
            // Numbers are turned into text once, at construction, so later changes of the thread
            // culture do not affect the stored string.
            m_strNonLocalizedString = iNonLocalizedValue.ToString();
        }
        //---------------------------------------------------------------------

        public AsIsString(long iNonLocalizedValue)
        {
            m_strNonLocalizedString = iNonLocalizedValue.ToString();
        }
        //---------------------------------------------------------------------

        public AsIsString(float fNonLocalizedValue)
        {
            // float.ToString() uses the current culture, so 1.5 becomes "1,5" under a German
            // culture and "1.5" under an English one.
            m_strNonLocalizedString = fNonLocalizedValue.ToString();
        }
        #endregion
        //---------------------------------------------------------------------

        #region ILocalizableString implementation
        //---------------------------------------------------------------------
        public string GetLocalizedText(ILocalizationDispatcher localizationDispatcher)
        {
            // The dispatcher argument is not used, so a null dispatcher gives the same result as
            // any other.
            return m_strNonLocalizedString;
        }
        #endregion
        //---------------------------------------------------------------------

        #region private, protected
        //---------------------------------------------------------------------
        private string m_strNonLocalizedString;
        #endregion
    }
}
