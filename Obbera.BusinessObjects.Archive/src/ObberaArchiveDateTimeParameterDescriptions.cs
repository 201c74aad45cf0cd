/*
 * Keeps a per-node map from a text id to a framework DateTime parameter description. It reads or
 * writes that parameter's value on a given archive node by looking up the description by id and
 * asking the node for the matching parameter.
 */
using System;
using System.Collections.Generic;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.BusinessObjects.Archive
{
    public class ObberaArchiveDateTimeParameterDescriptions : IObberaArchiveDateTimeParameterDescriptions
    {
        /// <summary>
        /// Filled only through AddDescription. The public property hands out this same dictionary,
        /// so callers can also change it directly.
        /// </summary>
        private readonly Dictionary<string, IDateTimeParameterDescription> _obberaFrameworkParameters;

        public Dictionary<string, IDateTimeParameterDescription> ObberaFrameworkParameters
        {
            get { return _obberaFrameworkParameters; }
        }

        public ObberaArchiveDateTimeParameterDescriptions()
        {
            _obberaFrameworkParameters = new Dictionary<string, IDateTimeParameterDescription>();
        }

        /// <summary>
        /// A live view of the keys, so it reflects descriptions added later.
        /// </summary>
        public ICollection<string> ParameterDescriptionIds
        {
            get { return _obberaFrameworkParameters.Keys; }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the id is already registered, so each id
        /// maps to exactly one description.
        /// </summary>
        public void AddDescription(string strTextId, IDateTimeParameterDescription obberaFrameworkParameterDescription)
        {
            _obberaFrameworkParameters.Add(strTextId, obberaFrameworkParameterDescription);
        }

        /// <summary>
        /// Throws KeyNotFoundException if the id was never added. The value is a non-nullable
        /// DateTime, unlike the float and integer variants.
        /// </summary>
        public void SetValue(IArchiveNode testFrameworkDescriptionNode, string strTextId, DateTime value)
        {
            testFrameworkDescriptionNode.GetParameter(_obberaFrameworkParameters[strTextId]).Value = value;
        }

        public DateTime GetValue(IArchiveNode testFrameworkDescriptionNode, string strTextId)
        {
            return testFrameworkDescriptionNode.GetParameter(_obberaFrameworkParameters[strTextId]).Value;
        }
    }
}
