using System;
using System.IO;
using System.Xml;
using System.Data.Common;
using System.Globalization;

using Obbera.Base;


namespace Obbera.DB
{
	public class Formular
	{
		#region Fields (1)

		// Private Data (1) 

		private Database m_database;

		#endregion Fields

		#region Constructors (1)

		public Formular(Database database)
		{
			m_database = database;
		}

		#endregion Constructors

		#region Methods (6)

		// Public Methods (4) 

		/// <summary>
		/// Erzeugt ein neues Formular
		/// </summary>
		/// <param name="strTemplate">Die Vorlage, aus der das neue Formular erzeugt wird</param>
		/// <param name="strName">Der Name des neuen Formulars</param>
		/// <param name="date">Das Datum, das dem neuen Formular zugewiesen werden soll</param>
		/// <returns>Die Formular Id oder NULL, wenn das Formular nicht erzeugt werden konnte</returns>
		public string Create(string strTemplate, string strName, DateTime date)
		{
			string strFormularID = GetNextFormularID();

			FieldList fieldsData = new FieldList();

			if (strFormularID == null || !WriteData(strFormularID, fieldsData))
				return null;

			FieldList fields = new FieldList();
			fields.AddField("FormularID", strFormularID);
			fields.AddField("Template", strTemplate);
			fields.AddField("Name", strName);
			fields.AddField("Datum", date.ToString("d", DateTimeFormatInfo.CurrentInfo));

			String strSQL = m_database.MakeInsert("Formular", fields);


			DbCommand cmd = m_database.Connection.CreateCommand();
			cmd.CommandText = strSQL;

			try
			{
				cmd.ExecuteNonQuery();
			}

			catch(DbException e)
			{
				m_database.ShowDBError(e);
				return null;
			}

			return strFormularID;
		}

		/// <summary>
		/// Löscht ein Formular
		/// </summary>
		/// <param name="strFormularID">Die Id des Formulars, das gelöscht werden soll</param>
		/// <returns>true, wenn das Formular erfolgreich gelöscht wurde</returns>
		public bool Delete(string strFormularID)
		{
			if (m_database.Delete("Formular", "FormularID", strFormularID) != 0)
			{
				return false;
			}

			try
			{
				File.Delete(GetXMLFile(strFormularID));
			}

			catch
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Liest die Stammdaten eines Formulars ein
		/// </summary>
		/// <param name="strFormularID">Die Id des Formulars</param>
		/// <param name="bInvariant">Kennzeiechnet, ob die Stammdaten labhängig oder labunabhängig gelesen werden sollen</param>
		/// <param name="fieldsData">Falls die Daten nicht aus der Datenbank, sondern aus einer XML Datei gelesen werden sollen, kann hier die XML Datei geöffnet und ausgelesen werden</param>
		/// <returns>Die Daten des Formulars oder null, wenn die Daten nicht gelesen werden können</returns>
		public FieldList GetFormularDetails(string strFormularID, bool bInvariant, FieldList fieldsData)
		{
			FieldList fields = new FieldList();


			// Daten aus der Datenbank holen

			string strSQLText = "SELECT * FROM Formular WHERE FormularID = '" + (strFormularID ?? String.Empty).Replace("'", "''") + "'";



			DbCommand command = m_database.Connection.CreateCommand();
			command.CommandText = strSQLText;

			DbDataReader dataReader;

			try
			{
				dataReader = command.ExecuteReader();


				if (!dataReader.Read())
				{
				

					dataReader.Close();
					return fields;
				}

				// Daten sichern

				fields = m_database.FillFromDataReader(dataReader, bInvariant);
				dataReader.Close();
			}

			catch(DbException e)
			{
				m_database.ShowDBError(e);
				return null;
			}


			// Sollen die Daten nicht geladen werden?
			if (fieldsData == null)
				return fields;




			// Daten aus der Datei holen

			string strBuffer;
			string strValue = String.Empty;


			try
			{
				StreamReader fileStream = new StreamReader(GetXMLFile(strFormularID));

				strBuffer = fileStream.ReadToEnd();
				fileStream.Close();


				StringReader stringReader = new StringReader(strBuffer);
				XmlTextReader xmlFile = new XmlTextReader(stringReader);
				xmlFile.XmlResolver = null;

				while (xmlFile.Read())
				{

					switch (xmlFile.NodeType)
					{
						case XmlNodeType.Element:
							if (xmlFile.IsEmptyElement && xmlFile.Depth > 0)
								fieldsData.AddField(xmlFile.Name, String.Empty);
							break;

						case XmlNodeType.Text:
							strValue = xmlFile.Value;
							break;



						case XmlNodeType.EndElement:
							if (xmlFile.Depth > 0)
								fieldsData.AddField(xmlFile.Name, strValue);
							strValue = String.Empty;
							break;
					}
				}

				xmlFile.Close();
				stringReader.Close();
			}

			catch
			{
				return null;
			}

			return fields;
		}

		/// <summary>
		/// Schreibt Daten in ein Formular
		/// </summary>
		/// <param name="strFormularID">Die Id des Formulars</param>
		/// <param name="fields">Die Daten</param>
		/// <returns>true, wenn die Daten erfolgreich in das Formular geschrieben wurden</returns>
		public bool WriteData(string strFormularID, FieldList fields)
		{
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter xmlFile = new XmlTextWriter(stringWriter);

			xmlFile.Formatting = Formatting.Indented;

			xmlFile.WriteStartDocument();

			xmlFile.WriteStartElement("FormData");

			for (int i = 0; i < fields.Count; i++)
				xmlFile.WriteElementString(fields.GetFieldName(i), fields.GetField(i));

			xmlFile.WriteEndElement();

			xmlFile.WriteEndDocument();

			xmlFile.Close();


			// in Datei speichern
			try
			{
				StreamWriter fileStream = new StreamWriter(GetXMLFile(strFormularID));
				fileStream.Write(stringWriter.ToString());
			
				fileStream.Close();
			}

			catch
			{
				return false;
			}

			

			return true;
		}


		// Private Methods (2) 

		private string GetNextFormularID()
		{
			string strFormularID = "0";

			string strSQLText = "SELECT FormularID FROM Formular ORDER BY int (FormularID) DESC";

			try
			{
				DbCommand cmd = m_database.Connection.CreateCommand();
				cmd.CommandText = strSQLText;

				DbDataReader dataReader = cmd.ExecuteReader();

				if (dataReader.Read())
				{
					strFormularID = dataReader.GetString(0);
				}

				dataReader.Close();

			}
				
			catch
			{
				return null;
			}

			try
			{
				return Convert.ToString(Convert.ToInt32(strFormularID) + 1);
			}
			
			catch
			{
				
			}

			return strFormularID;
		}

		private string GetXMLFile(string strFormularID)
		{
			string strFilename = m_database.Directory + "\\F";




			try
			{
				Convert.ToInt32(strFormularID);
				strFilename += strFormularID.PadLeft(8, '0') + ".XML";

			}


			catch
			{
				strFilename += strFormularID + ".XML";
			}






			return strFilename;
		}

		#endregion Methods
	}
}
