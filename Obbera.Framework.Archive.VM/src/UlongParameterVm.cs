/*
 * Wraps a business whole-number parameter that is edited as text. The view keeps its own text so
 * that invalid input stays on screen. A valid edit is parsed and written to the business
 * UserValue, while an invalid one leaves the business value unchanged and is reported through
 * GetDataTypeError. When the business parameter raises ValueChanged, the text is rebuilt from the
 * business value with the current UI culture, which replaces whatever the user typed.
 */
using System.Threading;
using Obbera.Framework.Archive.BL;
using IctmIfa = Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Framework.Archive.VM
{
   /// <summary>
   /// View model design pattern:
   /// This class wrappes the given ulong parameter in order to
   /// display it in the GUI.
   /// </summary>
   public class UlongParameterVm : ParameterVm, Interfaces.IUlongParameterVm
   {
      private IctmIfa.IUlongParameter m_businessParameter;
      private string m_strValue;

      public UlongParameterVm(IctmIfa.IUlongParameter businessParameter,
         IctmIfa.ILocalizationDispatcher localizationDispatcher,
         IctmIfa.IResourceResolver resourcesResolver)
         : base(businessParameter, localizationDispatcher, resourcesResolver)
      {
         m_businessParameter = businessParameter;
         // The text starts from the business value, so it is not empty before the first edit.
         m_strValue = businessParameter.UserValue.ToString(Thread.CurrentThread.CurrentUICulture);
         businessParameter.ValueChanged += BusinessParameter_Changed;
      }


      private void BusinessParameter_Changed(IctmIfa.IParameter parameter)
      {
         m_strValue = m_businessParameter.UserValue.ToString(Thread.CurrentThread.CurrentUICulture);
         RaisePropertyChanged(VALUE_PROPERTY_NAME);
         RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
      }

      public string Value
      {
         get { return m_strValue; }
         // Example: "42" stores 42 in the business parameter. "" or "4x" keeps the old business
         // value while the typed text stays. IsTreeValid is announced in every case, so validity
         // is read again.
         set
         {
            m_strValue = value;
            if (!HasDataTypeError(value))
            {
               m_businessParameter.UserValue = ParseUlongValue(value);
            }
            RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
         }
      }

      public override IctmIfa.ILocalizableString GetDataTypeError()
      {
         return GetDataTypeError(m_strValue);
      }

      private bool HasDataTypeError(string strValue)
      {
         return GetDataTypeError(strValue) != null;
      }

      /// <summary>
      /// Empty text gives ParameterMissing and unparsable text gives NoWholeNumber, each with the
      /// parameter name as its argument; null means the text is valid. ulong.TryParse rejects text
      /// such as "-1", "1.5" or anything above ulong.MaxValue.
      /// </summary>
      private IctmIfa.ILocalizableString GetDataTypeError(string strValue)
      {
         FrameworkString dataTypeError = null;
         ulong ulNewValue = 0;
         IctmIfa.ILocalizableString clientTextString = new ClientString(m_businessParameter.Name);

         if (string.IsNullOrEmpty(strValue))
         {
            dataTypeError = new FrameworkString("FW.ARCHIVE.Error.ParameterMissing");
            dataTypeError.AddParameter(clientTextString);
         }
         else if (!ulong.TryParse(strValue, out ulNewValue))
         {
            dataTypeError = new FrameworkString("FW.ARCHIVE.Error.NoWholeNumber");
            dataTypeError.AddParameter(clientTextString);
         }
         return dataTypeError;
      }

      /// <summary>
      /// This is called only after the text has passed GetDataTypeError, so the 0 that a failed
      /// parse would leave is not reached here.
      /// </summary>
      private ulong ParseUlongValue(string strValue)
      {
         ulong ulValue = 0;
         ulong.TryParse(strValue, out ulValue);
         return ulValue;
      }
   }
}
