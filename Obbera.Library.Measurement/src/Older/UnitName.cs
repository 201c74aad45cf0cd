using System;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Globalization;

namespace Obbera.Library.Measurement
{
    public class UnitName
    {
        /// <summary>
        /// Looks up the display name under the key "Unit." plus the enum name. If no resource
        /// matches, the plain enum name is returned, so the result is never null. The
        /// ResourceManager is built anew on each call.
        /// </summary>
        public static string GetLocalizedName(Unit unit)
        {
            ResourceManager RM =
                new ResourceManager("Obbera.Library.Measurement.Obbera.Library.Measurement",
                                    typeof(UnitName).Assembly);
            string LocString = GetText(RM, "Unit." + unit.ToString());
            if (LocString != null)
                return LocString;
            else
                return unit.ToString();
        }




        private static string GetText(ResourceManager rm, string strID)
		{

			string strResultString =null;

			// Culture keys use upper case with '_', so "de-DE" becomes the prefix "DE_DE".
			string strCurCulture = System.Globalization.CultureInfo.CurrentUICulture.Name.ToUpper().Replace('-','_');

			strResultString = TryGetStringFromResourceManager(rm,strID,strCurCulture);
			if(strResultString==null)
			{
				// The fallback uses only the first two letters, so "DE_AT" tries the "DE." keys
				// before the neutral entry.
				strResultString = TryGetStringFromResourceManager(rm,strID,strCurCulture.Substring(0,Math.Min(2,strCurCulture.Length)));
				if(strResultString==null)
				{
					// A null culture means the key is read without a prefix, from the default
					// resources.
					strResultString = TryGetStringFromResourceManager(rm,strID,null);
					if(strResultString ==null)
					{
						return null;
					}
				}

			}

			return strResultString;
		}

		
		/// <summary>
		/// Returns null if the key is missing or the lookup throws, because the catch swallows
		/// every exception. Callers treat null as "try the next fallback".
		/// </summary>
		private static string TryGetStringFromResourceManager(ResourceManager rm,String strID, string strCulture)
		{
            if (rm == null)
				return null;
			string strResult=null;
			try
			{
				if(strCulture != null )
				{
					// for cultures us ID_CULTURE.Ressource is obvious the best way to archieve unique IDs
					strResult = rm.GetString(strCulture + "." + strID);
				}
				else
				{
					// when the default language is used we have to use the string as is
					// this unfortunately means that if the cultures have different values for ID_CULTURE
					// the code will break.
					strResult = rm.GetString(strID);
				}

			}
			catch
			{
			}
			return strResult;
		}
    }
}
