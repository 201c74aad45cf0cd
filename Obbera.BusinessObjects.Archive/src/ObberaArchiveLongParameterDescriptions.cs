/*
 * Maps text ids to framework long parameter descriptions, with non-nullable long values read from
 * and written to the matching parameter on an archive node.
 */
using System;
using System.Collections.Generic;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.BusinessObjects.Archive
{
    public class ObberaArchiveLongParameterDescriptions : IObberaArchiveLongParameterDescriptions
    {
        private readonly Dictionary<string, ILongParameterDescription> _obberaFrameworkParameters;

        public ObberaArchiveLongParameterDescriptions()
        {
            _obberaFrameworkParameters = new Dictionary<string, ILongParameterDescription>();
        }

        /// <summary>
        /// Reflects later AddDescription calls, since the key collection is a view of the
        /// dictionary rather than a snapshot.
        /// </summary>
        public ICollection<string> ParameterDescriptionIds
        {
            get { return _obberaFrameworkParameters.Keys; }
        }

        /// <summary>
        /// Called by ObberaArchiveParameterGroupDescription.AddLongParameterDescription with the
        /// attribute's TypeAsString as the id. A repeated id throws ArgumentException.
        /// </summary>
        public void AddDescription(string strTextId, ILongParameterDescription newPameter)
        {
            _obberaFrameworkParameters.Add(strTextId, newPameter);
        }

        /// <summary>
        /// Looks up the description first, so an unknown id throws KeyNotFoundException and the
        /// node is left unchanged.
        /// </summary>
        public void SetValue(IArchiveNode testFrameworkDescriptionNode, string strTextId, long value)
        {
            testFrameworkDescriptionNode.GetParameter(_obberaFrameworkParameters[strTextId]).Value = value;
        }

        public Int64 GetValue(IArchiveNode testFrameworkDescriptionNode, string strTextId)
        {
            return testFrameworkDescriptionNode.GetParameter(_obberaFrameworkParameters[strTextId]).Value;
        }

        public Dictionary<string, ILongParameterDescription> ObberaFrameworkParameters
        {
            get
            {
                return _obberaFrameworkParameters;
            }
        }
    }
}
