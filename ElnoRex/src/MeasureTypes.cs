/*
 * Builds the table of measurement type numbers and their display texts for a given program type,
 * and uses that table to filter and relabel a list of stored measure-data fields. TranslateNames
 * picks a fixed set of numeric keys for each ProgramType and takes their texts from the assembly's
 * resources, or, for BaWTG3, from report templates in the database. Some entries depend on the
 * current culture. User-defined types from machine configuration are appended for every program
 * type. ChangeToString calls TranslateNames with generalization switched on and matches an
 * existing FieldList against the result.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Reflection;

using Obbera.DataAccess.Interfaces;
using Obbera.Base;

namespace ElnoRex {
  /// <summary>
  /// Has only static members and no state, so results depend on the arguments, the current culture,
  /// the configuration and the resources.
  /// </summary>
  public class MeasureTypes
  {
    /// <summary>
    /// Returns a FieldList whose names are type numbers as strings and whose values are display
    /// texts. useGeneralization only changes the texts for 5000 and 5006 under BaroCAL, and
    /// database is only used by the BaWTG3 branch.
    /// </summary>
    static public FieldList TranslateNames(IMeasureTypesConfig config,ProgramType programType,bool useGeneralization,IDatabase database)
    {
      // Texts are looked up in the resource set ElnoRex.ElnoRex of the assembly that contains this
      // class.
      ResourceManager rm=new System.Resources.ResourceManager("ElnoRex.ElnoRex",Assembly.GetAssembly(System.Type.GetType("ElnoRex.MeasureTypes")));

      FieldList translation=new FieldList();
      {
        switch (programType) {
          case ProgramType.mmWMO:
            translation.AddField("99",Localize.GetText(rm,"Translate.MeasType.99"));

            translation.AddField("3000",Localize.GetText(rm,"Translate.MeasType.3000"));
            // Matches the full LCID, not just the language, so only the listed cultures get an
            // extra entry. Any other German variant, such as 0x807, falls to default and ends with
            // only 99 and 3000.
            switch (System.Threading.Thread.CurrentThread.CurrentCulture.LCID) {
              case 0x405: //Tschechische Republik
                translation.AddField("3001",Localize.GetText(rm,"Translate.MeasType.3001"));
                break;
              case 0x407: //Deutsch
                translation.AddField("3001",Localize.GetText(rm,"Translate.MeasType.3001"));
                break;
              case 0x40c: //Französisch
                translation.AddField("3002",Localize.GetText(rm,"Translate.MeasType.3002"));
                break;
              case 0x410: //Italienisch
                translation.AddField("3003",Localize.GetText(rm,"Translate.MeasType.3003"));
                break;
              case 0x0c07: //Deutsch Österreich
              case 0x1407: //Deutsch Liechtenstein
                translation.AddField("3001",Localize.GetText(rm,"Translate.MeasType.3001"));
                translation.AddField("3006",Localize.GetText(rm,"Translate.MeasType.3006"));
                break;
              default:
                break;
            }
            break;
          case ProgramType.Logger:
            translation.AddField("0",Localize.GetText(rm,"Translate.MeasType.0"));
            translation.AddField("175",Localize.GetText(rm,"Translate.MeasType.175"));
            translation.AddField("199",Localize.GetText(rm,"Translate.MeasType.199"));
            translation.AddField("350",Localize.GetText(rm,"Translate.MeasType.350EMon"));
            translation.AddField("351",Localize.GetText(rm,"Translate.MeasType.351"));
            translation.AddField("910",Localize.GetText(rm,"Translate.MeasType.910"));
            translation.AddField("920",Localize.GetText(rm,"Translate.MeasType.920"));
            translation.AddField("921",Localize.GetText(rm,"Translate.MeasType.921"));
            translation.AddField("922",Localize.GetText(rm,"Translate.MeasType.922"));
            translation.AddField("923",Localize.GetText(rm,"Translate.MeasType.923"));
            translation.AddField("931",Localize.GetText(rm,"Translate.MeasType.931"));
            translation.AddField("932",Localize.GetText(rm,"Translate.MeasType.932"));
            break;
          case ProgramType.BaroCAL:
            // The generalized variant only swaps the resource texts; the keys 5000 and 5006 stay
            // the same either way.
            if (useGeneralization) {
              translation.AddField("5000",Localize.GetText(rm,"Translate.MeasType.5000general"));
              translation.AddField("5006",Localize.GetText(rm,"Translate.MeasType.5006general"));
            } else {
              translation.AddField("5000",Localize.GetText(rm,"Translate.MeasType.5000"));
              translation.AddField("5006",Localize.GetText(rm,"Translate.MeasType.5006"));
            }
            translation.AddField("5005",Localize.GetText(rm,"Translate.MeasType.5005"));
            translation.AddField("5007",Localize.GetText(rm,"Translate.MeasType.5007"));
            translation.AddField("5008",Localize.GetText(rm,"Translate.MeasType.5008"));
            translation.AddField("5009",Localize.GetText(rm,"Translate.MeasType.5009"));
            translation.AddField("5010",Localize.GetText(rm,"Translate.MeasType.5010"));
            translation.AddField("5011",Localize.GetText(rm,"Translate.MeasType.5011"));
            translation.AddField("5998",Localize.GetText(rm,"Translate.MeasType.5998"));
            translation.AddField("5999",Localize.GetText(rm,"Translate.MeasType.5999"));
            break;
          case ProgramType.BaWTG3:
            // Unlike the other branches, the texts here are the template values the report
            // returns, not resource strings, so the result depends on which templates the database
            // holds.
            Obbera.Report.TReport report=new Obbera.Report.TReport(database,programType);
            FieldList fields=report.AvailableTemplates();
            for (int i=0;i<fields.Count;i++) {
              string fieldName=fields.GetFieldName(i);
              string fieldValue=fields.GetField(i);
              // The key is everything after the first dot; a name without a dot gives IndexOf −1,
              // so the whole name is kept. Only four-character keys count, and their last two
              // characters select the language group: Template.1205 gives key 1205 and extension
              // 05.
              string key=fieldName.Substring(fieldName.IndexOf('.')+1);  
              if (key.Length==4) {
                string extension=key.Substring(2,2);
                // Masking the LCID with 0xFF keeps its primary-language part, so every German
                // regional variant takes the first case. Other cultures split by ISO name into
                // French and all the rest. For example, 1205 is added under German, 1216 under
                // French and 1207 under any other language; an extension that is not listed for
                // the active group is dropped.
                switch(System.Globalization.CultureInfo.CurrentCulture.LCID&0xFF) {
                case 0x07: //German
                  switch(extension) {
                  case "01":
                  case "02":
                  case "04":
                  case "05":
                  case "13":
                  case "14":
                  case "21":
                    translation.AddField(key,fieldValue);
                    break;
                  default:
                    break;
                  }
                  break;
                default:
                  switch(System.Globalization.CultureInfo.CurrentCulture.TwoLetterISOLanguageName.ToUpperInvariant()) {
                  case "FR":
                    switch(extension) {
                    case "15":
                    case "16":
                    case "17":
                    case "18":
                    case "19":
                    case "20":
                    case "23":
                      translation.AddField(key,fieldValue);
                      break;
                    default:
                      break;
                    }
                    break;
                  default:
                    switch(extension) {
                    case "06":
                    case "07":
                    case "08":
                    case "09":
                    case "11":
                    case "12":
                    case "22":
                      translation.AddField(key,fieldValue);
                      break;
                    default:
                      break;
                    }
                    break;  
                  }
                  break;  
                }
              }
            }
            break;  
          case ProgramType.Obbera300PQS:
            translation.AddField("0",Localize.GetText(rm,"Translate.MeasType.0"));
            translation.AddField("99",Localize.GetText(rm,"Translate.MeasType.99"));
            translation.AddField("100",Localize.GetText(rm,"Translate.MeasType.100"));
            translation.AddField("101",Localize.GetText(rm,"Translate.MeasType.101"));
            translation.AddField("110",Localize.GetText(rm,"Translate.MeasType.110"));
            translation.AddField("111",Localize.GetText(rm,"Translate.MeasType.111"));
            translation.AddField("120",Localize.GetText(rm,"Translate.MeasType.120"));
            translation.AddField("121",Localize.GetText(rm,"Translate.MeasType.121"));
            translation.AddField("130",Localize.GetText(rm,"Translate.MeasType.130"));
            translation.AddField("131",Localize.GetText(rm,"Translate.MeasType.131"));
            translation.AddField("134",Localize.GetText(rm,"Translate.MeasType.134"));
            translation.AddField("135",Localize.GetText(rm,"Translate.MeasType.135"));
            translation.AddField("136",Localize.GetText(rm,"Translate.MeasType.136"));
            translation.AddField("137",Localize.GetText(rm,"Translate.MeasType.137"));
            translation.AddField("138",Localize.GetText(rm,"Translate.MeasType.138"));
            translation.AddField("140",Localize.GetText(rm,"Translate.MeasType.140"));
            translation.AddField("141",Localize.GetText(rm,"Translate.MeasType.141"));
            translation.AddField("142",Localize.GetText(rm,"Translate.MeasType.142"));
            translation.AddField("143",Localize.GetText(rm,"Translate.MeasType.143"));
            translation.AddField("145",Localize.GetText(rm,"Translate.MeasType.145"));
            translation.AddField("146",Localize.GetText(rm,"Translate.MeasType.146"));
            translation.AddField("147",Localize.GetText(rm,"Translate.MeasType.147"));
            translation.AddField("148",Localize.GetText(rm,"Translate.MeasType.148"));
            translation.AddField("150",Localize.GetText(rm,"Translate.MeasType.150"));
            translation.AddField("170",Localize.GetText(rm,"Translate.MeasType.170"));
            translation.AddField("175",Localize.GetText(rm,"Translate.MeasType.175"));
            translation.AddField("350",Localize.GetText(rm,"Translate.MeasType.350"));
            translation.AddField("351",Localize.GetText(rm,"Translate.MeasType.351"));
            translation.AddField("900",Localize.GetText(rm,"Translate.MeasType.900"));
            translation.AddField("910",Localize.GetText(rm,"Translate.MeasType.910"));
            translation.AddField("3000",Localize.GetText(rm,"Translate.MeasType.3000"));
            translation.AddField("3001",Localize.GetText(rm,"Translate.MeasType.3001"));
            translation.AddField("3002",Localize.GetText(rm,"Translate.MeasType.3002"));
            translation.AddField("3003",Localize.GetText(rm,"Translate.MeasType.3003"));
            translation.AddField("3004",Localize.GetText(rm,"Translate.MeasType.3004"));
            translation.AddField("3005",Localize.GetText(rm,"Translate.MeasType.3005"));
            translation.AddField("3006",Localize.GetText(rm,"Translate.MeasType.3006"));
            // The four 301x entries appear only when config.HasHeizungscheck is true; 3015 to 3017
            // follow regardless.
            if (config.HasHeizungscheck) {
              translation.AddField("3010",Localize.GetText(rm,"Translate.MeasType.3010"));
              translation.AddField("3011",Localize.GetText(rm,"Translate.MeasType.3011"));
              translation.AddField("3012",Localize.GetText(rm,"Translate.MeasType.3012"));
              translation.AddField("3013",Localize.GetText(rm,"Translate.MeasType.3013"));
            }
            translation.AddField("3015",Localize.GetText(rm,"Translate.MeasType.3015"));
            translation.AddField("3016",Localize.GetText(rm,"Translate.MeasType.3016"));
            translation.AddField("3017",Localize.GetText(rm,"Translate.MeasType.3017"));
            // Here only the exact Austrian LCID adds 3050 and 3051; Liechtenstein German gets
            // neither.
            switch (System.Threading.Thread.CurrentThread.CurrentCulture.LCID) {
              case 0x0c07: //Deutsch Österreich
                translation.AddField("3050",Localize.GetText(rm,"Translate.MeasType.3050"));
                translation.AddField("3051",Localize.GetText(rm,"Translate.MeasType.3051"));
                break;
              default:
                break;  
            }
            break;
          case ProgramType.BaWAT3:
          // BaWAT3 and every program type without its own case share this list. Here 101, 111 and
          // 121 reuse the resource texts of 100, 110 and 120.
          default:
            translation.AddField("0",Localize.GetText(rm,"Translate.MeasType.0"));
            translation.AddField("99",Localize.GetText(rm,"Translate.MeasType.99"));
            translation.AddField("100",Localize.GetText(rm,"Translate.MeasType.100"));
            translation.AddField("101",Localize.GetText(rm,"Translate.MeasType.100"));
            translation.AddField("110",Localize.GetText(rm,"Translate.MeasType.110"));
            translation.AddField("111",Localize.GetText(rm,"Translate.MeasType.110"));
            translation.AddField("120",Localize.GetText(rm,"Translate.MeasType.120"));
            translation.AddField("121",Localize.GetText(rm,"Translate.MeasType.120"));
            translation.AddField("130",Localize.GetText(rm,"Translate.MeasType.130"));
            translation.AddField("150",Localize.GetText(rm,"Translate.MeasType.150"));
            translation.AddField("170",Localize.GetText(rm,"Translate.MeasType.170"));
            translation.AddField("175",Localize.GetText(rm,"Translate.MeasType.175"));
            translation.AddField("350",Localize.GetText(rm,"Translate.MeasType.350"));
            translation.AddField("351",Localize.GetText(rm,"Translate.MeasType.351"));
            translation.AddField("900",Localize.GetText(rm,"Translate.MeasType.900"));
            translation.AddField("910",Localize.GetText(rm,"Translate.MeasType.910"));
            translation.AddField("3000",Localize.GetText(rm,"Translate.MeasType.3000"));
            translation.AddField("3001",Localize.GetText(rm,"Translate.MeasType.3001"));
            translation.AddField("3002",Localize.GetText(rm,"Translate.MeasType.3002"));
            translation.AddField("3003",Localize.GetText(rm,"Translate.MeasType.3003"));
            translation.AddField("3006",Localize.GetText(rm,"Translate.MeasType.3006"));
            break;
        }

        // UserMeasType.NextNumber marks one past the highest user number. With 10003 the loop
        // reads UserMeasType.10000 to 10002 and skips empty ones; with the default 10000 it runs
        // zero times. A non-numeric value makes Convert.ToInt32 throw.
        string count=config.getValueMachine("UserMeasType.NextNumber","10000");
        int max=Convert.ToInt32(count);
        for (int i=10000;i<max;i++) {
          string userMeasType=config.getValueMachine("UserMeasType."+i.ToString(),string.Empty);
          if (userMeasType.Length>0) {
            translation.AddField(i.ToString(),userMeasType);
          }
        }
      }
      return translation;
    }

    /// <summary>
    /// Keeps each field name of fieldsOrg and replaces its value with the translated text where one
    /// exists. Generalization is forced on, so BaroCAL types 5000 and 5006 get their general texts.
    /// </summary>
    static public FieldList ChangeToString(FieldList fieldsOrg,IMeasureTypesConfig config,ProgramType programType,IDatabase database)
    {
      FieldList fields=new FieldList();
      {
        FieldList translateFields=TranslateNames(config,programType,true,database);

        for (int i=0;i<fieldsOrg.Count;i++) {
          string fieldName=fieldsOrg.GetFieldName(i);
          // Replace removes every occurrence of MeasureData., so MeasureData.3001 becomes 3001 for
          // the lookup.
          string strKey=fieldName.Replace("MeasureData.",string.Empty);

          // When strKey is not a whole number, key stays int.MaxValue, and the empty catch
          // swallows the parse error. Because that value is at least 10000, such entries pass the
          // second test below and keep their original value.
          int key=int.MaxValue;
          try {
            key=Convert.ToInt32(strKey);
          } catch {
          }

          string field=fieldsOrg.GetField(i);
          // A known key takes the translated text. An unknown key of 10000 or more, or a
          // non-numeric one, keeps its original text. An unknown numeric key below 10000 is
          // dropped. The IsAvailable checks keep the first entry when a name repeats.
          if (translateFields.IsAvailable(strKey)) {
            field=translateFields.GetField(strKey);
            if (!fields.IsAvailable(fieldName)) {
              fields.AddField(fieldName,field);
            }
          } else if (key>=10000) {
            if (!fields.IsAvailable(fieldName)) {
              fields.AddField(fieldName,field);
            }
          }
        }
      }
      return fields;   
    }
  
  }

}
