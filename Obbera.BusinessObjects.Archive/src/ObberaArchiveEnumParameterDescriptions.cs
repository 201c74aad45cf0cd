/*
 * Maps text ids to enum parameter descriptions so that enum parameter values on an archive node
 * can be read and written by id. A description must be registered through AddDescription before
 * SetValue or GetValue use its id.
 */
using System.Collections.Generic;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.BusinessObjects.Archive.Interfaces;

namespace Obbera.BusinessObjects.Archive
{
    public class ObberaArchiveEnumParameterDescriptions : IObberaArchiveEnumParameterDescriptions
    {
        private Dictionary<string, IEnumParameterDescription> _obberaFrameworkParameters;

        public ObberaArchiveEnumParameterDescriptions()
        {
            _obberaFrameworkParameters = new Dictionary<string, IEnumParameterDescription>();
        }

        public ICollection<string> ParameterDescriptionIds
        {
            // Returns the dictionary's live key collection, so it reflects descriptions added
            // later.
            get { return _obberaFrameworkParameters.Keys; }
        }

        public void AddDescription(string strTextId, IEnumParameterDescription newPameter)
        {
            // Dictionary.Add throws ArgumentException when the id is already registered.
            _obberaFrameworkParameters.Add(strTextId, newPameter);
        }

        public void SetValue(IArchiveNode testFrameworkDescriptionNode, string strTextId, string value)
        {
            // An unregistered id makes the dictionary lookup throw KeyNotFoundException.
            IEnumParameter par = testFrameworkDescriptionNode.GetParameter(_obberaFrameworkParameters[strTextId]);
            par.Value = value;
        }

        public string GetValue(IArchiveNode testFrameworkDescriptionNode, string strTextId)
        {
            // Like SetValue, this throws KeyNotFoundException when the id was never registered.
            IEnumParameter par = testFrameworkDescriptionNode.GetParameter(_obberaFrameworkParameters[strTextId]);
            return par.Value;
        }
    }
}
