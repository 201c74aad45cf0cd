/*
 * One selectable choice: it keeps the unlocalized key for writing back and matching, and its
 * display text translated once by the localization dispatcher when it is constructed.
 */
using System.Text;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Framework.Archive.VM
{
    public class EnumValueVm : IEnumValueVm
    {
        #region construction
        public EnumValueVm(string strUnlocalizedValue, ILocalizationDispatcher localizationDispatcher)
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
