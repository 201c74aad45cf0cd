/*
 * Describes an unsigned integer parameter with a range and a default. Range and default are stored
 * in a UlongParameterDescriptionData object shared through Data and GetData; conversion between
 * the value a user sees and the stored raw value is delegated entirely to the injected
 * IUlongValueConverter.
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
    internal class UlongParameterDescription : ParameterDescription, IUlongParameterDescription
    {
        public UlongParameterDescription(int iId, int iOrder, string strName, string strTrailingText, IImageDescription imageDescription, ulong iMin, ulong iMax, ulong iDefault, IUlongValueConverter valueConverter, IVisibilityDescription visibility, bool bReadOnly, bool bUnique, IChoiceGroupDescription choiceGroup)
            : base(imageDescription, visibility, choiceGroup)
        {
            m_validators = new List<IUlongValidator>();
            // Used only by GetRawValue and GetUserValue, and must be non-null before either is
            // called.
            m_valueConverter = valueConverter;

            // visibility is dereferenced here and must not be null; choiceGroup only feeds a
            // has-group flag.
            m_data = new UlongParameterDescriptionData(iId, iOrder, strName, strTrailingText, iMin, iMax, iDefault, visibility.Data, bReadOnly, bUnique, choiceGroup != null);
        }

        /// <summary>
        /// Defaults to statically visible, editable and not unique.
        /// </summary>
        public UlongParameterDescription(int iId, int iOrder, string strName, string strTrailingText, IImageDescription imageDescription, ulong iMin, ulong iMax, ulong iDefault, IUlongValueConverter valueConverter, IChoiceGroupDescription choiceGroup)
            : this(iId, iOrder, strName, strTrailingText, imageDescription, iMin, iMax, iDefault, valueConverter, VisibilityDescription.StaticVisible, false, false, choiceGroup)
        {
        }

        /// <summary>
        /// Min and Max are returned as stored, with no pass through the converter.
        /// </summary>
        public ulong Min
        {
            get { return m_data.Min; }
        }

        public ulong Max
        {
            get { return m_data.Max; }
        }

        /// <summary>
        /// Mutable list returned by reference; callers add validators to it.
        /// </summary>
        public List<IUlongValidator> Validators
        {
            get { return m_validators; }
        }

        /// <summary>
        /// For example, with an identity converter 42 stays 42; a unit converter maps the value
        /// from the user's unit to the raw one.
        /// </summary>
        public ulong GetRawValue(ulong iUserValue)
        {
            return m_valueConverter.GetRawValue(iUserValue);
        }

        public ulong GetUserValue(ulong iRawValue)
        {
            return m_valueConverter.GetUserValue(iRawValue);
        }

        public IUlongParameterDescriptionData Data
        {
            get { return m_data; }
        }

        protected override IParameterDescriptionData GetData()
        {
            return m_data;
        }

        List<IUlongValidator> m_validators;
        private IUlongParameterDescriptionData m_data;
        private IUlongValueConverter m_valueConverter;
    }
}
