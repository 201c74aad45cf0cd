/*
 * Builds INSERT statements as literal SQL text and runs each one at once on the connection it was
 * given. Table must be called first to set the target table, which every later insert uses. The
 * dictionary overload names the columns explicitly, while the params overload gives values only,
 * so they must follow the table's column order. ToSqlPart renders each value as a SQL literal, and
 * a database error is rethrown together with the failing statement.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Data;
using System.Linq;

namespace Obbera.DB.Upgrade
{
    public class Inserter
    {
        private readonly IDbConnection _connection;
        /// <summary>
        /// Until Table is called this is null, and building a statement would then throw on
        /// ToUpperInvariant.
        /// </summary>
        private string _currentTable;

        internal Inserter(IDbConnection connection)
        {
            _connection = connection;
        }

        public void Table(string table)
        {
            _currentTable = table;
        }

        public void InsertValues(IDictionary<string, object> values)
        {
            var sql = ConstructStatement(values);
            ExecuteStatement(sql);
        }

        /// <summary>
        /// A dictionary argument binds to the other overload, so only plain value lists arrive
        /// here.
        /// </summary>
        public void InsertValues(params object[] values)
        {
            var sql = ConstructStatement(values);
            ExecuteStatement(sql);
        }

        private void ExecuteStatement(string sql)
        {
            try
            {
                using (var cmd = _connection.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (System.Data.Common.DbException e)
            {
                throw new InvalidOperationException(sql, e);
            }
        }

        private string ConstructStatement(IEnumerable<object> values)
        {
            var sb = new StringBuilder();
            // The table name is upper-cased, so "Customer" becomes CUSTOMER.
            sb.AppendFormat("INSERT INTO {0} VALUES (", _currentTable.ToUpperInvariant());
            sb.Append(string.Join(",", values.Select(ToSqlPart)));
            sb.Append(")");
            return sb.ToString();
        }

        private string ConstructStatement(IEnumerable<KeyValuePair<string, object>> values)
        {
            var stuff = ToColumnsAndValues(values);

            var sb = new StringBuilder();
            sb.AppendFormat("INSERT INTO {0} ({1}) VALUES ({2})", _currentTable.ToUpperInvariant(), stuff.Item1, stuff.Item2);
            return sb.ToString();
        }

        /// <summary>
        /// Each pair adds a leading ", " and Substring(2) strips the first one, so two pairs give
        /// "A, B". An empty dictionary leaves empty strings, and Substring(2) then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static Tuple<string, string> ToColumnsAndValues(IEnumerable<KeyValuePair<string, object>> values)
        {
            var columns = new StringBuilder();
            var sqlValues = new StringBuilder();
            foreach (var kvp in values)
            {
                columns.Append(", ");
                columns.Append(kvp.Key);

                sqlValues.Append(", ");
                sqlValues.Append(ToSqlPart(kvp.Value));
            }

            return Tuple.Create(columns.ToString().Substring(2), sqlValues.ToString().Substring(2));
        }

        private static string ToSqlPart(object value)
        {
            if (value == null || value.Equals(DBNull.Value))
            {
                return "NULL";
            }
            if (value is string)
            {
                var valueString = (string)value;
                // Single quotes are doubled, so O'Neil becomes 'O''Neil'.
                valueString = valueString.Replace("'", "''");
                return string.Format("'{0}'", valueString);
            }
            if (value is DateTime)
            {
                var dateTime = (DateTime)value;
                // Dates are written between # marks in year-month-day 24-hour form.
                return string.Format("#{0}#", dateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            if (value is IFormattable)
            {
                // Invariant culture keeps numbers culture-neutral, so 1.5 never becomes "1,5".
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            }
            return value.ToString();
        }
    }
}
