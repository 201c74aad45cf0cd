namespace Obbera.Modules
{
    /// <summary>
    /// Class to store table, column and type for adding a column to a table.
    /// </summary>
    internal class DBAddColumnTask
    {
        public string TableName { get; set; }
        public string ColumnName { get; set; }
        public string Type { get; set; }
    }
}
