/*
 * Describes an int-valued parameter. The constructor packs id, order, name, trailing text, range,
 * default, visibility data and flags into an IntParameterDescriptionData record, which Min, Max,
 * Data and the GetData override all read. Image, visibility and choice group go to the base
 * ParameterDescription. Raw/user conversions are delegated to the supplied converter, and
 * validators collect in a list that callers fill later.
 */
using System.Collections.Generic;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Description.ValueConverters;
using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.DA.Description;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.BL.Description.Parameters
{
    internal class IntParameterDescription : ParameterDescription, IIntParameterDescription
    {
        private List<IIntValidator> m_validators;
        private IIntParameterDescriptionData m_data;
        private IIntValueConverter m_valueConverter;

        public IntParameterDescription(int iId, int iOrder, 
            string strName, string strTrailingText, IImageDescription imageDescription,
            int iMinValue, int iMaxValue, int iDefault,
            IIntValueConverter valueConverter,
            IVisibilityDescription visibility,
            bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup)
            : base(imageDescription, visibility, choiceGroup)
        {
            // Only the presence of a choice group is recorded in the data. A null visibility would
            // throw here when its Data is read.
            m_data = new IntParameterDescriptionData(iId, iOrder, 
                strName, strTrailingText, iMinValue, iMaxValue, iDefault, visibility.Data,
                bReadOnly, bUnique, choiceGroup != null);
            m_valueConverter = valueConverter;
            // Each instance gets its own empty list, so validators added to one parameter never
            // appear on another.
            m_validators = new List<IIntValidator>();
        }

        /// <summary>
        /// Defaults visibility to VisibilityDescription.StaticVisible, with read-only and unique
        /// both false.
        /// </summary>
        public IntParameterDescription(int iId, int iOrder, 
            string strName, string strTrailingText, IImageDescription imageDescription,
            int iMinValue, int iMaxValue, int iDefault,
            IIntValueConverter valueConverter,
            IChoiceGroupDescription choiceGroup)
            : this(iId, iOrder, strName, strTrailingText, imageDescription, iMinValue, iMaxValue,
            iDefault, valueConverter, VisibilityDescription.StaticVisible, false, false, choiceGroup)
        {
        }

        #region IIntParameterDescription Members

        public List<IIntValidator> Validators
        {
            get
            {
                return m_validators;
            }
        }

        public int Min
        {
            get
            {
                return m_data.Min;
            }
        }

        public int Max
        {
            get
            {
                return m_data.Max;
            }
        }

        /// <summary>
        /// Nullable in and out: a null user value is passed to the converter unchanged rather than
        /// rejected here.
        /// </summary>
        public int? GetRawValue(int? iUserValue)
        {
            return m_valueConverter.GetRawValue(iUserValue);
        }

        public int? GetUserValue(int? iRawValue)
        {
            return m_valueConverter.GetUserValue(iRawValue);
        }

        public IIntParameterDescriptionData Data
        {
            get
            {
                return m_data;
            }
        }

        #endregion

        /// <summary>
        /// Lets the base class reach the typed record that Data also returns.
        /// </summary>
        protected override IParameterDescriptionData GetData()
        {
            return m_data;
        }
    }
}
