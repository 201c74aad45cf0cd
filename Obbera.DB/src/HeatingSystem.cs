using System;
using System.Data.Common;
using Obbera.DataAccess.Interfaces;

namespace Obbera.DB
{
    /// <summary>
    /// The systems (installations) of the customers, table SYSTEM.
    /// </summary>
    public class HeatingSystem
    {
        private readonly IDatabase m_database;

        public HeatingSystem(IDatabase database)
        {
            m_database = database;
        }

        /// <summary>
        /// true if the shown system ID's in the database are made of digits only
        /// </summary>
        public bool AllSystemIDNumeric()
        {
            bool allNumeric = true;
            try
            {
                DbCommand dbcom = m_database.Connection.CreateCommand();
                dbcom.CommandText = "SELECT SystemIDShown FROM SYSTEM";
                using (DbDataReader dbread = dbcom.ExecuteReader())
                {
                    int value;
                    while (allNumeric && dbread.Read())
                    {
                        allNumeric = int.TryParse(dbread.GetString(0), out value);
                    }
                }
            }
            catch (DbException ex)
            {
                m_database.ShowDBError(ex);
            }
            return allNumeric;
        }

        /// <summary>
        /// Deletes a system and its system data
        /// </summary>
        public void Delete(string strSystemID)
        {
            new SystemData(m_database).DeleteAllSystemID(strSystemID);
            m_database.Delete("System", "SystemID", strSystemID);
        }
    }
}
