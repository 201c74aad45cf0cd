/*
 * Describes a free-text parameter: length limit, default text, multiline flag and invalid
 * characters are held in a StringParameterDescriptionData object, which Data and GetData both
 * return, and custom string validators are kept in a mutable list.
 */
using System.Collections.Generic;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.DA.Description;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.BL.Description.Parameters
{
    internal class StringParameterDescription : ParameterDescription, IStringParameterDescription
    {
        public StringParameterDescription(int iId, int iOrder, string strName, string strTrailingText, IImageDescription imageDescription, int iMaxLength, string strDefault, bool bMultiline, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, char[] cInvalidChars, IChoiceGroupDescription choiceGroup)
            : base(imageDescription, visibility, choiceGroup)
        {

            // visibility must be non-null since its Data is read; a null choiceGroup is recorded
            // only as the flag false.
            m_data = new StringParameterDescriptionData(iId, iOrder, strName, strTrailingText, iMaxLength, strDefault, bMultiline, visibility.Data, bReadOnly, bUnique, cInvalidChars, choiceGroup != null);
            m_validators = new List<IStringValidator>();
        }

        /// <summary>
        /// Shorthand for a single-line, statically visible, editable, non-unique parameter with no
        /// invalid characters (null).
        /// </summary>
        public StringParameterDescription(int iId, int iOrder, string strName, string strTrailingText, IImageDescription imageDescription, int iMaxLength, string strDefault, IChoiceGroupDescription choiceGroup)
            : this(iId, iOrder, strName, strTrailingText, imageDescription, iMaxLength, strDefault, false, VisibilityDescription.StaticVisible, false, false, null, choiceGroup)
        {
        }

        /// <summary>
        /// Limit kept in the data object; this class does not enforce it.
        /// </summary>
        public int MaxLength
        {
            get { return m_data.MaxLength; }
        }

        public bool IsMultiLine
        {
            get { return m_data.IsMultiLine; }
        }

        public char[] InvalidChars
        {
            get { return m_data.InvalidChars; }
        }

        /// <summary>
        /// The list itself is returned, so additions by callers become part of this description.
        /// </summary>
        public List<IStringValidator> Validators
        {
            get { return m_validators; }
        }

        public IStringParameterDescriptionData Data
        {
            get { return m_data; }
        }

        /// <summary>
        /// Lets the base class reach the same data object that Data returns.
        /// </summary>
        protected override IParameterDescriptionData GetData()
        {
            return m_data;
        }

        List<IStringValidator> m_validators;
        private IStringParameterDescriptionData m_data;
    }
}
