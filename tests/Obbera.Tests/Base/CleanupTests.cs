/*
 * Runs Folder.CleanArgFiles against a real data folder and an in-memory archive. It checks that
 * .arg files named in the archive's path column survive and that an unnamed one is deleted.
 * ArchiveConnection reports one table and answers every command with its Rows table through Query.
 * FolderDatabase is a remoting proxy for IDatabase that answers only the DataFolder and Connection
 * getters. Every other member throws, so the test passes only while the cleanup uses just those
 * two.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using Xunit;

namespace Obbera.Tests.Base
{
    /// <summary>
    /// The cleanup mode (/cleanup): ARG files that no archive table names are deleted, named ones stay.
    /// </summary>
    public class CleanupTests
    {
        /// <summary>A connection with one archive table whose rows every query reads.</summary>
        private sealed class ArchiveConnection : DbConnection
        {
            /// <summary>
            /// Every reader that Query creates reads this table, whatever its CommandText, so these
            /// rows answer any query the cleanup sends. The test adds the columns and rows itself.
            /// </summary>
            public readonly DataTable Rows = new DataTable();

            public override string ConnectionString { get; set; }
            public override string Database { get { return ""; } }
            public override string DataSource { get { return ""; } }
            public override string ServerVersion { get { return ""; } }
            /// <summary>
            /// The connection always reports Open, and Open and Close do nothing, so code that
            /// checks the state before running a command can go on.
            /// </summary>
            public override ConnectionState State { get { return ConnectionState.Open; } }
            public override void ChangeDatabase(string databaseName) { }
            public override void Close() { }
            public override void Open() { }
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }
            /// <summary>
            /// The command is tied to this connection so that Query can reach Rows through its
            /// DbConnection property.
            /// </summary>
            protected override DbCommand CreateDbCommand() { return new Query { Connection = this }; }

            /// <summary>
            /// Returns one row naming the table A_Measurement, whatever collection or restrictions
            /// are asked for. The columns follow the table catalog, schema and name layout of a
            /// tables schema query.
            /// </summary>
            public override DataTable GetSchema(string collectionName, string[] restrictionValues)
            {
                var tables = new DataTable();
                tables.Columns.Add("TABLE_CATALOG");
                tables.Columns.Add("TABLE_SCHEMA");
                tables.Columns.Add("TABLE_NAME");
                tables.Rows.Add(null, null, "A_Measurement");
                return tables;
            }
        }

        private sealed class Query : DbCommand
        {
            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get; set; }
            /// <summary>
            /// Parameters, scalar results and non-query execution all throw, so only reading
            /// through a data reader is supported.
            /// </summary>
            protected override DbParameterCollection DbParameterCollection { get { throw new NotSupportedException(); } }
            protected override DbTransaction DbTransaction { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override void Cancel() { }
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() { throw new NotSupportedException(); }
            public override int ExecuteNonQuery() { throw new NotSupportedException(); }
            public override object ExecuteScalar() { throw new NotSupportedException(); }
            /// <summary>
            /// Casts the connection back to ArchiveConnection; a command placed on any other
            /// connection fails with InvalidCastException.
            /// </summary>
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return ((ArchiveConnection)DbConnection).Rows.CreateDataReader(); }
        }

        /// <summary>A database that hands out its data folder and connection.</summary>
        private sealed class FolderDatabase : RealProxy
        {
            private readonly string _folder;
            private readonly DbConnection _connection;

            /// <summary>
            /// Passing typeof(IDatabase) to the base constructor lets the transparent proxy be cast
            /// to IDatabase.
            /// </summary>
            public FolderDatabase(string folder, DbConnection connection) : base(typeof(IDatabase))
            {
                _folder = folder;
                _connection = connection;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // Property getters reach the proxy as calls named get_ followed by the property
                // name.
                if (call.MethodName == "get_DataFolder")
                    return new ReturnMessage(_folder, null, 0, null, call);
                if (call.MethodName == "get_Connection")
                    return new ReturnMessage(_connection, null, 0, null, call);
                // A ReturnMessage built from an exception makes the proxy throw it at the caller.
                return new ReturnMessage(new NotSupportedException(call.MethodName), call);
            }
        }

        [Fact]
        public void ArgFilesNamedAfterARepeatedPathStay()
        {
            // The .arg files go into a DATA subfolder, while DataFolder returns the parent folder,
            // so the test expects the cleanup to look in DATA below it.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string data = Path.Combine(dir, "DATA");
            Directory.CreateDirectory(data);
            try
            {
                string first = Path.Combine(data, "first.arg");
                string second = Path.Combine(data, "second.arg");
                string unused = Path.Combine(data, "unused.arg");
                // The files are empty because only their existence is checked.
                foreach (string file in new[] { first, second, unused })
                    File.WriteAllText(file, "");

                var connection = new ArchiveConnection();
                // A_NodePersistencyPath holds full file paths; name is a second column beside it.
                connection.Rows.Columns.Add("A_NodePersistencyPath");
                connection.Rows.Columns.Add("name");
                // two measurements of one file, then another measurement
                connection.Rows.Rows.Add(first, "Hall 1");
                // The second row repeats the first path, so one file is named twice and must still
                // be kept.
                connection.Rows.Rows.Add(first, "Hall 1 copy");
                connection.Rows.Rows.Add(second, "Hall 2");

                // The transparent proxy is cast to IDatabase; every member call goes to
                // FolderDatabase.Invoke.
                new Folder().CleanArgFiles((IDatabase)new FolderDatabase(dir, connection).GetTransparentProxy());

                Assert.True(File.Exists(first));
                Assert.True(File.Exists(second));
                // unused.arg appears in no row, so the cleanup must delete it.
                Assert.False(File.Exists(unused));
            }
            finally
            {
                // Deletes recursively, which removes the DATA folder and any files left in it.
                Directory.Delete(dir, true);
            }
        }
    }
}
