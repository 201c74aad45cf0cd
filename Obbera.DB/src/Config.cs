/*
 * Stores and reads application settings as key/value text rows, with short values in the CONFIG
 * table and long text in CONFIGLONG, through the OLE DB connection of the injected database.
 * Values live in two scopes: shared keys written as given, and per-user keys formed by prefixing
 * the key with the computer name and Windows user name. getValue and getValueLong try the per-user
 * row first and fall back to the shared one, while the Machine variants read and write only the
 * exact key. Every write updates an existing row and inserts a new one, with a fresh replication
 * id, when no row changed. The typed properties below are thin wrappers that each choose a key, a
 * default, a scope and a text format such as "True"/"False", invariant dates or comma-separated
 * colour parts, and some clamp or validate what they read.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using System.IO;
using System.Globalization;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using Common.Logging;
using Obbera.Base;
using Obbera.Library.Measurement;
using Obbera.DataAccess.Interfaces;

namespace Obbera.DB
{
    /// <summary>
    /// A property's scope is set only by which helper it calls: getValue/setValue make it per-user
    /// with a shared fallback, while getValueMachine/setValueMachine make it shared by everyone
    /// using the same database.
    /// </summary>
    public class Config : ILicenseRelatedConfig, IDeviceReadConfig, IDemoInstrumentAvailable, IMeasureTypesConfig, IKeyValueStore, IUnitConfig
    {
        /// <summary>
        /// One logger for all instances; only getValueMachine, getValueLongMachine, setValueMachine
        /// and setValueLongMachine write to it, and the getValue/getValueLong fallbacks swallow
        /// their errors without logging.
        /// </summary>
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Source of the connection every query creates its command from, and of Directory and
        /// DataFolder for path defaults; it is also handed to Customer and HeatingSystem for the
        /// numeric-id checks.
        /// </summary>
        private IDatabase _database;
        /// <summary>
        /// Prefix for per-user keys, ending in a dot, so that for computer "LAB2" and user "tech"
        /// the key "MainWindow.PosX" is stored as "LAB2.tech.MainWindow.PosX".
        /// </summary>
        private string _strUser;

        //Constructor
        public Config(IDatabase database)
        {
            // Zuweisung übernehmen
            _database = database;
            // Taken from Windows Forms SystemInformation once, so the same user on two computers,
            // or two users on one computer, each address their own set of per-user rows.
            _strUser = SystemInformation.ComputerName + "." + SystemInformation.UserName + ".";
        }

        /// <summary>
        /// Reading a user defined key from the database, or the default value, if key
        /// does not exist.
        /// </summary>
        /// <param name="strKey">the key to retrieve the value.</param>
        /// <param name="strDefault">default, if the key does not exist.</param>
        /// <returns>the value of the key.</returns>
        public string getValue(string strKey, string strDefault)
        {
            // Wert eines Keys lesen
            try
            {
                //first, let's give priority for the userkey
                using (DbCommand command = _database.Connection.CreateCommand())
                {
                    // Inside this try, this exception and any query failure are swallowed by the
                    // empty catch, so the lookup goes on to the shared key and at worst ends at
                    // the default.
                    if (command.Connection == null) throw new ApplicationException("not connected to database");
                    // OLE DB binds parameters by their position in the Parameters collection, so
                    // the single parameter fills the single placeholder whatever its name.
                    command.CommandText = "SELECT ConfigValue FROM CONFIG WHERE ConfigKey = @p1";
                    OleDbParameter paramKey = new OleDbParameter("@p1", OleDbType.VarWChar);
                    // First stage: the per-user row, e.g. "MainWindow.PosX" is looked up as
                    // "<computer>.<user>.MainWindow.PosX".
                    paramKey.Value = _strUser + strKey;
                    command.Parameters.Add(paramKey);
                    // ExecuteScalar yields null when no row matches, and casting a NULL column
                    // value to string throws; both cases continue with the shared lookup below.
                    string retValue = (string)command.ExecuteScalar();
                    // A per-user value wins even when it is an empty string; only a missing row or
                    // a failure falls through.
                    if (retValue != null) return retValue;
                }
            }
            catch
            {
            }

            // Second stage, reached when the per-user lookup found nothing or failed: the same
            // query on the unprefixed key, which setValue and setValueMachine also write.
            try
            {
                using (DbCommand command = _database.Connection.CreateCommand())
                {
                    // As in the first stage, this exception is caught below and turns into the
                    // default value.
                    if (command.Connection == null) throw new ApplicationException("not connected to database");
                    command.CommandText = "SELECT ConfigValue FROM CONFIG WHERE ConfigKey = @p1";
                    OleDbParameter paramKey = new OleDbParameter("@p1", OleDbType.VarWChar);
                    // Unprefixed key, shared by every computer and user on this database.
                    paramKey.Value = strKey;
                    command.Parameters.Add(paramKey);
                    string retValue = (string)command.ExecuteScalar();
                    // An empty string found here is still returned; strDefault is used only for a
                    // missing row or a failure.
                    if (retValue != null) return retValue;
                }

            }
            catch
            {
            }

            // Default Wert zurückliefern
            return strDefault;
        }

        /// <summary>
        /// Reading a user defined key from the database, or the default value, if key
        /// does not exist.
        /// </summary>
        /// <param name="strKey">the key to retrieve the value.</param>
        /// <param name="strDefault">default, if the key does not exist.</param>
        /// <returns>the value of the key.</returns>
        public string getValueLong(string strKey, string strDefault)
        {
            // Wert eines Keys lesen
            try
            {
                //first, let's give priority for the userkey
                using (DbCommand command = _database.Connection.CreateCommand())
                {
                    // Same swallowing as in getValue: a missing connection or a failed query only
                    // moves on to the next stage.
                    if (command.Connection == null) throw new ApplicationException("not connected to database");
                    // Same two-stage lookup as getValue, but on CONFIGLONG, the table written by
                    // setValueLong and setValueLongMachine and scanned by GetAdditionalColumns.
                    command.CommandText = "SELECT ConfigValue FROM CONFIGLONG WHERE ConfigKey = @p1";
                    OleDbParameter paramKey = new OleDbParameter("@p1", OleDbType.VarWChar);
                    // Per-user key first, built from the same prefix as in getValue.
                    paramKey.Value = _strUser + strKey;
                    command.Parameters.Add(paramKey);
                    string retValue = (string)command.ExecuteScalar();
                    if (retValue != null) return retValue;
                }
            }
            catch
            {
            }

            // Fallback to the shared CONFIGLONG row when no per-user row exists or reading it
            // failed.
            try
            {
                using (DbCommand command = _database.Connection.CreateCommand())
                {
                    if (command.Connection == null) throw new ApplicationException("not connected to database");
                    command.CommandText = "SELECT ConfigValue FROM CONFIGLONG WHERE ConfigKey = @p1";
                    OleDbParameter paramKey = new OleDbParameter("@p1", OleDbType.VarWChar);
                    // Exact key with no prefix, the form setValueLong writes first.
                    paramKey.Value = strKey;
                    command.Parameters.Add(paramKey);
                    // A NULL ConfigValue makes this cast throw, which the empty catch turns into
                    // strDefault.
                    string retValue = (string)command.ExecuteScalar();
                    if (retValue != null) return retValue;
                }
            }
            catch
            {
            }

            // Default Wert zurückliefern
            return strDefault;
        }

        /// <summary>
        /// Sets a key value, updated if it exists, or created.
        /// </summary>
        /// <param name="strKey">the key</param>
        /// <param name="strValue">the value</param>
        /// <returns>1 if a value could not be written.
        /// 0 if everything is Ok.
        /// </returns>
        public int setValue(string strKey, string strValue)
        {
            // The shared key is written first and the per-user key second; if the shared write
            // reports 1, the per-user row is not touched. E.g. setValue("UserColor","0,0,255")
            // updates both "UserColor" and "<prefix>UserColor", so users without their own row
            // also see the new value through getValue's fallback.
            if(setValueMachine(strKey, strValue) != 0) return 1;
            // The per-user write decides the final result, so 0 means both rows were written.
            return setValueMachine(_strUser + strKey, strValue);
        }

        /// <summary>
        /// Sets a key with a lot of text
        /// </summary>
        public int setValueLong(string strKey, string strValue)
        {
            // Wenn keine Daten gesetzt
            if (strValue == null) return 0;

            // Same order as setValue: the shared CONFIGLONG row first, then the per-user one. A
            // null value has already returned 0 above without writing anything.
            if (setValueLongMachine(strKey, strValue) != 0) return 1;
            return setValueLongMachine(_strUser + strKey, strValue);
        }

        /// <summary>
        /// Reads only the exact key from CONFIG, with no per-user prefix and no fallback. Unlike
        /// getValue, a missing connection throws to the caller instead of yielding the default,
        /// while a query failure is logged and mapped to the default.
        /// </summary>
        public string getValueMachine(string strKey, string strDefault)
        {
            // read the key from the database
            using (DbCommand command = _database.Connection.CreateCommand())
            {
                // This check is outside any try, so typed properties that call getValueMachine
                // pass the ApplicationException on to their callers.
                if (command.Connection == null) throw new ApplicationException("not connected to database");
                command.CommandText = "SELECT ConfigValue FROM CONFIG WHERE ConfigKey = @p1";

                // Single positional parameter for the key; OLE DB ignores the name when binding.
                OleDbParameter paramKey = new OleDbParameter("@p1", OleDbType.VarWChar);
                paramKey.Value = strKey;
                command.Parameters.Add(paramKey);

                // Starts as null so that a failed query, caught below, ends in the default.
                string retValue = null;
                try
                {
                    // A NULL ConfigValue makes this cast throw an InvalidCastException, which is
                    // logged like any other failure and also ends in the default.
                    retValue = (string) command.ExecuteScalar();
                }
                catch (Exception e)
                {
                    // Logged at Info level only, so a missing table or a type problem shows up as
                    // a default value rather than as an error.
                    Log.Info("retrieving configlog " + strKey + " failed. Returning default value" + strDefault);
                    Log.Info(Format.Exception(e));
                }

                // Null covers both a missing row and a failed read; an empty string stored in the
                // row is returned unchanged.
                if(retValue == null) return strDefault;
                return retValue;
            }
        }

        /// <summary>
        /// CONFIGLONG counterpart of getValueMachine, with the same rules: the exact key only, a
        /// throw on a missing connection, and the default on a missing row or a failed query.
        /// </summary>
        public string getValueLongMachine(string strKey, string strDefault)
        {
            // read the key from the database
            using (DbCommand command = _database.Connection.CreateCommand())
            {
                // Thrown outside the try, as in getValueMachine.
                if (command.Connection == null) throw new ApplicationException("not connected to database");
                command.CommandText = "SELECT ConfigValue FROM CONFIGLONG WHERE ConfigKey = @p1";
                OleDbParameter paramKey = new OleDbParameter("@p1", OleDbType.VarWChar);
                paramKey.Value = strKey;
                command.Parameters.Add(paramKey);
                // Stays null if ExecuteScalar throws, which leads to the default below.
                string retValue = null;
                try
                {
                    retValue = (string)command.ExecuteScalar();
                }
                catch (Exception e)
                {
                    // Same log text as getValueMachine, so the two tables cannot be told apart
                    // from this message alone.
                    Log.Info("retrieving configlog " + strKey + " failed. Returning default value" + strDefault);
                    Log.Info(Format.Exception(e));
                }

                // A missing row or a failed read gives strDefault.
                if (retValue == null) return strDefault;
                return retValue;
            }
        }

        /// <summary>
        /// Sets a key value, updated if it exists, or created in the default machine-dependent library.
        /// </summary>
        /// <param name="strKey">the key</param>
        /// <param name="strValue">the value</param>
        /// <returns>1 if the value could not be written.
        /// 0 if everything is Ok.
        /// </returns>
        public int setValueMachine(string strKey, string strValue)
        {
            // update the key in the database
            if(_database.Connection == null) throw new ApplicationException("not connected to database");
            // Update first, insert only when no row changed, so each key has one row as long as
            // every write goes through here.
            using (DbCommand command = _database.Connection.CreateCommand())
            {
                // Reached only when the connection exists; an exception here or above is thrown,
                // not turned into a return value of 1.
                if (command.Connection == null) throw new ApplicationException("not connected to database");
                // LastChange is set to the current UTC time on every update, whether or not the
                // value actually changes.
                command.CommandText = "UPDATE Config SET ConfigValue=@p1, LastChange=@p2 WHERE ConfigKey=@p3";
                OleDbParameter paramValue = new OleDbParameter("@p1", OleDbType.VarWChar);
                OleDbParameter paramLastChange = new OleDbParameter("@p2", OleDbType.Date);
                OleDbParameter paramKey = new OleDbParameter("@p3", OleDbType.VarWChar);
                paramValue.Value = strValue;
                // Parameters are added in placeholder order (value, time, key), and this order is
                // what OLE DB uses to bind them.
                command.Parameters.Add(paramValue);
                paramLastChange.Value = DateTime.UtcNow;
                command.Parameters.Add(paramLastChange);
                paramKey.Value = strKey;
                command.Parameters.Add(paramKey);
                try
                {
                    // update the key in the database, or insert a new one, if not existing before
                    if (command.ExecuteNonQuery() == 0)
                    {
                        // insert new key
                        using (DbCommand command2 = _database.Connection.CreateCommand())
                        {
                            // Runs only when the UPDATE touched zero rows, i.e. the key did not
                            // exist yet. The four parameters are added in column order, and OLE DB
                            // binds them by that order, not by their names.
                            command2.CommandText = "INSERT INTO Config( ConfigKey, ConfigValue, LastChange, ReplikID) Values( @q1, @q2, @q3, @q4 )";
                            OleDbParameter paramKey2 = new OleDbParameter("@q1", OleDbType.VarWChar);
                            paramKey2.Value = strKey;
                            command2.Parameters.Add(paramKey2);
                            OleDbParameter paramValue2 = new OleDbParameter("@q2", OleDbType.VarWChar);
                            paramValue2.Value = strValue;
                            command2.Parameters.Add(paramValue2);
                            OleDbParameter paramLastChange2 = new OleDbParameter("@q3", OleDbType.Date);
                            // A second UtcNow read, so the inserted LastChange may differ by a few
                            // ticks from the one prepared for the update.
                            paramLastChange2.Value = DateTime.UtcNow;
                            command2.Parameters.Add(paramLastChange2);
                            OleDbParameter paramReplikID2 = new OleDbParameter("@q3", OleDbType.VarWChar);
                            // Each inserted row gets a new replication id; updates keep the id the
                            // row already had.
                            paramReplikID2.Value = Replication.NextReplikID();
                            command2.Parameters.Add(paramReplikID2);
                            // The inserted row count is not checked; only an exception counts as a
                            // failure.
                            command2.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Only the exception message is logged; the stack trace is not.
                    Log.Error("setValueMachine TRY/CATCH " + exc.Message);
                    // Any failure of the update or the insert, such as a lock or a type error, is
                    // reported to setValue and the typed setters as 1.
                    return 1;
                }

            }
            // 0 means the update or the insert ran without an exception.
            return 0;
        }

        /// <summary>
        /// Long-text counterpart of setValueMachine on ConfigLong. A null value is skipped and
        /// reported as success; otherwise it does the same update-then-insert with a fresh
        /// replication id.
        /// </summary>
        public int setValueLongMachine(string strKey, string strValue)
        {
            // Wurde ein Wert angegben?
            if (strValue == null) return 0;

            // update the key in the database
            if (_database.Connection == null) throw new ApplicationException("not connected to database");
            using (DbCommand command = _database.Connection.CreateCommand())
            {
                // Like setValueMachine, a missing connection throws rather than returning 1.
                if (command.Connection == null) throw new ApplicationException("not connected to database");
                String sCmd = "UPDATE ConfigLong SET ConfigValue=@p1, LastChange=@p2 WHERE ConfigKey=@p3";
                command.CommandText = sCmd;
                // The value is sent as OLE DB long text (LongVarWChar) rather than VarWChar as in
                // setValueMachine; the key stays VarWChar.
                OleDbParameter paramValue = new OleDbParameter("@p1", OleDbType.LongVarWChar);
                OleDbParameter paramLastChange = new OleDbParameter("@p2", OleDbType.Date);
                OleDbParameter paramKey = new OleDbParameter("@p3", OleDbType.VarWChar);
                paramValue.Value = strValue;
                command.Parameters.Add(paramValue);
                paramLastChange.Value = DateTime.UtcNow;
                command.Parameters.Add(paramLastChange);
                paramKey.Value = strKey;
                // Positional order value, time, key matches the placeholders in the UPDATE text
                // above.
                command.Parameters.Add(paramKey);
                try
                {
                    // update the key in the database, or insert a new one, if not existing before
                    if (command.ExecuteNonQuery() == 0)
                    {
                        // insert new key
                        using (DbCommand command2 = _database.Connection.CreateCommand())
                        {
                            // Insert used only when the update changed no row; the parameters are
                            // added in column order for positional binding.
                            command2.CommandText = "INSERT INTO ConfigLong( ConfigKey, ConfigValue, LastChange, ReplikID) Values( @q1, @q2, @q3, @q4 )";
                            OleDbParameter paramKey2 = new OleDbParameter("@q1", OleDbType.VarWChar);
                            paramKey2.Value = strKey;
                            command2.Parameters.Add(paramKey2);
                            // Same long-text type as in the update, so new and existing rows take
                            // the value the same way.
                            OleDbParameter paramValue2 = new OleDbParameter("@q2", OleDbType.LongVarWChar);
                            paramValue2.Value = strValue;
                            command2.Parameters.Add(paramValue2);
                            OleDbParameter paramLastChange2 = new OleDbParameter("@q3", OleDbType.Date);
                            paramLastChange2.Value = DateTime.UtcNow;
                            command2.Parameters.Add(paramLastChange2);
                            OleDbParameter paramReplikID2 = new OleDbParameter("@q3", OleDbType.VarWChar);
                            // A new replication id for the new row, as in setValueMachine.
                            paramReplikID2.Value = Replication.NextReplikID();
                            command2.Parameters.Add(paramReplikID2);
                            command2.ExecuteNonQuery();
                        }
                    }
                }
                catch (Exception exc)
                {
                    // The message is logged and 1 is returned to setValueLong, which then skips
                    // the per-user write if this was the shared one.
                    Log.Error("setValueLongMachine TRY/CATCH " + exc.Message);
                    return 1;
                }
            }
            // Success only means no exception was thrown; the row count of the insert is not
            // checked.
            return 0;
        }

        // Weitere Eigenschaften

        #region Backup
        /// <summary>
        /// liefert den Zeitpunkt des letzten Backups
        /// </summary>
        /// <value>Zeitpunkt des letzen Backups</value>
        public DateTime LastIncrementalBackup
        {
            // Shared, per-database timestamp, stored as text in the invariant "G" pattern.
            get
            {
                // Used when the key is missing: formatted and parsed back with the same pattern,
                // 2000-01-01 becomes "01/01/2000 00:00:00" and then the same instant again.
                DateTime dtDefault = new DateTime(2000, 1, 1);
                // There is no catch here, so a stored text that does not parse throws a
                // FormatException to the caller, and a missing connection throws from
                // getValueMachine.
                DateTime dtRetVal = DateTime.Parse( getValueMachine("Backup.LastIncremental", dtDefault.ToString("G", DateTimeFormatInfo.InvariantInfo)), DateTimeFormatInfo.InvariantInfo);
                return dtRetVal;
            }
            set
            {
                // The invariant "G" pattern keeps whole seconds but drops fractions of a second
                // and the DateTimeKind, so a UTC time reads back as Unspecified.
                string strDatum = value.ToString("G", DateTimeFormatInfo.InvariantInfo);
                setValueMachine("Backup.LastIncremental", strDatum);
            }
        }

        /// <summary>
        /// liefert den Zeitpunkt des letzten Full Backups
        /// </summary>
        /// <value>Zeitpunkt des letzen Backups</value>
        public DateTime LastFullBackup
        {
            // Same format and default as LastIncrementalBackup, under its own shared key.
            get
            {
                DateTime dtDefault = new DateTime(2000, 1, 1);
                DateTime dtRetVal = DateTime.Parse(getValueMachine("Backup.LastFull", dtDefault.ToString("G", DateTimeFormatInfo.InvariantInfo)), DateTimeFormatInfo.InvariantInfo);
                return dtRetVal;
            }
            set
            {
                // Written as invariant text so that it parses the same way whatever the current
                // culture is.
                string strDatum = value.ToString("G", DateTimeFormatInfo.InvariantInfo);
                setValueMachine("Backup.LastFull", strDatum);
            }
        }

        /// <summary>
        /// liefert den Ordner für die Backups
        /// </summary>
        /// <value>Name des Ordners für die Backups</value>
        public string BackupDirectory
        {
            // Shared folder setting for backups.
            get
            {
                // The default is the "Backup" subfolder of the database directory, joined with a
                // backslash; it is only a string, and no folder is created here.
                string strDefault = _database.Directory + "\\Backup";
                return getValueMachine("Backup.Directory", strDefault);
            }
            set
            {
                // Stored as given, including null or an empty string.
                setValueMachine("Backup.Directory", value);
            }
        }

        #endregion

        #region Web-Update Config Items


        /// <summary>
        /// liefert den Zeitpunkt des letzten Uodate-Pruefung
        /// </summary>
        /// <value>Zeitpunkt des letzen Checks</value>
        public DateTime LastUpdateCheckDate
        {
            // Shared date of the last update check, with the same text format as the backup dates.
            get
            {
                DateTime dtDefault = new DateTime(2000, 1, 1);
                // The default 2000-01-01 lies far in the past, so a fresh database reads as never
                // checked.
                DateTime dtRetVal = DateTime.Parse(getValueMachine("LastUpdateCheck", dtDefault.ToString("G", DateTimeFormatInfo.InvariantInfo)), DateTimeFormatInfo.InvariantInfo);
                return dtRetVal;
            }
            set
            {
                // Invariant "G" text, the format the getter parses.
                string strDatum = value.ToString("G", DateTimeFormatInfo.InvariantInfo);
                setValueMachine("LastUpdateCheck", strDatum);
            }
        }

        /// <summary>
        /// liefert ob die Suche nach Updates aktiviert ist
        /// </summary>
        /// <value>Searching for Updates is activated?</value>
        public bool AutoUpdateCheck
        {
            // bool.ToString() gives "True" or "False", and Equals compares ordinally and
            // case-sensitively, so only the exact text "True" reads as true; "true", "1" or
            // anything else reads as false.
            get
            {
                // A missing key defaults to "True" here, so update checking is on until "False" is
                // stored.
                if (getValueMachine("AutoUpdateCheck", true.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                // Writes "True" or "False", the only forms the getter distinguishes.
                setValueMachine("AutoUpdateCheck", value.ToString());
            }
        }

        public bool IsUpdateAvailable
        {
            // Defaults to False; it is stored in the shared scope, so every user of the database
            // sees the same flag.
            get
            {
                if (getValueMachine("IsUpdateAvailable", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                // Written as "True"/"False" via bool.ToString().
                setValueMachine("IsUpdateAvailable", value.ToString());
            }
        }

        /// <summary>
        /// Welche Url soll fuer das Update benutzt werden?
        /// </summary>
        public string AutoUpdateUrl
        {
            // Returns a fixed default host name when no shared row exists; the text is stored and
            // returned exactly as given.
            get
            {
                // Vorgabewert 
                return getValueMachine("AutoUpdateUrl", "www.updates.example");
            }
            set
            {
                // Any string is accepted, with no format check.
                setValueMachine("AutoUpdateUrl", value);
            }
        }

        public bool ShowOnlyIcons
        {
            // Shared display flag with default False; only the exact "True" text turns it on.
            get
            {
                if (getValueMachine("ShowOnlyIcons", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("ShowOnlyIcons", value.ToString());
            }
        }

        public bool IsCustomerIDNumeric
        {
            // Reads the stored flag as it is; the check that all ids are numeric happens only when
            // the flag is set.
            get
            {
                if (getValueMachine("Customer.IsNumeric", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                // Turning the flag on is checked first: if Customer.AllCustomerIDNumeric returns
                // false, "False" is stored instead of "True". Turning it off is stored without any
                // check.
                if (value == true)
                {
                    Customer customer = new Customer(_database);
                    if (!customer.AllCustomerIDNumeric()) value = false;
                }
                // The possibly downgraded value is what gets stored, so reading the flag back can
                // differ from what was assigned.
                setValueMachine("Customer.IsNumeric", value.ToString());
            }
        }

        public bool IsSystemIDNumeric
        {
            // Stored flag only; the id check runs in the setter.
            get
            {
                if (getValueMachine("System.IsNumeric", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                // Same guard as IsCustomerIDNumeric, using HeatingSystem.AllSystemIDNumeric to
                // refuse "True".
                if (value == true)
                {
                    HeatingSystem system = new HeatingSystem(_database);
                    if (!system.AllSystemIDNumeric()) value = false;
                }
                // Stores the value after the check may have changed it to false.
                setValueMachine("System.IsNumeric", value.ToString());
            }
        }

        public bool CustomerShowProposal
        {
            get
            {
                // Defaults to True, so only a stored "False", or any text other than "True", turns
                // the proposal off.
                if (getValueMachine("Customer.ShowProposal", true.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("Customer.ShowProposal", value.ToString());
            }
        }

        public bool SystemShowProposal
        {
            get
            {
                // Same default-True rule as CustomerShowProposal, under the shared
                // "System.ShowProposal" key.
                if (getValueMachine("System.ShowProposal", true.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("System.ShowProposal", value.ToString());
            }
        }
    #endregion

        /// <summary>
        /// Per-user main window rectangle, read through getValue so each computer/user pair keeps
        /// its own copy, and clamped into the primary screen's working area before it is returned.
        /// </summary>
        public Rectangle MainWindowBounds
        {
            #region MainWindowPos

            get
            {
                Rectangle Pos;
                Pos = new Rectangle();
                // Convert.ToInt32 is not wrapped in a try, so a non-numeric stored value throws a
                // FormatException to the caller.
                Pos.X = Convert.ToInt32(getValue("MainWindow.PosX", "100"));
                Pos.Y = Convert.ToInt32(getValue("MainWindow.PosY", "100"));
                Pos.Width = Convert.ToInt32(getValue("MainWindow.Width", "1024"));
                Pos.Height = Convert.ToInt32(getValue("MainWindow.Height", "768"));

                // SystemInformation.WorkingArea is the primary display minus taskbars; the
                // rectangle is fitted into it so the window opens on screen.
                Rectangle WorkingArea = SystemInformation.WorkingArea;
                // Only prints the virtual screen size to the console; the clamping below does not
                // use these values.
                Console.WriteLine("virt width=" + SystemParameters.VirtualScreenWidth + " virt height" + SystemParameters.VirtualScreenHeight);

                // Wenn ausserhalb das Monitors, dann zurückholen
                if (Pos.Width > WorkingArea.Width)
                {
                    // Size is clamped before position, so the shifts further down can never move
                    // the left or top edge before the start of the area.
                    Pos.Width = WorkingArea.Width;
                }
                if (Pos.Height > WorkingArea.Height)
                {
                    Pos.Height = WorkingArea.Height;
                }
                if (Pos.X < WorkingArea.X)
                {
                    // A window starting left of the area is moved to its left edge.
                    Pos.X = WorkingArea.X;
                }
                if (Pos.Y < WorkingArea.Y)
                {
                    Pos.Y = WorkingArea.Y;
                }
                if (Pos.X + Pos.Width > WorkingArea.X + WorkingArea.Width)
                {
                    // E.g. area 0,0 1920×1040 and stored X=1500, Width=800: the right edge 2300
                    // passes 1920, so X becomes 1920−800=1120 and the whole width is visible.
                    Pos.X = WorkingArea.X + WorkingArea.Width - Pos.Width;
                }
                if (Pos.Y + Pos.Height > WorkingArea.Y + WorkingArea.Height)
                {
                    // Same shift for the bottom edge: with Y=900, Height=400 in a 1040-high area,
                    // Y becomes 640.
                    Pos.Y = WorkingArea.Y + WorkingArea.Height - Pos.Height;
                }
                return Pos;
            }

            set
            {
                // Rectangles of width 200 or less, or height 100 or less, are not stored; e.g.
                // 150×80 is dropped and the previous bounds stay.
                if (value.Width > 200 && value.Height > 100)
                {
                    // Each part goes through setValue, so it is written to both the shared and the
                    // per-user row as four separate writes, and their results are not checked.
                    setValue("MainWindow.PosX", Convert.ToString(value.X));
                    setValue("MainWindow.PosY", Convert.ToString(value.Y));
                    setValue("MainWindow.Width", Convert.ToString(value.Width));
                    setValue("MainWindow.Height", Convert.ToString(value.Height));
                }
            }

            #endregion        
        }

        /// <summary>
        /// Same clamping as MainWindowBounds, with defaults of 600×400 at (100,100).
        /// </summary>
        public Rectangle LogWindowBounds
        {
            #region ObberaLogCodecPos

            get
            {
                Rectangle Pos;
                Pos = new Rectangle();
                Pos.X = Convert.ToInt32(getValue("LogWindow.PosX", "100"));
                Pos.Y = Convert.ToInt32(getValue("LogWindow.PosY", "100"));
                Pos.Width = Convert.ToInt32(getValue("LogWindow.Width", "600"));
                Pos.Height = Convert.ToInt32(getValue("LogWindow.Height", "400"));

                Rectangle WorkingArea = SystemInformation.WorkingArea;

                // Width limited to the working area first, so the shift of the right edge below
                // keeps X inside the area.
                if (Pos.Width > WorkingArea.Width)
                {
                    Pos.Width = WorkingArea.Width;
                }
                if (Pos.Height > WorkingArea.Height)
                {
                    Pos.Height = WorkingArea.Height;
                }
                if (Pos.X < WorkingArea.X)
                {
                    Pos.X = WorkingArea.X;
                }
                if (Pos.Y < WorkingArea.Y)
                {
                    Pos.Y = WorkingArea.Y;
                }
                if (Pos.X + Pos.Width > WorkingArea.X + WorkingArea.Width)
                {
                    // Moves the window left so its right edge meets the area's right edge.
                    Pos.X = WorkingArea.X + WorkingArea.Width - Pos.Width;
                }
                if (Pos.Y + Pos.Height > WorkingArea.Y + WorkingArea.Height)
                {
                    Pos.Y = WorkingArea.Y + WorkingArea.Height - Pos.Height;
                }
                return Pos;
            }

            set
            {
                // Unlike MainWindowBounds, any size is stored, including zero.
                setValue("LogWindow.PosX", Convert.ToString(value.X));
                setValue("LogWindow.PosY", Convert.ToString(value.Y));
                setValue("LogWindow.Width", Convert.ToString(value.Width));
                setValue("LogWindow.Height", Convert.ToString(value.Height));
            }

            #endregion        
        }

        /// <summary>
        /// Per-user rectangle defaulting to 2000×1000 at the origin, clamped like the other
        /// windows; e.g. on a 1366×728 working area at 0,0 the default reads back as 1366×728 at
        /// (0,0).
        /// </summary>
        public Rectangle FormEditBounds
        {
            #region FormEditWindowPos

            get
            {
                Rectangle Pos;
                Pos = new Rectangle();
                // Missing per-user and shared rows give the origin as the default position.
                Pos.X = Convert.ToInt32(getValue("FormEditWindow.PosX", "0"));
                Pos.Y = Convert.ToInt32(getValue("FormEditWindow.PosY", "0"));
                Pos.Width = Convert.ToInt32(getValue("FormEditWindow.Width", "2000"));
                Pos.Height = Convert.ToInt32(getValue("FormEditWindow.Height", "1000"));

                Rectangle WorkingArea = SystemInformation.WorkingArea;

                if (Pos.Width > WorkingArea.Width)
                {
                    Pos.Width = WorkingArea.Width;
                }
                if (Pos.Height > WorkingArea.Height)
                {
                    Pos.Height = WorkingArea.Height;
                }
                if (Pos.X < WorkingArea.X)
                {
                    Pos.X = WorkingArea.X;
                }
                if (Pos.Y < WorkingArea.Y)
                {
                    Pos.Y = WorkingArea.Y;
                }
                if (Pos.X + Pos.Width > WorkingArea.X + WorkingArea.Width)
                {
                    // Shift needed when a stored position plus size passes the right edge of a
                    // smaller screen.
                    Pos.X = WorkingArea.X + WorkingArea.Width - Pos.Width;
                }
                if (Pos.Y + Pos.Height > WorkingArea.Y + WorkingArea.Height)
                {
                    Pos.Y = WorkingArea.Y + WorkingArea.Height - Pos.Height;
                }
                return Pos;
            }

            set
            {
                // Stores all four parts without a minimum size, each to the shared and the
                // per-user key.
                setValue("FormEditWindow.PosX", Convert.ToString(value.X));
                setValue("FormEditWindow.PosY", Convert.ToString(value.Y));
                setValue("FormEditWindow.Width", Convert.ToString(value.Width));
                setValue("FormEditWindow.Height", Convert.ToString(value.Height));
            }

            #endregion        
        }

        #region Import

        /// <summary>
        /// liefert den Typ für importierte Gerätestämme
        /// </summary>
        /// <value>Typ des Imports</value>
        public int ImportType
        {
            // Shared import type as a number.
            get
            {
                try
                {
                    // getValueMachine already turns query errors into "0", so this catch handles a
                    // non-numeric stored value or a missing connection; both give 0.
                    int iType = Convert.ToInt32(getValueMachine("Import.Type", "0"));
                    return iType;
                }
                catch
                {
                }
                return 0;
            }
            set
            {
                // Stored as the decimal text of the number.
                setValueMachine("Import.Type", Convert.ToString(value));
            }
        }

        /// <summary>
        /// liefert die Datei für importierte Gerätestämme
        /// </summary>
        /// <value>Name der Importdatei</value>
        public string ImportFile
        {
            get
            {
                // Shared path of the import file; empty when none has been set.
                return getValueMachine("Import.File", string.Empty);
            }
            set
            {
                setValueMachine("Import.File", value);
            }
        }

        public bool IsFirstImportLineIgnored
        {
            get
            {
                // Defaults to True, so the first line of an import file is skipped unless "False"
                // is stored.
                if (getValueMachine("Import.IgnoreFirstLine", true.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                // Stored as "True"/"False".
                setValueMachine("Import.IgnoreFirstLine", value.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Shared flag with default False, checked against the exact text "True".
        /// </summary>
        public bool IsAdmin
        {
            get
            {
                if (getValueMachine("IsAdmin", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsAdmin", value.ToString());
            }
        }

        /// <summary>
        /// Shared flag, default False.
        /// </summary>
        public bool IsPDA
        {
            get
            {
                if (getValueMachine("IsPDA", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsPDA", value.ToString());
            }
        }

        /// <summary>
        /// Shared flag, default False; any stored text other than "True" reads as false.
        /// </summary>
        public bool IsDataSheet
        {
            get
            {
                if (getValueMachine("IsDataSheet", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsDataSheet", value.ToString());
            }
        }

        /// <summary>
        /// Shared number with default 12.
        /// </summary>
        public int LoggerIntervall
        {
            get
            {
                // Holds the text read, which is either the stored value or "12" when the key is
                // missing.
                string stringDefaultValue = getValueMachine("LoggerIntervall", "12");
                int iRet = 12;
                try
                {
                    // A non-numeric stored value, e.g. "abc", fails here and leaves 12.
                    iRet = Convert.ToInt32(stringDefaultValue);
                }
                catch
                {
                }
                return iRet;
            }
            set
            {
                // Stored as decimal text; no range is checked.
                setValueMachine("LoggerIntervall", value.ToString());
            }
        }

        /// <summary>
        /// Shared flag, default False.
        /// </summary>
        public bool IsLogger
        {
            get
            {
                if (getValueMachine("IsLogger", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsLogger", value.ToString());
            }
        }

        /// <summary>
        /// The device flags from here down to IsVellevia share one pattern: a shared key named like
        /// the property, default False, and only the exact text "True" reads as true.
        /// </summary>
        public bool IsObbera300
        {
            get
            {
                if (getValueMachine("IsObbera300", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsObbera300", value.ToString());
            }
        }

        /// <summary>
        /// Same pattern as IsObbera300.
        /// </summary>
        public bool IsObbera312
        {
            get
            {
                if (getValueMachine("IsObbera312", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsObbera312", value.ToString());
            }
        }

        /// <summary>
        /// Same pattern as IsObbera300; the separate IsOnline314 flag below uses its own key.
        /// </summary>
        public bool IsObbera314
        {
            get
            {
                if (getValueMachine("IsObbera314", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsObbera314", value.ToString());
            }
        }

        /// <summary>
        /// Shared flag, default False.
        /// </summary>
        public bool IsObbera330
        {
            get
            {
                if (getValueMachine("IsObbera330", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsObbera330", value.ToString());
            }
        }

        /// <summary>
        /// Base flag; the 2010, Parallel, Maritime and Rinse flags below are stored under their own
        /// keys and read independently of it.
        /// </summary>
        public bool IsObbera350
        {
            get
            {
                if (getValueMachine("IsObbera350", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsObbera350", value.ToString());
            }
        }

        /// <summary>
        /// Wenn 350 mit Obbera350ComDLL 2.x betrieben wird 
        /// , dann anders kommunizieren, 
        /// Dies ist die neue Bezeichnung für 2.X ohne alte Rückwärtskompatibilität.
        /// </summary>
        public bool IsObbera350_2010
        {
            // Stored apart from IsObbera350, so both can be true at the same time; nothing here
            // makes them exclusive.
            get
            {
                if (getValueMachine("IsObbera350_2010", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsObbera350_2010", value.ToString());
            }
        }

        /// <summary>
        /// Shared flag, default False.
        /// </summary>
        public bool IsObbera350Parallel
        {
            get
            {
                if (getValueMachine("IsObbera350Parallel", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsObbera350Parallel", value.ToString());
            }
        }

        /// <summary>
        /// Shared flag, default False.
        /// </summary>
        public bool IsObbera350Maritime
        {
            get
            {
                if (getValueMachine("IsObbera350Maritime", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsObbera350Maritime", value.ToString());
            }
        }

        /// <summary>
        /// Shared flag, default False.
        /// </summary>
        public bool IsObbera350Rinse
        {
            get
            {
                if (getValueMachine("IsObbera350Rinse", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsObbera350Rinse", value.ToString());
            }
        }

        /// <summary>
        /// Shared flag, default False.
        /// </summary>
        public bool IsObbera360
        {
            get
            {
                if (getValueMachine("IsObbera360", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsObbera360", value.ToString());
            }
        }

        /// <summary>
        /// Shared flag, default False; the baud rate for the same key family is kept per user in
        /// Baudrate560.
        /// </summary>
        public bool IsIxmevik
        {
            get
            {
                if (getValueMachine("IsIxmevik", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsIxmevik", value.ToString());
            }
        }

        /// <summary>
        /// Shared flag, default False.
        /// </summary>
        public bool IsVellevia
        {
            get
            {
                if (getValueMachine("IsVellevia", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsVellevia", value.ToString());
            }
        }

        /// <summary>
        /// Key "Obbera314.IsOnline" does not follow the property name, so it must be used as
        /// written when reading the table directly.
        /// </summary>
        public bool IsOnline314
        {
            get
            {
                if (getValueMachine("Obbera314.IsOnline", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("Obbera314.IsOnline", value.ToString());
            }
        }

        /// <summary>
        /// Shared flag, default False.
        /// </summary>
        public bool LogCommunication
        {
            get
            {
                if (getValueMachine("LogCommunication", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("LogCommunication", value.ToString());
            }
        }

        /// <summary>
        /// Hat der Nutzer ein Heizungscheck-Lizenz?
        /// </summary>
        public bool HasHeizungscheck
        {
            // Shared flag, default False.
            get
            {
                if (getValueMachine("HasHeizungscheck", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("HasHeizungscheck", value.ToString());
            }
        }

        public bool IsDemo
        {
            get
            {
                // Defaults to True, so a database with no IsDemo row runs as a demo until "False"
                // is written.
                return getValueMachine("IsDemo", true.ToString()).Equals(true.ToString());
            }
            set
            {
                setValueMachine("IsDemo", value.ToString());
            }
        }

        public bool IsDemoMobile
        {
            get
            {
                // Shared flag, default False, independent of IsDemo.
                if (getValueMachine("IsDemoMobile", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsDemoMobile", value.ToString());
            }
        }

        public bool IsCustomerManagement
        {
            get
            {
                // Shared flag, default False.
                if (getValueMachine("IsCustomerManagement", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsCustomerManagement", value.ToString());
            }
        }

        public bool HasFolder
        {
            get
            {
                // Defaults to True, unlike most flags here.
                if (getValueMachine("HasFolder", true.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("HasFolder", value.ToString());
            }
        }

        public bool HasDemoInstrument
        {
            get
            {
                // Shared flag, default False.
                if (getValueMachine("HasDemoInstrument", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("HasDemoInstrument", value.ToString());
            }
        }

        /// <summary>
        /// Soll es ein kleines Fenster geben, wenn man im Automatik Modus bzw. Big-Screen ist?
        /// </summary>
        public bool ShowMiniOnlineForm
        {
            get
            {
                // Shared flag, default False, written as a single expression rather than an
                // if/else.
                return getValueMachine("ShowMiniOnlineForm", false.ToString()).Equals(true.ToString());
            }
            set
            {
                setValueMachine("ShowMiniOnlineForm", value.ToString());
            }
        }
        #region Obbera922Demo
        public bool BackupOnlineValues
        {
            get
            {
                // Unlike the neighbouring flags, this one goes through getValue/setValue, so it is
                // per user with a shared fallback, and the default is True.
                if (getValue("BackupOnlineValues", true.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValue("BackupOnlineValues", value.ToString());
            }
        }

        /// <summary>
        /// Liefert die Lieblingsfarbe des Benutzers. 
        /// </summary>
        public Color UserColor
        {
            get
            {
                // Per-user colour stored as "R,G,B" decimal text; alpha is not stored, so a colour
                // read back is always opaque.
                string retColString = getValue("UserColor", "255,0,0"); // Standard ist rot

                try
                {
                    string[] rgb = retColString.Split(",".ToCharArray());
                    // Fewer than three parts, non-numeric text or a part outside 0–255 throws and
                    // falls back to red; extra parts are ignored, e.g. "0,128,0,9" gives R=0,
                    // G=128, B=0.
                    return Color.FromArgb(int.Parse(rgb[0]), int.Parse(rgb[1]), int.Parse(rgb[2]));
                }
                catch
                {
                    return Color.Red;
                }
            }
            set
            {
                string storeColString;
                // Drops the alpha channel, e.g. a half-transparent blue is stored as "0,0,255".
                storeColString = value.R.ToString() + "," + value.G.ToString() + "," + value.B.ToString();
                setValue("UserColor", storeColString);
            }
        }

        public SyncConflict SyncStrategie
        {
            get
            {
                // Stays 0 if the stored text is not a number or the connection is missing.
                int iStrategie = 0;
                try
                {
                    iStrategie = Convert.ToInt32(getValueMachine("SyncStrategie", "0"));
                }
                catch
                {
                }

                // Any integer is cast without checking that SyncConflict defines it, e.g. a stored
                // "7" yields (SyncConflict)7.
                return (SyncConflict)iStrategie;
            }
            set
            {
                // Stored as the enum's integer value.
                int iStrategie = (int)value;
                setValueMachine("SyncStrategie", iStrategie.ToString());
            }
        }

        /// <summary>
        /// Kann Task-Management aktiviert werden?
        /// </summary>
        public bool IsTaskManagement
        {
            get
            {
                // Shared flag, default False.
                if (getValueMachine("IsTaskManagement", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("IsTaskManagement", value.ToString());
            }
        }
     #endregion

        /// <summary>
        /// Column names live under shared keys "Import.Column0", "Import.Column1", and so on; a
        /// missing one reads as a single space, not as an empty string.
        /// </summary>
        public string GetImportColumn(int iColumn)
        {
        	return getValueMachine("Import.Column"+iColumn.ToString(), " ");
        }

        public void SetImportColumn(string strName, int iColumn)
        {
        	// Overwrites whatever name was stored for this column number.
        	setValueMachine("Import.Column"+iColumn.ToString(), strName);
        }

        public int Country360
        {
            get
            {
                // Used when the lookup below fails; the switch may later replace it anyway.
                int iCountry = 1031; //Germany
                try
                {
                    string strDefault;
                    // The default follows the UI culture's LCID, written with invariant digits.
                    strDefault = CultureInfo.CurrentUICulture.LCID.ToString(CultureInfo.InvariantCulture);
                    // A non-numeric stored value or a missing connection lands in the catch and
                    // keeps 1031.
                    iCountry = Convert.ToInt32(getValueMachine("Obbera360.Country", strDefault));
                }
                catch
                {
                    // do nothing allow default value as return value
                }
                // let's check if this is one of the supported countries
                // Otherwise take Germany
                switch (iCountry)
                {
                    // Supported codes pass through unchanged; any other value, whether stored or
                    // taken from the UI culture, becomes 1031, e.g. a culture LCID of 3079 yields
                    // 1031.
                    case 1031:
                    case 1033: // english US
                    case 1034:
                    case 1036: // France
                    case 1040: // Italy
                    case 1043: // Netherland
                    case 2057: // english UK
                    case 2067: // Belgium (dutch)
                        {
                            // Land ist bekannt
                        }; break;
                    default:
                        // Unsupported codes fall back to 1031.
                        iCountry = 1031;
                        break;
                }

                return iCountry;
            }
            set
            {
                // Any integer is stored; the getter filters unsupported codes when it reads them
                // back.
                setValueMachine("Obbera360.Country",Convert.ToString(value));
            }
        }

        /// <summary>
        /// Per-user value under the key "Baudrate.ixmevik", default 57600.
        /// </summary>
        public uint Baudrate560
        {
            get
            {
                try
                {
                    // Non-numeric or negative text makes Convert.ToUInt32 throw, which is caught,
                    // and 57600 is returned.
                    return Convert.ToUInt32(getValue("Baudrate.ixmevik", "57600"));
                }
                catch
                {
                    // nothing to do => use default value at return value
                }
                return 57600;
            }
            set
            {
                // Written through setValue, so both the shared and the per-user row change.
                setValue("Baudrate.ixmevik",Convert.ToString(value));
            }
        }

        /// <summary>
        /// Builds the connection settings per user, converting the older single-number
        /// "Instrument.SerialPort" setting when no new-style type has been stored.
        /// </summary>
        public Obbera350Connection Connection350
        {
            get
            {
                Obbera350Connection connection;
                connection = new Obbera350Connection();
                // A missing key gives -1 and selects the conversion branch; a non-numeric stored
                // type throws, since nothing catches here.
                int iType = Convert.ToInt32(getValue("Obbera350.Connection.Type", "-1"));
                // Konvertierung von Altformat
                if (iType < 0)
                {
                    // Legacy number: values below 64 are serial port numbers, while 64, 100 and
                    // 200 stand for the adapter types below.
                    int iPortOld = Convert.ToInt32(getValue("Instrument.SerialPort", "1"));
                    // E.g. 3 gives RS232 on port 3 with address 10; zero and negative values also
                    // take this branch.
                    if (iPortOld < 64)
                    {
                        connection.Type = Obbera350ConnectionType.RS232;
                        connection.Port = iPortOld;
                        connection.Address = 10; // da nicht gesetzt
                    }
                    // Legacy 64 maps to the USB serial adapter on port 1.
                    if (iPortOld == 64)
                    {
                        connection.Type = Obbera350ConnectionType.USBSerialAdapter;
                        connection.Port = 1;
                        connection.Address = 10; // da nicht gesetzt
                    }
                    // Legacy 100 maps to PCMCIA on port 1.
                    if (iPortOld == 100)
                    {
                        connection.Type = Obbera350ConnectionType.PCMCIA;
                        connection.Port = 1;
                        connection.Address = 10; // da nicht gesetzt
                    }
                    // Legacy 200 maps to CANCaseXL on port 1; values such as 80 or 150 match none
                    // of these branches and return the connection as it was constructed.
                    if (iPortOld == 200)
                    {
                        connection.Type = Obbera350ConnectionType.CANCaseXL;
                        connection.Port = 1;
                        connection.Address = 10; // da nicht gesetzt
                    }
                }
                else
                {
                    // neue Einstellung für 350XL ist schon vorhanden
                    connection.Type = (Obbera350ConnectionType)iType;
                    // New-style settings: port and address have their own keys with defaults 1 and
                    // 10.
                    connection.Port = Convert.ToInt32(getValue("Obbera350.Connection.Port", "1"));
                    connection.Address = Convert.ToInt32(getValue("Obbera350.Connection.Address", "10"));
                }
                return connection;
            }
            set
            {
                // The setter always writes the new-style keys, so later reads skip the conversion;
                // the old "Instrument.SerialPort" key is left as it is.
                int iType = (int)value.Type;
                setValue("Obbera350.Connection.Type", iType.ToString());
                setValue("Obbera350.Connection.Port", Convert.ToString(value.Port));
                setValue("Obbera350.Connection.Address", Convert.ToString(value.Address));
            }
        }

        /// <summary>
        /// Einstellung für OBBERA 350 2010
        /// </summary>
        public Obbera350Connection Connection350_2010
        {
            get
            {
                Obbera350Connection connection;
                connection = new Obbera350Connection();
                // Defaults to type code 2 with no conversion branch; the code is cast to the enum
                // unchecked.
                int iType = Convert.ToInt32(getValue("Obbera350_2010.Connection.Type", "2"));
                connection.Type = (Obbera350ConnectionType)iType;
                
                // Port and address defaults match those of Connection350.
                connection.Port = Convert.ToInt32(getValue("Obbera350_2010.Connection.Port", "1"));
                connection.Address = Convert.ToInt32(getValue("Obbera350_2010.Connection.Address", "10"));
                
                return connection;
            }
            set
            {
                int iType = (int)value.Type;
                // Stored as the enum's integer, per user and shared.
                setValue("Obbera350_2010.Connection.Type", iType.ToString());
                
                setValue("Obbera350_2010.Connection.Port", Convert.ToString(value.Port));
                setValue("Obbera350_2010.Connection.Address", Convert.ToString(value.Address));
            }
        }
        //Der Port für den Datenlogger
        public int SerialPortLogger
        {
            get
            {
                try
                {
                    // Default port 64; a non-numeric stored value gives 0 through the catch.
                    int iPort = Convert.ToInt32(getValue("Instrument.SerialPortLogger", "64"));
                    return iPort;
                }
                catch
                {
                }
                return 0;
            }
            set
            {
                // Values below 1 are ignored and the stored port stays.
                if (value >= 1)
                {
                    setValue("Instrument.SerialPortLogger", Convert.ToString(value));
                }
            }
        }

        /// <summary>
        /// Der Port für das Fluss-Messgerät
        /// </summary>
        public int SerialPortFlexim
        {
            get
            {
                try
                {
                    // Default port 1; parse failure yields 0.
                    int iPort = Convert.ToInt32(getValue("Instrument.SerialPortFlexim", "1"));
                    return iPort;
                }
                catch
                {
                }
                return 0;
            }
            set
            {
                // Only ports 1 and above are stored.
                if (value >= 1)
                {
                    setValue("Instrument.SerialPortFlexim", Convert.ToString(value));
                }
            }
        }

        public int BarcodeColumns
        {
            get
            {
                try
                {
                    // Default of 2 columns; a failure returns 0.
                    int iColumns = Convert.ToInt32(getValue("Barcode.Columns", "2"));
                    return iColumns;
                }
                catch
                {
                }
                return 0;
            }
            set
            {
                // Zero or negative counts are ignored.
                if (value > 0)
                {
                    setValue("Barcode.Columns", Convert.ToString(value));
                }
            }
        }

        public int BarcodeLines
        {
            get
            {
                try
                {
                    // Default of 6 lines; parse failure yields 0.
                    int iLines = Convert.ToInt32(getValue("Barcode.Lines", "6"));
                    return iLines;
                }
                catch
                {
                }
                return 0;
            }
            set
            {
                // Only positive line counts are stored.
                if (value > 0)
                {
                    setValue("Barcode.Lines", Convert.ToString(value));
                }
            }
        }

        public int BarcodeFontSize
        {
            get
            {
                try
                {
                    // Default size 10; parse failure yields 0.
                    int iSize = Convert.ToInt32(getValue("Barcode.FontSize", "10"));
                    return iSize;
                }
                catch
                {
                }
                return 0;
            }
            set
            {
                // Only positive sizes are stored.
                if (value > 0)
                {
                    setValue("Barcode.FontSize", Convert.ToString(value));
                }
            }
        }

        public string BarcodePaper
        {
            get
            {
                // Per-user text, empty when unset.
                return getValue("Barcode.Paper", string.Empty);
            }
            set
            {
                setValue("Barcode.Paper", value);
            }
        }

        public bool SynchronizeTime
        {
            get
            {
                // Shared flag defaulting to True, so time synchronisation is on until "False" is
                // stored.
                if (getValueMachine("Instrument.SynchronizeTime", true.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            set
            {
                setValueMachine("Instrument.SynchronizeTime", value.ToString());
            }
        }

        public string EnergyMonitorOrder
        {
            get
            {
                // Per-user order kept as semicolon-separated numbers and returned as raw text;
                // callers split it.
                return getValue("EnergyMonitor.Order", "4;5;10;9;8;6;7;1;2;3");
            }
            set
            {
                setValue("EnergyMonitor.Order", value);
            }
        }

        /// <summary>
        /// The Owner.* properties are shared strings with empty defaults, read together by
        /// FillOwnerData.
        /// </summary>
        public string OwnerCompany
        {
            get
            {
                return getValueMachine("Owner.Company", string.Empty);
            }
            set
            {
                setValueMachine("Owner.Company", value);
            }
        }
        /// <summary>
        /// Shared, empty by default.
        /// </summary>
        public string OwnerStreet
        {
            get
            {
                return getValueMachine("Owner.Street", string.Empty);
            }
            set
            {
                setValueMachine("Owner.Street", value);
            }
        }
        /// <summary>
        /// Shared, empty by default.
        /// </summary>
        public string OwnerCity
        {
            get
            {
                return getValueMachine("Owner.City", string.Empty);
            }
            set
            {
                setValueMachine("Owner.City", value);
            }
        }
        /// <summary>
        /// Shared, empty by default.
        /// </summary>
        public string OwnerPhone
        {
            get
            {
                return getValueMachine("Owner.Phone", string.Empty);
            }
            set
            {
                setValueMachine("Owner.Phone", value);
            }
        }
        /// <summary>
        /// Shared, empty by default.
        /// </summary>
        public string OwnerFax
        {
            get
            {
                return getValueMachine("Owner.Fax", string.Empty);
            }
            set
            {
                setValueMachine("Owner.Fax", value);
            }
        }
        /// <summary>
        /// Shared, empty by default.
        /// </summary>
        public string OwnerMobile
        {
            get
            {
                return getValueMachine("Owner.Mobile", string.Empty);
            }
            set
            {
                setValueMachine("Owner.Mobile", value);
            }
        }
        /// <summary>
        /// Shared, empty by default.
        /// </summary>
        public string OwnerEmail
        {
            get
            {
                return getValueMachine("Owner.Email", string.Empty);
            }
            set
            {
                setValueMachine("Owner.Email", value);
            }
        }
        /// <summary>
        /// Shared, empty by default.
        /// </summary>
        public string OwnerHomepage
        {
            get
            {
                return getValueMachine("Owner.Homepage", string.Empty);
            }
            set
            {
                setValueMachine("Owner.Homepage", value);
            }
        }

        public Unit PreferedTemperature
        {
            get
            {
                string strDefault;
                // Culture-based default, stored as the unit's numeric code.
                strDefault = Convert.ToString((uint)Unit.GradC); // fuer Deutschland (nicht Euope, da Schweiz evtl. Fahrenheit gewünscht bekommt)
                // Uses CurrentCulture, the formatting culture, whereas Country360 uses
                // CurrentUICulture.
                if (System.Globalization.CultureInfo.CurrentCulture.LCID == 1033) // für Amerika
                {
                    strDefault = Convert.ToString((uint)Unit.GradF);
                }
                try
                {
                    // A numeric code other than GradC or GradF is replaced by the culture default,
                    // e.g. a stored pressure unit code becomes GradC under a non-1033 culture;
                    // only non-numeric or negative text reaches the catch.
                    Unit temperature = (Unit)Convert.ToUInt32(getValue("PreferedTemperature", strDefault));
                    if ((temperature != Unit.GradC) && (temperature != Unit.GradF))
                    {
                        temperature = (Unit)Convert.ToUInt32(strDefault);
                    }
                    return temperature;
                }
                catch
                {
                }
                // Reached only when the stored text is not a non-negative number.
                return Unit.Invalid;
            }
            set
            {
                // Only a code of 0 is refused; the setter does not check that the value is a
                // temperature unit, but the getter will replace other units later.
                if (((uint)value) > 0)
                {
                    setValue("PreferedTemperature", Convert.ToString((uint)value));
                }
            }
        }

        public Unit PreferedHumidity
        {
            get
            {
                string strDefault;
                // Same culture rule as temperature, choosing between the two relative-humidity
                // units.
                strDefault = Convert.ToString((uint)Unit.RelFeuchte); //Europe
                if (System.Globalization.CultureInfo.CurrentCulture.LCID == 1033) // für Amerika
                {
                    strDefault = Convert.ToString((uint)Unit.RelHumidity); //US
                }
                try
                {
                    Unit humidity = (Unit)Convert.ToUInt32(getValue("PreferedHumidity", strDefault));
                    // Eight units are accepted; any other numeric code reads as the culture
                    // default.
                    if ((humidity != Unit.RelFeuchte) && (humidity != Unit.RelHumidity)
                        && (humidity != Unit.Taupunkt) && (humidity != Unit.TaupunktE) 
                        && (humidity != Unit.gradCtw)&& (humidity != Unit.gradFtw)
                        && (humidity != Unit.PpmCo2) && (humidity != Unit.mbar))
                    {
                        humidity = (Unit)Convert.ToUInt32(strDefault);
                    }
                    return humidity;
                }
                catch { }
                // Non-numeric or negative stored text yields Unit.Invalid.
                return Unit.Invalid;
            }
            set
            {
                if (((uint)value) > 0)
                {
                    // Stored per user and shared; code 0 is not written.
                    setValue("PreferedHumidity", Convert.ToString((uint)value));
                }
            }
        }

        public Unit PreferedFlow
        {
            get
            {
                string strDefault;
                // Culture default for the volume flow unit.
                strDefault = Convert.ToString((uint)Unit.VolStrom); // Europe
                if (System.Globalization.CultureInfo.CurrentCulture.LCID == 1033) // für Amerika
                {
                    strDefault = Convert.ToString((uint)Unit.VolStromE); // US
                }
                try
                {
                    Unit flow = (Unit)Convert.ToUInt32(getValue("PreferedFlow", strDefault));
                    // Only the two volume-flow units are accepted; others reset to the default.
                    if ((flow != Unit.VolStromE) && (flow != Unit.VolStrom))
                    {
                        flow = (Unit)Convert.ToUInt32(strDefault);
                    }
                    return flow;
                }
                catch
                {
                }
                return Unit.Invalid;
            }
            set
            {
                if (((uint)value) > 0)
                {
                    // Only a code of 0 is refused; the value is stored per user and shared.
                    setValue("PreferedFlow", Convert.ToString((uint)value));
                }
            }
        }
        public string PreferedLength
        {
            get
            {
                // Stored and returned as raw code text in the shared scope, with no parsing or
                // check.
                string strDefault = "0"; // cm
                if (System.Globalization.CultureInfo.CurrentCulture.LCID == 1033) // für Amerika
                {
                    strDefault = "2"; // "inch
                }
                return getValueMachine("PreferedLength", strDefault);
            }
            set
            {
                // Any string is stored as given.
                setValueMachine("PreferedLength", value);
            }
        }

        public Unit PreferedClimatePressure
        {
            get
            {
                string strDefault;
                // Culture default code for the climate pressure unit.
                strDefault = Convert.ToString((uint)Unit.hPa); // hpa Europe
                if (System.Globalization.CultureInfo.CurrentCulture.LCID == 1033) // für Amerika
                {
                    strDefault = Convert.ToString((uint)Unit.mbar); // US
                }
                try
                {
                    // a unit stored before by this property is under the user's "PreferedPressure" key
                    Unit pressure = (Unit)Convert.ToUInt32(getValue("PreferedClimatePressure", getValue(_strUser + "PreferedPressure", strDefault)));
                    return pressure;
                }
                catch
                {
                }
                // Non-numeric or negative text gives Unit.Invalid.
                return Unit.Invalid;
            }
            set
            {
                if (((uint)value) > 0)
                {
                    // Writes "PreferedClimatePressure", so later reads no longer reach the
                    // fallback chain.
                    setValue("PreferedClimatePressure", Convert.ToString((uint)value));
                }
            }
        }

        public string PreferedPressure
        {
            get
            {
                // Shared key "PreferedPressure"; the per-user P+"PreferedPressure" row read by
                // PreferedClimatePressure is a different row.
                string strDefault = "0"; // Pa
                if (System.Globalization.CultureInfo.CurrentCulture.LCID == 1033) // für Amerika
                {
                    strDefault = "2"; // psi
                }
                return getValueMachine("PreferedPressure", strDefault);
            }
            set
            {
                // Stored as given in the shared scope.
                setValueMachine("PreferedPressure", value);
            }
        }

        public string DefaultPrinterLogoVellevia
        {
            get
            {
                string strDefault;
                // The default points to "logo.bin" in the database's data folder, joined with
                // Path.Combine; the file's existence is not checked.
                strDefault = Path.Combine(_database.DataFolder, "logo.bin");
                return getValueMachine("DefaultPrinterLogoVellevia", strDefault);
            }
            set
            {
                setValueMachine("DefaultPrinterLogoVellevia", value);
            }
        }

        public string PreferedOilAmount
        {
            get
            {
                // Stored under the key "OilAmount", not under the property name.
                string strDefault = "0"; // fuer Deutschland (nicht Euope, da Schweiz evtl. FL gewünscht bekommt)
                if (System.Globalization.CultureInfo.CurrentCulture.LCID == 1033) // für Amerika
                {
                    strDefault = "1"; // für Ammerika
                }
                // Raw code text, "0" or "1" by default.
                return getValueMachine("OilAmount", strDefault);
            }
            set
            {
                setValueMachine("OilAmount", value);
            }
        }
        public string PreferedAltitude
        {
            get
            {
                // Shared code text; "1" is the default only under LCID 1033.
                string strDefault = "0"; // m
                if (System.Globalization.CultureInfo.CurrentCulture.LCID == 1033) // für Amerika
                {
                    strDefault = "1"; // ft
                }
                return getValueMachine("PreferedAltitude", strDefault);
            }
            set
            {
                setValueMachine("PreferedAltitude", value);
            }
        }

        public string PreferedRefrigerant
        {
            get
            {
                // Code text with the same culture switch as the other preferences.
                string strDefault = "0";
                if (System.Globalization.CultureInfo.CurrentCulture.LCID == 1033) // für Amerika
                {
                    strDefault = "1"; // für Amerika
                }
                return getValueMachine("PreferedRefrigerant", strDefault);
            }
            set
            {
                setValueMachine("PreferedRefrigerant", value);
            }
        }

        public bool PersistAlwaysIsoUnits
        {
            get
            {
                // Shared flag, default False.
                if (getValueMachine("PersistAlwaysIsoUnits", false.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("PersistAlwaysIsoUnits", value.ToString());
            }
        }

        /// <summary>
        /// Fuellt die Daten des Eigentümers in die Feldliste
        /// (Eigentümer ist der Besitzer des Obbera Produktes)
        /// </summary>
        public void FillOwnerData(FieldList listData)
        {
            // Each property read is a separate query, so filling the list runs eight lookups; the
            // field names match the property names.
            listData.AddField("OwnerCompany", OwnerCompany);
            listData.AddField("OwnerStreet", OwnerStreet);
            listData.AddField("OwnerCity", OwnerCity);
            listData.AddField("OwnerPhone", OwnerPhone);
            listData.AddField("OwnerFax", OwnerFax);
            listData.AddField("OwnerMobile", OwnerMobile);
            listData.AddField("OwnerEmail", OwnerEmail);
            listData.AddField("OwnerHomepage", OwnerHomepage);
        }

        /// <summary>
        /// Liefert die Nutzerdefinierten Spaltenüberschriften
        /// </summary>
        public string[] GetAdditionalColumns(int iType)
        {
            string strSQLNum;
            // Keys look like "Formula.<type>.<name>"; the dot after the number keeps type 1 from
            // matching keys of type 12. iType is an int, so only digits enter the SQL text.
            strSQLNum = "SELECT COUNT(*) FROM CONFIGLONG WHERE ConfigKey LIKE 'Formula." + iType.ToString() + ".%'";
            int iNumUserColumns = 0;
            try
            {
                using (DbCommand command = _database.Connection.CreateCommand())
                {
                    command.CommandText = strSQLNum;
                    // A failed count, including a result that is not a boxed int, is swallowed and
                    // leaves 0, which returns an empty array.
                    iNumUserColumns = (int)command.ExecuteScalar();

                }
            }
            catch
            {
            }
            // Sized from the count, so the listing below is expected to return the same rows.
            string[] arNames = new string[iNumUserColumns];
            if (iNumUserColumns == 0)
            {
                return arNames;
            }
            string strSQL;
            // Ordered by key, so names come back sorted by their full key text, e.g. "Formula.3.B"
            // before "Formula.3.a" where the table's ordering is case-sensitive.
            strSQL = "SELECT * FROM CONFIGLONG WHERE ConfigKey LIKE 'Formula." + iType.ToString() + ".%' ORDER BY ConfigKey";
            try
            {
                int iPos = 0;
                string strPrefix = "Formula." + iType.ToString() + ".";
                using (DbCommand command = _database.Connection.CreateCommand())
                {
                    command.CommandText = strSQL;
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Reads the first column of SELECT *, which this code takes to be
                            // ConfigKey.
                            string strKey = reader.GetString(0);
                            // Strips the prefix, e.g. "Formula.3.Efficiency" with the 10-character
                            // prefix "Formula.3." gives "Efficiency".
                            arNames[iPos] = strKey.Remove(0, strPrefix.Length);
                            // More rows than counted make the array index throw, the catch ends
                            // the loop and the names read so far are kept; fewer rows leave
                            // trailing nulls.
                            iPos++;
                        }
                        reader.Close();
                    }
                }
            }
            catch
            {
            }
            // The array may contain nulls if the listing stopped early or found fewer rows.
            return arNames;
        }
        /// <summary>
        /// Liefert den Standard-Kühlmittel
        /// </summary>
        public string RefrigerantDefault
        {
            get
            {
                // Shared name of the default refrigerant, empty when unset.
                return getValueMachine("Refrigerant.Default", string.Empty);
            }
            set
            {
                setValueMachine("Refrigerant.Default", value);
            }
        }

        /// <summary>
        /// Liefert den X Pos des Mini Anzeigefensters
        /// Position = -1 -> Pos unbekannt
        /// </summary>
        public int MiniDisplayFormX
        {
            get
            {
                try
                {
                    // -1 marks an unknown position; both a missing key and unreadable text give
                    // -1.
                    return Convert.ToInt32(getValue("MiniDisplayForm.X", "-1"));
                }
                catch
                {
                    return -1;
                }
            }
            set
            {
                // Stored per user and shared, with no range check.
                setValue("MiniDisplayForm.X", Convert.ToString(value));
            }
        }

        /// <summary>
        /// Liefert den Y Pos des Mini Anzeigefensters
        /// </summary>
        public int MiniDisplayFormY
        {
            get
            {
                try
                {
                    // Same -1 convention as MiniDisplayFormX.
                    return Convert.ToInt32(getValue("MiniDisplayForm.Y", "-1"));
                }
                catch
                {
                    return -1;
                }
            }
            set
            {
                setValue("MiniDisplayForm.Y", Convert.ToString(value));
            }
        }

        /// <summary>
        /// Liefert den Zähler für die automatische Vergabe der Messungsnamen
        /// </summary>
        public int MeasurementCounter
        {
            get
            {
                string strDefault = "0";
                // No catch here, so non-numeric stored text or a missing connection throws to the
                // caller.
                return Convert.ToInt32(getValueMachine("MeasurementCounter", strDefault));
            }
            set
            {
                // Read and write are two separate queries with nothing linking them.
                setValueMachine("MeasurementCounter", Convert.ToString(value));
            }
        }


        /// <summary>
        /// Liefert den Typ der zuletzt ausgewählten Templatedatei
        /// </summary>
        public int ReportTemplate
        {
            get
            {
                try
                {
                    // Per-user number with default 5000, which is also returned for unparsable
                    // text.
                    return int.Parse(getValue("ReportTemplate", "5000"));
                }
                catch
                {
                    return 5000;
                }
            }
            set
            {
                // Stored as decimal text.
                setValue("ReportTemplate", Convert.ToString(value));
            }
        }

        /// <summary>
        /// liefert den Lizenzschlüssel
        /// </summary>
        public string LicenseKey
        {
            get
            {
                // Shared key text, empty when no license has been stored.
                return getValueMachine("LicenseKey", string.Empty);
            }
            set
            {
                // Stored as given in CONFIG, with no check.
                setValueMachine("LicenseKey", value);
            }
        }

        #region Startseite aus dem Web
        /// <summary>
        /// The Home* values are shared strings with empty defaults, each in its own row.
        /// </summary>
        public string HomeText1
        {
            get
            {
                return getValueMachine("HomeText1", string.Empty);
            }
            set
            {
                setValueMachine("HomeText1", value);
            }
        }
        /// <summary>
        /// Shared, empty by default.
        /// </summary>
        public string HomeText2
        {
            get
            {
                return getValueMachine("HomeText2", string.Empty);
            }
            set
            {
                setValueMachine("HomeText2", value);
            }
        }
        /// <summary>
        /// Shared, empty by default.
        /// </summary>
        public string HomeText3
        {
            get
            {
                return getValueMachine("HomeText3", string.Empty);
            }
            set
            {
                setValueMachine("HomeText3", value);
            }
        }

        /// <summary>
        /// Shared, empty by default; stored as given.
        /// </summary>
        public string HomeLink
        {
            get
            {
                return getValueMachine("HomeLink", string.Empty);
            }
            set
            {
                setValueMachine("HomeLink", value);
            }
        }

        /// <summary>
        /// Shared, empty by default.
        /// </summary>
        public string HomeIcon
        {
            get
            {
                return getValueMachine("HomeIcon", string.Empty);
            }
            set
            {
                setValueMachine("HomeIcon", value);
            }
        }

        #endregion

    }
}
