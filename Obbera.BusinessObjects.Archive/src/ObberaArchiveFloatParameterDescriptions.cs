/*
 * Holds the same id-to-description map as the other typed collections, here for float parameters.
 * Their values are nullable, so a null can be read from one node and written to another unchanged.
 */
using System;
using System.Collections.Generic;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.BusinessObjects.Archive
{
    public class ObberaArchiveFloatParameterDescriptions : IObberaArchiveFloatParameterDescriptions
    {
        private readonly Dictionary<string, IFloatParameterDescription> _obberaFrameworkParameters;

        public ObberaArchiveFloatParameterDescriptions()
        {
            _obberaFrameworkParameters = new Dictionary<string, IFloatParameterDescription>();
        }

        public ICollection<string> ParameterDescriptionIds
        {
            get { return _obberaFrameworkParameters.Keys; }
        }

        /// <summary>
        /// A second Add with an id that is already present throws ArgumentException from
        /// Dictionary.Add and leaves the first description in place.
        /// </summary>
        public void AddDescription(string strTextId, IFloatParameterDescription newPameter)
        {
            _obberaFrameworkParameters.Add(strTextId, newPameter);
        }

        /// <summary>
        /// The id must have been added first; otherwise the dictionary indexer throws
        /// KeyNotFoundException before the node is touched.
        /// </summary>
        public void SetValue(IArchiveNode testFrameworkDescriptionNode, string strTextId, Nullable<float> value)
        {
            testFrameworkDescriptionNode.GetParameter(_obberaFrameworkParameters[strTextId]).Value = value;
        }

        public Nullable<float> GetValue(IArchiveNode testFrameworkDescriptionNode, string strTextId)
        {
            return testFrameworkDescriptionNode.GetParameter(_obberaFrameworkParameters[strTextId]).Value;
        }

        /// <summary>
        /// Returns the live dictionary, not a copy. Changes made through it are seen by
        /// ParameterDescriptionIds and GetValue.
        /// </summary>
        public Dictionary<string, IFloatParameterDescription> ObberaFrameworkParameters
        {
            get
            {
                return _obberaFrameworkParameters;
            }
        }
    }
}
