using System.Globalization;

namespace Obbera.Base
{
    public struct Address
    {
        /// <summary>
        /// Checks if ZIP is written before City
        /// To do so it queries the current LCID of the system and checks for appropriate LCIDs
        /// </summary>
        /// <returns>true if ZIP>City, else if City>ZIP</returns>
        public static bool IsZIPBeforeCity()
        {
            switch(CultureInfo.CurrentCulture.LCID)
            {
                case 1028: // CHT: Taiwan
                case 1033: // ENU: United States
                case 1037: // HEB: Israel
                case 1041: // JPN: Japan
                case 1042: // KOR: South Korea
                case 1054: // THA: Thailand
                case 1057: // IND: Indonesia
                case 1078: // AFK: South Africa
                case 1081: // HIN: India
                case 1094: // PAN: India
                case 1095: // GUJ: India
                case 1097: // TAM: India
                case 1098: // TEL: India
                case 1099: // KAN: India
                case 1102: // MAR: India
                case 1103: // SAN: India
                case 1111: // KOK: India
                case 2052: // CHS: China
                case 2057: // ENG: Great Britain
                case 3081: // ENA: Australia
                case 3084: // FRC: Canada
                case 4100: // ZHI: Singapore
                case 4105: // ENC: Canada
                case 5121: // ARG: Algeria
                case 7177: // ENS: South Africa
                case 11265:// ARJ: Jordan
                case 13321:// ENP: Philippines
                    return false;
            }
            return true;
        }

        public static string CompleteCity(string strZIP, string strCity)
        {
            string sRet= string.Empty;

            if (IsZIPBeforeCity())
                sRet = strZIP + " " + strCity;
            else
                sRet = strCity + @" " + strZIP;

            return sRet.Trim();
        }
    }
}
