/*
 * Abstract base for texts identified by a resource id: it only stores the id, and each subclass
 * decides in GetLocalizedText how that id becomes display text through the dispatcher it receives.
 */
using Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Framework.Archive.BL
{
    /// <summary>
    /// String to be displayed to the user. 
    /// It may be localized, depending on the implementation of the 
    /// LocalizationDispatcher.
    /// </summary>
    public abstract class ResourceString : ILocalizableString
    {
        //---------------------------------------------------------------------
        #region Constructor
        //---------------------------------------------------------------------
        public ResourceString(string resourceId)
        {
            // The id is stored unchecked, so null or empty ids are accepted. Because ResourceId
            // has a public setter, it can be changed after construction, and subclasses that read
            // it at call time use the new id on the next GetLocalizedText.
            ResourceId = resourceId;
        }
        #endregion
        //---------------------------------------------------------------------


        #region ILocalizableString implentation
        //---------------------------------------------------------------------
        public abstract string GetLocalizedText(ILocalizationDispatcher localizationDispatcher);
        #endregion
        //---------------------------------------------------------------------

        #region Eigenschaften
        //---------------------------------------------------------------------
        /// <summary>
        /// Wird benoetigt, damit die Zeichenkette im Ressourcenmanager der Client-DLL gefunden werden kann.
        /// </summary>
        public string ResourceId { get; set; }
        #endregion
        //---------------------------------------------------------------------
    }
}
