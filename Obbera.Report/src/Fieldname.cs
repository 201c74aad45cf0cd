/*
 * Looks up display text for report fields in the "Obbera.Report.ObberaReport" resources of the
 * assembly that holds Fieldname, under keys built as "Field." + category + name + ".Text" or
 * ".Info". Both methods read the raw value first and pass the key to Base.Localize.GetText only
 * when that value is non-empty.
 */
using System;
using System.Resources;
using System.Reflection;

namespace Obbera.Report
{
	public class Fieldname
	{
        public static string GetLocalizedName (string strCategory, string strName)
        {
            ResourceManager rm = new ResourceManager("Obbera.Report.ObberaReport", Assembly.GetAssembly(Type.GetType("Obbera.Report.Fieldname")));

            // "$01" is removed before the key is built, so category "Pos" and name "Width$01" give
            // key "Field.PosWidth.Text".
            strName = strName.Replace("$01","");

            //If no given name exists then choose the programmatical output
            string strWithoutTest = rm.GetString("Field." + strCategory + strName + ".Text");
            // GetString yields null for an absent key, and both null and empty fall back to the
            // bare concatenation, here "PosWidth".
            if (strWithoutTest == null)
            {
                return strCategory + strName;
            }
            else
            { if (strWithoutTest.Length == 0)
              {
                return strCategory + strName;
              }
              else
              {
                return Base.Localize.GetText(rm, "Field." + strCategory + strName + ".Text");
              }

            } //if (strWithoutTest == null)
        }


        /// <summary>
        ///  Get the informations of the Inspection characteristic 
        /// </summary>
        public static string GetFieldInformation (string strCategory, string strName )
        {
            // Unlike GetLocalizedName, "$01" is not stripped from the name here.
            ResourceManager rm = new ResourceManager("Obbera.Report.ObberaReport", Assembly.GetAssembly(Type.GetType("Obbera.Report.Fieldname")));


            //If no given name exists then choose the programmatical output
            string strWithoutTest = rm.GetString("Field." + strCategory + strName + ".Info");
            if (strWithoutTest == null)
            {
                // Missing or empty info entries give an empty string rather than a fallback name.
                return string.Empty;
            }
            else
            {
              if (strWithoutTest.Length == 0)
              {
                return string.Empty;
              }
              else
              {
                return Base.Localize.GetText(rm, "Field." + strCategory + strName + ".Info"); 
              }

            } //if (strWithoutTest == null)
        }
	}
}
