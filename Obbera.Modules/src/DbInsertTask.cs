/*
 * Collects field/value pairs for one table and turns them into an SQL INSERT text or a FieldList.
 * ParseOneFieldValue fills DictFieldToValue, which InsertStatement and GetFieldList then read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Obbera.Base;
using Obbera.BusinessObjects.Archive;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;

namespace Obbera.Modules
{
    // helper class for database insert
    class DbInsertTask
    {
        public DbInsertTask(string tableName)
        {
            TableName = tableName;
            DictFieldToValue = new Dictionary<string, string>();
        }
        public string TableName { get; set; }
        public Dictionary<string,string> DictFieldToValue { get; set; }

        /// <summary>
        /// Splits at the first '=': "NAME='Pump'" gives NAME and 'Pump', and "a=b=c" gives a and
        /// "b=c". It returns false with no '=', a leading '=', or a blank name or value.
        /// </summary>
        public bool ParseOneFieldValue(string fieldAndValue)
        {
            var index = fieldAndValue.IndexOf('=');
            if ( index<=0)
            {
                return false;
            }
            var fieldname = fieldAndValue.Substring(0, index);
            var fieldValue = fieldAndValue.Substring(index + 1);
            if ( string.IsNullOrWhiteSpace( fieldname) || string.IsNullOrWhiteSpace( fieldValue))
            {
                return false;
            }

            // special cases
            if ( fieldname.ToUpperInvariant()=="REPLIKID" )
            {
                fieldValue = "'" + System.Guid.NewGuid().ToString("N") + "'";
            }

            // The same name given again replaces its earlier value; keys are case-sensitive, so
            // "Name" and "NAME" are kept as two fields.
            DictFieldToValue[fieldname] = fieldValue;

            return true;
        }

        public string InsertStatement
        {
            get
            {
                // Fields and values are appended in the same loop, so their positions in the two
                // lists match.
                var fieldPart = new StringBuilder(1000);
                var valuePart = new StringBuilder(1000);
                foreach( var kvp in DictFieldToValue)
                {
                    AddToStringBuilder(ref fieldPart, kvp.Key);
                    var value = kvp.Value;

                    value = ReplaceSingleQuotesForInsertStatementAccess(value);

                    AddToStringBuilder(ref valuePart, value);
                }

                var ret = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", TableName, fieldPart,
                    valuePart);
                return ret;
            }
        }

        /// <summary>
        /// Keeps one pair of outer quotes and doubles any quotes inside, e.g. 'O'Brien' becomes
        /// 'O''Brien'; a lone "'" has length 1 and becomes "''".
        /// </summary>
        private static string ReplaceSingleQuotesForInsertStatementAccess(string value)
        {
            var valueStartsWithSingleQuote = false;
            if (value.Length >= 2 && value.StartsWith("'") && value.EndsWith("'"))
            {
                value = value.Substring(1, value.Length - 2);
                valueStartsWithSingleQuote = true;
            }
            value = value.Replace("'", "''");
            if (valueStartsWithSingleQuote)
            {
                value = "'" + value + "'";
            }
            return value;
        }
        /// <summary>
        /// Passes the raw values, without the quote doubling done by InsertStatement.
        /// </summary>
        public FieldList GetFieldList()
        {
            var ret = new FieldList();
            foreach(var kvp in DictFieldToValue)
            {
                ret.AddField(kvp.Key, kvp.Value);
            }
            return ret;
        }
        /// <summary>
        /// Puts a comma before every item except the first.
        /// </summary>
        private void AddToStringBuilder(ref StringBuilder sb, string s)
        {
            if ( sb.Length>0)
            {
                sb.Append(',');
            }
            sb.Append(s);
        }
    }
}
