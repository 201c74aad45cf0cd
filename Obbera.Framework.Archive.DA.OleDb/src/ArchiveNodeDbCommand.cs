/*
 * Base class for a command that writes one archive node to a database table through a DbCommand
 * created from the given connection. Execute calls the overridable BuildDbStatement and then runs
 * the command with ExecuteNonQuery, so subclasses only supply the SQL text and parameters. To do
 * that they share the FieldList, ParameterQuestionmarks and ParameterList state. They can also
 * call BuildParameterList, which walks the node's parameter values beside their descriptions and
 * hands each column name and value to the BuildOneParameter hook. Table and column names come from
 * ConvertToDbName, which prefixes the last dot-separated segment of a description name with A_.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using System.Data.Common;
using Obbera.Framework.Archive.DA.Interfaces;
using System.Data;

namespace Obbera.Framework.Archive.DA.OleDb
{
    /// <summary>
    /// Owns the DbCommand it creates and disposes it in Dispose; the connection stays with the
    /// caller.
    /// </summary>
    public class ArchiveNodeDbCommand : IDisposable
    {
        #region Member

        private DbCommand m_dbCommand;
        private ArchiveNodeData m_node;
        /// <summary>
        /// May be null; the insert then writes DBNull as parentId.
        /// </summary>
        private ArchiveNodeData m_parent;
        /// <summary>
        /// Comma-separated column list of the statement being built; BuildOneParameter
        /// implementations append to it.
        /// </summary>
        private String m_FieldList;
        /// <summary>
        /// Comma-separated VALUES entries kept in the same order as FieldList; despite the name,
        /// the insert command also appends literal numbers here.
        /// </summary>
        private String m_ParameterQuestionmarks;
        /// <summary>
        /// Kept in the same order as the ? marks in ParameterQuestionmarks, because a ? carries no
        /// name to bind by.
        /// </summary>
        private List<DbParameter> m_parameterList;
        /// <summary>
        /// Whether the manualSortIndex column is part of the row; set once in the constructor and
        /// read by both the type mapping and the insert.
        /// </summary>
        private Boolean m_storeManualSortIndex;

        #endregion

        #region Ctor
        public ArchiveNodeDbCommand(ArchiveNodeData node,
            ArchiveNodeData parent, Boolean bStoreManualSortIndex,
            DbConnection dbConnection)
        {
            // The command is created on the caller's connection, so the connection must be
            // non-null here. ExecuteNonQuery later needs it open, and nothing in this class opens
            // it.
            this.DbCommand = dbConnection.CreateCommand();
            this.Node = node;
            this.Parent = parent;
            this.StoreManualSortIndex = bStoreManualSortIndex;
        }

        #endregion

        #region Properties

        protected DbCommand DbCommand
        {
            get { return this.m_dbCommand; }
            set { this.m_dbCommand = value; }
        }

        protected ArchiveNodeData Node
        {
            get { return this.m_node; }
            set { this.m_node = value; }
        }

        protected ArchiveNodeData Parent
        {
            get { return this.m_parent; }
            set { this.m_parent = value; }
        }

        protected String FieldList
        {
            get { return this.m_FieldList; }
            set { this.m_FieldList = value; }
        }

        protected String ParameterQuestionmarks
        {
            get { return this.m_ParameterQuestionmarks; }
            set { this.m_ParameterQuestionmarks = value; }
        }
        

        protected List<DbParameter> ParameterList 
        {
            get { return this.m_parameterList; }
            set { this.m_parameterList = value;}
        }

        protected Boolean StoreManualSortIndex
        {
            get { return this.m_storeManualSortIndex; }
            private set { this.m_storeManualSortIndex = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Builds the statement on each call and then executes it, reading no result rows;
        /// subclasses must override BuildDbStatement, since the base version sets no command text.
        /// </summary>
        public virtual void Execute()
        {
            this.BuildDbStatement();
            this.DbCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Hook that subclasses override to set CommandText and add parameters to DbCommand;
        /// Execute calls it right before running the command.
        /// </summary>
        protected virtual void BuildDbStatement()
        {
        }


        /// <summary>
        /// Maps each column name to the DbType of its values: first the fixed node columns, then
        /// one entry per described parameter, named through ConvertToDbName and typed by parameter
        /// kind. Dictionary.Add throws ArgumentException on a repeated key, so two described
        /// parameters whose names end in the same segment, such as Group1.Speed and Group2.Speed,
        /// make this method throw.
        /// </summary>
        protected virtual Dictionary<String, DbType> GetDbTypesMapping()
        {
            Dictionary<String, DbType> dbTypeList = new Dictionary<String, DbType>();

            dbTypeList.Add("id", DbType.Int32);
            dbTypeList.Add("name", DbType.String);
            dbTypeList.Add("removeSupported", DbType.Boolean);
            dbTypeList.Add("parentId", DbType.Int32);

            // manualSortIndex is mapped only when it is stored, matching the optional column in
            // the insert.
            if (StoreManualSortIndex)
            {
                dbTypeList.Add("manualSortIndex", DbType.Int32);
            }

            // now the default parameters ...
            foreach (IParameterGroupDescriptionData parameterGroupDescription
                in this.Node.Description.ParameterGroups)
            {

                foreach (IBoolParameterDescriptionData parameterDescription
                    in parameterGroupDescription.BoolParameters)
                {
                    dbTypeList.Add(this.ConvertToDbName
                        (parameterDescription.Name), DbType.Boolean);
                }

                foreach (IDateTimeParameterDescriptionData parameterDescription
                    in parameterGroupDescription.DateTimeParameters)
                {
                    dbTypeList.Add(this.ConvertToDbName
                        (parameterDescription.Name), DbType.DateTime);
                }

                // Enum parameters, like string lists below, are stored by their selected
                // ValueIndex, hence Int32.
                foreach (IEnumParameterDescriptionData parameterDescription
                    in parameterGroupDescription.EnumParameters)
                {
                    dbTypeList.Add(this.ConvertToDbName
                        (parameterDescription.Name), DbType.Int32);
                }

                foreach (IFloatParameterDescriptionData parameterDescription
                    in parameterGroupDescription.FloatParameters)
                {
                    dbTypeList.Add(this.ConvertToDbName
                        (parameterDescription.Name), DbType.Double);
                }

                foreach (IIntParameterDescriptionData parameterDescription
                    in parameterGroupDescription.IntParameters)
                {
                    dbTypeList.Add(this.ConvertToDbName
                        (parameterDescription.Name), DbType.Int32);
                }

                foreach (ILongParameterDescriptionData parameterDescription
                    in parameterGroupDescription.LongParameters)
                {
                    dbTypeList.Add(this.ConvertToDbName
                        (parameterDescription.Name), DbType.Int64);
                }

                foreach (IStringParameterDescriptionData parameterDescription
                    in parameterGroupDescription.StringParameters)
                {
                    dbTypeList.Add(this.ConvertToDbName
                        (parameterDescription.Name), DbType.String);
                }

                // String list parameters are typed Int32 because BuildParameterList passes their
                // ValueIndex, not the text.
                foreach (IStringListParameterDescriptionData parameterDescription
                    in parameterGroupDescription.StringListParameters)
                {
                    dbTypeList.Add(this.ConvertToDbName
                        (parameterDescription.Name), DbType.Int32);
                }

                foreach (IUlongParameterDescriptionData parameterDescription
                    in parameterGroupDescription.UlongParameters)
                {
                    dbTypeList.Add(this.ConvertToDbName
                        (parameterDescription.Name), DbType.UInt64);
                }
            }

            return dbTypeList;
        }

        /// <summary>
        /// Keeps only the text after the last dot and prefixes A_, so Machine.Axis.Speed and Speed
        /// both become A_Speed. A name ending in a dot, such as Speed., yields just A_, and a null
        /// name throws NullReferenceException from Contains.
        /// </summary>
        protected virtual String ConvertToDbName(String fullname)
        {
            if (fullname.Contains("."))
            {
                String[] items = fullname.Split('.');
                return "A_" + items[items.Length - 1];
            }
            else
            {
                return "A_" + fullname;

            }
        }

        /// <summary>
        /// The table name follows the same rule applied to the description's name, so nodes whose
        /// descriptions have the same last name segment share one table.
        /// </summary>
        protected virtual String GetDbTableName()
        {
            return this.ConvertToDbName(this.Node.Description.Name);
        }

        /// <summary>
        /// Column holding whether a choice-group parameter is active, e.g. Group.Speed gives
        /// A_Speed_IsActive.
        /// </summary>
        protected String GetIsActiveColumnName(String strParameterName)
        {
            return this.ConvertToDbName(strParameterName) + "_IsActive";
        }

        /// <summary>
        /// Column holding a parameter's visibility, written only when its visibility is dynamic,
        /// e.g. A_Speed_IsVisible.
        /// </summary>
        protected String GetIsVisibleColumnName(String strParameterName)
        {
            return this.ConvertToDbName(strParameterName) + "_IsVisible";
        }

        /// <summary>
        /// Pairs each value with its description by position: group i of the node with group i of
        /// the description, and item iindex of each kind with the same item of that kind. Both
        /// sides must list groups and parameters in the same order, and ElementAt throws
        /// ArgumentOutOfRangeException if the description has fewer. Each parameter emits its value
        /// column, then IsActive if it is in a choice group, then IsVisible if its visibility is
        /// dynamic. Kinds are visited in the same order as in GetDbTypesMapping.
        /// </summary>
        protected virtual void BuildParameterList(
            Dictionary<String, DbType> dbTypeList)
        {
            for (int i = 0; i < this.Node.ParameterGroups.Count(); i++)
            {
                IParameterGroupData parameterGroup =
                    this.Node.ParameterGroups.ElementAt(i);

                for (int iindex = 0;
                    iindex < parameterGroup.BoolParameters.Count();
                    iindex++)
                {
                    IBoolData parameterData =
                        parameterGroup.BoolParameters.ElementAt(iindex);

                    IParameterDescriptionData parameterDescription =
                        this.Node.Description.ParameterGroups.ElementAt
                            (i).BoolParameters.ElementAt(iindex);

                    this.BuildOneValueParameter(dbTypeList,
                        parameterDescription, parameterData.Value);
                    this.BuildOneIsActiveParameter(parameterDescription,
                        parameterData);
                    this.BuildOneIsVisibleParameter(parameterDescription,
                        parameterData);
                }

                for (int iindex = 0; iindex 
                    < parameterGroup.DateTimeParameters.Count();
                    iindex++)
                {
                    IDateTimeData parameterData =
                        parameterGroup.DateTimeParameters.ElementAt(iindex);

                    IParameterDescriptionData parameterDescription =
                        this.Node.Description.ParameterGroups.ElementAt(i)
                            .DateTimeParameters.ElementAt(iindex);

                    this.BuildOneValueParameter(dbTypeList,
                        parameterDescription, parameterData.Value);
                    this.BuildOneIsActiveParameter(parameterDescription,
                        parameterData);
                    this.BuildOneIsVisibleParameter(parameterDescription,
                        parameterData);
                }

                for (int iindex = 0; iindex
                    < parameterGroup.EnumParameters.Count(); iindex++)
                {
                    IEnumData parameterData =
                        parameterGroup.EnumParameters.ElementAt(iindex);

                    IParameterDescriptionData parameterDescription =
                        this.Node.Description.ParameterGroups.ElementAt(i)
                            .EnumParameters.ElementAt(iindex);

                   // Enum values are written as the selected index rather than the value itself.
                   this.BuildOneValueParameter(dbTypeList, 
                       parameterDescription, parameterData.ValueIndex);
                   this.BuildOneIsActiveParameter(parameterDescription,
                       parameterData);
                   this.BuildOneIsVisibleParameter(parameterDescription,
                       parameterData);
                }

                for (int iindex = 0; iindex < 
                    parameterGroup.FloatParameters.Count(); iindex++)
                {
                    IFloatData parameterData =
                        parameterGroup.FloatParameters.ElementAt(iindex);

                    IParameterDescriptionData parameterDescription =
                        this.Node.Description.ParameterGroups.ElementAt(i)
                            .FloatParameters.ElementAt(iindex);

                    this.BuildOneValueParameter(dbTypeList,
                        parameterDescription, parameterData.Value);
                    this.BuildOneIsActiveParameter(parameterDescription,
                        parameterData);
                    this.BuildOneIsVisibleParameter(parameterDescription,
                        parameterData);
                }

                for (int iindex = 0; iindex
                    < parameterGroup.IntParameters.Count(); iindex++)
                {
                    IIntData parameterData =
                        parameterGroup.IntParameters.ElementAt(iindex);

                    IParameterDescriptionData parameterDescription =
                        this.Node.Description.ParameterGroups.ElementAt(i)
                            .IntParameters.ElementAt(iindex);

                    this.BuildOneValueParameter(dbTypeList,
                        parameterDescription, parameterData.Value);
                    this.BuildOneIsActiveParameter(parameterDescription,
                        parameterData);
                    this.BuildOneIsVisibleParameter(parameterDescription,
                        parameterData);
                }

                for (int iindex = 0; iindex
                    < parameterGroup.LongParameters.Count(); iindex++)
                {
                    ILongData parameterData =
                        parameterGroup.LongParameters.ElementAt(iindex);

                    IParameterDescriptionData parameterDescription =
                        this.Node.Description.ParameterGroups.ElementAt(i)
                            .LongParameters.ElementAt(iindex);

                    this.BuildOneValueParameter(dbTypeList,
                        parameterDescription, parameterData.Value);
                    this.BuildOneIsActiveParameter(parameterDescription,
                        parameterData);
                    this.BuildOneIsVisibleParameter(parameterDescription,
                        parameterData);
                }

                for (int iindex = 0; iindex
                    < parameterGroup.StringParameters.Count(); iindex++)
                {
                    IStringData parameterData =
                        parameterGroup.StringParameters.ElementAt(iindex);

                    IParameterDescriptionData parameterDescription =
                        this.Node.Description.ParameterGroups.ElementAt(i)
                            .StringParameters.ElementAt(iindex);

                    this.BuildOneValueParameter(dbTypeList,
                        parameterDescription, parameterData.Value);
                    this.BuildOneIsActiveParameter(parameterDescription,
                        parameterData);
                    this.BuildOneIsVisibleParameter(parameterDescription,
                        parameterData);
                }

                for (int iindex = 0; iindex
                    < parameterGroup.StringListParameters.Count();
                    iindex++)
                {
                    IStringListData parameterData =
                        parameterGroup.StringListParameters.ElementAt(iindex);

                    IParameterDescriptionData parameterDescription =
                        this.Node.Description.ParameterGroups.ElementAt(i)
                            .StringListParameters.ElementAt(iindex);

                    // String list values are likewise written as the selected index.
                    this.BuildOneValueParameter(dbTypeList,
                        parameterDescription, parameterData.ValueIndex);
                    this.BuildOneIsActiveParameter(parameterDescription,
                        parameterData);
                    this.BuildOneIsVisibleParameter(parameterDescription,
                        parameterData);
                }

                for (int iindex = 0; iindex 
                    < parameterGroup.UlongParameters.Count();
                    iindex++)
                {
                    IUlongData parameterData =
                        parameterGroup.UlongParameters.ElementAt(iindex);

                    IParameterDescriptionData parameterDescription =
                        this.Node.Description.ParameterGroups.ElementAt(i)
                            .UlongParameters.ElementAt(iindex);

                    this.BuildOneValueParameter(dbTypeList,
                        parameterDescription, parameterData.Value);
                    this.BuildOneIsActiveParameter(parameterDescription,
                        parameterData);
                    this.BuildOneIsVisibleParameter(parameterDescription,
                        parameterData);
                }
            }
        }

        /// <summary>
        /// Turns the description name into the column name and passes it with the raw value to
        /// BuildOneParameter, which decides how the value is written.
        /// </summary>
        private void BuildOneValueParameter(Dictionary<String, DbType>
            dbTypeList,
            IParameterDescriptionData description, Object value)
        {
            String strFieldName = this.ConvertToDbName
                (description.Name);
            this.BuildOneParameter(strFieldName, value);
        }   

        /// <summary>
        /// Only parameters in a choice group get an IsActive column; others add nothing here.
        /// </summary>
        private void BuildOneIsActiveParameter
            (IParameterDescriptionData description, IParameterData parameter)
        {
            if (description.IsInChoiceGroup)
            {
                String strFieldName = this.GetIsActiveColumnName
                                        (description.Name);
                this.BuildOneParameter(strFieldName, parameter.IsActive);
            }
        }

        /// <summary>
        /// Only descriptions with dynamic visibility get an IsVisible column.
        /// </summary>
        private void BuildOneIsVisibleParameter
            (IParameterDescriptionData description, IParameterData parameter)
        {
            if (description.IsVisibilityDynamic)
            {
                String strFieldName = this.GetIsVisibleColumnName
                                        (description.Name);
                this.BuildOneParameter(strFieldName,
                    parameter.IsVisible);
            }
        }
        
        /// <summary>
        /// Receives each column name and value from BuildParameterList; the base version ignores
        /// them, so a subclass that builds a field list must override it.
        /// </summary>
        protected virtual void BuildOneParameter
            (String strFieldName,
            Object value)
        {
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes only the command; the connection passed to the constructor is left open and
        /// owned by the caller.
        /// </summary>
        public void Dispose()
        {
            if (this.DbCommand != null)
            {
                this.DbCommand.Dispose();
            }
        }

        #endregion
        #endregion
    }
}
