/*
 * Defines the read-only metadata of archive parameters. An abstract base holds the fields every
 * parameter shares (id, order, name, trailing text, visibility and flags), and one subclass per
 * value type adds its default and, for numbers, its range. Every value is set once through a
 * constructor and only read afterwards, and none of the constructors validate their arguments.
 */
using System;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA.Description
{
    [Serializable]
    public abstract class ParameterDescriptionData
    {
        /// <summary>
        /// Visibility carries two facts at once. DynamicVisible and DynamicInvisible mark the
        /// dynamic kind, and ParameterData treats StaticVisible and DynamicVisible as initially
        /// visible.
        /// </summary>
        public ParameterDescriptionData(int iId, int iOrder, string strName, string strTrailingText, VisibilityDescriptionData eVisibility, bool bReadOnly, bool bUnique, bool bInChoiceGroup)
        {
            Id = iId;
            Order = iOrder;
            Name = strName;
            TrailingText = strTrailingText;
            Visibility = eVisibility;
            IsReadOnly = bReadOnly;
            IsUnique = bUnique;
            IsInChoiceGroup = bInChoiceGroup;
        }

        /// <summary>
        /// BoolData and the other value classes copy Id into their DescriptionId, which links a
        /// value back to its description.
        /// </summary>
        public int Id { get; private set; }
        public int Order {get; private set;}
        public string Name {get; private set;}
        public string TrailingText { get; private set; }
        public VisibilityDescriptionData Visibility { get; private set; }
        public bool IsReadOnly { get; private set; }
        public bool IsUnique { get; private set; }
        public bool IsInChoiceGroup { get; private set; }

        /// <summary>
        /// True only for the two dynamic values. For example, DynamicInvisible gives true here,
        /// while ParameterData starts such a parameter hidden.
        /// </summary>
        public Boolean IsVisibilityDynamic
        {
            get
            {
                return Visibility == VisibilityDescriptionData.DynamicVisible || Visibility == VisibilityDescriptionData.DynamicInvisible;
            }
        }
    }

    [Serializable]
    public class BoolParameterDescriptionData : ParameterDescriptionData, IBoolParameterDescriptionData
    {
        /// <summary>
        /// Unlike in the base constructor, the default comes before eVisibility in the argument
        /// list, as it does in each subclass in this file.
        /// </summary>
        public BoolParameterDescriptionData(int iId, int iOrder, string strName, string strTrailingText, bool bDefault, VisibilityDescriptionData eVisibility, bool bReadOnly, bool bUnique, bool bInChoiceGroup)
            : base(iId, iOrder, strName, strTrailingText, eVisibility, bReadOnly, bUnique, bInChoiceGroup)
        {
            Default = bDefault;
        }

        public bool Default { get; private set; }
    }

    [Serializable]
    public class DateTimeParameterDescriptionData : ParameterDescriptionData, IDateTimeParameterDescriptionData
    {
        public DateTimeParameterDescriptionData(int iId, int iOrder, string strName, string strTrailingText, DateTime defaultVal, VisibilityDescriptionData eVisibility, bool bReadOnly, bool bUnique, bool bInChoiceGroup)
            : base(iId, iOrder, strName, strTrailingText, eVisibility, bReadOnly, bUnique, bInChoiceGroup)
        {
            Default = defaultVal;
        }

        public DateTime Default {get; private set;}
    }

    [Serializable]
    public class EnumParameterDescriptionData : ParameterDescriptionData, IEnumParameterDescriptionData
    {
        /// <summary>
        /// The array is stored by reference, so later changes by the caller show through
        /// PossibleValues. DefaultIndex is not checked against the array, so an index of 3 with two
        /// values is accepted.
        /// </summary>
        public EnumParameterDescriptionData(int iId, int iOrder, string strName, string strTrailingText, string[] possibleValues, int iDefaultIndex, VisibilityDescriptionData eVisibility, bool bReadOnly, bool bUnique, bool bInChoiceGroup)
            : base(iId, iOrder, strName, strTrailingText, eVisibility, bReadOnly, bUnique, bInChoiceGroup)
        {
            DefaultIndex = iDefaultIndex;
            PossibleValues = possibleValues;
        }

        public int DefaultIndex {get; private set;}
        public string[] PossibleValues { get; private set; }
    }

    [Serializable]
    public class FloatParameterDescriptionData : ParameterDescriptionData, IFloatParameterDescriptionData
    {
        /// <summary>
        /// Min, Max and Default are stored without checking that Default lies in range, and
        /// Precision is kept as given.
        /// </summary>
        public FloatParameterDescriptionData(int iId, int iOrder, string strName, string strTrailingText, float fMin, float fMax, int iPrecision, float fDefault, VisibilityDescriptionData eVisibility, bool bReadOnly, bool bUnique, bool bInChoiceGroup)
            : base(iId, iOrder, strName, strTrailingText, eVisibility, bReadOnly, bUnique, bInChoiceGroup)
        {
            Min = fMin;
            Max = fMax;
            Precision = iPrecision;
            Default = fDefault;
        }

        public float Min {get; private set;}
        public float Max {get; private set;}
        public int Precision { get; private set; }

        /// <summary>
        /// The property is nullable, yet this constructor always supplies a float, so instances
        /// built here never report null.
        /// </summary>
        public float? Default {get; private set;}
    }

    [Serializable]
    public class IntParameterDescriptionData : ParameterDescriptionData, IIntParameterDescriptionData
    {
        /// <summary>
        /// Nothing checks that iMin is at most iMax or that iDefault lies between them; the same
        /// holds for the long variant below.
        /// </summary>
        public IntParameterDescriptionData(int iId, int iOrder, string strName, string strTrailingText, int iMin, int iMax, int iDefault, VisibilityDescriptionData eVisibility, bool bReadOnly, bool bUnique, bool bInChoiceGroup)
            : base(iId, iOrder, strName, strTrailingText, eVisibility, bReadOnly, bUnique, bInChoiceGroup)
        {
            Min = iMin;
            Max = iMax;
            Default = iDefault;
        }

        public int Min { get; private set; }
        public int Max { get; private set; }

        public int Default { get; private set; }
    }

    [Serializable]
    public class LongParameterDescriptionData : ParameterDescriptionData, ILongParameterDescriptionData
    {
        public LongParameterDescriptionData(int iId, int iOrder, string strName, string strTrailingText, long iMin, long iMax, long iDefault, VisibilityDescriptionData eVisibility, bool bReadOnly, bool bUnique, bool bInChoiceGroup)
            : base(iId, iOrder, strName, strTrailingText, eVisibility, bReadOnly, bUnique, bInChoiceGroup)
        {
            Min = iMin;
            Max = iMax;
            Default = iDefault;
        }

        public long Min { get; private set; }
        public long Max { get; private set; }

        public long Default { get; private set; }
    }
}
