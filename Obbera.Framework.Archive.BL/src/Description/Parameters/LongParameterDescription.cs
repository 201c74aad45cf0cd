/*
 * Describes a long-valued parameter in the same shape as the float and int descriptions. Settings
 * are stored in a LongParameterDescriptionData record read by Min, Max, Data and GetData, and
 * image, visibility and choice group are passed to the base class. Unlike the float and int forms,
 * conversions here take and return plain long, so no null value can reach the converter.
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
    internal class LongParameterDescription : ParameterDescription, ILongParameterDescription
    {
        private List<ILongValidator> m_validators = new List<ILongValidator>();
        private ILongParameterDescriptionData m_data;
        private ILongValueConverter m_valueConverter;

        public LongParameterDescription(int iId, int iOrder, 
            string strName, string strTrailingText, IImageDescription imageDescription,
            long iMin, long iMax, long iDefault,
            ILongValueConverter valueConverter,
            IVisibilityDescription visibility,
            bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup)
            : base(imageDescription, visibility, choiceGroup)
        {
            // The two fields are independent, so assigning the converter before building the
            // record does not change the result. visibility must be non-null, because its Data is
            // read.
            m_valueConverter = valueConverter;
            m_data = new LongParameterDescriptionData(iId, iOrder, 
                strName, strTrailingText, iMin, iMax, iDefault, visibility.Data,
                bReadOnly, bUnique, choiceGroup != null);
        }

        /// <summary>
        /// Convenience form: statically visible, not read-only and not unique.
        /// </summary>
        public LongParameterDescription(int iId, int iOrder, 
            string strName, string strTrailingText, IImageDescription imageDescription,
            long iMin, long iMax, long iDefault,
            ILongValueConverter valueConverter,
            IChoiceGroupDescription choiceGroup)
            : this(iId, iOrder, strName, strTrailingText, imageDescription, iMin, iMax,
            iDefault, valueConverter, VisibilityDescription.StaticVisible, false, false, choiceGroup)
        {
        }

        #region ILongParameterDescription Members

        public long Min
        {
            get
            {
                return m_data.Min;
            }
        }

        public long Max
        {
            get
            {
                return m_data.Max;
            }
        }

        /// <summary>
        /// A shared, changeable list that is empty at construction. Validators added to it are seen
        /// by every later reader.
        /// </summary>
        public List<ILongValidator> Validators
        {
            get
            {
                return m_validators;
            }
        }

        /// <summary>
        /// Each conversion goes straight to the converter, which must have been supplied non-null.
        /// </summary>
        public long GetRawValue(long iUserValue)
        {
            return m_valueConverter.GetRawValue(iUserValue);
        }

        public long GetUserValue(long iRawValue)
        {
            return m_valueConverter.GetUserValue(iRawValue);
        }

        public ILongParameterDescriptionData Data
        {
            get
            {
                return m_data;
            }
        }

        #endregion

        /// <summary>
        /// Supplies the base class with the typed record, so base members see the same min, max and
        /// flags as Data.
        /// </summary>
        protected override IParameterDescriptionData GetData()
        {
            return m_data;
        }
    }
}
