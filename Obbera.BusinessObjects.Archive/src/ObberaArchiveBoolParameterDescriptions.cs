/*
 * Maps text ids to boolean parameter descriptions, so a caller can read and write a boolean
 * parameter of an archive node by its text id instead of holding the description object.
 */
using System.Collections.Generic;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.BusinessObjects.Archive
{
    public class ObberaArchiveBoolParameterDescriptions : IObberaArchiveBoolParameterDescriptions
    {
        private readonly Dictionary<string, IBoolParameterDescription> _obberaFrameworkParameters;

        public ObberaArchiveBoolParameterDescriptions()
        {
            _obberaFrameworkParameters = new Dictionary<string, IBoolParameterDescription>();
        }

        /// <summary>
        /// This is a live view of the keys, so ids added later appear in it without asking again.
        /// </summary>
        public ICollection<string> ParameterDescriptionIds
        {
            get { return _obberaFrameworkParameters.Keys; }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException when the id is already registered.
        /// </summary>
        public void AddDescription(string strTextId, IBoolParameterDescription newPameter)
        {
            _obberaFrameworkParameters.Add(strTextId, newPameter);
        }

        /// <summary>
        /// An id that was never added throws KeyNotFoundException, both here and in GetValue.
        /// </summary>
        public void SetValue(IArchiveNode testFrameworkDescriptionNode, string strTextId, bool value)
        {            
            testFrameworkDescriptionNode.GetParameter(_obberaFrameworkParameters[strTextId]).Value = value;
        }

        public bool GetValue(IArchiveNode testFrameworkDescriptionNode, string strTextId)
        {
            return testFrameworkDescriptionNode.GetParameter(_obberaFrameworkParameters[strTextId]).Value;
        }

        /// <summary>
        /// Returns the internal dictionary itself, so changes made through it also affect SetValue
        /// and GetValue.
        /// </summary>
        public Dictionary<string, IBoolParameterDescription> ObberaFrameworkParameters
        {
            get
            {
                return _obberaFrameworkParameters;
            }
        }
    }
}
