/*
 * Builds an UPDATE statement that rewrites one archive node's row, matched by its id.
 * BuildDbStatement writes the SET clause into FieldList and fills ParameterList with values in the
 * same order as the "?" placeholders. Any fields that BuildParameterList adds go through the same
 * two members. The id value is appended last so that it binds to the WHERE clause.
 * BuildOneParameter either writes integers into the text as literals or adds a placeholder
 * together with a matching parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Obbera.Framework.Archive.DA;

namespace Obbera.Framework.Archive.DA.OleDb
{
    internal class ArchiveNodeDbCommandUpdate : ArchiveNodeDbCommand
    {
        public ArchiveNodeDbCommandUpdate(ArchiveNodeData node, ArchiveNodeData parent, bool bStoreManualSortIndex, DbConnection dbConnection)
            : base(node, parent, bStoreManualSortIndex, dbConnection)
        {
        }

        /// <summary>
        /// The "?" placeholders bind by position, so values must enter ParameterList in the order
        /// their placeholders appear: name, removeSupported, parentId, the optional
        /// manualSortIndex, any extra fields, and finally id.
        /// </summary>
        [SuppressMessage("Microsoft.Security", "CA2100:ReviewSqlQueriesForSecurityVulnerabilities")]
        protected override void BuildDbStatement()
        {
            ParameterList = new List<DbParameter>();
            var typesMap = GetDbTypesMapping();

            // Parent also needs not be checked against the ID as it could
            // only get changed manually
            FieldList = "name=?, removeSupported=?, parentId=?";
            DbParameter paramTemp;

            // This flag adds both the column here and its parameter further down; the two checks
            // must agree or the parameter count will not match the placeholders.
            if (StoreManualSortIndex)
            {
                FieldList += ", manualSortIndex=?";
            }

            ParameterQuestionmarks = "";

            // Name
            paramTemp = DbCommand.CreateParameter();
            paramTemp.DbType = typesMap["name"];
            paramTemp.Value = Node.Name;
            ParameterList.Add(paramTemp);

            // IsRemoveSupported
            paramTemp = DbCommand.CreateParameter();
            paramTemp.DbType = typesMap["removeSupported"];
            paramTemp.Value = Node.IsRemoveSupported;
            ParameterList.Add(paramTemp);

            // ParentID
            paramTemp = DbCommand.CreateParameter();
            paramTemp.DbType = typesMap["parentId"];
            // A node without a parent is stored with a NULL parentId.
            if (Parent == null)
            {
                paramTemp.Value = DBNull.Value;
            }
            else
            {
                paramTemp.Value = Parent.Id;
            }
            ParameterList.Add(paramTemp);

            if (StoreManualSortIndex)
            {
                // ManualSortIndex
                paramTemp = DbCommand.CreateParameter();
                paramTemp.DbType = typesMap["manualSortIndex"];
                paramTemp.Value = Node.ManualSortIndex;
                ParameterList.Add(paramTemp);
            }

            // Anything this appends lands after the fixed columns and before id, so id stays last
            // for WHERE id=?.
            BuildParameterList(typesMap);

            // ID
            paramTemp = DbCommand.CreateParameter();
            paramTemp.DbType = typesMap["id"];
            paramTemp.Value = Node.Id;
            ParameterList.Add(paramTemp);

            // For example, with the sort index stored and no extra fields, the text is "UPDATE
            // <table> SET name=?, removeSupported=?, parentId=?, manualSortIndex=? WHERE id=?"
            // with five parameters.
            string strQuery = string.Format("UPDATE {0} SET {1} WHERE id=?", GetDbTableName(), FieldList);
            DbCommand.CommandText = strQuery;

            foreach (DbParameter param in ParameterList)
            {
                DbCommand.Parameters.Add(param);
            }
        }

        // Cannot pass numeric parameters to SQL statements as the same type will not be registered
        // for the DbParameter. As this is only for internal use and for performance reasons we create
        // a text node for each of the values:
        // -> FieldName = 12341234
        protected override void BuildOneParameter(string strFieldName, object value)
        {
            // Numeric notation
            if (value is long)
            {
                // The invariant culture keeps separators and culture-specific formatting out of
                // the literal; field "size" with 12341234 appends "size=12341234" and adds no
                // parameter, so the placeholders stay in step.
                var valueString = ((long)value).ToString(CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(FieldList))
                {
                    FieldList += ",";
                }
                FieldList += strFieldName + "=" + valueString;
            }
            else if (value is ulong)
            {
                var valueString = ((ulong)value).ToString(CultureInfo.InvariantCulture);
                if (!string.IsNullOrEmpty(FieldList))
                {
                    FieldList += ",";
                }
                FieldList += strFieldName + "=" + valueString;
            }
            else
            {
                var paramTemp = DbCommand.CreateParameter();
                paramTemp.ParameterName = "@" + strFieldName;
                // Empty strings are stored as NULL, just like null.
                if ((value == null) || ((value is string) && string.IsNullOrEmpty((string)value)))
                {
                    paramTemp.Value = DBNull.Value;
                }
                else if (value is DateTime)
                {
                    // The date is passed as text in year-month-day hour:minute:second form, while
                    // DbType is still set to DateTime.
                    paramTemp.Value = ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss");
                    paramTemp.DbType = DbType.DateTime;
                }
                else
                {
                    paramTemp.Value = value;
                }
                // The parameter is added before its "?" is appended, so each call keeps the two in
                // the same order.
                ParameterList.Add(paramTemp);

                if (!string.IsNullOrEmpty(FieldList))
                {
                    FieldList += ",";
                }
                FieldList += strFieldName + "=?";
            }
        }
    }
}
