/*
 * Wraps a boolean business filter for the search UI. The nullable Value is passed straight through
 * to the wrapped filter, and the base class reaches that filter through BusinessParameter.
 */
using Obbera.Framework.Archive.BL.Description;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.VM.Interfaces.Search;


namespace Obbera.Framework.Archive.VM.Search
{
    public class BoolFilterVm : ParameterFilterVm, IBoolFilterVm
    {
        private IBoolFilter m_businessFilter;


        #region public

        public BoolFilterVm(IBoolFilter businessFilter, ILocalizationDispatcher localizationDispatcher)
            : base(localizationDispatcher)
        {
            m_businessFilter = businessFilter;
        }


        /// <summary>
        /// Nothing is cached here, so each read returns what the business filter holds at that
        /// moment, including null.
        /// </summary>
        public bool? Value
        {
            get { return m_businessFilter.Value; }
            set { m_businessFilter.Value = value; }
        }


        /// <summary>
        /// Returns null for every property name, so this filter never reports a validation message.
        /// </summary>
        public override string this[string propertyName]
        {
            get
            {
                return null;
            }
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
    }
}
