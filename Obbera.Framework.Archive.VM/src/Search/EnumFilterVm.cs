/*
 * Builds an enum filter view model. The constructor wraps each possible business value in an
 * EnumValueVm, selects the one equal to the filter's current value, and exposes the list through a
 * CollectionView for binding. Setting Value stores the chosen view model and writes its
 * unlocalized string back to the business filter. DoNotCare passes straight through to the filter.
 */
using System.Collections.ObjectModel;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.VM.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces.Search;
using System.Windows.Data;



namespace Obbera.Framework.Archive.VM.Search
{
    public class EnumFilterVm : ParameterFilterVm, IEnumFilterVm
    {
        private ObservableCollection<EnumValueVm> m_possibleValuesCollection;
        private CollectionView m_possibleValuesView;
        private IEnumValueVm m_value;
        private IEnumFilter m_businessFilter;


        public EnumFilterVm(IEnumFilter businessFilter, ILocalizationDispatcher localizationDispatcher)
            : base(localizationDispatcher)
        {
            m_businessFilter = businessFilter;
            m_possibleValuesCollection = new ObservableCollection<EnumValueVm>();
            EnumValueVm valueVm;
            // Entries keep the business filter's order. If no entry equals the current value,
            // m_value stays null; if several are equal, the last one wins.
            foreach (string entry in businessFilter.PossibleValues)
            {
                valueVm = new EnumValueVm(entry, localizationDispatcher);
                m_possibleValuesCollection.Add(valueVm);
                if (entry == businessFilter.Value)
                {
                    m_value = valueVm;
                }
            }
            // The view is built after the collection is filled, over the same collection, so both
            // list the same entries.
            m_possibleValuesView = new CollectionView(m_possibleValuesCollection);
        }


        #region Public

        public IEnumValueVm Value
        {
            get { return m_value; }
            set 
            {
                m_value = value;
                // The business filter is given the view model's UnlocalizedValue string, while
                // this class keeps the view model itself for the getter.
                m_businessFilter.Value = value.UnlocalizedValue; 
            }
        }


        /// <summary>
        /// Indicates if parameter is to be ignored in a search.
        /// </summary>
        public bool DoNotCare
        {
            get { return m_businessFilter.IsDoNotCare; }
            set { m_businessFilter.IsDoNotCare = value; }
        }

        public CollectionView PossibleValues
        {
            get { return m_possibleValuesView; }
        }


        public override string this[string propertyName]
        {
            get
            {
                // No property is ever reported invalid, because a selection from the list cannot
                // be malformed.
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
