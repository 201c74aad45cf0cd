/*
 * Resolves its resource id by asking the dispatcher for the text, handing it the parameters the
 * base class has already localized.
 */
using System.Collections.Generic;
using Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Framework.Archive.BL
{
    /// <summary>
    /// Represents an Archive String
    /// This String can be but is not localized by the Archive.
    /// </summary>
    public class ClientString : ResourceStringWithParameters
    {
        //---------------------------------------------------------------------
        #region Konstruktor
        //---------------------------------------------------------------------
        
        public ClientString(string strResourceId)
            : base(strResourceId)
        {   
        }
        
        #endregion
        //---------------------------------------------------------------------
        
        #region Operationen
        //---------------------------------------------------------------------
        protected override string GetLocalizedText(List<string> localizedParameters, ILocalizationDispatcher localizationDispatcher)
        {
            // Example: a ClientString with one AsIsString(5) parameter calls GetString with its
            // ResourceId and the list ["5"]; how the id and list are combined is left to the
            // dispatcher.
            return localizationDispatcher.GetString(ResourceId, localizedParameters);
        }
        #endregion
        //---------------------------------------------------------------------
    }
}
