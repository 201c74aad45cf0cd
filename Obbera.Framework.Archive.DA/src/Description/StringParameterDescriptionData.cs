/*
 * Describes a free-text parameter with a maximum length, default text, multi-line flag and a set
 * of disallowed characters.
 */
using System;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA.Description
{
    [Serializable]
    public class StringParameterDescriptionData : ParameterDescriptionData, IStringParameterDescriptionData
    {
        /// <summary>
        /// Here cInvalidChars sits between bUnique and bInChoiceGroup, unlike in the other
        /// subclasses. Default is not checked against MaxLength or InvalidChars.
        /// </summary>
        public StringParameterDescriptionData(int iId, int iOrder, string strName, string strTrailingText, int iMaxLength, string strDefault, bool bMultiLine, VisibilityDescriptionData eVisibility, bool bReadOnly, bool bUnique, char[] cInvalidChars, bool bInChoiceGroup)
            : base(iId, iOrder, strName, strTrailingText, eVisibility, bReadOnly, bUnique, bInChoiceGroup)
        {
            MaxLength = iMaxLength;
            Default = strDefault;
            IsMultiLine = bMultiLine;
            InvalidChars = cInvalidChars;
        }

        public int MaxLength { get; private set; }
        public string Default { get; private set; }
        public bool IsMultiLine { get; private set; }
        public char[] InvalidChars { get; private set; }
    }
}
