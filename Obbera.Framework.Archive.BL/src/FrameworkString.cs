/*
 * A parameterised resource string whose text is fetched from the localization dispatcher by
 * ResourceId, passing along the list of parameter strings it is given.
 */
using System.Collections.Generic;
using Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Framework.Archive.BL
{
    public class FrameworkString : ResourceStringWithParameters
    {
        public FrameworkString(string strResourceId)
            : base(strResourceId)
        {

        }

        protected override string GetLocalizedText(List<string> localizedParameters, ILocalizationDispatcher localizationDispatcher)
        {
            return localizationDispatcher.GetString(ResourceId, localizedParameters);
        }
    }
}
