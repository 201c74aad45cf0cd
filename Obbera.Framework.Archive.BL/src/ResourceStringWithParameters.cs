/*
 * Adds an ordered list of parameters to a resource string. Parameters are collected with
 * AddParameter, and GetLocalizedText first localizes each of them with the same dispatcher, then
 * hands the resulting strings together with the dispatcher to the subclass's protected overload.
 */
using System.Collections.Generic;
using Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Framework.Archive.BL
{
    public abstract class ResourceStringWithParameters : ResourceString
    {
        //---------------------------------------------------------------------
        #region Constructor
        //---------------------------------------------------------------------
        public ResourceStringWithParameters(string resourceId)
            : base(resourceId)
        {
            m_parameters = new List<ILocalizableString>();
        }
        #endregion
        //---------------------------------------------------------------------

        #region internal
        //---------------------------------------------------------------------
        public void AddParameter(ILocalizableString parameter)
        {
            // Parameters keep their insertion order and duplicates are kept; a null entry is
            // stored and only fails later, when GetLocalizedParameters calls GetLocalizedText on
            // it.
            m_parameters.Add(parameter);
        }
        //---------------------------------------------------------------------

        protected abstract string GetLocalizedText(List<string> localizedParameters,
                                          ILocalizationDispatcher localizationDispatcher);
        #endregion
        //---------------------------------------------------------------------

        #region private
        //---------------------------------------------------------------------
        public override string GetLocalizedText(ILocalizationDispatcher localizationDispatcher)
        {
            List<string> localizedParameteres = GetLocalizedParameters(localizationDispatcher);
            // Passing a List<string> selects the protected abstract overload, not this override,
            // so there is no recursion.
            return GetLocalizedText(localizedParameteres, localizationDispatcher);
        }
        //---------------------------------------------------------------------

        private List<string> GetLocalizedParameters(ILocalizationDispatcher localizationDispatcher)
        {
            List<string> parameteres = new List<string>();
            // Parameters are localized in list order and may themselves carry parameters, so
            // nested strings are resolved depth first before the outer text; an empty list yields
            // an empty list.
            foreach (ILocalizableString resourceStringParameter in m_parameters)
            {
                parameteres.Add(resourceStringParameter.GetLocalizedText(localizationDispatcher));
            }
            return parameteres;
        }
        #endregion
        //---------------------------------------------------------------------
        
        #region private
        //---------------------------------------------------------------------
        private List<ILocalizableString> m_parameters;
        #endregion
    }
}
