/*
 * Wraps a free-text business parameter. Value, MaxLength and IsMultiLine are read straight from
 * the business object, and edits are written straight to it. Business ValueChanged events are
 * turned into Value and IsTreeValid notifications, so the view and group validity stay current.
 */
using IctmBo = Obbera.Framework.Archive.BL;
using IctmIfa = Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Framework.Archive.VM
{
   public class StringParameterVm : ParameterVm, Interfaces.IStringParameterVm
   {
      private IctmIfa.IStringParameter m_businessParameter;

      public StringParameterVm(IctmIfa.IStringParameter businessParameter,
         IctmIfa.ILocalizationDispatcher localizationDispatcher,
         IctmIfa.IResourceResolver resourcesResolver)
         : base(businessParameter, localizationDispatcher, resourcesResolver)
      {
         m_businessParameter = businessParameter;
         businessParameter.ValueChanged += BusinessParameter_Changed;
      }


      private void BusinessParameter_Changed(IctmIfa.IParameter parameter)
      {
         RaisePropertyChanged(VALUE_PROPERTY_NAME);
         RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
      }

      /// <summary>
      /// No local copy is held, so a read always returns what the business parameter currently
      /// holds.
      /// </summary>
      public string Value
      {
         get { return m_businessParameter.Value; }
         set
         {
            m_businessParameter.Value = value;
            // Only validity is announced, because the view that wrote the value already shows it.
            RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
         }
      }

      public int MaxLength
      {
         get { return m_businessParameter.MaxLength; }
      }

      public bool IsMultiLine
      {
         get { return m_businessParameter.IsMultiLine; }
      }

      /// <summary>
      /// Any string is a valid text value, so there is never a data-type error.
      /// </summary>
      public override IctmIfa.ILocalizableString GetDataTypeError()
      {
         return null;
      }
   }
}
