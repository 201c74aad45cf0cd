/*
 * Lets the user type 64-bit whole-number bounds as text. The initial text comes from the business
 * filter's LowerBound and UpperBound, while edits go to LowerBoundUser and UpperBoundUser. Each
 * setter keeps the raw text and forwards only successful parses, with empty text clearing the
 * bound to null. The indexer reparses the stored text and returns a localized message for the
 * bound that fails.
 */
using System.Text;
using Obbera.Framework.Archive.BL.Description;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.VM.Interfaces.Search;


namespace Obbera.Framework.Archive.VM.Search
{
    public class LongFilterVm : ParameterFilterVm, ILongFilterVm
    {
        /// <summary>
        /// Must equal the public property names, since the indexer decides which bound to check by
        /// comparing against them.
        /// </summary>
        private const string LOWER_BOUND_PROPERTY_NAME = "LowerBound";
        private const string UPPER_BOUND_PROPERTY_NAME = "UpperBound";


        private ILongFilter m_businessFilter;

        
        /// <summary>
        /// User text as typed, possibly unparsable, which the getters return and the indexer
        /// validates.
        /// </summary>
        private string m_strLowerBound;
        private string m_strUpperBound;


        public LongFilterVm(ILongFilter businessFilter, ILocalizationDispatcher localizationDispatcher)
            : base(localizationDispatcher)
        {
            m_businessFilter = businessFilter;
            InitLowerBound(businessFilter);
            InitUpperBound(businessFilter);
        }


        /// <summary>
        /// A missing bound becomes empty text, which parses back as no bound.
        /// </summary>
        private void InitLowerBound(ILongFilter businessFilter)
        {
            if (businessFilter.LowerBound.HasValue)
            {
                m_strLowerBound = businessFilter.LowerBound.Value.ToString();
            }
            else
            {
                m_strLowerBound = "";
            }
        }


        private void InitUpperBound(ILongFilter businessFilter)
        {
            if (businessFilter.UpperBound.HasValue)
            {
                m_strUpperBound = businessFilter.UpperBound.Value.ToString();
            }
            else
            {
                m_strUpperBound = "";
            }
        }


        #region Public

        public string LowerBound
        {
            get { return m_strLowerBound; }
            set
            {
                // Storing first keeps invalid text visible and checkable; "12x" is kept here, and
                // LowerBoundUser keeps its previous value.
                m_strLowerBound = value;
                SetBusinessLowerBound(value);
            }
        }


        private void SetBusinessLowerBound(string strValue)
        {
            ParsingResult result = ParseOptionalLong(strValue);
            if (!result.IsError)
            {
                m_businessFilter.LowerBoundUser = result.Value;
            }
        }


        public string UpperBound
        {
            get { return m_strUpperBound; }
            set
            {
                m_strUpperBound = value;
                SetBusinessUpperBound(value);
            }
        }


        private void SetBusinessUpperBound(string strValue)
        {
            ParsingResult result = ParseOptionalLong(strValue);
            if (!result.IsError)
            {
                m_businessFilter.UpperBoundUser = result.Value;
            }
        }


        /// <summary>
        /// Returns null for valid text and for any property name other than the two bounds.
        /// Otherwise it localizes the parameter name and passes it into the error message.
        /// </summary>
        public override string this[string propertyName]
        {
            get
            {
                string errorMessage = null;
                string localizedName = m_localizationDispatcher.GetString(m_businessFilter.Name);

                if (propertyName == LOWER_BOUND_PROPERTY_NAME)
                {
                    if (ParseOptionalLong(m_strLowerBound).IsError)
                    {
                        errorMessage = m_localizationDispatcher.GetString("Error.LowerBoundNoWholeNumber", localizedName);
                    }
                }
                else if (propertyName == UPPER_BOUND_PROPERTY_NAME)
                {
                    if (ParseOptionalLong(m_strUpperBound).IsError)
                    {
                        errorMessage = m_localizationDispatcher.GetString("Error.UpperBoundNoWholeNumber", localizedName);
                    }
                }

                return errorMessage;
            }
        }


        private ParsingResult ParseOptionalLong(string strValue)
        {
            ParsingResult result = null;

            // Null or empty text counts as no bound, not as an error.
            if (string.IsNullOrEmpty(strValue))
            {
                result = new ParsingResult() { Value = null, IsError = false };
            }
            else
            {
                long lValue; 
                // long.TryParse accepts "3000000000", which int would reject, but fails for
                // fractions and for values past 9223372036854775807.
                if (long.TryParse(strValue, out lValue))
                {
                    result = new ParsingResult() { Value = lValue, IsError = false };
                }
                else
                {
                    result = new ParsingResult() { Value = null, IsError = true };
                }
            }

            return result;
        }

        #endregion 


        #region Protected

        protected override IParameterFilter BusinessParameter
        {
            get
            {
                return m_businessFilter;
            }
        }


        #endregion


        /// <summary>
        /// Lets a null Value mean either no input (no error) or bad input (error).
        /// </summary>
        private class ParsingResult
        {
            public long? Value { get; set; }
            public bool IsError { get; set; }
        }
    }
}
