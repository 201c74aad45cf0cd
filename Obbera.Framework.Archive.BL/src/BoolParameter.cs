/*
 * Boolean parameter that keeps its value in an IBoolData object and its metadata and validators in
 * an IBoolParameterDescription. Setting Value writes to the data and raises ValueChanged only on a
 * real change. GetValidationError asks the description's validators in order for the first error.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.DA.Interfaces;

namespace Obbera.Framework.Archive.BL
{
    /// <summary>
    /// Implementiert ein BooleanParameter für einen Archivknoten.
    /// </summary>
    public class BoolParameter : Parameter, IBoolParameter
    {
        //---------------------------------------------------------------------
        #region Konstruktoren
        //---------------------------------------------------------------------
        public BoolParameter(IBoolData data, IBoolParameterDescription description)
            : base()
		{
            // Data and description are stored as given; nothing is validated on construction, so
            // GetValidationError must be called to learn of errors.
            m_data = data;
            m_description = description;
		}
        #endregion
        //---------------------------------------------------------------------

        #region Runtime-Operationen
        //---------------------------------------------------------------------
        #region IBoolParameter Members
        //---------------------------------------------------------------------  
        public bool Value
        {
            get
            {
                return m_data.Value;
            }
            set
            {
                // Assigning the same value neither writes nor raises ValueChanged; PropertyChanged
                // is not raised here.
                if (m_data.Value != value)
                {
                    m_data.Value = value;
                    RaiseParameterChanged();
                }
            }
        }
        #endregion
        //---------------------------------------------------------------------

        public override ILocalizableString GetValidationError()
        {
            return GetCustomError();
        }
        //---------------------------------------------------------------------   

        #endregion
        //---------------------------------------------------------------------

        #region Eigenschaften
        //---------------------------------------------------------------------
        public IBoolParameterDescription Description
        {
            // Exposes the typed description; the base class sees the same object through
            // GetDescription.
            get { return m_description; }
        }
        #endregion
        #region Operationen
        //---------------------------------------------------------------------
        protected override IParameterDescription GetDescription()
        {
            return m_description;
        }
        //---------------------------------------------------------------------

        protected override IParameterData GetData()
        {
            return m_data;
        }
        //---------------------------------------------------------------------

        #endregion
        //---------------------------------------------------------------------   
        
        
        #region private
        //---------------------------------------------------------------------
        private ILocalizableString GetCustomError()
        {
            ILocalizableString iCustomError = null;
            // Each validator receives this parameter and reads its current value from it. Every
            // validator is visited, but once one returns an error the rest are not asked. Example:
            // with validators A, B and C, where A returns null and B an error, B's error is
            // returned and C is never called. With no validators, or none reporting an error, the
            // result is null.
            foreach (IBoolValidator validator in m_description.Validators)
            {
                if (iCustomError == null)
                    iCustomError = validator.GetError(this);
            }
            return iCustomError;
        }
        //---------------------------------------------------------------------

        private IBoolData m_data;
        private IBoolParameterDescription m_description;
        #endregion
        //---------------------------------------------------------------------   
    }
}
