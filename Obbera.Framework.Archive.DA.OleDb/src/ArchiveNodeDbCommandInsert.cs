/*
 * Inserts one node as a row in the table named after its description. BuildDbStatement first lists
 * the fixed columns, with one ? and one parameter for each. It then lets BuildParameterList append
 * every described parameter through BuildOneParameter. Finally it formats the field and
 * placeholder strings into an INSERT statement and adds the collected parameters to the command in
 * list order.
 */
using System;
using System.Collections.Generic;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using System.Data.Common;
using System.Data;
using System.Globalization;

namespace Obbera.Framework.Archive.DA.OleDb
{
    public class ArchiveNodeDbCommandInsert : ArchiveNodeDbCommand
    {
        #region Ctor

        public ArchiveNodeDbCommandInsert(ArchiveNodeData node,
            ArchiveNodeData parent, Boolean bStoreManualSortIndex,
            DbConnection dbConnection)
            : base(node, parent, bStoreManualSortIndex, dbConnection)
        {
        }

        #endregion

        #region Methods

        protected override void BuildDbStatement()
        {
            // The parameter list is recreated here, and FieldList and the placeholders are
            // reassigned below, so nothing from an earlier build carries over into them.
            this.ParameterList = new List<DbParameter>();

            Dictionary<String, DbType> dbTypes =
                GetDbTypesMapping();

            this.FieldList = "id, name, removeSupported, parentId";
            this.ParameterQuestionmarks = "?,?,?,?";

            if (this.StoreManualSortIndex)

            {
                this.FieldList += ", manualSortIndex";
                this.ParameterQuestionmarks += ",?";
            }

            // The parameter names are for readability; the ? marks are matched in list order, so
            // these parameters must be added in the same order as the field names above.
            DbParameter param = this.DbCommand.CreateParameter();
            param.ParameterName = "@id";
            param.Value = this.Node.Id;
            this.ParameterList.Add(param);

            param = this.DbCommand.CreateParameter();
            param.ParameterName = "@name";
            param.Value = this.Node.Name;
            this.ParameterList.Add(param);

            param = this.DbCommand.CreateParameter();
            param.ParameterName = "@removeSupported";
            param.Value = this.Node.IsRemoveSupported;
            this.ParameterList.Add(param);

            param = this.DbCommand.CreateParameter();
            param.ParameterName = "@parentId";

            // A node without a parent gets a database NULL parentId.
            if (this.Parent == null)
            {
                param.Value = DBNull.Value;
            }
            else
            {
                param.Value = this.Parent.Id;
            }

            this.ParameterList.Add(param);

            if (this.StoreManualSortIndex)
            {
                param = this.DbCommand.CreateParameter();
                param.ParameterName = "@manualSortIndex";
                param.Value = this.Node.ManualSortIndex;
                this.ParameterList.Add(param);
            }

            this.BuildParameterList(dbTypes);

            // Example with a description named Machine and two parameters, a bool Flag and a long
            // Count of 42: INSERT INTO A_Machine (id, name, removeSupported,
            // parentId,A_Flag,A_Count) VALUES (?,?,?,?,?,42) with five parameters.
            String strInsert = String.Format(
                "INSERT INTO {0} ({1}) VALUES ({2})",
                this.GetDbTableName(), this.FieldList,
                this.ParameterQuestionmarks);

            this.DbCommand.CommandText = strInsert;

            foreach (DbParameter parameter in this.ParameterList)
            {
                this.DbCommand.Parameters.Add(parameter);
            }
        }

        /// <summary>
        /// 64-bit integers go straight into the VALUES text as invariant-culture digits and get no
        /// parameter. Every other value gets a ? and a parameter in the same step, which keeps
        /// marks and parameters in matching order. A comma is added first only when the list
        /// already has text.
        /// </summary>
        protected override void BuildOneParameter(
                String strFieldName, Object value)
        {
            if (value is Int64)
            {
                String strValue = ((Int64)value).ToString
                    (CultureInfo.InvariantCulture);
                if (!String.IsNullOrEmpty(this.FieldList))
                {
                    this.FieldList += ",";
                }
                this.FieldList += strFieldName;

                if (!String.IsNullOrEmpty(this.ParameterQuestionmarks))
                {
                    this.ParameterQuestionmarks += ",";
                }
                this.ParameterQuestionmarks += strValue;
            }
            else if (value is UInt64)
            {
                String strValue = ((UInt64)value).ToString
                    (CultureInfo.InvariantCulture);
                if (!String.IsNullOrEmpty(this.FieldList))
                {
                    this.FieldList += ",";
                }
                this.FieldList += strFieldName;

                if (!String.IsNullOrEmpty(this.ParameterQuestionmarks))
                {
                    this.ParameterQuestionmarks += ",";
                }
                this.ParameterQuestionmarks += strValue;
            }
            else
            {
                DbParameter param = this.DbCommand.CreateParameter();
                param.ParameterName = "@" + strFieldName;

                // Null and the empty string are both stored as database NULL.
                if (value == null
                    || (value is String && ((String)value).Length < 1))
                {
                    param.Value = DBNull.Value;
                }
                else if (value is DateTime)
                {
                    // DateTime values are passed as text in year-month-day hour:minute:second form
                    // with DbType.DateTime, so fractions of a second are dropped.
                    param.Value = ((DateTime)value).ToString
                        ("yyyy-MM-dd HH:mm:ss");
                    param.DbType = DbType.DateTime;
                }
                else
                {
                    param.Value = value;
                }

                this.ParameterList.Add(param);

                if (!String.IsNullOrEmpty(this.FieldList))
                {
                    this.FieldList += ",";
                }
                this.FieldList += strFieldName;

                if (!String.IsNullOrEmpty(this.ParameterQuestionmarks))
                {
                    this.ParameterQuestionmarks += ",";
                }
                this.ParameterQuestionmarks += "?";
            }
        }
        #endregion
    }
}
