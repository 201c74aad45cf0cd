/*
 * Presents a choice-list business parameter as a collection of localized items plus the selected
 * item. The constructor builds one EnumValueVm per possible value and wraps the list in a
 * CollectionView for a combo box. The selected item is matched to the business value by its
 * unlocalized string, both at construction and whenever the business value changes. Setting Value
 * writes the unlocalized string back to the business parameter.
 */
using System.Collections.ObjectModel;
using System.Windows.Data;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Framework.Archive.VM
{
    public class EnumParameterVm : ParameterVm, IEnumParameterVm
    {
        #region attributes
        private IEnumParameter m_businessParameter;
        private ObservableCollection<EnumValueVm> m_possibleValuesCollection;
        private CollectionView m_possibleValuesView;
        /// <summary>
        /// Null until a possible value equals the business value.
        /// </summary>
        private IEnumValueVm m_value;
        #endregion attributes

        #region construction
        public EnumParameterVm(IEnumParameter businessParameter, ILocalizationDispatcher localizationDispatcher,
            IResourceResolver resourcesResolver
            )
            :base(businessParameter, localizationDispatcher, resourcesResolver)
        {
            m_businessParameter = businessParameter;
            m_possibleValuesCollection = new ObservableCollection<EnumValueVm>();
            foreach (string possibleValue in businessParameter.PossibleValues)
            {
                EnumValueVm newVm = new EnumValueVm(possibleValue, localizationDispatcher);
                m_possibleValuesCollection.Add(newVm);
                // If no possible value matches, nothing is selected; with duplicate values the
                // last match is selected.
                if (possibleValue == businessParameter.Value)
                {
                    m_value = newVm;
                }
            }
            // The list of possible values is built once here; later changes to the business
            // PossibleValues are not picked up.
            m_possibleValuesView = new CollectionView(m_possibleValuesCollection);
            m_businessParameter.ValueChanged += new ParameterChangedHandler(BusinessParameter_Changed);
        }

        /// <summary>
        /// When the new business value is not in the list, the old selection stays and no
        /// notification is raised; duplicates raise once per match.
        /// </summary>
        void BusinessParameter_Changed(IParameter parameter)
        {
            //Update the combobox
            foreach (EnumValueVm vm in m_possibleValuesCollection)
            {
                if (vm.UnlocalizedValue == m_businessParameter.Value)
                {
                    m_value = vm;
                    RaisePropertyChanged(VALUE_PROPERTY_NAME);
                    RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
                }
            }
        }
        #endregion

        #region properties
        public IEnumValueVm Value
        {
            get
            {
                return m_value;
            }
            set
            {
                // The local selection is stored before the business write, so the ValueChanged
                // handler finds the same item again; a null value throws when UnlocalizedValue is
                // read.
                m_value = value;
                m_businessParameter.Value = value.UnlocalizedValue;
                RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
            }
        }

        public CollectionView PossibleValues
        {
            get
            {
                return m_possibleValuesView;
            }
        }
        #endregion

        public override ILocalizableString GetDataTypeError()
        {
            return null;
        }
    }
}
