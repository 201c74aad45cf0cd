/*
 * Runs upgrade work against a database reached through OleDb by connection string. WithConnection
 * opens a new connection for each call, hands it to the given action and disposes it afterwards,
 * even when the action throws. Read, Insert and Delete all go through it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;

namespace Obbera.DB.Upgrade
{
    public class AccessDatabase
    {
        public AccessDatabase(string connectString)
        {
            this.ConnectString = connectString;
        }

        public string ConnectString { get; private set; }

        /// <summary>
        /// Fills the DataSet from prepareDataSet by running each statement in turn and loading its
        /// rows into the table named by its TableName, creating that table when the set lacks it.
        /// Statements sharing a table name load into the same table.
        /// </summary>
        public DataSet Read(Func<DataSet> prepareDataSet, params Sql[] sqlStatements)
        {
            var ds = prepareDataSet();

            this.WithConnection(c =>
            {
                foreach (var s in sqlStatements)
                {
                    using (var cmd = c.CreateCommand())
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.CommandText = s.Stmnt;
                        using (var reader = cmd.ExecuteReader())
                        {
                            var dt = ds.Tables[s.TableName] ?? ds.Tables.Add(s.TableName);
                            dt.Load(reader);
                        }
                    }
                }
            });

            return ds;
        }

        public void WithConnection(Action<IDbConnection> connectionAction)
        {
            OleDbConnection c = null;
            try
            {
                c = new OleDbConnection(ConnectString);
                c.Open();
                connectionAction(c);
            }
            catch (DbException)
            {
                throw;
            }
            finally
            {
                if (c != null) c.Dispose();
            }
        }

        public void Insert(Action<Inserter> action)
        {
            WithConnection(c =>
            {
                // The Inserter is bound to this connection, which is disposed once the action
                // returns, so it is only usable inside the action.
                var i = new Inserter(c);
                action(i);
            });
        }

        public void Delete(Action<Deleter> action)
        {
            WithConnection(c =>
            {
                var d = new Deleter(c);
                action(d);
            });
        }
    }
}
