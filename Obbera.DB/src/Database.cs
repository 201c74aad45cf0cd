/*
 * Wraps one database connection, either OLE DB to a JET file or SQL Server with Windows
 * authentication, and builds SQL text, row-to-string conversions and row maintenance on top of it.
 * connectJET or ConnectSQL must run first: they set m_dbConnection and m_type, and the command,
 * adapter, fill, count and delete methods all use that shared connection and branch on the type.
 * Inserts and deletes keep replication bookkeeping: each insert adds a LastChange timestamp and a
 * ReplikID, each delete logs the removed row's ReplikID in DeletedID, and RemoveOldDeletedID
 * prunes that log. FullBackup disconnects, zips the data folder and then reconnects to the same
 * JET file.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;
using Common.Logging;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using System.Reflection;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;


namespace Obbera.DB
{

	/// <summary>
    /// Klasse für den Zugriff auf eine JET-Datenbank für das Programm Copy2Pocket
	/// </summary>

    public class Database : IDatabase
	{
		
		// aktueller Status	 
		private bool			bConnected;

		/// <summary>
		/// Gates ShowDBError; the constructor sets it to true, so errors are shown unless a caller
		/// turns them off through ShowSQLErrors.
		/// </summary>
		private bool			bShowSQLError;

		// die DB Verbindung zur Datenbank
		private DbConnection 	m_dbConnection;  	
		
		/// <summary>
		/// Set by connectJET or ConnectSQL and read by ConnectionString and Directory; it stays
		/// empty until one of them runs.
		/// </summary>
		private string			m_strFileName;

		// für Ressourcen
		
		private	ResourceManager	m_rm;

		/// <summary>
		/// Returned by GetProgress; nothing here changes it from the 0 set in the constructor.
		/// </summary>
		private int				m_iProgress;

		/// <summary>
		/// Selects the provider classes in CreateDbDataAdapter and CreateDbCommand and the SQL
		/// dialect in RemoveOldDeletedID and ConvertLocalization; it starts as JET and each
		/// successful connect sets it.
		/// </summary>
		private DatabaseType	m_type;

		private ILog			_log;
        
		/// <summary>
        /// Konstruktor
		/// </summary>
		public Database()
		{
			m_iProgress		= 0;
			this.bConnected	= false;
            this.bShowSQLError = true;
			
			m_dbConnection	= null;

			m_type	= DatabaseType.JET;
			
			// Resources are looked up in this class's own assembly under the given base name.
			m_rm = new ResourceManager("Obbera.DB.ObberaDB", GetType().Assembly); 

			m_strFileName	= string.Empty;

			_log = LogManager.GetCurrentClassLogger();
		}

        
		public bool ShowSQLErrors
		{
			get
			{
				return this.bShowSQLError;
			}

			set
			{
                this.bShowSQLError = value;
			}
		}


		/// <summary>
		/// returned the connectionstring that can be used to connect to the database
		/// </summary>
		/// <returns></returns>
		public string	ConnectionString
		{
			get
			{
				// Rebuilt on every read from the current file name and GetPassword, so it only
				// names the right file after connectJET has stored the path.
				return "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + m_strFileName +
					";Jet OLEDB:Database Password=" + GetPassword();
			}
		}

		public System.Data.Common.DbConnection Connection
		{
			get
			{
				return this.m_dbConnection;
			}
		}

		public DatabaseType	Type
		{
			get
			{
				return m_type;
			}
		}

		public string CurrentTimestamp
		{
			get
			{
				// OLE Automation dates count days as a double, with the time of day as the
				// fraction (0.5 is noon); the invariant format always uses '.', so the value can
				// go into SQL unquoted as a number.
				return DateTime.UtcNow.ToOADate().ToString(NumberFormatInfo.InvariantInfo);
			}
		}

		public System.Resources.ResourceManager ResourceManager
		{
			get
			{
				return m_rm;
			}
		}

		public void	ShowDBError(System.Data.Common.DbException e)
		{
			// With ShowSQLErrors off, every error routed here, including those from connectJET and
			// Delete, is dropped silently.
			if (!this.bShowSQLError)
			{
				return;
			}

			System.Windows.Forms.MessageBox.Show(e.Message);
		}
        
		/// <summary>
		/// liefert das Passwort für den Zugriff auf die MS Access Datenbank
		/// </summary>
		/// <returns></returns>
		private string GetPassword()
		{
			string	ret		= string.Empty;

			string	strChars	= "DB_PASSWORD_CHARSET_PLACEHOLDER_ABCDEFGHIJKLMNOPQRS";

			int	iPos	= 13;

			// The seed and the recurrence are fixed, so every call yields the same 12 characters;
			// each index is below 47, so only the first 47 characters of strChars can be picked.
			for (int i = 0; i < 12; i++)
			{
				iPos		= (39 * iPos + 11) % 47;
            
				ret += strChars.Substring(iPos,1);
			}

			return ret;
		}
        

		/// <summary>
		/// setzt eine neue Verbindung mit der JET-Datenbank auf
		/// </summary>
		/// <returns></returns>
		public DatabaseError	connectJET(string strJETFile)
		{
			// A second connect without disconnect is refused, and the existing connection stays in
			// place.
			if (this.bConnected)
				return DatabaseError.AlreadyConnected;

			// Stored before the existence check, so even a failed attempt changes what
			// ConnectionString and Directory return.
			this.m_strFileName	= strJETFile;
            
			if (!System.IO.File.Exists(strJETFile))
			{
				System.Windows.Forms.MessageBox.Show("Database file does not exist");
				return DatabaseError.CannotOpen;
			}

			FileAttributes attributes = System.IO.File.GetAttributes(strJETFile);
    
			// A read-only file only triggers a warning; opening still goes ahead.
			if((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
			{
				System.Windows.Forms.MessageBox.Show("Database file is read only");
			}

			m_dbConnection = new OleDbConnection(ConnectionString);

			m_dbConnection.StateChange			+= new StateChangeEventHandler(OnStateChange);

			try
			{	
				m_dbConnection.Open();
			}
			catch (System.Data.Common.DbException e)
			{
                // The provider's message is shown only if it does not contain the password text;
                // in both cases CannotOpen is returned and bConnected stays false.
                if (e.Message.IndexOf(GetPassword()) <0)
                {
				    ShowDBError(e);
                }
				return DatabaseError.CannotOpen;
			}

			this.bConnected	= true;
			this.m_type		= DatabaseType.JET;

			return DatabaseError.NoError;
		}

		/// <summary>
		/// Unlike connectJET there is no AlreadyConnected check and no exception handling, so a
		/// failing Open throws to the caller; the catalog is created first so that connecting to it
		/// can succeed.
		/// </summary>
		public DatabaseError	ConnectSQL(string strServer, string strInstance, string strDatabase, string strFile)
		{
			this.m_strFileName	= strFile;

			CreateSQLServerDatabase(strServer, strInstance, strDatabase);
			
			// Data Source is server and instance joined by a backslash, e.g. server "srv" and
			// instance "inst" give "srv\inst".
			string sql = "Integrated Security=SSPI;" +
				"Initial Catalog="+strDatabase+";Data Source="+strServer+"\\"+strInstance;
			m_dbConnection = new SqlConnection(sql);

			m_dbConnection.Open();

			bConnected	= true;
			m_type		= DatabaseType.SQLServer;

			return DatabaseError.NoError;
		}
		/// <summary>
		///  liefert einen passenden DbDataAdapter
		/// </summary>
		/// <returns></returns>
		public System.Data.Common.DbDataAdapter		CreateDbDataAdapter()
		{
			// The adapter has no command; FillDataSet assigns its SelectCommand. Any other type
			// yields null.
			switch(m_type)
			{
				case DatabaseType.JET:
					return new OleDbDataAdapter();
				case DatabaseType.SQLServer:
					return new SqlDataAdapter();
				default:
					return null;
			}
		}

		public System.Data.Common.DbCommand		CreateDbCommand(string strCommand)
		{
			// The casts expect the connection to have been created by the connect method matching
			// m_type.
			switch(m_type)
			{
				case DatabaseType.JET:
					return new OleDbCommand(strCommand, (OleDbConnection)m_dbConnection);
				case DatabaseType.SQLServer:
					return new SqlCommand(strCommand, (SqlConnection)m_dbConnection);
				default:
					return null;
			}
		}


		/// <summary>
		/// liefert das Verzeichnis, in dem die Datenbank liegt
		/// </summary>
		public string Directory
		{
			get
			{
				// Derived from m_strFileName rather than the live connection; after ConnectSQL
				// this is the directory of the strFile argument.
				FileInfo info = new FileInfo(this.m_strFileName);
				
				return info.DirectoryName;
			}
		}
		

		private void OnInfoMessage(object sender, OleDbInfoMessageEventArgs e)
		{
		}

		
		/// <summary>
		/// neuer Zustand der Verbindung
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OnStateChange(object sender, StateChangeEventArgs e)
		{
		}


		/// <summary>
		/// trennt vom der  Datenbank
		/// </summary>
		/// <returns></returns>
		public DatabaseError	disconnect()

		{
			// A second call returns NotConnected.
			if (!this.bConnected)
				return DatabaseError.NotConnected;

            if (m_dbConnection != null)
            {
            	// After Close and Dispose the field is cleared, so Connection returns null until
            	// the next connect.
            	m_dbConnection.Close();
                m_dbConnection.Dispose();

                m_dbConnection = null;
            }

            this.bConnected = false;

			return DatabaseError.NoError;
		}

		
		/// <summary>
		/// füllt ein DataSet mit Daten aus der Datenbank
		/// </summary>
		/// <param name="tableName"></param>
		/// <param name="fieldList"></param>
		/// <param name="bExact"></param>
		/// <param name="bImplicitStern"></param>
		/// <returns></returns>
		public DataSet FillDataSet(string tableName, FieldList fieldList, bool bExact, bool bImplicitStern)
		{
			// Only non-empty field values add a condition, and conditions are joined with AND, so
			// an all-empty list selects every row. Example: Name "Mei*er" with bExact false and
			// bImplicitStern true gives SELECT * FROM T WHERE Name LIKE 'Mei%er%'.
			string strSelect = "SELECT * FROM " + tableName;

			bool bFirst = true;

			for (int i = 0; i < fieldList.Count; i++)
			{
				if (fieldList.GetField(i).Length > 0)
				{
					if (!bFirst)
					{
						strSelect += " AND ";
					}
					else
					{
						strSelect += " WHERE ";
						bFirst = false;
					}
					
					if (bExact)
					{
						// Exact matching compares with = against a quoted literal whose single
						// quotes are doubled.
						strSelect += 
							fieldList.GetFieldName(i) + 
							" = '" + 
							fieldList.GetField(i).Replace("'", "''") + "'";
					}
					else
					{
						// User wildcards become SQL wildcards: * to % and ? to _; quotes are
						// doubled after that.
						string strValue = fieldList.GetField(i).Replace("*", "%").Replace("?", "_")
							.Replace("'", "''");

						strSelect += fieldList.GetFieldName(i) + 
							" LIKE '" + strValue; 
   
						// With bImplicitStern a trailing % makes the value a prefix match, e.g.
						// 'Ab' also finds 'Abc'.
						if ((strValue.Length == 0) || (bImplicitStern))
						{
							strSelect += "%";
						}

						strSelect += "'";
					}
				}
			}

			return FillDataSet(strSelect);
		}

		public DataSet FillDataSet(string strSelectCommand)
		{
			DataSet result = new DataSet("Tabelle");

			// Built from the current connection, so a connect must have run; the type-specific
			// adapter then fills the set through it.
			DbCommand cmdSelect = this.m_dbConnection.CreateCommand();

			cmdSelect.CommandText = strSelectCommand;

			DbDataAdapter cmd = CreateDbDataAdapter();

            cmd.SelectCommand = cmdSelect;
        
			cmd.Fill(result);

			cmd.ContinueUpdateOnError = true;
        
			return result;
		}
        
		/// <summary>
		/// FieldList mit Daten aus der Datenbank füllen.
		/// 
		/// bei der Aufruf der Schnittstelle am 2015-03-12 kam aus der ASP-Anwendung
		/// an Stelle der System.Double und System.Int16 ein System.String mit Wert "1"
		/// deshalb zuerst explizit auf Typenname im SQLDataReader prüfen
		/// </summary>
		/// <param name="reader"></param>
		/// <returns></returns>
		public FieldList FillFromDataReader(DbDataReader reader, bool bInvariant)
		{
			// Turns the reader's current row into a FieldList of strings, one entry per non-null
			// column; null columns are left out entirely. Each branch tests the OLE DB type name
			// or the CLR type: text as is, integers in decimal, doubles and dates in the culture
			// chosen by bInvariant, currency through Convert.ToString, booleans as "1" or "0". A
			// column matching no branch shows a message box and is skipped.
			FieldList result = new FieldList();
			
			for (int i = 0; i < reader.FieldCount; i++)
			{
				if (!reader.IsDBNull(i))
				{
					if (reader.GetDataTypeName(i).Equals("DBTYPE_WVARCHAR"))
					{
						result.AddField(reader.GetName(i),reader.GetString(i));
					}
					else if (reader.GetFieldType(i) == typeof(string))
					{
						result.AddField(reader.GetName(i),reader.GetString(i));
					}
					else if (reader.GetDataTypeName(i).Equals("DBTYPE_WLONGVARCHAR"))
					{
						result.AddField(reader.GetName(i), reader.GetString(i));
					}
					else if (reader.GetDataTypeName(i).Equals("DBTYPE_I2"))
					{
						// The Int16 value is widened to int before being turned into text.
						int value = reader.GetInt16(i);
						result.AddField(reader.GetName(i), System.Convert.ToString(value));
					}
					else if (reader.GetDataTypeName(i).Equals("DBTYPE_I4"))
					{
						int value = reader.GetInt32(i);
						result.AddField(reader.GetName(i), System.Convert.ToString(value));
					}
					else if (reader.GetFieldType(i) == typeof(int))
					{
						int value = reader.GetInt32(i);
						result.AddField(reader.GetName(i), System.Convert.ToString(value));
					}
					else if (reader.GetDataTypeName(i).Equals("DBTYPE_R8"))
					{
						double value = reader.GetDouble(i);
						
						// For example 1.5 becomes "1.5" when invariant and "1,5" under a culture
						// with a comma decimal separator.
						result.AddField(reader.GetName(i), System.Convert.ToString(value, bInvariant ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture));
					}
					else if (reader.GetFieldType(i) == typeof(double))
					{
						double value = reader.GetDouble(i);
						
						result.AddField(reader.GetName(i), System.Convert.ToString(value, bInvariant ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture));
					}
					else if (reader.GetDataTypeName(i).Equals("DBTYPE_CY"))
					{
						decimal value = reader.GetDecimal(i);
						// Convert.ToString here does not get bInvariant, so currency always
						// follows the current culture.
						result.AddField(reader.GetName(i), System.Convert.ToString(value));
					}
					else if (reader.GetDataTypeName(i).Equals("DBTYPE_BOOL"))
					{
						// Booleans are stored as "1" and "0", the same convention as the CLR bool
						// branch below.
						bool b = reader.GetBoolean(i);

						if (b)
						{
							result.AddField(reader.GetName(i), "1");
						}
						else
						{
							result.AddField(reader.GetName(i), "0");
						}
					}
					else if (reader.GetFieldType(i) == typeof(bool))
					{
						bool b = reader.GetBoolean(i);

						if (b)
						{
							result.AddField(reader.GetName(i), "1");
						}
						else
						{
							result.AddField(reader.GetName(i), "0");
						}
					}
					else if (reader.GetDataTypeName(i).Equals("DBTYPE_DATE"))
					{
						// Format "G" under the invariant culture writes month/day/year with
						// 24-hour time; the current culture may order the parts differently.
						result.AddField(reader.GetName(i),reader.GetDateTime(i).ToString("G", bInvariant ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture)); 
					}
					else if (reader.GetFieldType(i) == typeof(DateTime))
					{
						result.AddField(reader.GetName(i),reader.GetDateTime(i).ToString("G", bInvariant ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture)); 
					}
					else
					{
						// After the message the column is skipped and the remaining columns are
						// still read.
						MessageBox.Show("unsupported DBType:" + reader.GetDataTypeName(i)
							+ " " + reader.GetFieldType(i).ToString());
					}
				}
			}

			return result;
		}

		public int GetNumberOfRows(string strTable)
		{
			string sqlString = "SELECT COUNT(*) FROM " + strTable;

			try
			{
				DbCommand cmd = this.Connection.CreateCommand();
				cmd.CommandText = sqlString;
				
				// The scalar is cast straight to int; any exception along the way yields 0, the
				// same result as an empty table.
				int returnValue = (int)cmd.ExecuteScalar();
				
				return returnValue;
			}
			catch
			{
				return 0;
			}
		}

		public string MakeInsert(string table, FieldList fields)
		{	
			// Only non-empty values become columns, each quoted as a string with single quotes
			// doubled, and LastChange and ReplikID are always appended. Example: Name "O'Neil"
			// gives INSERT INTO T (Name,LastChange,ReplikID) VALUES
			// ('O''Neil',<timestamp>,'<id>').
			string insert = @"INSERT INTO " + table + " (";
			string values = "VALUES (";

			bool bFirst = true;

			// An empty list throws, and a null value throws in the loop below; empty strings are
			// skipped instead.
			if (fields.Count == 0)
			{
				throw new Exception("Database.MakeInsert: No fields specified to insert. Table " + table);
			}

			for (int i = 0; i < fields.Count; i++)
			{
				if (fields[i] == null)
				{
					throw new Exception("Database.MakeInsert: Value of field " + fields.GetFieldName(i) + " is null");
				}

				if (fields[i].Length > 0)
				{
					string value = fields[i].Replace("'", "''");
							
					if (bFirst)
					{
						insert += fields.GetFieldName(i);

						values += "'" + value + "'";

						bFirst = false;
					}
					else
					{
						insert += "," + fields.GetFieldName(i);
						
						values += ",'" + value + "'";
					} 
				}
			}


			insert += ",LastChange";
			// The OADate timestamp goes in unquoted as a number.
			values += "," + CurrentTimestamp;

			insert += ",ReplikID";
			
			// The value from Replication.NextReplikID is written as a quoted string.
			values += ",'" + Replication.NextReplikID() + "'";
	

			insert += ") " + values + ")";
	
			return insert;
		}

		/// <summary>
		/// Returns 1 when no row matches and 0 otherwise, including after a DbException, which only
		/// goes to ShowDBError. Only the first matching row's ReplikID is read, while the DELETE
		/// removes every matching row.
		/// </summary>
		public int	Delete(string strTable, string strColumn, string strValue)
		{
			DbCommand cmd = null;
			string	deletedGUID = string.Empty;
						
			// vom zu löschenden Record einfach nur die ReplikID holen
			// damit wird der Record später auch in anderen Datenbanken gelöscht
			// auch wenn hier auch mit Primary Key gesucht wird

			string sqlSelect = "SELECT ReplikID FROM " + strTable +
				" WHERE " + strColumn + " = '" + strValue.Replace("'", "''") + "'";

			cmd = this.Connection.CreateCommand();

			cmd.CommandText = sqlSelect;

			try
			{
				DbDataReader reader = cmd.ExecuteReader();

				// The reader is closed on both paths before the connection runs the next command.
				if(reader.Read())
				{
					deletedGUID = reader.GetString(0);

					reader.Close();
				}
				else
				{
					reader.Close();
					return 1;
				}

				string	sqlString	= "DELETE FROM " + strTable +
					" WHERE " + strColumn + " = '" + strValue.Replace("'", "''") + "'";
  

				// Record löschen
				using (cmd	= this.Connection.CreateCommand())
				{
					cmd.CommandText	=  sqlString;

					cmd.ExecuteNonQuery();
				}

				// ReplikID und dass der Datensatz gelöscht wurde in die DB hinzufügen
				// wird später gebraucht um bei der Überspielzeit der Datenbank mit einen Client-Server
				// Ansatz herauszufinden, ob ein Datum seit der Reorganisation gelöscht wurde
				// und er nicht wieder eingefügt werden darf
			
				// die bisher gelöschten ReplikIDs werden regelmäßig gelöscht
				// spätestens beim Start des Programms, wenn die c2pserv schon eine Weile
				// in Betrieb ist

				string sqlCommand = "INSERT INTO DeletedID (ReplikID, TableName, DeleteTime) Values( '" +
					deletedGUID + "', '" + strTable 
					+ "', " + this.CurrentTimestamp + ")";

				// DeleteTime is written as an unquoted OADate number, the same form as LastChange.
				using (cmd = this.Connection.CreateCommand())
				{
					cmd.CommandText = sqlCommand;

					cmd.ExecuteNonQuery();
				}
			}
			catch (System.Data.Common.DbException e)
			{
				// Only DbException is caught here; other exceptions reach the caller.
				ShowDBError(e);
			}

			return 0;
		}

		public void		RemoveOldDeletedID()
		{
			// The cutoff is the local time now minus 90 days.
			DateTime delTime = DateTime.Now;
			TimeSpan delSpan = new TimeSpan(90,0,0,0);

			delTime = delTime - delSpan;

			// JET date literals are enclosed in #, SQL Server literals in single quotes; invariant
			// "G" supplies month/day/year with time.
			string objType = "#";

			if (m_type == DatabaseType.SQLServer)
			{
				objType = "'";
			}

			string sqlCommand = "DELETE FROM DeletedID WHERE DeleteTime < " +
				objType + delTime.ToString("G", DateTimeFormatInfo.InvariantInfo) + objType;
			
			// No exception handling, so a failing DELETE throws to the caller.
			DbCommand cmd = this.Connection.CreateCommand();
			
			cmd.CommandText = sqlCommand;

			cmd.ExecuteNonQuery();
		}


		/// <summary>
		/// man muss uns schon die Datenbank selbst erstellen
		/// </summary>
		/// <param name="strServer"></param>
		/// <param name="strInstance"></param>
		/// <param name="strDatabase"></param>
		private void CreateSQLServerDatabase(string strServer, string strInstance, string strDatabase)
		{
			// Opens the master catalog with Windows authentication, because the target catalog may
			// not exist yet.
			string masterString = "Integrated Security=SSPI;" +
				"Initial Catalog=master;Data Source=" + 
				strServer +"\\" + strInstance + ";";
			
			// The name is bracket-quoted with ] doubled, e.g. "a]b" becomes [a]]b]; null becomes
			// an empty name.
			string createString = "CREATE DATABASE [" + (strDatabase ?? string.Empty).Replace("]", "]]") + "]";

			SqlConnection connection = new SqlConnection(masterString);
			connection.Open();

			SqlCommand cmd = new SqlCommand(createString, connection);

			try
			{
				// Any failure is swallowed, including the error when the database already exists,
				// so ConnectSQL can reuse an existing catalog.
				cmd.ExecuteNonQuery();
			}
			catch
			{
			}

			connection.Close();
		}

		public int	GetProgress()
		{
			return m_iProgress;
		}
            
		/// <summary>
		/// Does nothing for JET. For SQL Server, columns listed in either array (matched
		/// case-insensitively) are parsed in the current culture and rewritten in invariant form:
		/// floats as invariant numbers, dates as OADate numbers, e.g. "1,5" under a comma culture
		/// becomes "1.5". Values that fail to parse stay unchanged.
		/// </summary>
		public void	ConvertLocalization(FieldList fields, string[] strFieldsFloat, string[] strFieldsDate)
		{
			if (this.m_type == DatabaseType.JET)
			{
				return;
			}

			if (strFieldsFloat != null)
			{
				for (int i = 0; i < fields.Count; i++)
				{
					string columnName = fields.GetFieldName(i).ToUpperInvariant();

					for (int j = 0; j < strFieldsFloat.Length; j++)
					{
						if (columnName == strFieldsFloat[j].ToUpperInvariant())
						{
							try
							{
								double value = double.Parse(fields.GetField(i),NumberFormatInfo.CurrentInfo);
							    
								// SetField is given the upper-cased column name, not the name as
								// stored in the list.
								fields.SetField(columnName, value.ToString(NumberFormatInfo.InvariantInfo));
							}
							catch
							{
							}
						}
					}
				}
			}

			if (strFieldsDate != null)
			{
				for (int i = 0; i < fields.Count; i++)
				{
					string columnName = fields.GetFieldName(i).ToUpperInvariant();

					for (int j = 0; j < strFieldsDate.Length; j++)
					{
						if (columnName == strFieldsDate[j].ToUpperInvariant())
						{
							try
							{
								System.DateTime datetime = System.DateTime.Parse(fields.GetField(i),
									DateTimeFormatInfo.CurrentInfo);

								fields.SetField(columnName, datetime.ToOADate().ToString(NumberFormatInfo.InvariantInfo));
							}
							catch
							{
							}
						}
					}
				}
			}
		}


		/// <summary>
		/// returns the folder in which database files (whether mdb or accdb) are located
		/// </summary>
		public string DataFolder
		{
			get
			{
				// Uses the live connection's DataSource, so an open connection is required; for
				// JET that is the file path.
				FileInfo info = new FileInfo(this.Connection.DataSource);

				return info.DirectoryName;
			}
		}

		/// <summary>
		/// macht ein Backup der Datenbank und der Daten
		/// </summary>
		/// <returns></returns>
		public bool FullBackup()
		{
			// damit keine Datei gesperrt ist, also diese nach der Datenbank
			bool	bRetVal			= true;

			// The Config, the source folder and the open file path are read before disconnecting,
			// because disconnect clears the connection. The archive name is FullBackup followed by
			// local time as yyyyMMddHHmmss plus .zip.
			Config	config			= new Config(this);

			string	targetDir		= config.BackupDirectory;
			string	backupFile		= Path.Combine(targetDir, string.Format("FullBackup{0}", DateTime.Now.ToString(@"yyyyMMddHHmmss")));
			string	sourceDir		= DataFolder;
			string	openConnection	= m_dbConnection.DataSource;
			DateTime time			= System.DateTime.Now;

			// alle kompletten Verzeichnisse packen

			disconnect();

			// The connection is already closed at this point, so the database file is not locked
			// while it is read.
			try
			{
				if (!System.IO.Directory.Exists(targetDir))
				{
					_log.Info("created missing directory " + targetDir);

					var	info	= new DirectoryInfo(targetDir);
					info.Create();
				}

				using (var zipper = new ZipStorer(File.Create(backupFile + ".zip")))
				{
					foreach (string sFile in System.IO.Directory.GetFiles(sourceDir, "*", SearchOption.TopDirectoryOnly))
					{
						// Each top-level file is read fully into memory before being added to the
						// archive.
						zipper.AddFile(File.ReadAllBytes(sFile), Path.GetFileName(sFile));
					}

					foreach (string sDirectory in System.IO.Directory.GetDirectories(sourceDir, "*", SearchOption.TopDirectoryOnly))
					{
						// Only an exact path match skips the backup directory, so a backup folder
						// inside the data folder is not packed into its own archive.
						if (sDirectory != targetDir)
						{
							zipper.AddDirectory(sDirectory);
						}
					}
				}

				// A failed reconnect makes the result false, but LastFullBackup is still recorded.
				if (connectJET(openConnection) != DatabaseError.NoError)
				{
					bRetVal = false;
				}

				config.LastFullBackup	= time;
			}
			catch (System.Exception ex)
			{
				bRetVal = false;
                _log.Error(Format.Exception(ex));

                // After any error a reconnect is attempted, its result is ignored, and false is
                // returned.
                connectJET(openConnection);
			}

			return bRetVal;
		}

        /// <summary>
        /// bereinigt die Ordner um alte Argfiles bzw. Reports zu löschen
        /// </summary>
        public void CleanFolder()
        {
            // The cleanup is passed to Folder.CleanArgFiles together with this database instance.
            Folder folder = new Folder();
            folder.CleanArgFiles(this);
        }
	}
}
