/*
 * Stores one XML data sheet per SystemData row. Create allocates the next numeric SystemDataID,
 * inserts a row for a system and date, and writes an empty sheet. SetSystemData and GetSystemData
 * then convert between a FieldList and that XML, and rows are deleted singly or for a whole
 * SystemID. All commands use the IDatabase's existing connection, and most methods pass a
 * DbException to ShowDBError and signal failure with null, GeneralError or an early return.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using System.Data.Common;

namespace Obbera.DB
{
    /// <summary>
    /// Class for handling system data.
    /// </summary>
    public class SystemData
    {
        private IDatabase m_database;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemData"/> class.
        /// </summary>
        /// <param name="database">The database.</param>
        public SystemData(IDatabase database)
        {
            m_database = database;
        }
        
        /// <summary>
        /// Returns a new system data id.
        /// </summary>
        /// <returns>The new system data id.</returns>
        private string GetNextSystemDataID()
        {
            // Uses the same max-plus-one scheme as for entry IDs: the highest SystemDataID by
            // integer value plus one, "1" for an empty table, and the raw value if it is not an
            // integer. A failed query returns null instead, so Create can stop.
            string strNextID = "0";
            string strQuery = "SELECT SystemDataID FROM SystemData ORDER BY int (SystemDataID) DESC";

            try
            {
                DbCommand command = m_database.Connection.CreateCommand();
                command.CommandText = strQuery;

                using (DbDataReader reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        // GetValue with the invariant culture accepts a numeric or a text column
                        // alike.
                        strNextID = Convert.ToString(reader.GetValue(0), CultureInfo.InvariantCulture);
                    }

                    reader.Close();
                }
            }
            catch (DbException dbe)
            {
                m_database.ShowDBError(dbe);
                return null;
            }
            catch
            {
                return null;
            }

            try
            {
                return Convert.ToString(Convert.ToInt32(strNextID) + 1);
            }
            catch {}
            return strNextID;
        }
        
        /// <summary>
        /// Creates the specified system id.
        /// </summary>
        /// <param name="strSystemID">The system id.</param>
        /// <param name="date">The date.</param>
        /// <returns>The new system data id, or null on a database error.</returns>
        public string Create(string strSystemID, DateTime date)
        {
            // null means the ID query failed; nothing has been written yet.
            string strNextID = GetNextSystemDataID();
            if (strNextID == null)
            {
                return null;
            }

            FieldList fields = new FieldList();
            fields.AddField("SystemDataID", strNextID);
            fields.AddField("SystemID", strSystemID);
            // Datum is passed to MakeInsert as short-date text in the current culture, so the same
            // date is written differently under different cultures.
            fields.AddField("Datum", date.ToString("d", DateTimeFormatInfo.CurrentInfo));
            string sql = m_database.MakeInsert("SystemData", fields);

            DbCommand insert = m_database.Connection.CreateCommand();
            insert.CommandText = sql;

            try
            {
                insert.ExecuteNonQuery();
            }
            catch (DbException dbe)
            {
                m_database.ShowDBError(dbe);
                return null;
            }

            FieldList fieldsData = new FieldList();
            // Writing an empty FieldList gives the new row a DataSheet root with no children and
            // sets LastChange. The ID is returned whatever that update reports.
            SetSystemData(strNextID, fieldsData);

            return strNextID;
        }
        
        /// <summary>
        /// Sets the system data.
        /// </summary>
        /// <param name="strSystemDataID">The system data id.</param>
        /// <param name="fieldsData">The fields data.</param>
        /// <returns>The result of the update.</returns>
        public DatabaseError SetSystemData(string strSystemDataID, FieldList fieldsData)
        {
            // Each field becomes a child element of DataSheet named after the field, in list
            // order, with its value as text. Field names therefore have to be usable as XML
            // element names.
            StringWriter writer = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(writer);
            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("DataSheet");
            for (int x = 0; x < fieldsData.Count; x++)
            {
                xmlWriter.WriteElementString(fieldsData.GetFieldName(x), fieldsData[x]);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            xmlWriter.Close();

            string data = writer.ToString();
            // CurrentTimestamp is spliced into the SQL as the database's own expression. Only the
            // XML and the ID travel as parameters, added in placeholder order because positional
            // providers such as OleDb ignore the names.
            string sql = "UPDATE SystemData SET XMLData = @p1, LastChange = " + m_database.CurrentTimestamp +
                " WHERE SystemDataID = @p2";
            
            DbCommand update = m_database.Connection.CreateCommand();
            update.CommandText = sql;
            DbParameter paramData = update.CreateParameter();
            paramData.ParameterName = "@p1";
            paramData.Value = data;
            update.Parameters.Add(paramData);
            DbParameter paramID = update.CreateParameter();
            paramID.ParameterName = "@p2";
            paramID.Value = strSystemDataID;
            update.Parameters.Add(paramID);
            try
            {
                update.ExecuteNonQuery();
            }
            catch (DbException dbe)
            {
                m_database.ShowDBError(dbe);
                return DatabaseError.GeneralError;
            }

            return DatabaseError.NoError;
        }
        
        /// <summary>
        /// Gets the system data.
        /// </summary>
        /// <param name="strSystemDataID">The system data id.</param>
        /// <param name="fieldsData">The fields data.</param>
        public void GetSystemData(string strSystemDataID, FieldList fieldsData)
        {
            // Appends the fields stored in the row's XML to fieldsData. A missing row, NULL or
            // empty XMLData, or a database error leaves fieldsData unchanged.
            string strSystemData = string.Empty;
            string sql = "SELECT XMLData FROM SystemData WHERE SystemDataID = @p1";
            DbCommand select = m_database.Connection.CreateCommand();
            select.CommandText = sql;
            DbParameter paramID = select.CreateParameter();
            paramID.ParameterName = "@p1";
            paramID.Value = strSystemDataID;
            select.Parameters.Add(paramID);
            try
            {
                strSystemData = select.ExecuteScalar() as string;
            }
            catch (DbException e)
            {
                m_database.ShowDBError(e);
                return;
            }

            if (strSystemData == null)
            {
                return;
            }

            if (strSystemData.Length == 0)
            {
                return;
            }

            string text = string.Empty;
            StringReader reader = new StringReader(strSystemData);
            XmlTextReader xmlReader = new XmlTextReader(reader);
            // Holds the last text node until its element closes. Elements at depth 1 and deeper
            // become fields, while the DataSheet root at depth 0 does not; for example,
            // <DataSheet><A>1</A><B/></DataSheet> adds A="1" and B="".
            while (xmlReader.Read())
            {
                switch (xmlReader.NodeType)
                {
                    case XmlNodeType.Text:
                        text = xmlReader.Value;
                        break;
                    case XmlNodeType.Element:
                        // Self-closing elements raise no EndElement node, so they are added here
                        // with an empty value.
                        if (xmlReader.IsEmptyElement && xmlReader.Depth > 0)
                        {
                            fieldsData.AddField(xmlReader.Name, string.Empty);
                            text = string.Empty;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        if (xmlReader.Depth > 0)
                        {
                            fieldsData.AddField(xmlReader.Name, text);
                        }
                        // Clearing the buffer keeps an element without text, such as <C></C>, from
                        // taking the previous field's value.
                        text = string.Empty;
                        break;
                    default:
                        break;
                }
            }

            xmlReader.Close();
            reader.Close();
        }
        
        /// <summary>
        /// Deletes the specified system data id.
        /// </summary>
        /// <param name="strSystemDataID">The system data id.</param>
        /// <returns>'true' if the entry was deleted.</returns>
        public bool Delete(string strSystemDataID)
        {
            // The wrapper's Delete counts as success only when it returns 0.
            if (m_database.Delete("SystemData", "SystemDataID", strSystemDataID) != 0)
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Deletes all the system ids.
        /// </summary>
        /// <param name="strSystemID">The system id.</param>
        public void DeleteAllSystemID(string strSystemID)
        {
            // Collects all matching IDs first and deletes only after the reader is closed, so no
            // delete runs while the reader is still open. The IDs sit in a FieldList under the
            // keys "0", "1" and so on.
            int x = 0;
            FieldList fields = new FieldList();

            string sql = "SELECT SystemDataID FROM SystemData WHERE SystemID = @p1";
            DbCommand command = m_database.Connection.CreateCommand();
            command.CommandText = sql;
            DbParameter paramID = command.CreateParameter();
            paramID.ParameterName = "@p1";
            paramID.Value = strSystemID;
            command.Parameters.Add(paramID);

            try
            {
                DbDataReader reader = command.ExecuteReader();

                while (reader.Read())
                {
                    fields.AddField(x.ToString(), reader.GetString(0));
                    x++;
                }

                reader.Close();
            }
            catch (DbException dbe)
            {
                m_database.ShowDBError(dbe);
                return;
            }
            catch
            {
            }

            // Non-database exceptions above are swallowed, and any IDs read before them are still
            // deleted; the result of each single delete is ignored.
            for (int y = 0; y < fields.Count; y++)
            {
                Delete(fields[y]);
            }
        }
    }
}
