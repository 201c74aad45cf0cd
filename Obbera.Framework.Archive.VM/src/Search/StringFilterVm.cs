/*
 * Wraps a business text filter so the view can bind to it. The constructor turns every search mode
 * of the business filter into a mode view model and selects the first one. The search text and the
 * selected mode are written straight through to the business filter, so the business object always
 * holds the current choice. The base class reaches the filter through BusinessParameter.
 */
using System.Collections.Generic;
using System.Windows;
using Obbera.Framework.Archive.BL;
using Cmnd = Obbera.Framework.Archive.BL.Interfaces.Commands;
using IctmIfa = Obbera.Framework.Archive.BL.Interfaces;
using Search = Obbera.Framework.Archive.VM.Interfaces.Search;

namespace Obbera.Framework.Archive.VM.Search
{
    /// <summary>
    /// View model design pattern:
    /// This class wrappes the given string filter in order to
    /// display it in the GUI.
    /// </summary>
    public class StringFilterVm : ParameterFilterVm, Interfaces.Search.IStringFilterVm
   {
      private List<Interfaces.Search.IStringFilterModeVm> m_allFilterModes;
      private Interfaces.Search.IStringFilterModeVm m_selectedFilterMode;
      private IctmIfa.Search.IStringFilter m_businessFilter;

      public StringFilterVm(IctmIfa.Search.IStringFilter stringFilter, IctmIfa.ILocalizationDispatcher localizationDispatcher)
         : base(localizationDispatcher)
      {
         m_businessFilter = stringFilter;
         m_allFilterModes = new List<Interfaces.Search.IStringFilterModeVm>();

         // The mode list keeps the business order, so index 0 below is the business filter's first
         // mode. If AllSearchModes is empty, that index throws ArgumentOutOfRangeException.
         foreach (IctmIfa.Search.IStringFilterMode businessMode in stringFilter.AllSearchModes)
         {
            m_allFilterModes.Add(new StringFilterModeVm(businessMode, localizationDispatcher));
         }

         SelectedFilterMode = m_allFilterModes[0];
      }

      /// <summary>
      /// The search text.
      /// </summary>
      public string FilterExpression
      {
         get { return m_businessFilter.SearchExpression; }
         set { m_businessFilter.SearchExpression = value; }
      }

      /// <summary>
      /// All filter modes.
      /// </summary>
      public List<Interfaces.Search.IStringFilterModeVm> AllFilterModes
      {
         get { return m_allFilterModes; }
      }

      public Interfaces.Search.IStringFilterModeVm SelectedFilterMode
      {
         get { return m_selectedFilterMode; }
         // The value must not be null, because its BusinessMode is read at once; callers should
         // pass one of AllFilterModes. The field and the business filter always change together.
         set
         {
            m_selectedFilterMode = value;
            m_businessFilter.SearchMode = value.BusinessMode;
         }
      }

      protected override IctmIfa.Search.IParameterFilter BusinessParameter
      {
         get { return m_businessFilter; }
      }


      /// <summary>
      /// Any text is an acceptable search expression, so null is returned for every property name
      /// and no field is marked invalid.
      /// </summary>
      public override string this[string propertyName]
      {
         get
         {
            return null;
         }
      }
   }
}
