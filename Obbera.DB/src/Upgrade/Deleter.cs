using System.Data;

namespace Obbera.DB.Upgrade
{
    /// <summary>
    /// Deletes rows of one table within an AccessDatabase connection.
    /// </summary>
    public class Deleter
    {
        private readonly IDbConnection _connection;
        private string _currentTable;

        internal Deleter(IDbConnection connection)
        {
            _connection = connection;
        }

        public void Table(string table)
        {
            _currentTable = table;
        }

        /// <summary>
        /// Deletes the rows whose column holds the value.
        /// </summary>
        public int DeleteWhere(string column, object value)
        {
            using (var cmd = _connection.CreateCommand())
            {
                cmd.CommandText = string.Format("DELETE FROM {0} WHERE {1} = ?", _currentTable.ToUpperInvariant(), column);
                var parameter = cmd.CreateParameter();
                parameter.Value = value;
                cmd.Parameters.Add(parameter);
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
