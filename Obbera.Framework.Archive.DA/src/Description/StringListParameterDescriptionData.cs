/*
 * Describes a parameter whose value is picked from a fixed list of strings, given as the possible
 * values and the index of the default.
 */
using System;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA.Description
{
    [Serializable]
    public class StringListParameterDescriptionData : ParameterDescriptionData, IStringListParameterDescriptionData
    {
        /// <summary>
        /// The array is kept by reference, and DefaultIndex is not checked against its length.
        /// </summary>
        public StringListParameterDescriptionData(int iId, int iOrder, string strName, string strTrailingText, string[] strPossibleValues, int iDefaultIndex, VisibilityDescriptionData eVisibility, bool bReadOnly, bool bUnique, bool bInChoiceGroup)
            : base(iId, iOrder, strName, strTrailingText, eVisibility, bReadOnly, bUnique, bInChoiceGroup)
        {
            DefaultIndex = iDefaultIndex;
            PossibleValues = strPossibleValues;
        }

        public int DefaultIndex { get; private set; }

        public string[] PossibleValues { get; private set; }
    }
}
