/*
 * Deletes one node's row, found by its Id, from the table named after the node's description.
 */
using System;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using System.Data.Common;

namespace Obbera.Framework.Archive.DA.OleDb
{
    class ArchiveNodeDbCommandDelete : ArchiveNodeDbCommand
    {

        #region Ctor

        public ArchiveNodeDbCommandDelete(ArchiveNodeData node,
            ArchiveNodeData parent, Boolean bStoreManualSortIndex,
            DbConnection dbConnection)
            : base(node, parent, bStoreManualSortIndex, dbConnection)
        {
        }

        #endregion

        #region Methods
        protected override void BuildDbStatement()
        {
            // The id is bound as the named parameter @p1, and no field list or BuildParameterList
            // is used, so this removes rows whose id equals Node.Id.
            this.DbCommand.CommandText = "DELETE FROM " +
                this.GetDbTableName() + " WHERE id=@p1";
            DbParameter param = this.DbCommand.CreateParameter();
            param.ParameterName = "@p1";
            param.Value = this.Node.Id;
            this.DbCommand.Parameters.Add(param);
        }
        #endregion

    }
}
