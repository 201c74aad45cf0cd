/*
 * Wraps a business whole-number range filter whose two bounds are edited as text. The view keeps
 * the raw text of each bound so that invalid input stays visible, and every edit is parsed. Empty
 * text becomes "no bound", a valid number is written to the business LowerBoundUser or
 * UpperBoundUser, and unparsable text leaves the business bound at its last valid value. The
 * indexer parses the stored text again to give a localized error per bound, so the display, the
 * business value and the error message all follow the same ParseOptionalUlong rules.
 */
using System.Windows;
using Cmnd = Obbera.Framework.Archive.BL.Interfaces.Commands;
using IctmIfa = Obbera.Framework.Archive.BL.Interfaces;
using IctmVmIfa = Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Framework.Archive.VM.Search
{
   /// <summary>
   /// View model design pattern:
   /// This class wrappes the given ulong range filter in order to
   /// display it in the GUI.
   /// </summary>
   public class UlongFilterVm : ParameterFilterVm, IctmVmIfa.Search.IUlongFilterVm
   {
      /// <summary>
      /// These strings must equal the bound property names, because the indexer compares the
      /// requested property name with them.
      /// </summary>
      private const string LOWER_BOUND_PROPERTY_NAME = "LowerBound";
      private const string UPPER_BOUND_PROPERTY_NAME = "UpperBound";
      private IctmIfa.Search.IUlongFilter m_businessFilter;
      private string m_strLowerBound;
      private string m_strUpperBound;

      public UlongFilterVm(IctmIfa.Search.IUlongFilter businessFilter, IctmIfa.ILocalizationDispatcher localizationDispatcher)
         : base(localizationDispatcher)
      {
         m_businessFilter = businessFilter;
         InitLowerBound(businessFilter);
         InitUpperBound(businessFilter);
      }


      /// <summary>
      /// A missing business bound is shown as empty text, which ParseOptionalUlong maps back to
      /// null, so the round trip keeps "no bound".
      /// </summary>
      private void InitLowerBound(IctmIfa.Search.IUlongFilter businessFilter)
      {
         if (businessFilter.LowerBound.HasValue)
         {
            m_strLowerBound = businessFilter.LowerBound.Value.ToString();
         }
         else
         {
            m_strLowerBound = "";
         }
      }


      private void InitUpperBound(IctmIfa.Search.IUlongFilter businessFilter)
      {
         if (businessFilter.UpperBound.HasValue)
         {
            m_strUpperBound = businessFilter.UpperBound.Value.ToString();
         }
         else
         {
            m_strUpperBound = "";
         }
      }

      public string LowerBound
      {
         get { return m_strLowerBound; }
         set
         {
            m_strLowerBound = value;
            SetBusinessLowerBound(value);
         }
      }

      /// <summary>
      /// Example: "250" sets LowerBoundUser to 250 and "" sets it to null. Text such as "25x" or
      /// "-3" changes nothing, so the earlier value stays in the business filter.
      /// </summary>
      private void SetBusinessLowerBound(string strValue)
      {
         ParsingResult result = ParseOptionalUlong(strValue);
         if (!result.IsError)
         {
            m_businessFilter.LowerBoundUser = result.Value;
         }
      }

      public string UpperBound
      {
         get { return m_strUpperBound; }
         set
         {
            m_strUpperBound = value;
            SetBusinessUpperBound(value);
         }
      }


      private void SetBusinessUpperBound(string strValue)
      {
         ParsingResult result = ParseOptionalUlong(strValue);
         if (!result.IsError)
         {
            m_businessFilter.UpperBoundUser = result.Value;
         }
      }


      /// <summary>
      /// Only LowerBound and UpperBound can report errors; any other name, or valid text, gives
      /// null. The filter name is localized first and passed as the argument of the error message.
      /// </summary>
      public override string this[string propertyName]
      {
         get
         {
            string strResult = null;
            string strName = m_localizationDispatcher.GetString(m_businessFilter.Name);

            if (propertyName == LOWER_BOUND_PROPERTY_NAME)
            {
               if (ParseOptionalUlong(m_strLowerBound).IsError)
               {
                  strResult = m_localizationDispatcher.GetString("FW.ARCHIVE.Error.LowerBoundNoWholeNumber", strName);
               }
            }
            else if (propertyName == UPPER_BOUND_PROPERTY_NAME)
            {
               if (ParseOptionalUlong(m_strUpperBound).IsError)
               {
                  strResult = m_localizationDispatcher.GetString("FW.ARCHIVE.Error.UpperBoundNoWholeNumber", strName);
               }
            }

            return strResult;
         }
      }

      /// <summary>
      /// ulong.TryParse with the current culture rejects text such as "-3", "2.5" or a number above
      /// ulong.MaxValue, and each of these sets IsError. Null and empty text count as a valid empty
      /// bound.
      /// </summary>
      private ParsingResult ParseOptionalUlong(string strValue)
      {
         ParsingResult result = null;
         if (string.IsNullOrEmpty(strValue))
         {
            result = new ParsingResult { Value = null, IsError = false };
         }
         else
         {
            ulong value;
            if (ulong.TryParse(strValue, out value))
            {
               result = new ParsingResult { Value = value, IsError = false };
            }
            else
            {
               result = new ParsingResult { Value = null, IsError = true };
            }
         }
         return result;
      }

      protected override IctmIfa.Search.IParameterFilter BusinessParameter
      {
         get { return m_businessFilter; }
      }

      /// <summary>
      /// Separates "empty, no bound" (Value null, no error) from "not a whole number" (Value null,
      /// IsError true), which a nullable ulong alone could not tell apart.
      /// </summary>
      private class ParsingResult
      {
         public ulong? Value { get; set; }
         public bool IsError { get; set; }
      }
   }
}
