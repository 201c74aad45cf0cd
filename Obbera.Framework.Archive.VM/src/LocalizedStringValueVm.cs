/*
 * Pairs an unlocalized key with its translated display text, which is looked up once through the
 * localization dispatcher when the object is constructed.
 */
using System.Text;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Framework.Archive.VM
{
    public class LocalizedStringValueVm : ILocalizedStringValueVm
    {
        #region construction
        public LocalizedStringValueVm(string strUnlocalizedValue, ILocalizationDispatcher localizationDispatcher)
        {
            UnlocalizedValue = strUnlocalizedValue;
            // Translated only here, so a later change of language does not update LocalizedValue.
            LocalizedValue = localizationDispatcher.GetString(strUnlocalizedValue);
        }
        #endregion construction

        #region properties
        public string UnlocalizedValue { get; private set; }
        public string LocalizedValue { get; private set; }
        #endregion properties
    }
}
