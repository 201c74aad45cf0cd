/*
 * Describes a parameter whose value is picked from a fixed list of strings. The settings live in a
 * StringListParameterDescriptionData object that both Data and GetData hand out, while custom
 * validators stay in a separate list.
 */
using System.Collections.Generic;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.DA.Description;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.BL.Description.Parameters
{
    internal class StringListParameterDescription : ParameterDescription, IStringListParameterDescription
    {
        public StringListParameterDescription(int iId, int iOrder, string strName, string strTrailingText, IImageDescription imageDescription, string[] strPossibleValues, int iDefaultIndex, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup)
            : base(imageDescription, visibility, choiceGroup)
        {
            m_validators = new List<IStringListValidator>();
            // visibility must not be null because its Data is read here; choiceGroup may be null
            // and is passed on only as whether a group exists.
            m_data = new StringListParameterDescriptionData(iId, iOrder, strName, strTrailingText, strPossibleValues, iDefaultIndex, visibility.Data, bReadOnly, bUnique, choiceGroup != null);
        }

        public string[] PossibleValues
        {
            get { return Data.PossibleValues; }
        }

        /// <summary>
        /// Returns the live list, so callers register validators by adding to it.
        /// </summary>
        public List<IStringListValidator> Validators
        {
            get { return m_validators; }
        }

        public IStringListParameterDescriptionData Data
        {
            get { return m_data; }
        }

        protected override IParameterDescriptionData GetData()
        {
            return m_data;
        }

        List<IStringListValidator> m_validators;
        private IStringListParameterDescriptionData m_data;
    }
}
