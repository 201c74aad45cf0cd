/*
 * Exposes an enum-valued parameter as text: the data object stores only an index, and the
 * description supplies the list of names that index points into. Setting the value looks the text
 * up in that list and raises the changed event only when the index actually moves. Validation
 * consults just the description's custom validators.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.DA.Interfaces;

namespace Obbera.Framework.Archive.BL
{
    public class EnumParameter : Parameter, IEnumParameter
    {
        public EnumParameter(IEnumData data, IEnumParameterDescription description)
        {
            m_data = data;
            m_description = description;
        }

        public string[] PossibleValues
        {
            get { return m_description.PossibleValues; }
        }
        public string Value
        {
            // ValueIndex must lie within PossibleValues, otherwise the array access throws.
            get { return m_description.PossibleValues[m_data.ValueIndex]; }
            set
            {
                // Matching uses ordinal string equality; text not in the list leaves the index
                // unchanged with no event, and if a name occurs twice the later index wins.
                for (int i = 0; i < m_description.PossibleValues.Length; ++i)
                {
                    if (m_description.PossibleValues[i] == value)
                    {
                        if (m_data.ValueIndex != i)
                        {
                            m_data.ValueIndex = i;
                            RaiseParameterChanged();
                        }
                    }
                }
            }
        }

        public override ILocalizableString GetValidationError()
        {
            return GetCustomError();
        }

        private ILocalizableString GetCustomError()
        {
            ILocalizableString error = null;
            foreach (IEnumValidator validator in m_description.Validators)
            {
                // Stops calling validators once one reports an error, so the first error in list
                // order is returned.
                if (error == null)
                {
                    error = validator.GetError(this);
                }
            }

            return error;
        }

        public IEnumParameterDescription Description
        {
            get { return m_description; }
        }

        protected override IParameterDescription GetDescription()
        {
            return m_description;
        }

        protected override IParameterData GetData()
        {
            return m_data;
        }

        private IEnumParameterDescription m_description;
        private IEnumData m_data;
    }
}
