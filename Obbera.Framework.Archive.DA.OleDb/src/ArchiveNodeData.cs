/*
 * Extends the shared archive node data with an integer Id that the OleDb commands here use as the
 * row key: the DELETE matches on it, and the INSERT writes it as the id column and, for a parent
 * node, as parentId.
 */
using System;
using Obbera.Framework.Archive.DA.Interfaces.Description;
using Obbera.Framework.Archive.DA.Interfaces;

namespace Obbera.Framework.Archive.DA.OleDb
{
     public class ArchiveNodeData : Obbera.Framework.Archive.DA.ArchiveNodeData, IArchiveNodeData
    {
        #region Member

        private int m_id;
        #endregion

        #region Ctor

        /// <summary>
        /// Each constructor passes everything except the id to the matching base constructor and
        /// then stores the id.
        /// </summary>
        public ArchiveNodeData(int iId, String strName, Boolean bRemoveSupported,
            int iManualSortIndex, IArchiveNodeDescriptionData descriptionData)
            :base (strName, bRemoveSupported, iManualSortIndex, descriptionData)
        {
            this.Id = iId;
        }

        public ArchiveNodeData(int iId, String strName, Boolean bRemoveSupported,
            IArchiveNodeDescriptionData descriptionData)
            :base (strName, bRemoveSupported, descriptionData)
        {
            this.Id = iId;
        }

        public ArchiveNodeData(int iId, string strName,
            IArchiveNodeDescriptionData descriptionData)
            : base(strName, descriptionData)
        {
            this.Id = iId;
        }


        #endregion

        #region Properties

        public int Id
        {
            get { return this.m_id; }
            set { this.m_id = value; }
        }
        #endregion
    }
}
