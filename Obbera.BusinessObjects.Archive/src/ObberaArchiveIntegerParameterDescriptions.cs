/*
 * Maps text ids to framework int parameter descriptions. A caller can get or set the nullable int
 * value of the matching parameter on any archive node that uses the same node description.
 */
using System;
using System.Collections.Generic;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.BusinessObjects.Archive
{
    public class ObberaArchiveIntegerParameterDescriptions : IObberaArchiveIntegerParameterDescriptions
    {
        private readonly Dictionary<string, IIntParameterDescription> _obberaFrameworkParameters;

        public ObberaArchiveIntegerParameterDescriptions()
        {
            _obberaFrameworkParameters = new Dictionary<string, IIntParameterDescription>();
        }

        /// <summary>
        /// A live view of the dictionary keys. ObberaArchiveNodeConverter checks membership in it
        /// to decide which integer parameters two node descriptions share.
        /// </summary>
        public ICollection<string> ParameterDescriptionIds
        {
            get { return _obberaFrameworkParameters.Keys; }
        }

        /// <summary>
        /// Ids are unique; adding one twice throws ArgumentException from Dictionary.Add.
        /// </summary>
        public void AddDescription(string strTextId, IIntParameterDescription newPameter)
        {
            _obberaFrameworkParameters.Add(strTextId, newPameter);
        }

        public void SetValue(IArchiveNode testFrameworkDescriptionNode, string strTextId, Nullable<int> value)
        {
            testFrameworkDescriptionNode.GetParameter(_obberaFrameworkParameters[strTextId]).Value = value;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown id. A stored null is returned as null.
        /// </summary>
        public Nullable<int> GetValue(IArchiveNode testFrameworkDescriptionNode, string strTextId)
        {
            return testFrameworkDescriptionNode.GetParameter(_obberaFrameworkParameters[strTextId]).Value;
        }

        public Dictionary<string, IIntParameterDescription> ObberaFrameworkParameters
        {
            get
            {
                return _obberaFrameworkParameters;
            }
        }
    }
}
