/*
 * Wraps a business parameter whose value is chosen from a fixed list of strings. The constructor
 * builds localized entries for the allowed values and selects the one equal to the business value.
 * After that the selection is kept in step both ways: choosing an entry writes its unlocalized
 * string to the business parameter, and a ValueChanged event from the business side re-selects the
 * matching entry and notifies the view. A list choice can't have a data-type error.
 */
using System.Collections.ObjectModel;
using System.Windows.Data;
using IctmIfa = Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Framework.Archive.VM
{
   public class StringListParameterVm : ParameterVm, Interfaces.IStringListParameterVm
   {
      private IctmIfa.IStringListParameter m_businessParameter;
      private ObservableCollection<LocalizedStringValueVm> m_possibleValuesCollection;
      private CollectionView m_possibleValuesView;
      private Interfaces.ILocalizedStringValueVm m_value;

      public StringListParameterVm(IctmIfa.IStringListParameter businessListParameter,
         IctmIfa.ILocalizationDispatcher localizationDispatcher,
         IctmIfa.IResourceResolver resourcesResolver)
         : base(businessListParameter, localizationDispatcher, resourcesResolver)
      {
         m_businessParameter = businessListParameter;

         m_possibleValuesCollection = new ObservableCollection<LocalizedStringValueVm>();
         LocalizedStringValueVm localizedStringValueVm;

         // If no allowed value equals the business value, m_value stays null. With duplicate
         // strings, the last match is selected.
         foreach (string possibleValue in businessListParameter.PossibleValues)
         {
            localizedStringValueVm = new LocalizedStringValueVm(possibleValue, localizationDispatcher);
            m_possibleValuesCollection.Add(localizedStringValueVm);
            if (possibleValue == businessListParameter.Value)
            {
               m_value = localizedStringValueVm;
            }
         }
         m_possibleValuesView = new CollectionView(m_possibleValuesCollection);

         // From here on, changes made to the business parameter elsewhere reach this view model
         // through BusinessParameter_Changed.
         m_businessParameter.ValueChanged += BusinessParameter_Changed;
      }


      /// <summary>
      /// The lookup compares unlocalized strings. A business value outside the list leaves the
      /// selection unchanged and raises no event.
      /// </summary>
      private void BusinessParameter_Changed(IctmIfa.IParameter parameter)
      {
         foreach (var maxsValue in m_possibleValuesCollection)
         {
            if (maxsValue.UnlocalizedValue == m_businessParameter.Value)
            {
               m_value = maxsValue;
               RaisePropertyChanged(VALUE_PROPERTY_NAME);
               RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
            }
         }
      }

      public Interfaces.ILocalizedStringValueVm Value
      {
         get { return m_value; }
         // The value must not be null. Only IsTreeValid is announced here, because the view set
         // Value itself and already shows it.
         set
         {
            m_value = value;
            m_businessParameter.Value = value.UnlocalizedValue;
            RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
         }
      }

      public CollectionView PossibleValues
      {
         get { return m_possibleValuesView; }
      }

      /// <summary>
      /// Every selectable entry is a valid string, so there is no data-type error.
      /// </summary>
      public override IctmIfa.ILocalizableString GetDataTypeError()
      {
         return null;
      }
   }
}
