/*
 * Maps text IDs to string parameter descriptions and reads or writes those parameters' values on
 * archive nodes. Descriptions are registered with AddDescription; SetValue and GetValue look up
 * the ID, then fetch the node's parameter for that description.
 */
using System.Collections.Generic;

using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;


namespace Obbera.BusinessObjects.Archive
{
    public class ObberaArchiveStringParameterDescriptions : IObberaArchiveStringParameterDescriptions
    {
        private Dictionary<string, IStringParameterDescription> _obberaFrameworkParameters;
        public  Dictionary<string, IStringParameterDescription> ObberaFrameworkParameters
        {
            get
            {
                return _obberaFrameworkParameters;
            }
        }

        public ObberaArchiveStringParameterDescriptions()
        {
            _obberaFrameworkParameters = new Dictionary<string, IStringParameterDescription>();
        }
        public ICollection<string> ParameterDescriptionIds
        {
            get
            {
                // A live view of the keys, so it also shows descriptions added later.
                return _obberaFrameworkParameters.Keys;
            }
        }
        
        public void AddDescription(string strTextId, IStringParameterDescription newPameter)
        {
            // Dictionary.Add throws on a duplicate text ID.
            _obberaFrameworkParameters.Add(strTextId, newPameter);
        }

        public void SetValue(IArchiveNode node, string strTextId, string value)
        {
            // An unregistered text ID throws KeyNotFoundException, and GetValue below behaves the
            // same way.
            node.GetParameter(_obberaFrameworkParameters[strTextId]).Value = value;
        }

        public string GetValue(IArchiveNode node, string strTextId)
        {
            return node.GetParameter(_obberaFrameworkParameters[strTextId]).Value;
        }
    }
}
