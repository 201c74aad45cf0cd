/*
 * Wraps a business filter whose value is chosen from a fixed list of strings. The constructor
 * builds one localized value view model per allowed string, remembers the one equal to the current
 * business value, and exposes the list through a CollectionView for binding. Choosing a value or
 * toggling DoNotCare writes straight to the business filter. The business filter keeps the
 * unlocalized strings while the view shows localized text.
 */
using System.Collections.ObjectModel;
using System.Windows.Data;
using Cmnd = Obbera.Framework.Archive.BL.Interfaces.Commands;
using IctmIfa = Obbera.Framework.Archive.BL.Interfaces;
using IctmVmIfa = Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Framework.Archive.VM.Search
{
   /// <summary>
   /// View model design pattern:
   /// This class wrappes the given string list filter in order to
   /// display it in the GUI.
   /// </summary>
   public class StringListFilterVm : ParameterFilterVm, IctmVmIfa.Search.IStringListFilterVm
   {
      private ObservableCollection<IctmVmIfa.ILocalizedStringValueVm> m_possibleValuesCollection;
      private CollectionView m_possibleValuesView;
      private IctmVmIfa.ILocalizedStringValueVm m_value;
      private IctmIfa.Search.IStringListFilter m_businessFilter;

      public StringListFilterVm(IctmIfa.Search.IStringListFilter businessFilter, IctmIfa.ILocalizationDispatcher localizationDispatcher)
         : base(localizationDispatcher)
      {
         m_businessFilter = businessFilter;

         m_possibleValuesCollection = new ObservableCollection<IctmVmIfa.ILocalizedStringValueVm>();
         IctmVmIfa.ILocalizedStringValueVm localizedStringValueVm;

         // Matching compares the raw unlocalized strings. If the business value matches none of
         // them, Value stays null; if it matches several, the last match is selected.
         foreach (string possibleValue in businessFilter.PossibleValues)
         {
            localizedStringValueVm = new LocalizedStringValueVm(possibleValue, localizationDispatcher);
            m_possibleValuesCollection.Add(localizedStringValueVm);
            if (possibleValue == businessFilter.Value)
            {
               m_value = localizedStringValueVm;
            }
         }

         // The view is built once over the collection, which is not changed after the constructor,
         // so it shows exactly the allowed values.
         m_possibleValuesView = new CollectionView(m_possibleValuesCollection);
      }

      /// <summary>
      /// The value that shall be filtered. This is the parameter value of the current index.
      /// </summary>
      public IctmVmIfa.ILocalizedStringValueVm Value
      {
         get { return m_value; }
         // The value must not be null, because its UnlocalizedValue is read. The business filter
         // receives the raw string, not the localized text shown in the list.
         set
         {
            m_value = value;
            m_businessFilter.Value = value.UnlocalizedValue;
         }
      }

      /// <summary>
      /// Defines if this filter is considered for searching at all.
      /// </summary>
      public bool DoNotCare
      {
         get { return m_businessFilter.IsDoNotCare; }
         set { m_businessFilter.IsDoNotCare = value; }
      }

      /// <summary>
      /// The possible Values the filter can assume.
      /// </summary>
      public CollectionView PossibleValues
      {
         get { return m_possibleValuesView; }
      }


      /// <summary>
      /// A choice from the list is always a valid value, so null is returned for every property
      /// name.
      /// </summary>
      public override string this[string propertyName]
      {
         get
         {
            return null;
         }
      }

      protected override IctmIfa.Search.IParameterFilter BusinessParameter
      {
         get { return m_businessFilter; }
      }
   }
}
