/*
 * Describes a float-valued parameter by packing its settings into a FloatParameterDescriptionData
 * record, which the base ParameterDescription reaches through GetData. The image, visibility and
 * choice-group objects go to the base constructor instead. Min, Max and Precision are read back
 * from that record, and conversions between user and raw values are handed to the supplied
 * converter. Validators are kept in a list that callers fill after construction.
 */
using System.Collections.Generic;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Description.Values;
using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.DA.Description;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.BL.Description.Parameters
{
    internal class FloatParameterDescription : ParameterDescription, IFloatParameterDescription
    {
        private List<IFloatValidator> m_validators = new List<IFloatValidator>();
        private IFloatParameterDescriptionData m_data;
        private IFloatValueConverter m_valueConverter;

        /// <summary>
        /// The data record stores only whether a choice group exists (choiceGroup != null), while
        /// the group object itself goes to the base. visibility must be non-null, because its Data
        /// is read here.
        /// </summary>
        public FloatParameterDescription(int iId, int iOrder, 
            string strName, string strTrailingText, IImageDescription imageDescription,
            float fMin, float fMax, int iPrecision, float fDefault,
            IFloatValueConverter valueConverter,
            IVisibilityDescription visibility,
            bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup)
            : base(imageDescription, visibility, choiceGroup)
        {
            m_data = new FloatParameterDescriptionData(iId, iOrder, 
                strName, strTrailingText, fMin, fMax, iPrecision, fDefault, visibility.Data,
                bReadOnly, bUnique, choiceGroup != null);
            m_valueConverter = valueConverter;
        }

        /// <summary>
        /// Shorter form for the common case: statically visible, not read-only and not unique.
        /// </summary>
        public FloatParameterDescription(int iId, int iOrder, 
            string strName, string strTrailingText, IImageDescription imageDescription,
            float fMin, float fMax, int iPrecision, float fDefault,
            IFloatValueConverter valueConverter,
            IChoiceGroupDescription choiceGroup)
            : this(iId, iOrder, strName, strTrailingText, imageDescription, fMin, fMax, iPrecision,
            fDefault, valueConverter, VisibilityDescription.StaticVisible, false, false, choiceGroup)
        {
        }

        #region IFloatParameterDescription Members
        public float Min
        {
            get
            {
                return m_data.Min;
            }
        }

        public float Max
        {
            get
            {
                return m_data.Max;
            }
        }

        public int Precision
        {
            get
            {
                return m_data.Precision;
            }
        }

        /// <summary>
        /// Both conversions pass null straight to the converter, so the converter decides how a
        /// missing value maps. A null converter makes either call throw.
        /// </summary>
        public float? GetRawValue(float? fUserValue)
        {
            return m_valueConverter.GetRawValue(fUserValue);
        }

        public float? GetUserValue(float? fRawValue)
        {
            return m_valueConverter.GetUserValue(fRawValue);
        }

        /// <summary>
        /// The same list instance is returned on every call and starts empty, so callers add
        /// validators by changing it directly.
        /// </summary>
        public List<IFloatValidator> Validators
        {
            get
            {
                return m_validators;
            }
        }

        public IFloatParameterDescriptionData Data
        {
            get
            {
                return m_data;
            }
        } 
        #endregion

        /// <summary>
        /// Gives the base class the same record that Data exposes.
        /// </summary>
        protected override IParameterDescriptionData GetData()
        {
            return m_data;
        }
    }
}
