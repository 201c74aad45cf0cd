/*
 * Pairs a table name with the SQL statement that reads it.
 */
namespace Obbera.DB.Upgrade {
    public class Sql {
        public string TableName { get; set; }
        public string Stmnt { get; set; }
    }
}
