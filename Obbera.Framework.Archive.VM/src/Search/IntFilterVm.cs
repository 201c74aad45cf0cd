/*
 * Lets the user type whole-number bounds for a search filter as text. Each setter stores the raw
 * text and writes a successful parse into the business filter's LowerBoundUser or UpperBoundUser,
 * clearing the bound to null for empty text. Failed parses leave the business value unchanged. The
 * indexer reparses the stored text to return a localized error that names the parameter. The
 * initial text is taken from the business filter's LowerBoundUser and UpperBoundUser.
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
    public class IntFilterVm : ParameterFilterVm, IIntFilterVm
    {
        /// <summary>
        /// Must match the public property names, because the indexer selects the bound to validate
        /// by comparing against them.
        /// </summary>
        private const string LOWER_BOUND_PROPERTY_NAME = "LowerBound";
        private const string UPPER_BOUND_PROPERTY_NAME = "UpperBound";


        private IIntFilter m_businessFilter;

        
        /// <summary>
        /// Raw user text, possibly invalid; the getters return it and the indexer validates it.
        /// </summary>
        private string m_strLowerBound;
        private string m_strUpperBound;


        public IntFilterVm(IIntFilter businessFilter, ILocalizationDispatcher localizationDispatcher)
            : base(localizationDispatcher)
        {
            m_businessFilter = businessFilter;
            InitLowerBound(businessFilter);
            InitUpperBound(businessFilter);
        }


        /// <summary>
        /// A missing bound becomes empty text, which ParseOptionalInt treats as no bound rather
        /// than as an error.
        /// </summary>
        private void InitLowerBound(IIntFilter businessFilter)
        {
            if (businessFilter.LowerBoundUser.HasValue)
            {
                m_strLowerBound = businessFilter.LowerBoundUser.Value.ToString();
            }
            else
            {
                m_strLowerBound = "";
            }
        }


        private void InitUpperBound(IIntFilter businessFilter)
        {
            if (businessFilter.UpperBoundUser.HasValue)
            {
                m_strUpperBound = businessFilter.UpperBoundUser.Value.ToString();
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
                // Stored before parsing, so text such as "1.5" remains shown and flagged while
                // LowerBoundUser keeps its old value.
                m_strLowerBound = value;
                SetBusinessLowerBound(value);
            }
        }


        private void SetBusinessLowerBound(string strValue)
        {
            ParsingResult result = ParseOptionalInt(strValue);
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
            ParsingResult result = ParseOptionalInt(strValue);
            if (!result.IsError)
            {
                m_businessFilter.UpperBoundUser = result.Value;
            }
        }


        /// <summary>
        /// Yields a localized message only when the stored text of the requested bound fails to
        /// parse. Any other property name, or parsable text, gives null.
        /// </summary>
        public override string this[string propertyName]
        {
            get
            {
                string errorMessage = null;
                string localizedName = m_localizationDispatcher.GetString(m_businessFilter.Name);

                if (propertyName == LOWER_BOUND_PROPERTY_NAME)
                {
                    if (ParseOptionalInt(m_strLowerBound).IsError)
                    {
                        errorMessage = m_localizationDispatcher.GetString("FW.ARCHIVE.Error.LowerBoundNoWholeNumber", localizedName);
                    }
                }
                else if (propertyName == UPPER_BOUND_PROPERTY_NAME)
                {
                    if (ParseOptionalInt(m_strUpperBound).IsError)
                    {
                        errorMessage = m_localizationDispatcher.GetString("FW.ARCHIVE.Error.UpperBoundNoWholeNumber", localizedName);
                    }
                }

                return errorMessage;
            }
        }


        private ParsingResult ParseOptionalInt(string strValue)
        {
            ParsingResult result = null;

            // Empty or null text is not an error and clears the bound.
            if (string.IsNullOrEmpty(strValue))
            {
                result = new ParsingResult() { Value = null, IsError = false };
            }
            else
            {
                int iValue; 
                // int.TryParse rejects fractions and group separators, so "1.5" and "1,000" fail.
                // It also rejects values beyond the int range: "3000000000" gives an error result.
                if (int.TryParse(strValue, out iValue))
                {
                    result = new ParsingResult() { Value = iValue, IsError = false };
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
        /// Separates the no-bound case (null value, no error) from the unparsable case (null value,
        /// error).
        /// </summary>
        private class ParsingResult
        {
            public int? Value { get; set; }
            public bool IsError { get; set; }
        }
    }
}
