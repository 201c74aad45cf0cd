/*
 * Recognises protocol names laid out like a date and time, with matching separators at indexes 2
 * and 5 and a colon at index 11. It converts them between a 16-character form and a 17-character
 * form that has an extra colon at index 14. Any other name passes through both conversions
 * unchanged.
 */
using System;
using System.Collections.Generic;

namespace ElnoRex.Vellevia
{
    public class ProtocolColonHack
    {
        private const int INDEX_FIRST_SEPARATOR_IN_DATETIME  = 2;
        private const int INDEX_SECOND_SEPARATOR_IN_DATETIME = 5;
        private const int INDEX_FIRST_COLON_IN_DATETIME      = 11;
        private const int LENGTH_OF_ALL_CHARS_USED           = 16;
        private const int INDEX_SECOND_COLON_IN_DATETIME     = 14;

        public bool LooksLikeMultipleMinutesWithoutColon(string protocolName) => protocolName.Length == LENGTH_OF_ALL_CHARS_USED && LooksLikeMultipleMinutes(protocolName);
        public bool LooksLikeMultipleMinutesWithColon   (string protocolName) => protocolName.Length == LENGTH_OF_ALL_CHARS_USED + 1 && LooksLikeMultipleMinutes(protocolName) && protocolName[INDEX_SECOND_COLON_IN_DATETIME] == ':';

        /// <summary>
        /// Requires at least 16 characters, no trailing 'M' in either case and ':' at index 11.
        /// Indexes 2 and 5 must both hold '-' or both hold '.', so mixing the two fails.
        /// </summary>
        private static bool LooksLikeMultipleMinutes(string protocolName)
        {
            var length = protocolName.Length >= LENGTH_OF_ALL_CHARS_USED;
            var isM    = length && protocolName.ToUpperInvariant().EndsWith("M");
            var hasColon = !isM && length && protocolName[INDEX_FIRST_COLON_IN_DATETIME] == ':';
            var hasLine  = !isM && hasColon && protocolName[INDEX_FIRST_SEPARATOR_IN_DATETIME] == '-' && protocolName[INDEX_SECOND_SEPARATOR_IN_DATETIME] == '-';
            var hasDot   = hasColon && protocolName[INDEX_FIRST_SEPARATOR_IN_DATETIME] == '.' && protocolName[INDEX_SECOND_SEPARATOR_IN_DATETIME] == '.';
            
            return hasLine || hasDot;
        }

        /// <summary>
        /// Example: "01-02-03045:6789" (16 characters) becomes "01-02-03045:67:89". A name of any
        /// other length is returned as is.
        /// </summary>
        public string AddFakedColon(string protocolName)
        {
            var result = protocolName;
            if (LooksLikeMultipleMinutesWithoutColon(protocolName))
            {
                result  = protocolName.Insert(INDEX_SECOND_COLON_IN_DATETIME, ":");
            }
            return result;
        }

        /// <summary>
        /// Only a 17-character name with ':' at index 14 is shortened, so applying AddFakedColon
        /// and then RemoveFakedColon gives the original name back.
        /// </summary>
        public string RemoveFakedColon(string protocolName)
        {
            var result    = protocolName;
            if (LooksLikeMultipleMinutesWithColon(protocolName))
            {
                result    = protocolName.Remove(INDEX_SECOND_COLON_IN_DATETIME, 1);
            }

            return result;
        }
    }
}
