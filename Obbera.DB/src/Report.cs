/*
 * Manages report templates stored both as rows of a table (name, description, culture, XML) and as
 * XML files in the database directory. A template name such as "MeasureData.12" or "Backup.12"
 * becomes a file name built from a letter prefix (R or B), the current UI culture's LCID padded to
 * six digits and the number padded to eight, plus ".xml". Lookups try the current culture first
 * and then the neutral one (culture 0 in the table, "000000" in file names), checking files before
 * the table. Saving through InsertUpdate inserts the row, or updates it when the name and culture
 * already exist, and writes the file after first moving any existing file aside as a numbered
 * copy.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Threading;
using System.IO;
using Obbera.DataAccess.Interfaces;
using Obbera.Base;
using System.Data.Common;

namespace Obbera.DB
{
	/// <summary>
	/// All queries use GetTableName, so a subclass can point the same logic at another table.
	/// </summary>
	public class Report
    {
        IDatabase m_database;

        public Report(IDatabase database)
        {
            m_database = database;
        }


        public virtual string GetTableName()
        {
            return "REPORT";
        }

        /// <summary>
        /// The report table of the product: EasyClimate keeps its templates in its own table.
        /// </summary>
        public static Report ForProduct(IDatabase database, ProgramType programType)
        {
            // EasyClimate gets a ReportClimate; every other program type uses this class with the
            // REPORT table.
            return programType == ProgramType.EasyClimate ? new ReportClimate(database) : new Report(database);
        }

		/// <summary>
		/// avaible template names
		/// </summary>
		public FieldList AvailableTemplates()
		{
            // Builds the list in priority order: table rows of the current culture, then culture-0
            // rows and files only for names not yet present.
            Config cf = new Config(m_database);
            bool bIsObbera314 = cf.IsObbera314;
			FieldList templates = new FieldList();      // we return 2 fields: name and description
			int CultureId = Thread.CurrentThread.CurrentUICulture.LCID;
            string StrCurrentCultureId = CultureId.ToString();
            string strSelect = "SELECT TemplateName, Description FROM " +
                GetTableName() + " WHERE Culture = " + StrCurrentCultureId;
            string strSelectDefault = "SELECT TemplateName, Description FROM " +
                GetTableName() + " WHERE Culture = 0";
			// A database error while reading the culture rows yields null rather than a partial
			// list.
			int ReportCount = GetReportsFromDb(bIsObbera314, templates, strSelect);
			if (ReportCount < 0)
			{
				return null;
			}

            try
            {
                // The culture-neutral rows do not replace names already listed, so a
                // culture-specific description stays.
                DbCommand cmdDefault = m_database.Connection.CreateCommand();
                cmdDefault.CommandText = strSelectDefault;
                DbDataReader readerDefault = cmdDefault.ExecuteReader();
                while (readerDefault.Read())
                {
                    if (!readerDefault.GetString(0).StartsWith("Backup."))
                    {
                        string strTemplate = readerDefault.GetString(0);
                        // The description defaults to the template name and is replaced only when
                        // the column is not null.
                        string strDescription = readerDefault.GetString(0);
                        if (!readerDefault.IsDBNull(1))
                        {
                            strDescription = readerDefault.GetString(1);
                        }
                        if (!templates.IsAvailable(strTemplate))
                        {
                            templates.AddField(strTemplate, strDescription);
                        }

                    }
                }
                readerDefault.Close();
            }
            catch (DbException dbe)
            {
                m_database.ShowDBError(dbe);
                return null;
            }

            // With LCID 1033 this matches files like "R001033*.xml" in the database directory.
            string wildcardMeasure = "R" + Thread.CurrentThread.CurrentUICulture.LCID.ToString().PadLeft(6,'0') + "*.xml";

			string[] measureFiles = Directory.GetFiles(m_database.Directory, wildcardMeasure);

			// directory can contain measures for different languages (which have the same count of characters)
			foreach (string strMeasureFile in measureFiles)
			{
                // Names holding parentheses are the numbered copies WriteReport makes before
                // overwriting, so they are not listed.
                if (!strMeasureFile.Contains(")") && !strMeasureFile.Contains("(")) //ignore xml backups
                {
                    int TemplateLength = strMeasureFile.Length;
                    int TemplateNumber = 0;
                    try
                    {
                        // The 8 characters before ".xml" are the number: "...R00103300000012.xml"
                        // gives "00000012", so 12 and the name "MeasureData.12"; a file whose part
                        // is not numeric is skipped.
                        TemplateNumber = Convert.ToInt32(strMeasureFile.Substring(TemplateLength - 12, 8));
                    }
                    catch
                    {
                        continue;
                    }
                    if (!templates.IsAvailable("MeasureData." + TemplateNumber.ToString()))
                        templates.AddField("MeasureData." + TemplateNumber.ToString(), TemplateNumber.ToString());
                }
			}

            //######################################################################################
            //try to find XML-Templates in AHM-Folders (Dirty Hack for Obbera 410-1/2)
            foreach (string strMeasureFile in Directory.GetFiles(m_database.Directory, "R000000*.xml"))
            {
                if (!strMeasureFile.Contains(")") && !strMeasureFile.Contains("(")) //ignore xml backups
                {
                    int TemplateLength = strMeasureFile.Length;
                    int TemplateNumber = 0;
                    try
                    {
                        TemplateNumber = Convert.ToInt32(strMeasureFile.Substring(TemplateLength - 12, 8));
                    }
                    catch
                    {
                        continue;
                    }

                    // The culture-neutral R000000 files are added only when no entry of that name
                    // is listed yet.
                    string strMeasureDataTemplateName = "MeasureData." + TemplateNumber.ToString();
                    bool exist = false;
                    for (int i = 0; i < templates.Count; i++)
                        if (templates.GetFieldName(i) == strMeasureDataTemplateName)
                            exist = true;

                    //only add if MeasureData.xxx doesn't exist
                    if (exist == false)
                        templates.AddField(strMeasureDataTemplateName, TemplateNumber.ToString());
                }
            }
            //######################################################################################

			return templates;
		}

        /// <summary>
        /// Adds the current-culture rows to templates and returns how many were added, or -1 on a
        /// database error; MeasureData.100, .110 and .120 are left out unless the configuration is
        /// Obbera314, and Backup entries are always left out.
        /// </summary>
        int GetReportsFromDb(bool bIsObbera314 , FieldList templates, string strSelect)
        {
            int ReportCount = 0;
            try
            {
                DbCommand Cmd = m_database.Connection.CreateCommand();
                Cmd.CommandText = strSelect;
                DbDataReader Reader = Cmd.ExecuteReader();
                while (Reader.Read())
                {
                    string strTemplateName = Reader.GetString(0);
                    if (bIsObbera314 || ((strTemplateName != "MeasureData.100") &&
                        (strTemplateName != "MeasureData.110") &&
                        (strTemplateName != "MeasureData.120")))
                    {
                        if (!strTemplateName.StartsWith("Backup."))
                        {
                            if (Reader.IsDBNull(1))
                            {
                                templates.AddField(strTemplateName, Reader.GetString(0));
                            }
                            else
                            {
                                templates.AddField(strTemplateName, Reader.GetString(1));
                            }
                            ReportCount++;
                        }
                    }
                }
                Reader.Close();
            }
            catch (DbException dbe)
            {
                m_database.ShowDBError(dbe);
                return -1;
            }
            return ReportCount;
        }

		/// <summary>
		/// select templates which have a measure date
		/// </summary>
		public FieldList SavedTemplates()
		{
			// Lists only the saved Backup.* rows of the current culture, with the description
			// falling back to the name.
			FieldList templates = new FieldList(); // we return 2 fields: name and description
			
			string sqlStr = "SELECT TemplateName, Description FROM "
				+ GetTableName() + " WHERE TemplateName LIKE 'Backup.%' AND Culture = " + Thread.CurrentThread.CurrentUICulture.LCID.ToString();
			try
			{
                DbCommand Cmd = m_database.Connection.CreateCommand();
                Cmd.CommandText = sqlStr;
                DbDataReader Reader = Cmd.ExecuteReader();

                while (Reader.Read())
                {
                    if (Reader.IsDBNull(1))
                    {
                        templates.AddField(Reader.GetString(0), Reader.GetString(0));
                    }
                    else
                    {
                        templates.AddField(Reader.GetString(0), Reader.GetString(1));
                    }
                }
                Reader.Close();
            
			}
			catch (DbException dbe)
			{
				m_database.ShowDBError(dbe);
				return null;
			}

			return templates;
		}

		public void DeleteSavedTemplate(string strTemplate)
		{
			// The saved template is found by its description, not its name; when no row matches,
			// nothing is deleted.
			string strSelect = "SELECT TemplateName FROM "
				+ GetTableName() + " WHERE Description = '"+ strTemplate.Replace("'", "''") + "' AND Culture = " + Thread.CurrentThread.CurrentUICulture.LCID.ToString();

            DbCommand Cmd = m_database.Connection.CreateCommand();
            Cmd.CommandText = strSelect;
            string strTemplateName = (string)Cmd.ExecuteScalar();

			// remove template file
			if (strTemplateName == null) 
			{
				return;
			}
			// The number after "Backup." names the file, e.g. "Backup.7" becomes B + LCID padded
			// to six digits + "00000007.xml".
			strTemplateName = strTemplateName.Replace("Backup.", string.Empty);
            string Id = Thread.CurrentThread.CurrentUICulture.LCID.ToString();
			string strFileName = m_database.Directory + "\\B";
			strFileName += Id.PadLeft(6, '0');
            strFileName += strTemplateName.PadLeft(8, '0');
			strFileName += ".xml";
			File.Delete(strFileName);
				
			// The row is deleted only after the file deletion returned, and only for the same
			// name, description and culture.
			string strDelete = "DELETE FROM " + GetTableName() + " WHERE TemplateName = 'Backup."
                + strTemplateName.Replace("'", "''") + "' AND Description = '" + strTemplate.Replace("'", "''") + "' AND Culture = " + Thread.CurrentThread.CurrentUICulture.LCID.ToString();

            DbCommand CmdDel = m_database.Connection.CreateCommand();
            CmdDel.CommandText = strDelete;
            CmdDel.ExecuteNonQuery();
		}

        /// <summary>
        /// Gives the current-culture file path: "MeasureData.12" with LCID 1033 becomes
        /// "&lt;Directory&gt;\R00103300000012.xml"; a name without a dot has no split[1] and
        /// throws.
        /// </summary>
        public string GetReportFileName(string strReportName)
        {
            string Id = Thread.CurrentThread.CurrentUICulture.LCID.ToString();
            string[] split = strReportName.Split(new Char[] { '.' });
            string strFileName = m_database.Directory + "\\";
            // Prefixes other than Backup and MeasureData add no letter to the file name.
            if (split[0] == "Backup")
            {
                strFileName += "B";
            }
            if (split[0] == "MeasureData")
            {
                strFileName += "R";
            }
            strFileName += Id.PadLeft(6, '0');
            strFileName += split[1].PadLeft(8, '0');
            strFileName += ".xml";
            return strFileName;
        }

		/// <summary>
		/// Searches in order: current-culture file, neutral "000000" file, table row of the current
		/// culture, table row of culture 0; the first hit is returned.
		/// </summary>
		public string GetTemplate(string strTemplate)
		{
			string returnVal = null;
            string Id = Thread.CurrentThread.CurrentUICulture.LCID.ToString();
            string[] split = strTemplate.Split(new Char[] { '.' });
            string strFileName = m_database.Directory + "\\";
            string strFileName2 = strFileName;
            if (split[0] == "Backup")
            {
                strFileName += "B";
            }
            if (split[0] == "MeasureData")
            {
                strFileName += "R";
            }
            // Both paths share the directory and letter prefix and differ only in the six-digit
            // culture part.
            strFileName2 = strFileName;
            strFileName += Id.PadLeft(6, '0');
            strFileName += split[1].PadLeft(8, '0');
            strFileName += ".xml";
            strFileName2 += "000000";
            strFileName2 += split[1].PadLeft(8, '0');
            strFileName2 += ".xml";

            // file with actual language
            if (File.Exists(strFileName))
            {
                StreamReader sr = new StreamReader(strFileName);
                returnVal = sr.ReadToEnd();
                sr.Close();
                return returnVal;
            }

            // file with default language
            if (File.Exists(strFileName2))
            {
                StreamReader sr = new StreamReader(strFileName2);
                returnVal = sr.ReadToEnd();
                sr.Close();
                return returnVal;
            }

			// A failure in the current-culture query is ignored and the neutral query is tried;
			// only that one reports errors, and it returns null when no row exists.
			string strSelect = "SELECT TemplateXML FROM " + GetTableName()
				+ " WHERE TemplateName = '" + strTemplate.Replace("'", "''") + "' AND Culture = " + Id;
			string strSelectDefault = "SELECT TemplateXML FROM " + GetTableName()
				+ " WHERE TemplateName = '" + strTemplate.Replace("'", "''") + "' AND Culture = 0";
			try
			{
                DbCommand Cmd = m_database.Connection.CreateCommand();
                Cmd.CommandText = strSelect;
                returnVal = (string)Cmd.ExecuteScalar();
				if (returnVal != null) 
				{
					return returnVal;
				}
			}
			catch
			{
			}
			try
			{
                DbCommand CmdDef = m_database.Connection.CreateCommand();
                CmdDef.CommandText = strSelectDefault;
                returnVal = (string)CmdDef.ExecuteScalar();
			}
            catch (DbException dbe)
            {
                m_database.ShowDBError(dbe);
                return null;
            }

			return returnVal;
		}

		/// <summary>
		/// inserts template in database and file system
		/// </summary>
		/// <param name="template"> TemplateName in database </param>
		/// <param name="description">maybe null; if null value from file is taken </param>
		/// <param name="origFile">original file location </param>
		public bool ImportXmlReport(string template, string description, string origFile)
		{
			// Without a name or an existing source file nothing is imported.
			if(string.IsNullOrEmpty(template))
			{
				return false;
			}

			if(string.IsNullOrEmpty(origFile) || !File.Exists(origFile))
			{
				return false;
			}

			FieldList fields = new FieldList();
			fields.AddField("TemplateName", template);
            fields.AddField("Description", description);
			fields.AddField("Culture", Thread.CurrentThread.CurrentUICulture.LCID.ToString());

			// The row is saved with name, description and current culture; the file is copied only
			// when InsertUpdate returns 0.
			if(InsertUpdate(fields) == 0)
			{
				string filename = GetReportFileName(template);
				try
				{
					// The copy replaces whatever file InsertUpdate left at the template path; a
					// failed copy returns false after the row has already been written.
					System.IO.File.Copy(origFile, filename, true);
					return true;
				}
				catch(Exception)
				{
				}
			}
			return false;
		}

        /// <summary>
        /// The current-culture description is preferred; culture 0 is queried only when the first
        /// query returns no value.
        /// </summary>
        public string GetDescription(string strTemplate)
        {
            string returnVal = null;
            string strSelect = "SELECT Description FROM " + GetTableName()
                + " WHERE TemplateName = '" + strTemplate.Replace("'", "''") + "' AND Culture = "
                + Thread.CurrentThread.CurrentUICulture.LCID.ToString();
            try
            {
                DbCommand Cmd = m_database.Connection.CreateCommand();
                Cmd.CommandText = strSelect;
                returnVal = (string)Cmd.ExecuteScalar();
            }
            catch (DbException dbe)
            {
                m_database.ShowDBError(dbe);
                return null;
            }

            if (returnVal == null)
            {
                string strSelectDefault = "SELECT Description FROM " + GetTableName()
                    + " WHERE TemplateName = '" + strTemplate.Replace("'", "''") + "' AND Culture = 0";
                try
                {
                    DbCommand Cmd2 = m_database.Connection.CreateCommand();
                    Cmd2.CommandText = strSelectDefault;
                    returnVal = (string)Cmd2.ExecuteScalar();
                }
                catch (DbException dbe)
                {
                    m_database.ShowDBError(dbe);
                    return null;
                }
            }

            return returnVal;

        }

		public bool IsTemplateAvailable(string strTemplate)
		{
            // check if template can be found in file system first
            string Id = Thread.CurrentThread.CurrentUICulture.LCID.ToString();
            // Files are checked first, the current-culture name and then the "000000" one, before
            // the table is queried.
            string[] split = strTemplate.Split(new Char[] { '.' });
            string strFileName = m_database.Directory + "\\";
            string strFileName2 = strFileName;
            if (split[0] == "Backup")
            {
                strFileName += "B";
            }
            if (split[0] == "MeasureData")
            {
                strFileName += "R";
            }
            strFileName2 = strFileName;
            strFileName += Id.PadLeft(6, '0');
            strFileName += split[1].PadLeft(8, '0');
            strFileName += ".xml";
            strFileName2 += "000000";
            strFileName2 += split[1].PadLeft(8, '0');
            strFileName2 += ".xml";

            if (File.Exists(strFileName) == true)
            {
                return true;
            }
            if (File.Exists(strFileName2) == true)
            {
                return true;
            }

            string strSelect = "SELECT COUNT(*) FROM " + GetTableName()
                + " WHERE TemplateName = '" + strTemplate.Replace("'", "''") + "' AND Culture = " + Thread.CurrentThread.CurrentUICulture.LCID.ToString();
            string strSelectDefault = "SELECT COUNT(*) FROM " + GetTableName()
                + " WHERE TemplateName = '" + strTemplate.Replace("'", "''") + "' AND Culture = 0";
            try
            {
                DbCommand Cmd = m_database.Connection.CreateCommand();
                Cmd.CommandText = strSelect;
                Int32 count = (Int32)Cmd.ExecuteScalar();
                if (count == 0)
                {
                    DbCommand CmdDef = m_database.Connection.CreateCommand();
                    CmdDef.CommandText = strSelectDefault;
                    count = (Int32)CmdDef.ExecuteScalar();
                }
                // The table counts only when exactly one row matches; zero or several give false,
                // and any error also gives false.
                if (count != 1)
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

            return true;
		}

		/// <summary>
		/// write xml to db - if already exists -> update
		/// </summary>
		/// <param name="fields"></param>
		public DatabaseError InsertUpdate(FieldList fields)
		{
			// make a copy:
			FieldList alt = new FieldList();
			// The insert uses a copy with TemplateXML emptied, so the inserted row carries no XML
			// while WriteReport still gets the full fields.
			for (int i=0;i<fields.Count;i++)
			{
				string name = fields.GetFieldName(i);
				string val = fields.GetField(i);
				if(name == "TemplateXML")
				{
					val = string.Empty;
				}
				alt.AddField(name,val);
			}

			// create and execute query
			string strInsert = m_database.MakeInsert(GetTableName(), alt);
            // MakeInsert builds the statement from all fields of the copy; name and culture
            // together identify an existing row.
            DbCommand Cmd = m_database.Connection.CreateCommand();
            Cmd.CommandText = strInsert;

			try 
			{
                Cmd.ExecuteNonQuery();
                // The file is written only after the insert succeeded; a failure to write it gives
                // FileError with the row already inserted.
                if(!WriteReport(fields))
                {
                    return DatabaseError.FileError;
                }
            }
            catch (OleDbException ode)
            {
                // Dirty hack to determine 3022-unique constraint error
                int iErrorNumber = 9999;
                try
                {
                    // The OleDb error's SQLState is read as a number; any parsing failure leaves
                    // 9999, which is never treated as a duplicate.
                    iErrorNumber = Convert.ToInt32(ode.Errors[0].SQLState);
                }
                catch
                {
                }
                // 3022 is taken as a duplicate-key error, so the existing row is updated instead.
                if (iErrorNumber == 3022)
                {                  
                    return Update(fields);
                }
                m_database.ShowDBError(ode);
				return DatabaseError.GeneralError;
            }
            catch (System.Data.SqlClient.SqlException sqle)
            {
                //Hard-Coded: Error = System.Data.SqlClient.SqlError.#2627;
                if (sqle.Errors[0].Number == 2627)
                {
                    // 2627 is the SQL Server number for a duplicate key, so the existing row is
                    // updated instead.
                    return Update(fields);
                }             
                m_database.ShowDBError(sqle);
                return DatabaseError.GeneralError;
            }
            return DatabaseError.NoError;
		}

        private DatabaseError Update(FieldList fields)
        {
            // Overwrites the stored XML and the change time of the row with the same name and
            // culture, then rewrites the file.
            string strUpdate = "UPDATE " + GetTableName() + " SET TemplateXML = '"
                + fields.GetField("TemplateXML").Replace("'", "''") + "', ";


            // update
            strUpdate += "LastChange = " + m_database.CurrentTimestamp;

            strUpdate += " WHERE TemplateName = '" + fields.GetField("TemplateName").Replace("'", "''") + "' AND Culture = " +
                fields.GetField("Culture");
            DbCommand Cmd = m_database.Connection.CreateCommand();
            Cmd.CommandText = strUpdate;
            try
            {
                Cmd.ExecuteNonQuery();
            }
            catch (DbException dbe)
            {
                m_database.ShowDBError(dbe);
                return DatabaseError.GeneralError;
            }
            if (!WriteReport(fields))
            {
                return DatabaseError.FileError;
            }

            return DatabaseError.NoError;

        }

		public bool Delete(string strTemplateName)
		{
			// A nonzero result from Delete is taken as failure, and the file is left in place.
			if(m_database.Delete(GetTableName(), "TemplateName", strTemplateName) != 0)
			{
				return false;
			}

			try
			{
                // Only the current-culture file is deleted; neutral "000000" files and numbered
                // copies remain.
                string strFileName = m_database.Directory + "\\";
                string[] split = strTemplateName.Split(new Char[] { '.' });
                string Id = Thread.CurrentThread.CurrentUICulture.LCID.ToString();
                if (split[0] == "Backup")
                {
                    strFileName += "B";
                }
                if (split[0] == "MeasureData")
                {
                    strFileName += "R";
                }
                strFileName += Id.PadLeft(6, '0');
                strFileName += split[1].PadLeft(8, '0');
                strFileName += ".xml";
                File.Delete(strFileName);
			}
			catch
			{
				return false;
			}

			return true;
		}

		public bool UpdateDescription(string strTemplateName, string strDescription)
		{
			// No culture is given, so every culture's row with this name gets the new description.
			string strSql = "UPDATE " + GetTableName() + " SET DESCRIPTION = '" + 
				strDescription.Replace("'","''") + "', LastChange = " + m_database.CurrentTimestamp + 
				" WHERE TEMPLATENAME = '" + strTemplateName.Replace("'","''") + "'";
            DbCommand Cmd = m_database.Connection.CreateCommand();
            Cmd.CommandText = strSql;
            try
            {
                Cmd.ExecuteNonQuery();
            }
            catch (DbException dbe)
            {
                m_database.ShowDBError(dbe);
                return false;
            }

			return true;
		}

        /// <summary>
        /// The path is built from the Culture field, not the thread's current culture.
        /// </summary>
        private bool WriteReport(FieldList fields)
        {
            string strTemplateName = fields.GetField("TemplateName");
            string Id = fields.GetField("Culture");
            string strTemplate = fields.GetField("TemplateXML");
            string[] split = strTemplateName.Split(new Char[] { '.' });
            string strFileName = m_database.Directory + "\\";
            if (split[0] == "Backup")
            {
                strFileName += "B";
            }
            if (split[0] == "MeasureData")
            {
                strFileName += "R";
            }
            strFileName += Id.PadLeft(6, '0');
            strFileName += split[1].PadLeft(8, '0');
            strFileName += ".xml";

            // An existing file is kept by moving it to the first free numbered name: "X.xml"
            // becomes "X(1).xml", or "X(2).xml" when that exists.
            if (File.Exists(strFileName))
            {
                int i = 1;
                string backupFilename;
                do
                {
                    backupFilename = strFileName.Replace(".xml", "(" + i.ToString() + ").xml");
                    i++;
                } while (File.Exists(backupFilename));
                File.Move(strFileName, backupFilename);
            }

            // A write failure is reported as false; by then any old file has already been moved to
            // its numbered copy.
            try
            {
                StreamWriter sw = new StreamWriter(strFileName);
                sw.Write(strTemplate);
                sw.Close();
            }
            catch
            {
                return false;
            }

            return true;
        }
	}
}
