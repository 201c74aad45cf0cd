using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Text;

using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA.OleDb
{
    /// <summary>
    /// Implementation of the IPersistencyManager with Microsoft Access DB.
    /// </summary>
    public class PersistencyManager : IPersistencyManager
    {
        #region Properties
        public string ConnectionString { get; set; }

        public IArchiveTreeDescriptionData TreeDescriptionData { get; set; }
        #endregion

        #region private members

        /// <summary>
        /// Database will store string column according to default culture.
        /// but if OperatingSystem regional setting is a different culture than
        /// the ComparableString implementation will have obvious discrepancies.
        /// So here we want ComparableString to force behave as Database.
        /// </summary>
        private System.Globalization.CultureInfo m_databaseCulture;

        /// <summary>
        /// Since not all archive tree filters can force a reload of all archive data nodes
        /// when a rootnode is opened we need to store reference to the rootnode data.
        /// Since there will only be one root per PersistencyManager we store it here.
        /// </summary> 
        protected ArchiveNodeData m_rootNodeData;

        /// <summary>
        /// The id that will be given to the next created node.
        /// </summary>
        private int m_iNextNodeId = 0;
        #endregion

        #region constructors

        /// <summary>
        /// default constructor
        /// </summary>
        public PersistencyManager()
            : base()
        {
            // set defaults
            this.ConnectionString = string.Empty;
            this.TreeDescriptionData = null;
            m_databaseCulture = new System.Globalization.CultureInfo("en-US");
        }

        /// <summary>
        /// constructor, that initializes the persistency manager with 
        /// the connection string and the archive tree descripiton.
        /// An archive must already exist with the name in the connection string.
        /// </summary>
        /// <param name="strConnectionString">the connection string to be used by the manager</param>
        /// <param name="treeDescriptionData">the archive description data</param>
        public PersistencyManager(string strConnectionString, IArchiveTreeDescriptionData treeDescriptionData) : this()
        {
            this.ConnectionString = strConnectionString;
            this.TreeDescriptionData = treeDescriptionData;
        }
        #endregion

        #region IPersistencyManager interface

        /// <summary>
        /// Test if the archive is already initialized. It is not initialized if no sql table for the rootnode has been created
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                bool bInitialized = false;

                using (DbConnection dbConnection = GetDbConnection())
                {
                    // if we are connected we want to know if the root node table exists 
                    if (dbConnection.State == ConnectionState.Open && RootNodeTableExists(dbConnection))
                        bInitialized = true;

                    dbConnection.Close();
                }

                return bInitialized;
            }
        }

        /// <summary>
        /// Internal method to transform the fullnames used by the description data to the
        /// database names of the sql tables
        /// </summary>
        /// <param name="fullname"></param>
        /// <returns></returns>
        private String ConvertToDbName(String fullname)
        {
            if( fullname.Contains( "." ) ) // if name is full name space
            {
                String[] parts = fullname.Split( new char[] { '.' } );
                return "A_" + parts[ parts.Length - 1 ];
            }
            else
            {
                return "A_" + fullname;
            }
        }
        
        /// <summary>
        /// Internal method to test if the root node table exists
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        private bool RootNodeTableExists(DbConnection dbConnection)
        {
            bool bExists = true;
            
            try
            {
                using (DbDataReader dbReader = GetRootNodeQueryResult(dbConnection))
                {
                    bExists = true;
                }
            }
            catch (DbException)
            {
                bExists = false;
            }

            return bExists;
        }

        /// <summary>
        /// Initialize the persitence manager. See IPersistencyManager.Initialize for details.
        /// </summary>
        public void Initialize()
        {
            using (DbConnection dbConnection = GetDbConnection())
            {
                try
                {
                    // Make sure that the existing files have the new added columns
                    this.RunDbCommandWithoutDbException( dbConnection,  
                        @"ALTER TABLE A_ArchivePc ADD COLUMN removeSupported TINYINT NULL DEFAULT 1" );

                    this.RunDbCommandWithoutDbException( dbConnection, @"UPDATE A_ArchivePc SET removeSupported=1" );

                    foreach (IArchiveNodeDescriptionData nodeDescription in this.TreeDescriptionData.NodeDescriptions)
                    {
                        this.CreateTable(nodeDescription, dbConnection);
                    }
                }
                finally
                {
                    dbConnection.Close();
                }
            }            
        }

        /// <summary>
        /// Creates the database table for a certain node.
        /// </summary>
        /// <param name="nodeDescription">the node description</param>
        /// <param name="dbConnection">an open db connection</param>
        private void CreateTable(IArchiveNodeDescriptionData nodeDescription, DbConnection dbConnection)
        {
            // Make sure that the necessary columns exist on existing files too
            string statement = this.GetCreateTableStatement(nodeDescription);
            this.RunDbCommandWithoutDbException(dbConnection, statement);

            statement = this.GetAlterTableAddColumnStatement(nodeDescription, "removeSupported", "TINYINT NULL DEFAULT 1");
            this.RunDbCommandWithoutDbException( dbConnection, statement );

            statement = string.Format("UPDATE {0} set removeSupported = 1", this.ConvertToDbName(nodeDescription.Name) );
            this.RunDbCommandWithoutDbException( dbConnection, statement );

            foreach (IParameterGroupDescriptionData groupDescription in nodeDescription.ParameterGroups)
            {
                var columnDefinitions = this.GetDatabaseFieldNamesAndColumns(groupDescription);
                foreach (KeyValuePair<string, Tuple<string, string>> columnDefinition in columnDefinitions)
                {
                    // Column
                    statement = this.GetAlterTableAddColumnStatement(nodeDescription, columnDefinition.Key, columnDefinition.Value.Item1);
                    bool bSuccessfull = this.RunDbCommandWithoutDbException(dbConnection, statement);

                    // Default Value
                    if (!string.IsNullOrEmpty(columnDefinition.Value.Item2) && bSuccessfull)
                    {
                        statement = this.GetUpdateTableSetDefaultColumnStatement(nodeDescription, columnDefinition.Key, columnDefinition.Value.Item2);
                        this.RunDbCommandWithoutDbException(dbConnection, statement);
                    }
                }
            }
        }

        /// <summary>
        /// Get the database statement to create the description sql table.
        /// </summary>
        /// <param name="nodeDescription"></param>
        /// <returns></returns>
        private string GetCreateTableStatement(IArchiveNodeDescriptionData nodeDescription)
        {
            StringBuilder statement = new StringBuilder("CREATE TABLE ");
            statement.Append(this.ConvertToDbName(nodeDescription.Name));

            // columns
            this.AppendCreateTableColumns(nodeDescription, statement);

            return statement.ToString();
        }

        /// <summary>
        /// Runs the database command without having to catch an database exception that will be thrown if the
        /// statement will not be executed.
        /// </summary>
        /// <param name="dbConnection">an open db connection</param>
        /// <param name="statement">the statement to run</param>
        /// <returns>if the statement was executed</returns>
        private bool RunDbCommandWithoutDbException(DbConnection dbConnection, string statement)
        {
            bool bSuccessfull = false;
            try
            {
                using (DbCommand dbCommand = dbConnection.CreateCommand())
                {
                    dbCommand.CommandText = statement;
                    dbCommand.ExecuteNonQuery();
                    bSuccessfull = true;
                }
            }
            catch (DbException)
            {
                // Since is is called if the column or the default value in the column already exists
                // We want to ignore it
            }
            return bSuccessfull;
        }

        /// <summary>
        /// Gets the createion statement to alter a database table and an a column to it.
        /// </summary>
        /// <param name="nodeDescription">the archive node description for which data the table was created</param>
        /// <param name="fieldName">the name of the column in non-database name</param>
        /// <param name="definition">the data type of the column</param>
        /// <returns>the statement</returns>
        private string GetAlterTableAddColumnStatement(IArchiveNodeDescriptionData nodeDescription, string fieldName, string definition)
        {
            StringBuilder statement = new StringBuilder("ALTER TABLE ");
            statement.Append(this.ConvertToDbName(nodeDescription.Name));
            statement.Append(" ADD COLUMN ");
            statement.Append(fieldName);
            statement.Append(" ");

            statement.Append(definition);

            return statement.ToString();
        }

        /// <summary>
        /// Gets the create statement to update a table and set a default value in a column.
        /// </summary>
        /// <param name="nodeDescription">the node description for the table</param>
        /// <param name="fieldName">the non-database column name</param>
        /// <param name="value">the new default value</param>
        /// <returns>the update statement</returns>
        private string GetUpdateTableSetDefaultColumnStatement(IArchiveNodeDescriptionData nodeDescription, string fieldName, string value)
        {
            StringBuilder statement = new StringBuilder("UPDATE ");
            statement.Append(this.ConvertToDbName(nodeDescription.Name));
            statement.Append(" SET ");
            statement.Append(" ");
            statement.Append(fieldName);
            statement.Append("=");
            statement.Append(value);
            // Only update null values
            statement.Append(" WHERE ");
            statement.Append(fieldName);
            statement.Append(" IS NULL");

            return statement.ToString();
        }

        /// <summary>
        /// Creates the columns of the database table for each node. Each parameter goes into a own column.
        /// </summary>
        /// <param name="nodeDescription">the parameter group to add</param>
        /// <param name="statement">the StringBuilder that will contain the statement</param>
        private void AppendCreateTableColumns(IArchiveNodeDescriptionData nodeDescription, StringBuilder statement)
        {
            statement.Append( " ( id INT, name MEMO, removeSupported TINYINT, parentId INT, " );
            if (this.TreeDescriptionData.IsManualSort)
            {
                statement.Append( "manualSortIndex INT, " );
            }

            foreach (IParameterGroupDescriptionData groupDescription in nodeDescription.ParameterGroups)
            {
                AppendCreateTableColumns(groupDescription, statement);
            }

            this.RemoveLastComma(statement);
            statement.Append(")");
        }

        /// <summary>
        /// Creates the columns of the database table for each node. Each parameter goes into a own column.
        /// </summary>
        /// <param name="groupDescription">the parameter group to add</param>
        /// <param name="statement">the StringBuilder that will contain the statement</param>
        private void AppendCreateTableColumns(IParameterGroupDescriptionData groupDescription, StringBuilder statement)
        {
            foreach (IBoolParameterDescriptionData parameterDescription in groupDescription.BoolParameters)
            {
                statement.Append(this.ConvertToDbName(parameterDescription.Name));
                statement.Append(" TINYINT");

                // Unique
                statement.Append(this.GetUniqueDefinition(parameterDescription));

                statement.Append(", ");

                this.AppendCreateIsActiveColumn(parameterDescription, statement);
                this.AppendCreateIsVisibleColumn(parameterDescription, statement);
            }
            foreach (IDateTimeParameterDescriptionData parameterDescription in groupDescription.DateTimeParameters)
            {
                statement.Append(this.ConvertToDbName(parameterDescription.Name));
                statement.Append(" DATETIME");

                // Unique
                statement.Append(GetUniqueDefinition(parameterDescription));

                statement.Append(", ");

                this.AppendCreateIsActiveColumn(parameterDescription, statement);
                this.AppendCreateIsVisibleColumn(parameterDescription, statement);
            }
            foreach (IEnumParameterDescriptionData parameterDescription in groupDescription.EnumParameters)
            {
                statement.Append(this.ConvertToDbName(parameterDescription.Name));
                statement.Append(" INT");

                // Unique
                statement.Append(GetUniqueDefinition(parameterDescription));

                statement.Append(", ");

                this.AppendCreateIsActiveColumn(parameterDescription, statement);
                this.AppendCreateIsVisibleColumn(parameterDescription, statement);
            }
            foreach (IFloatParameterDescriptionData parameterDescription in groupDescription.FloatParameters)
            {
                statement.Append(this.ConvertToDbName(parameterDescription.Name));
                // Important to use FLOAT and not DOUBLE since DOUBLE is not closed as a type only if appended like DOUBLE PRECISION
                statement.Append(" FLOAT");

                // Unique
                statement.Append(GetUniqueDefinition(parameterDescription));

                statement.Append(", ");

                this.AppendCreateIsActiveColumn(parameterDescription, statement);
                this.AppendCreateIsVisibleColumn(parameterDescription, statement);
            }
            foreach (IIntParameterDescriptionData parameterDescription in groupDescription.IntParameters)
            {
                statement.Append(this.ConvertToDbName(parameterDescription.Name));
                statement.Append(" INT");

                // Unique
                statement.Append(GetUniqueDefinition(parameterDescription));

                statement.Append(", ");

                this.AppendCreateIsActiveColumn(parameterDescription, statement);
                this.AppendCreateIsVisibleColumn(parameterDescription, statement);
            }
            foreach (ILongParameterDescriptionData parameterDescription in groupDescription.LongParameters)
            {
                statement.Append(this.ConvertToDbName(parameterDescription.Name));
                statement.Append(" DECIMAL(20,0)");

                // Unique
                statement.Append(GetUniqueDefinition(parameterDescription));

                statement.Append(", ");

                this.AppendCreateIsActiveColumn(parameterDescription, statement);
                this.AppendCreateIsVisibleColumn(parameterDescription, statement);
            }
            foreach (IStringParameterDescriptionData parameterDescription in groupDescription.StringParameters)
            {
                statement.Append(this.ConvertToDbName(parameterDescription.Name));
                statement.Append(" MEMO");

                // Unique
                statement.Append(GetUniqueDefinition(parameterDescription));

                statement.Append(", ");

                this.AppendCreateIsActiveColumn(parameterDescription, statement);
                this.AppendCreateIsVisibleColumn(parameterDescription, statement);
            }
            foreach (IStringListParameterDescriptionData parameterDescription in groupDescription.StringListParameters)
            {
                statement.Append(this.ConvertToDbName(parameterDescription.Name));
                statement.Append(" INT");

                // Unique
                statement.Append(GetUniqueDefinition(parameterDescription));

                statement.Append(", ");

                this.AppendCreateIsActiveColumn(parameterDescription, statement);
                this.AppendCreateIsVisibleColumn(parameterDescription, statement);
            }
            foreach (IUlongParameterDescriptionData parameterDescription in groupDescription.UlongParameters)
            {
                statement.Append(this.ConvertToDbName(parameterDescription.Name));
                statement.Append(" DECIMAL(20,0)");

                // Unique
                statement.Append(GetUniqueDefinition(parameterDescription));

                statement.Append(", ");

                this.AppendCreateIsActiveColumn(parameterDescription, statement);
                this.AppendCreateIsVisibleColumn(parameterDescription, statement);
            }
        }

        /// <summary>
        /// Appends IsActive information if required for a parameter. 
        /// Does nothing if not required.
        /// </summary>
        /// <param name="parameterDescription">the parameter description</param>
        /// <param name="statement">the statement that will contain the sql</param>
        private void AppendCreateIsActiveColumn(IParameterDescriptionData parameterDescription, StringBuilder statement)
        {
            if (parameterDescription.IsInChoiceGroup)
            {
                AppendIsActiveColumnName(parameterDescription, statement);
                statement.Append(" TINYINT,");
            }
        }

        /// <summary>
        /// Appends the sql for the IsActive field name for the database.
        /// Correct at the cursor position.
        /// </summary>
        /// <param name="parameterDescription">the affected parameter</param>
        /// <param name="statement">the statement that will contain the sql</param>
        private void AppendIsActiveColumnName(IParameterDescriptionData parameterDescription, StringBuilder statement)
        {
            statement.Append(GetIsActiveColumnName(parameterDescription));
        }

        /// <summary>
        /// Returns the column name for the IsActive field.
        /// </summary>
        /// <param name="parameterDescription">the affected parameter</param>
        /// <returns>the column name</returns>
        private string GetIsActiveColumnName(IParameterDescriptionData parameterDescription)
        {
            return this.ConvertToDbName(parameterDescription.Name) + "_IsActive";
        }

        /// <summary>
        /// Appends IsVisible information if required for a parameter. 
        /// Does nothing if not required.
        /// </summary>
        /// <param name="parameterDescription">the parameter description</param>
        /// <param name="statement">the statement that will contain the sql</param>
        private void AppendCreateIsVisibleColumn(IParameterDescriptionData parameterDescription, StringBuilder statement)
        {
            if (parameterDescription.IsVisibilityDynamic)
            {
                AppendIsVisibleColumnName(parameterDescription, statement);
                statement.Append(" TINYINT,");
            }
        }

        /// <summary>
        /// Appends the sql for the IsVisible field name for the database.
        /// Correct at the cursor position.
        /// </summary>
        /// <param name="parameterDescription">the affected parameter</param>
        /// <param name="statement">the statement that will contain the sql</param>
        private void AppendIsVisibleColumnName(IParameterDescriptionData parameterDescription, StringBuilder statement)
        {
            statement.Append(GetIsVisibleColumnName(parameterDescription));
        }

        /// <summary>
        /// Returns the column name for the IsVisible field.
        /// </summary>
        /// <param name="parameterDescription">the affected parameter</param>
        /// <returns>the column name</returns>
        private string GetIsVisibleColumnName(IParameterDescriptionData parameterDescription)
        {
            return this.ConvertToDbName(parameterDescription.Name) + "_IsVisible";
        }

        /// <summary>
        /// Get the names and the database column types.
        /// </summary>
        /// <param name="groupDescription"></param>
        /// <returns>A dictionary which contains the names as key and the corresponding database type as value</returns>
        private Dictionary<string, Tuple<string, string>> GetDatabaseFieldNamesAndColumns(IParameterGroupDescriptionData groupDescription)
        {
            // Item1 = Type, Item2 = Default Value
            var nameAndDatabaseTypeCollection = new Dictionary<string, Tuple<string, string>>();

            foreach (IBoolParameterDescriptionData parameterDescription in groupDescription.BoolParameters)
            {
                string name = this.ConvertToDbName(parameterDescription.Name);
                string type = "TINYINT" + GetUniqueDefinition(parameterDescription);
                string defaultValue = ((bool)parameterDescription.Default) ? "1" : "0";

                var typeAndDefaultTuple = new Tuple<string, string>(type, defaultValue);

                nameAndDatabaseTypeCollection[name] = typeAndDefaultTuple;

                // Append IsActive info
                this.AddIsActiveFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);

                // Append IsVisible info
                this.AddIsVisibleFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);
            }
            foreach (IDateTimeParameterDescriptionData parameterDescription in groupDescription.DateTimeParameters)
            {
                string name = this.ConvertToDbName(parameterDescription.Name);
                string type = "DATETIME" + GetUniqueDefinition(parameterDescription);

                var typeAndDefaultTuple = new Tuple<string, string>(type, string.Empty);

                nameAndDatabaseTypeCollection[name] = typeAndDefaultTuple;

                // Append IsActive info
                this.AddIsActiveFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);

                // Append IsVisible info
                this.AddIsVisibleFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);
            }
            foreach (IEnumParameterDescriptionData parameterDescription in groupDescription.EnumParameters)
            {
                string name = this.ConvertToDbName(parameterDescription.Name);
                string type = "INT" + GetUniqueDefinition(parameterDescription);

                string defaultValue = string.Empty;

                var typeAndDefaultTuple = new Tuple<string, string>(type, defaultValue);

                nameAndDatabaseTypeCollection[name] = typeAndDefaultTuple;

                // Append IsActive info
                this.AddIsActiveFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);

                // Append IsVisible info
                this.AddIsVisibleFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);
            }
            foreach (IFloatParameterDescriptionData parameterDescription in groupDescription.FloatParameters)
            {
                string name = this.ConvertToDbName(parameterDescription.Name);

                string type = "DOUBLE" + GetUniqueDefinition(parameterDescription);

                System.Globalization.NumberFormatInfo numberFormatInfo = new System.Globalization.NumberFormatInfo();
                numberFormatInfo.NumberDecimalSeparator = ".";
                numberFormatInfo.NumberGroupSeparator = "";

                string defaultValue = !(parameterDescription.Default.HasValue)
                    ? string.Empty
                    : Convert.ToString(parameterDescription.Default, numberFormatInfo);

                var typeAndDefaultTuple = new Tuple<string, string>(type, defaultValue);

                nameAndDatabaseTypeCollection[name] = typeAndDefaultTuple;

                // Append IsActive info
                this.AddIsActiveFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);

                // Append IsVisible info
                this.AddIsVisibleFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);
            }
            foreach (IIntParameterDescriptionData parameterDescription in groupDescription.IntParameters)
            {
                string name = this.ConvertToDbName(parameterDescription.Name);
                string type = "INT" + GetUniqueDefinition(parameterDescription);
                string defaultValue = parameterDescription.Default.ToString();

                var typeAndDefaultTuple = new Tuple<string, string>(type, defaultValue);

                nameAndDatabaseTypeCollection[name] = typeAndDefaultTuple;

                // Append IsActive info
                this.AddIsActiveFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);

                // Append IsVisible info
                this.AddIsVisibleFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);
            }
            foreach (ILongParameterDescriptionData parameterDescription in groupDescription.LongParameters)
            {
                string name = this.ConvertToDbName(parameterDescription.Name);
                string type = "DECIMAL(20,0)" + GetUniqueDefinition(parameterDescription);
                string defaultValue = parameterDescription.Default.ToString();

                var typeAndDefaultTuple = new Tuple<string, string>(type, defaultValue);

                nameAndDatabaseTypeCollection[name] = typeAndDefaultTuple;

                // Append IsActive info
                this.AddIsActiveFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);

                // Append IsVisible info
                this.AddIsVisibleFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);
            }
            foreach (IStringParameterDescriptionData parameterDescription in groupDescription.StringParameters)
            {
                string name = this.ConvertToDbName(parameterDescription.Name);
                string type = "MEMO" + GetUniqueDefinition(parameterDescription);
                
                // Database doesn't support default for MEMO. 
                // Even don't tolerate string.empty as execute option
                string defaultValue = string.IsNullOrEmpty(parameterDescription.Default)
                    ? string.Empty
                    : "'"+parameterDescription.Default.Replace("'", "''")+"'";

                var typeAndDefaultTuple = new Tuple<string, string>(type, defaultValue);

                nameAndDatabaseTypeCollection[name] = typeAndDefaultTuple;

                // Append IsActive info
                this.AddIsActiveFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);

                // Append IsVisible info
                this.AddIsVisibleFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);
            }
            foreach (IStringListParameterDescriptionData parameterDescription in groupDescription.StringListParameters)
            {
                string name = this.ConvertToDbName(parameterDescription.Name);
                string type = "INT" + GetUniqueDefinition(parameterDescription);

                string defaultValue = string.Empty;

                var typeAndDefaultTuple = new Tuple<string, string>(type, defaultValue);

                nameAndDatabaseTypeCollection[name] = typeAndDefaultTuple;

                // Append IsActive info
                this.AddIsActiveFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);

                // Append IsVisible info
                this.AddIsVisibleFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);
            }
            foreach (IUlongParameterDescriptionData parameterDescription in groupDescription.UlongParameters)
            {
                string name = this.ConvertToDbName(parameterDescription.Name);
                string type = "DECIMAL(20,0)" + GetUniqueDefinition(parameterDescription);
                string defaultValue = parameterDescription.Default.ToString();

                var typeAndDefaultTuple = new Tuple<string, string>(type, defaultValue);

                nameAndDatabaseTypeCollection[name] = typeAndDefaultTuple;

                // Append IsActive info
                this.AddIsActiveFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);

                // Append IsVisible info
                this.AddIsVisibleFieldNameAndColumn(parameterDescription, nameAndDatabaseTypeCollection);
            }

            return nameAndDatabaseTypeCollection;
        }

        /// <summary>
        /// Gets the uniqueness information from a parameter description.
        /// </summary>
        /// <param name="description">the description from which to interpret the data</param>
        private string GetUniqueDefinition(IParameterDescriptionData description)
        {
            string unique = "";
            if (description.IsUnique)
            {
                unique = " UNIQUE";
            }
            else
            {
                unique = " NULL";
            }

            return unique;
        }

        /// <summary>
        /// Adds the IsActive field names to the dictionary if applicable.
        /// </summary>
        /// <param name="parameterDescription">the affected parameter</param>
        /// <param name="columnDefinitions">the field name dictionary</param>
        private void AddIsActiveFieldNameAndColumn(IParameterDescriptionData parameterDescription, Dictionary<string, Tuple<string, string>> columnDefinitions)
        {
            if (parameterDescription.IsInChoiceGroup)
            {
                columnDefinitions[GetIsActiveColumnName(parameterDescription)] = new Tuple<string, string>("TINYINT", string.Empty);
            }
        }

        /// <summary>
        /// Adds the IsVisible field names to the field name list if applicable.
        /// </summary>
        /// <param name="parameterDescription">the affected parameter</param>
        /// <param name="columnDefinitions">the field name dictionary</param>
        private void AddIsVisibleFieldNameAndColumn(IParameterDescriptionData parameterDescription, Dictionary<string, Tuple<string, string>> columnDefinitions)
        {
            if (parameterDescription.IsVisibilityDynamic)
            {
                columnDefinitions[GetIsVisibleColumnName(parameterDescription)] = new Tuple<string, string>("TINYINT", string.Empty);
            }
        }

        /// <summary>
        /// Removes the trailing comma from the statement.
        /// </summary>
        /// <param name="statement">the statement</param>
        private void RemoveLastComma( StringBuilder statement )
        {
            statement.Remove(statement.ToString().LastIndexOf(","), 1);
        }

        /// <summary>
        /// Test if the persitency manager can load data. See IPersistencyManager.StoredDataExists for details.
        /// </summary>
        public bool StoredDataExists
        {
            get
            {
                bool bResult = true;

                using (DbConnection dbConnection = GetDbConnection())
                {
                    if (dbConnection.State != ConnectionState.Open)
                    {
                        bResult = false;
                    }
                    else
                    {
                        bResult = RootNodeExists(dbConnection);
                    }
                }

                return bResult;
            }
        }

        /// <summary>
        /// Internal method to test if a root node exists
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        private bool RootNodeExists(DbConnection dbConnection)
        {
            using (DbDataReader dbReader = this.GetRootNodeQueryResult(dbConnection))
            {
                return dbReader.HasRows;
            }
        }

        /// <summary>
        /// Gets the root node reader
        /// </summary>
        /// <param name="dbConnection">an open database connection</param>
        /// <returns></returns>
        private DbDataReader GetRootNodeQueryResult(DbConnection dbConnection)
        {
            IArchiveNodeDescriptionData rootNodeDescription = this.TreeDescriptionData.RootNodeDescription;
            string query = @"SELECT * FROM " + ConvertToDbName(rootNodeDescription.Name) + " WHERE parentId IS NULL ORDER BY name";

            using (DbCommand dbCommand = dbConnection.CreateCommand())
            {
                dbCommand.CommandText = query;
                dbCommand.CommandType = CommandType.Text;

                return dbCommand.ExecuteReader();
            }
        }

        /// <summary>
        /// Gets the database connection or null
        /// </summary>
        /// <returns>connection or null - caller must dispose</returns>
        private DbConnection GetDbConnection()
        {
            DbConnection dbConnection = null;
            try
            {
                dbConnection = new OleDbConnection(this.ConnectionString);
                dbConnection.Open();
            }
            catch (Exception)
            {
                // catch the exception; normaly no db available or permissions missing
                if (dbConnection != null)
                {
                    dbConnection.Close();
                }
            }
            return dbConnection;
        }

        /// <summary>
        /// Create a root node with the supplied name and the supplied description.
        /// The description of the root must not be changed.
        /// The root node can hold n child nodes as descriped in the description data.
        /// </summary>
        /// <param name="strName">the name of the root node</param>
        /// <param name="descriptionData">the description data for the root node</param>
        public IArchiveNodeData CreateRootNodeData(string strName, IArchiveNodeDescriptionData descriptionData)
        {
            // get the next id
            m_rootNodeData = new ArchiveNodeData(m_iNextNodeId++, strName, descriptionData);
            return m_rootNodeData;
        }

        /// <summary>
        /// Create child node of the supplied description type with the supplied name.
        /// </summary>
        /// <param name="strName">the node name</param>
        /// <param name="descriptionData">the description data of the node to be described</param>
        /// <returns>the new child node</returns>
        public IArchiveNodeData CreateNodeData(string strName, IArchiveNodeDescriptionData descriptionData)
        {
            // get the next id
            return new ArchiveNodeData(m_iNextNodeId++, strName, descriptionData);
        }

        /// <summary>
        /// Store all nodes that are has been created, modified or removed since the last Store.
        /// </summary>  
        public virtual void Store()
        {
            using (DbConnection dbConnection = GetDbConnection())
            {
                try
                {
                    RemoveDeleted(m_rootNodeData, null, dbConnection);
                    StoreChangedOrNew(m_rootNodeData, null, dbConnection);
                }
                finally
                {
                    dbConnection.Close();
                }
            }
        }

        /// <summary>
        /// Internal method removes sql entries for all nodes that are flagged deleted.
        /// </summary>
        /// <param name="node">current root node</param>
        /// <param name="parentNode">parent of the current root</param>
        /// <param name="dbConnection">the last database connection</param>
        private void RemoveDeleted(ArchiveNodeData node, ArchiveNodeData parentNode, DbConnection dbConnection)
        {
            if (node.Modification == ModificationData.Deleted)
            {
                using (ArchiveNodeDbCommandDelete command = new ArchiveNodeDbCommandDelete(node, parentNode, this.TreeDescriptionData.IsManualSort, dbConnection))
                {
                    command.Execute();
                }
            }

            foreach (ArchiveNodeData child in node.Children)
            {
                RemoveDeleted(child, node, dbConnection);
            }
        }

        /// <summary>
        /// Recursive remove root and update of changes or new nodes.
        /// Threre is no error handling if the identity is not unique.
        /// </summary>
        /// <param name="node">current root node</param>
        /// <param name="parentNode">parent of the current node</param>
        /// <param name="dbConnection">database connection</param>
        private void StoreChangedOrNew(ArchiveNodeData node, ArchiveNodeData parentNode, DbConnection dbConnection)
        {
            switch (node.Modification)
            {
                case ModificationData.New:
                    using (ArchiveNodeDbCommandInsert command = new ArchiveNodeDbCommandInsert(node, parentNode, this.TreeDescriptionData.IsManualSort, dbConnection))
                    {
                        command.Execute();
                    }
                    break;
                case ModificationData.Changed:
                    using (ArchiveNodeDbCommandUpdate command = new ArchiveNodeDbCommandUpdate(node, parentNode, this.TreeDescriptionData.IsManualSort, dbConnection))
                    {
                        command.Execute();
                    }
                    break;                
            }

            foreach (ArchiveNodeData child in node.Children)
            {
                StoreChangedOrNew(child, node, dbConnection);
            }
        }

        /// <summary>
        /// Load all nodes that are known to the persitence manager.
        /// </summary>
        /// <returns></returns>
        public IArchiveNodeData Load()
        {
            ArchiveNodeData rootNodeData = null;

            using (DbConnection dbConnection = GetDbConnection())
            {
                try
                {
                    rootNodeData = LoadRootNode(dbConnection);
                    LoadAllChildren(rootNodeData, this.TreeDescriptionData.RootNodeDescription, dbConnection);
                    m_rootNodeData = rootNodeData;
                }
                finally
                {
                    dbConnection.Close();
                }
            }
            return rootNodeData;
        }

        /// <summary>
        /// internal method that loads the root node.
        /// </summary>
        /// <param name="dbConnection"></param>
        /// <returns></returns>
        private ArchiveNodeData LoadRootNode(DbConnection dbConnection)
        {            
            using (DbDataReader dbReader = GetRootNodeQueryResult(dbConnection))
            {
                dbReader.Read(); // EMPTY ROOT NODE TABLE IS NOT POSSIBLE!!!
                return LoadNode(dbReader, this.TreeDescriptionData.RootNodeDescription, false);
            }
        }

        /// <summary>
        /// Internal method reads the data from the database into an archive node data.
        /// If the database and the description do not match exactly then there will be incorrent data or exceptions will be thrown.
        /// The method will not crash but result in a partial noded descripition.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="description"></param>
        /// <returns></returns>
        private ArchiveNodeData LoadNode(DbDataReader reader, IArchiveNodeDescriptionData description, bool bIsManualSort)
        {
            bool isRemoveSupported = true;
            object dbParameter = reader["removeSupported"];
            if( dbParameter != null && dbParameter != DBNull.Value )
            {
                isRemoveSupported = Convert.ToBoolean( dbParameter);
            }

            ArchiveNodeData archiveNodeData = null;
            String name = String.Empty;
            try
            {
                name = (String)reader["name"];
            }
            catch
            {
                // ignore
            }

            if( bIsManualSort ) // Use constructor with manual sort index
            {
                archiveNodeData = new ArchiveNodeData((int)reader["id"], name, isRemoveSupported,(int) reader["manualSortIndex"],  description);
            }
            else
            {
                archiveNodeData = new ArchiveNodeData((int)reader["id"], name, isRemoveSupported, description);
            }

            foreach (IParameterGroupDescriptionData groupDescription in description.ParameterGroups)
            {
                SetParameterValues(archiveNodeData, reader, groupDescription);
            }

            if( archiveNodeData.Id >= m_iNextNodeId )
            {
                m_iNextNodeId = archiveNodeData.Id + 1;
            }
            
            return archiveNodeData;
        }

        /// <summary>
        /// Helper method to read the boolean stored as TINYINT.
        /// </summary>
        /// <param name="dbParameter"></param>
        /// <returns></returns>
        private bool GetBool(object dbParameter)
        {
            if (dbParameter == null || dbParameter == DBNull.Value)
            {
                return false;
            }

            byte type = (byte)dbParameter;

            return (type == 0) ? false : true;
        }

        /// <summary>
        /// internal method that writes the parameter data from the database into the parameter data of the node.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="reader"></param>
        /// <param name="description"></param>
        private void SetParameterValues(ArchiveNodeData node, DbDataReader reader, IParameterGroupDescriptionData description)
        {
            foreach (IBoolParameterDescriptionData parameterDescription in description.BoolParameters)
            {
                IBoolData parameterData = (IBoolData)node.GetParameter(parameterDescription);
                string columnName = this.ConvertToDbName(parameterDescription.Name);
                parameterData.Value = GetBool(reader[columnName]);
                this.SetIsActive(parameterData, reader, parameterDescription);
                this.SetIsVisible(parameterData, reader, parameterDescription);
            }

            foreach (IDateTimeParameterDescriptionData parameterDescription in description.DateTimeParameters)
            {
                IDateTimeData parameterData = (IDateTimeData)node.GetParameter(parameterDescription);
                string columnName = this.ConvertToDbName(parameterDescription.Name);
                int? ordinal = reader.GetOrdinal(columnName);
                if (ordinal < 0 || reader.IsDBNull((int)ordinal))
                {
                    parameterData.Value = default(DateTime);
                }
                else
                {
                    parameterData.Value = (DateTime)reader.GetValue((int)ordinal);
                }
                this.SetIsActive(parameterData, reader, parameterDescription);
                this.SetIsVisible(parameterData, reader, parameterDescription);
            }

            foreach (IEnumParameterDescriptionData parameterDescription in description.EnumParameters)
            {
                IEnumData parameterData = (IEnumData)node.GetParameter(parameterDescription);
                string columnName = this.ConvertToDbName(parameterDescription.Name);
                int? ordinal = reader.GetOrdinal(columnName);
                if (ordinal < 0 || reader.IsDBNull((int)ordinal))
                {
                    parameterData.ValueIndex = 0;
                }
                else
                {
                    parameterData.ValueIndex = (int)reader.GetValue((int)ordinal);
                }
                this.SetIsActive(parameterData, reader, parameterDescription);
                this.SetIsVisible(parameterData, reader, parameterDescription);
            }

            foreach (IFloatParameterDescriptionData parameterDescription in description.FloatParameters)
            {
                IFloatData parameterData = (IFloatData)node.GetParameter(parameterDescription);
                string columnName = this.ConvertToDbName(parameterDescription.Name);
                int? ordinal = reader.GetOrdinal(columnName);
                if (ordinal < 0 || reader.IsDBNull((int)ordinal))
                {
                    parameterData.Value = null;
                }
                else
                {
                    // because in .NET read as DOUBLE
                    double? doubleFloat = reader.GetValue((int)ordinal) as double?;
                    parameterData.Value = (float?)doubleFloat;
                }
                this.SetIsActive(parameterData, reader, parameterDescription);
                this.SetIsVisible(parameterData, reader, parameterDescription);
            }

            foreach (IIntParameterDescriptionData parameterDescription in description.IntParameters)
            {
                IIntData parameterData = (IIntData)node.GetParameter(parameterDescription);
                string columnName = this.ConvertToDbName(parameterDescription.Name);
                int? ordinal = reader.GetOrdinal(columnName);
                if (ordinal < 0 || reader.IsDBNull((int)ordinal))
                {
                    parameterData.Value = null;
                }
                else
                {
                    parameterData.Value = reader.GetValue((int)ordinal) as int?;
                }
                this.SetIsActive(parameterData, reader, parameterDescription);
                this.SetIsVisible(parameterData, reader, parameterDescription);
            }

            foreach (ILongParameterDescriptionData parameterDescription in description.LongParameters)
            {
                ILongData parameterData = (ILongData)node.GetParameter(parameterDescription);
                string columnName = this.ConvertToDbName(parameterDescription.Name);
                int? ordinal = reader.GetOrdinal(columnName);
                if (ordinal < 0 || reader.IsDBNull((int)ordinal))
                {
                    parameterData.Value = 0;
                }
                else
                {
                    parameterData.Value = Convert.ToInt64(reader.GetValue((int)ordinal));
                }
                this.SetIsActive(parameterData, reader, parameterDescription);
                this.SetIsVisible(parameterData, reader, parameterDescription);
            }

            foreach (IStringParameterDescriptionData parameterDescription in description.StringParameters)
            {
                IStringData parameterData = (IStringData)node.GetParameter(parameterDescription);
                parameterData.Value = reader[this.ConvertToDbName(parameterDescription.Name)] as string;
                this.SetIsActive(parameterData, reader, parameterDescription);
                this.SetIsVisible(parameterData, reader, parameterDescription);
            }

            foreach (IStringListParameterDescriptionData parameterDescription in description.StringListParameters)
            {
                IStringListData parameterData = (IStringListData)node.GetParameter(parameterDescription);
                string columnName = this.ConvertToDbName(parameterDescription.Name);
                int? ordinal = reader.GetOrdinal(columnName);
                if (ordinal < 0 || reader.IsDBNull((int)ordinal))
                {
                    parameterData.ValueIndex = 0;
                }
                else
                {
                    parameterData.ValueIndex = (int)reader.GetValue((int)ordinal);
                }
                this.SetIsActive(parameterData, reader, parameterDescription);
                this.SetIsVisible(parameterData, reader, parameterDescription);
            }

            foreach (IUlongParameterDescriptionData parameterDescription in description.UlongParameters)
            {
                IUlongData parameterData = (IUlongData)node.GetParameter(parameterDescription);
                string columnName = this.ConvertToDbName(parameterDescription.Name);
                int? ordinal = reader.GetOrdinal(columnName);
                if (ordinal < 0 || reader.IsDBNull((int)ordinal))
                {
                    parameterData.Value = 0;
                }
                else
                {
                    parameterData.Value = Convert.ToUInt64(reader.GetValue((int)ordinal));
                }
                this.SetIsActive(parameterData, reader, parameterDescription);
                this.SetIsVisible(parameterData, reader, parameterDescription);
            }
        }

        /// <summary>
        /// Sets the IsActive value of a parameter if it is applicable (is in a choice group).
        /// Nothing otherwise.
        /// </summary>
        /// <param name="parameter">the data parameter</param>
        /// <param name="reader">the sql datareader to read from</param>
        /// <param name="description">the parameter description data</param>
        private void SetIsActive(IParameterData parameter, DbDataReader reader, IParameterDescriptionData description)
        {
            if (description.IsInChoiceGroup)
            {
                parameter.IsActive = this.GetBool(reader[this.GetIsActiveColumnName(description)]);
            }
        }

        /// <summary>
        /// Sets the IsVisible value of a parameter if it is applicable.
        /// Nothing otherwise.
        /// </summary>
        /// <param name="parameter">the data parameter</param>
        /// <param name="reader">the sql datareader to read from</param>
        /// <param name="description">the parameter description data</param>
        private void SetIsVisible(IParameterData parameter, DbDataReader reader, IParameterDescriptionData description)
        {
            if (description.IsVisibilityDynamic)
            {
                parameter.IsVisible = this.GetBool(reader[this.GetIsVisibleColumnName(description)]);
            }
        }

        /// <summary>
        /// Internal method loads all children of a node.
        /// </summary>
        /// <param name="parent">the parent node</param>
        /// <param name="parentDescription">the node description for the children</param>
        /// <param name="dbConnection">the database connection</param>
        private void LoadAllChildren(ArchiveNodeData parent, IArchiveNodeDescriptionData parentDescription, DbConnection dbConnection)
        {
            foreach (IArchiveNodeDescriptionData childDescription in parentDescription.AllowedChildren)
            {
                var children = LoadChildrenWithDescription(parent, childDescription, dbConnection);

                parent.Children.AddRange(children);

                foreach (ArchiveNodeData child in children)
                {
                    LoadAllChildren(child, child.Description, dbConnection);
                }                
            }
        }

        /// <summary>
        /// Uses the reader to load children nodes from the database.
        /// </summary>
        /// <param name="parent">the parent of the children</param>
        /// <param name="childDescription">the node description of the children to be loaded</param>
        /// <param name="dbConnection">the database connection</param>
        /// <returns></returns>
        private List<ArchiveNodeData> LoadChildrenWithDescription(ArchiveNodeData parent, IArchiveNodeDescriptionData childDescription, DbConnection dbConnection)
        {
            List<ArchiveNodeData> children = new List<ArchiveNodeData>();

            string tableName = this.ConvertToDbName(childDescription.Name);
            string query = "SELECT * FROM " + tableName + " WHERE parentId = " + parent.Id + "  ORDER BY name";
            using (DbCommand dbCommand = dbConnection.CreateCommand())
            {
                dbCommand.CommandText = query;

                using (DbDataReader reader = dbCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        children.Add(LoadNode(reader, childDescription, TreeDescriptionData.IsManualSort ) );
                    }
                }
            }
            return children;
        }
        #endregion
    }
}
