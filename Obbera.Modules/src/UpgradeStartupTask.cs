/*
 * Brings the archive database up to the running program version at startup, doing the work once
 * per version change. Run compares the entry assembly's file version with the ActualVersion value
 * kept in machine config and returns at once when they match. Otherwise it clears the
 * update-available home texts, lets a PersistencyManager set up the framework archive tables,
 * applies fixes chosen by program type, adds the archive root node when no stored data exists,
 * migrates customers from 1.x or 2.x archives and finally stamps the new version. For the Unknown
 * program type, UpdateTablesFromResources turns resource entries into add-column, insert and
 * update tasks grouped by table and column, then runs them on one connection in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbera.DataAccess.Interfaces;
using Obbera.Base;
using System.Data;
using System.Data.Common;
using Obbera.DB;
using System.Windows.Controls;
using Obbera.Framework.Archive.DA.OleDb;
using Obbera.BusinessObjects.Archive;
using Obbera.Base.StructureDescription;
using System.Reflection;
using Obbera.DB.Upgrade;
using System.Resources;
using System.Globalization;
using System.Diagnostics;


namespace Obbera.Modules
{
    public class UpgradeStartupTask : IStartupTask
    {
        private readonly IDatabase _db;
        private readonly Config _config;
        /// <summary>
        /// Built from the same connection string as _db; every statement this task runs itself,
        /// plus the customer migration, goes through it.
        /// </summary>
        private AccessDatabase _dbAccess;
        /// <summary>
        /// Filled only by MigrateData; Run stores it plus one as the next measurement counter.
        /// </summary>
        private int _largestMeasurementId;
        private readonly ProgramType _progType;
        private readonly IStructureDescription _structureDescription;

        /// <summary>
        /// The description converter is handed to Converter before any table work, and Config and
        /// the access helper are created against the injected database.
        /// </summary>
        public UpgradeStartupTask(IProgramTypeProvider progProvider, IDatabase db, IStructureDescription structureDescription, IDescriptionConverter descriptionConverter)
       {
          _progType = progProvider.ProgramType;
          _db = db;
           _structureDescription = structureDescription;
           Converter.SetConverter(descriptionConverter);

           _config = new Config(db);
           _dbAccess = new AccessDatabase(_db.ConnectionString);
       }

       public void Run()
       {
           FileVersionInfo info = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location);
           string actualVersion = string.Format("{0}.{1}.{2}.{3}", info.FileMajorPart, info.FileMinorPart,info.FileBuildPart,info.FilePrivatePart);
           // When no version is stored, the default is returned; it has no dots, so it cannot
           // equal the formatted version and the upgrade path runs.
           string archiveVersion = _config.getValueMachine("ActualVersion",string.Empty);
           if (actualVersion == archiveVersion)
           {
               return;
           }
            // reset "New version available" flag
           ResetUpdateAvailableMessage();
           // Create Tables which are mandatory for the archive framework which are not defined by the application
           var pm = CreateFrameworkTables(_structureDescription);
           // Only EasyClimate and Unknown do extra work here; the other program types pass through
           // unchanged.
           switch (_progType)
           {

               case ProgramType.EasyClimate:
                   // A DbException from this statement is ignored so a layout without the column
                   // does not stop the upgrade; other exception types still propagate.
                   _dbAccess.WithConnection(c =>
                                                {
                                                    using (IDbCommand cmd = c.CreateCommand())
                                                    {
                                                        cmd.CommandType = CommandType.Text;
                                                        cmd.CommandText =
                                                            "update A_MeasureSite set A_MeasureSitesYearOfManufacture = 1900 where  A_MeasureSitesYearOfManufacture is null";
                                                        // only measure sites of the default layout have this column
                                                        try
                                                        {
                                                            cmd.ExecuteNonQuery();
                                                        }
                                                        catch (DbException)
                                                        { }
                                                    }
                                                });
                   break;
               case ProgramType.EasyEnergy:
                   break;
               case ProgramType.SmartZone:
                   break;
               case ProgramType.EasyZone:
                   break;
               case ProgramType.PersonalBalance:
                   break;
               case ProgramType.Unknown:
                   // Resource-driven schema and data changes run only for the Unknown program
                   // type.
                   UpdateTablesFromResources();
                   break;
               default: break;
           }
           // insert the root node, unless its table holds one already
           if (!pm.StoredDataExists)
           {
               InsertRootNode();
           }
           // migrate V1/V2 data to the new customer structure
           if (archiveVersion.StartsWith("1.") || archiveVersion.StartsWith("2."))
          {
               // Migration runs only when the stored version starts with "1." or "2."; a database
               // with no stored version has neither prefix and skips it.
               MigrateData();
               // The next measurement number continues after the largest migrated id, e.g. 57
               // gives 58.
               _config.MeasurementCounter = _largestMeasurementId + 1;
            }
           // Written last, so if any earlier step throws, the stored version stays old and every
           // step before this one runs again at the next start.
           _config.setValueMachine("ActualVersion",actualVersion);
           //write the isUpdateavailable as false if the Database is updated
           _config.IsUpdateAvailable = false; 
        }


        /// <summary>
        /// Runs before any table work, so the message texts are cleared even when a later step
        /// fails.
        /// </summary>
        private void ResetUpdateAvailableMessage()
        {
            // This method resets the home parameter which are related to new update available
            // message bar
            _config.setValue("HomeLink", "");
            _config.setValue("HomeText1", "");
            _config.setValue("HomeText2", "");
            _config.setValue("HomeText3", "");
            _config.setValue("IsUpdateAvailable", "");
        }


        /// <summary>
        /// This method calculates the update/insert statements which are defined in the resources file Obbera.Modules.EasyClimateUpdateStrings
        /// </summary>
        private void UpdateTablesFromResources()
        {
            // Each dictionary is keyed by TABLE_COLUMN, so several resource entries for the same
            // table and column build up one task, e.g. UPDATE_T_C_WHERE and UPDATE_T_C_VALUE both
            // fill the task under key T_C.
            Dictionary<string, DBUpdateTask> updateList = new Dictionary<string, DBUpdateTask>();
            Dictionary<string, DbInsertTask> insertList = new Dictionary<string, DbInsertTask>();
            Dictionary<string, DBAddColumnTask> addList = new Dictionary<string, DBAddColumnTask>();
            ResourceManager UpdateResourceManager = new ResourceManager("Obbera.Modules.EasyClimateUpdateStrings", Assembly.GetExecutingAssembly());
            // The two true arguments create the set if needed and fall back to parent cultures
            // when the current UI culture has no resources.
            ResourceSet resourceSet = UpdateResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true);
            foreach (System.Collections.DictionaryEntry entry in resourceSet)
            {
                // Upper-casing makes the marker matches below case-insensitive, and table and
                // column names reach the SQL in upper case.
                string resourceKey = (entry.Key as string).ToUpperInvariant();
                object resourceValue = entry.Value;
                // retrieve string resources for updating a table
                // Table needs not be prefixed with A_ because it's not allowed to use an "_" in 
                // resource names.
              
                if (resourceKey.Contains("UPDATE_") && resourceValue is string)
                {
                    // Markers are found with Contains in the order UPDATE_, INSERT_, ADD_, so the
                    // first match in that order decides the kind wherever the marker sits in the
                    // key.
                    string[] splitted;
                    // parsing the strings name should result in table, column name and selection criteria
                    if (resourceKey.Contains("A_"))
                    {
                        // The A segment is merged with the table name, so indices 1 to 3 hold
                        // table, column and selector, as in the plain split.
                        splitted = Split_A_Tables(resourceKey);
                    }
                    else
                    {
                        // Plain split, e.g. UPDATE_T_C_WHERE gives UPDATE, T, C, WHERE.
                        splitted = resourceKey.Split('_');
                    }
                    // Keys with fewer than four parts have no selector and are skipped; parts
                    // after the fourth are ignored.
                    if (splitted.Length >= 4)
                    {
                        string tname = splitted[1];
                        string colname = splitted[2];
                        DBUpdateTask task = null;
                        string key = tname + "_" + colname;

                        if (updateList.ContainsKey(key))
                        {
                            task = updateList[key];
                        }
                        else
                        {
                            task = new DBUpdateTask();
                            task.TableName = tname;
                        }
                        // The fourth part picks the task property the value fills; an unknown
                        // selector still registers the task under its key.
                        switch (splitted[3])
                        {
                            case "FIELDNAME":
                                task.ColumnName = resourceValue as string;
                                break;
                            case "WHERE":
                                task.Where = resourceValue as string;
                                break;
                            case "VALUE":
                                task.Value = resourceValue as string;
                                break;
                            default:
                                break;
                        }

                        updateList[key] = task;
                    }
                 // retrieve string resources for inserting into a table
                  // Table needs not be prefixed with A_ because it's not allowed to use an "_" in 
                  // resource names.
                }else if (resourceKey.Contains("INSERT_") && resourceValue is string)
                {
                    string[] splitted;
                    if (resourceKey.Contains("A_"))
                    {
                        splitted = Split_A_Tables(resourceKey);
                    }
                    else
                    {
                        splitted = resourceKey.Split('_');
                    }

                    // parsing the strings name should result in table, column name and selection criteria
                    if (splitted.Length >= 3)
                    {
                        // No selector is needed here, so three parts suffice; the third part only
                        // groups values into one task per table.
                        string tname = splitted[1];
                        string colname = splitted[2];
                        DbInsertTask task = null;
                        string key = tname + "_" + colname;

                        if (insertList.ContainsKey(key))
                        {
                            task = insertList[key];
                        }
                        else
                        {
                            task = new DbInsertTask(tname);
                        }
                        // Each matching resource value is passed to ParseOneFieldValue on the
                        // shared task for its table and key.
                        task.ParseOneFieldValue(resourceValue as string);

                        insertList[key] = task;
                    }
                   // retrieve string resources for adding a column into a table.
                // Table needs not be prefixed with A_ because it's not allowed to use an "_" in 
                // resource names.
                    }else if (resourceKey.Contains("ADD_") && resourceValue is string)
                    {
                        string[] splitted;
                        // parsing the strings name should result in table, column name and selection criteria
                        if (resourceKey.Contains("A_"))
                        {
                            splitted = Split_A_Tables(resourceKey);
                        }
                        else
                        {
                            splitted = resourceKey.Split('_');
                        }
                        if (splitted.Length >= 4)
                        {
                            string tname = splitted[1];
                            string colname = splitted[2];
                            DBAddColumnTask task = null;
                            string key = tname + "_" + colname;

                            if (addList.ContainsKey(key))
                            {
                                task = addList[key];
                            }
                            else
                            {
                                task = new DBAddColumnTask();
                                task.TableName = tname;
                            }
                            // FIELDNAME sets the column name and TYPE sets the SQL type text; both
                            // must be present for the column to be added.
                            switch (splitted[3])
                            {
                                case "FIELDNAME":
                                    task.ColumnName = resourceValue as string;
                                    break;
                                case "TYPE":
                                    task.Type = resourceValue as string;
                                    break;
                                default:
                                    break;
                            }

                            addList[key] = task;
                        }
                    }
                }

            // Columns are added before inserts and updates run, because those statements may refer
            // to a column added here.
            _dbAccess.WithConnection(c =>
            {
                ProcessAddColumns(addList, c);
                ProcessInserts(insertList, c);
                ProcessUpdates(updateList, c);
              
            });
        }

        /// <summary>
        /// Example: UPDATE_A_SITE_NAME_WHERE splits into UPDATE, A, SITE, NAME, WHERE and comes
        /// back as UPDATE, A_SITE, NAME, WHERE and an empty last part.
        /// </summary>
        private static string[] Split_A_Tables(string key)
        {
            // Table needs not be prefixed with A_ because it's not allowed to use an "_" in 
            // resource names.
            string[] splitted = key.Split('_');
            bool isA = false;
            for (int i = 0; i < splitted.Length-1; i++)
            {
                if (splitted[i].Equals("A"))
                {
                    // Each part after the A segment then moves one place left to fill the slot the
                    // table name was merged from.
                    splitted[i] = "A_" + splitted[i + 1];
                    isA = true;
                }
                else if (isA)
                {
                    splitted[i] = splitted[i + 1];
                }
            }
            // After the shift, the last part repeats the one before it, so it is blanked; the
            // array length does not change.
            splitted[splitted.Length-1] = string.Empty;
            return splitted;
        }

        private static void ProcessUpdates(Dictionary<string, DBUpdateTask> updateList, IDbConnection c)
        {
            foreach (DBUpdateTask update in updateList.Values)
            {
                if (string.IsNullOrWhiteSpace(update.TableName) ||
                    string.IsNullOrWhiteSpace(update.Where) ||
                    string.IsNullOrWhiteSpace(update.ColumnName)
                    )
                {
                    continue;
                }
                using (IDbCommand cmd = c.CreateCommand())
                {
                    // A failing update is rethrown, whereas add-column and insert failures are
                    // ignored.
                    try
                    {
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.CommandText = string.Format("UPDATE {0} set {1}=@p1 WHERE {2}", update.TableName, update.ColumnName, update.Where);
                        var p1 = cmd.CreateParameter();
                        p1.ParameterName = "p1";
                        p1.Value = update.Value;
                        cmd.Parameters.Add(p1);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception)
                    { throw; }
                }
            }
        }

        /// <summary>
        /// Each complete task becomes one ALTER TABLE ADD COLUMN statement; any failure, e.g. a
        /// column that already exists, is swallowed, so the step can repeat.
        /// </summary>
        private static void ProcessAddColumns(Dictionary<string, DBAddColumnTask> updateList, IDbConnection c)
        {
            foreach (DBAddColumnTask add in updateList.Values)
            {
                if (string.IsNullOrWhiteSpace(add.TableName) ||
                    string.IsNullOrWhiteSpace(add.Type) ||
                    string.IsNullOrWhiteSpace(add.ColumnName)
                    )
                {
                    continue;
                }
                using (IDbCommand cmd = c.CreateCommand())
                {
                    try
                    {
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.CommandText = string.Format("ALTER TABLE {0} ADD COLUMN {1} {2}", add.TableName, add.ColumnName,add.Type);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception)
                    { }
                }
            }
        }

        /// <summary>
        /// Runs the task's own InsertStatement text; tasks with no table or no field values are
        /// skipped, and failing inserts are ignored.
        /// </summary>
        private static void ProcessInserts(Dictionary<string, DbInsertTask> insertList, IDbConnection c)
        {
            foreach (DbInsertTask insert in insertList.Values)
            {
                if (string.IsNullOrWhiteSpace(insert.TableName) ||
                    insert.DictFieldToValue.Count <= 0)
                {
                    continue;
                }
                using (IDbCommand cmd = c.CreateCommand())
                {
                    try
                    {
                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.CommandText = insert.InsertStatement;
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception)
                    { }
                }
            }
        }


        /// <summary>
        /// The root row has ID "0", a null PARENTID, and the localized Archive.Text resource as its
        /// name.
        /// </summary>
        private void InsertRootNode()
        {
            string firstNode = Localize.GetText(ResourceHandler.GetResourceManager(),"Archive.Text");
            _dbAccess.Insert(ins =>
            {
                ins.Table("A_ARCHIVEPC");
                ins.InsertValues(new Dictionary<string, object>() { { "ID", "0" }, { "PARENTID", null }, { "NAME", firstNode } });
            });
        }

        /// <summary>
        /// The loader and the migrator share the same access helper; the largest measurement id is
        /// read after the migration finishes.
        /// </summary>
        private void MigrateData()
       {
          var loader = new V1AndV2CustomerLoader(_dbAccess);
          var customerMigrator = new CustomerMigration(_dbAccess, loader);
           customerMigrator.Run();
          _largestMeasurementId = customerMigrator.LargestMeasurementId;
       }

       /// <summary>
       /// Builds the framework part of the archive tree from the application structure and
       /// initializes a manager over it; Run reads its StoredDataExists to decide on the root node.
       /// </summary>
       private PersistencyManager CreateFrameworkTables(IStructureDescription desc)
       {
          ObberaArchiveTreeDescription archiveTreeDescription = new ObberaArchiveTreeDescription(desc);
          var pm = new PersistencyManager(_db.ConnectionString, archiveTreeDescription.FrameworkArchiveTreeDescription.Data);
          pm.Initialize();
          return pm;
       }
    }
}
