namespace Obbera.Modules
{
    /// <summary>
    /// Class to store table, column, where and value for database update request.
    /// </summary>
    internal class DBUpdateTask
    {
        public string TableName { get; set; }
        public string Where { get; set; }
        public string ColumnName { get; set; }
        public string Value { get; set; }
    }
}
