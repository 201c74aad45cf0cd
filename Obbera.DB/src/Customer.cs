/*
 * Manages rows of the CUSTOMER table through the IDatabase connection: lookups by last name, shown
 * ID or internal ID, existence checks, creation of a new shown ID, and insert, update, delete and
 * export of a customer's fields into a FieldList. Each method builds its SQL text by
 * concatenation, doubling single quotes in string values, then creates a command on
 * m_database.Connection and runs it. Most failures are either reported through
 * m_database.ShowDBError or swallowed, and the method then returns a default such as an empty
 * string, DateTime.MinValue or true. Update also copies address fields into the SYSTEM row flagged
 * as the owner address. Delete removes the customer's systems through HeatingSystem before it
 * removes the customer row.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;

namespace Obbera.DB
{
    /// <summary>
    /// Test report customer management
    /// </summary>
    public class Customer
    {
        /// <summary>
        /// Every query runs on this database's Connection, which also supplies error display,
        /// INSERT building, the timestamp text and row deletion; it is assigned only in the
        /// constructor.
        /// </summary>
        IDatabase m_database;

        /// <summary>
        /// Contruct customer administration for a database
        /// </summary>
        /// <param name="database"></param>
        public Customer(IDatabase database)
        {
            m_database = database;
        }

        /// <summary>
        /// true if the customer ID's in the database are made of digits only
        /// </summary>
        /// <returns></returns>
        public bool AllCustomerIDNumeric()
        {
            // Starts true, so an empty table counts as all numeric; the loop stops at the first
            // value Convert.ToInt32 rejects, e.g. "00123" passes but "A12" or "9999999999" ends
            // the scan.
            bool allNumeric = true;
            // Declared outside the try so that finally can close it on every path.
            DbDataReader dbread = null;
            try
            {
                DbCommand dbcom = m_database.Connection.CreateCommand();
                dbcom.CommandText = "SELECT CustomerIDShown FROM CUSTOMER";
                dbread = dbcom.ExecuteReader();
                while (allNumeric && dbread.Read())
                {
                    // A NULL value makes GetString throw outside the inner try, so the outer
                    // handler shows the message and the flag is returned as it stood.
                    string str = dbread.GetString(0);
                    try
                    {
                        // Only whether the parse succeeds matters; the parsed number is discarded.
                        Convert.ToInt32(str);
                    }
                    catch (Exception)
                    {
                        allNumeric = false;
                    }
                }
                dbread.Close();
            }
            catch (DbException ex)
            {
                // Database errors go to the IDatabase and any other error to a message box; in
                // both cases allNumeric is returned as it stood when the error occurred.
                m_database.ShowDBError(ex);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
            finally
            {
                if (dbread != null)
                {
                    dbread.Close();
                }
            }
            return allNumeric;
        }


        /// <summary>
        /// Appends "Field = 'value', " when the field is present and returns the text unchanged
        /// otherwise, e.g. City O'Hara gives "City = 'O''Hara', ". Each fragment ends in a comma
        /// and blank, so the caller must append a final assignment to close the SET list.
        /// </summary>
        private string BuildUpdate(string strUpdate, FieldList fields, string strField)
        {
            if (fields.IsAvailable(strField))
            {
                strUpdate = strUpdate + strField + " = '" + fields.GetField(strField).Replace("'", "''") + "', ";
            }
            return strUpdate;
        }

        /// <summary>
        /// Search for a customer in the database by name
        /// </summary>
        /// <param name="strName"></param>
        /// <returns></returns>
        public string GetCustomerID(string strName)
        {
            string strID = string.Empty;
            // Matches on LastName, not on an ID; when several customers share the name,
            // ExecuteScalar yields the CustomerID of the first row returned.
            string strSQLCustomer = "SELECT CustomerID FROM CUSTOMER WHERE LastName = '" + strName.Replace("'", "''") + "'";
            try
            {
                DbCommand dbcom = m_database.Connection.CreateCommand();
                dbcom.CommandText = strSQLCustomer;
                // A failed cast, for example on a NULL column, is swallowed like any other error
                // and leaves strID empty.
                strID = (string) dbcom.ExecuteScalar();

            }
            catch (Exception)
            {
            }
            // ExecuteScalar gives null when no row matches, so callers get an empty string both
            // for not found and on error.
            if (strID == null)
            {
                strID = string.Empty;
            }
            return strID;
        }

        /// <summary>
        /// Supplies a customer's origin ID
        /// </summary>
        /// <param name="strShownID">Customer ID shown</param>
        /// <returns></returns>
        public string GetCustomerIDFromShowID(string strShownID)
        {
            string strID = string.Empty;
            // Both sides are upper-cased, UCASE in SQL and ToUpper in C#, so "ab12" finds a row
            // stored as "AB12".
            string strSQLCustomer = "SELECT CustomerID FROM CUSTOMER WHERE UCASE(CustomerIDShown) = '" + strShownID.ToUpper().Replace("'", "''") + "'";
            try
            {
                DbCommand dbcom = m_database.Connection.CreateCommand();
                dbcom.CommandText = strSQLCustomer;
                strID = (string) dbcom.ExecuteScalar();

            }
            catch (Exception)
            {
            }
            if (strID == null)
            {
                strID = string.Empty;
            }
            return strID;
        }

        /// <summary>
        /// Supplies all details of a customer
        /// </summary>
        /// <param name="customerID"></param>
        /// <param name="bInvariant">Supply locale independent data</param>
        /// <returns></returns>
        public FieldList GetCustomerDetails(string customerID, bool bInvariant)
        {
            // Starts empty, so an unknown ID or a database error yields an empty list rather than
            // null.
            FieldList fields = new FieldList();
            string strSQLCustomer = "SELECT * FROM CUSTOMER WHERE CustomerID = '" + customerID.Replace("'", "''") + "'";
            // The command is created outside the try, so a failure here reaches the caller.
            DbCommand dbcom = m_database.Connection.CreateCommand();
            dbcom.CommandText = strSQLCustomer;
            try
            {
                // Only the first matching row is read; FillFromDataReader turns its columns into
                // fields, and bInvariant is passed through to it.
                DbDataReader dbread = dbcom.ExecuteReader();
                if (dbread.Read())
                {
                    fields = m_database.FillFromDataReader(dbread, bInvariant);
                    dbread.Close();
                }
                else
                {
                    dbread.Close();
                }
            }
            catch (DbException ex)
            {
                m_database.ShowDBError(ex);
                return fields;
            }
            return fields;
        }

        /// <summary>
        /// Is the supplied shown customer ID used
        /// </summary>
        /// <param name="strCustomerID"></param>
        /// <returns></returns>
        public bool IsCustomerIDUsed(string strCustomerID)
        {
            // Stays 0 when no row is read, which gives false below.
            int nCount = 0;
            try
            {
                DbCommand dbcom = m_database.Connection.CreateCommand();
                // Case-insensitive match on the shown ID, in the same way as
                // GetCustomerIDFromShowID.
                dbcom.CommandText = "SELECT COUNT(*) FROM CUSTOMER WHERE UCASE(CustomerIDShown) = '" + strCustomerID.ToUpper().Replace("'", "''") + "'";
                DbDataReader dbread = dbcom.ExecuteReader();
                if (dbread.Read())
                {
                    nCount = dbread.GetInt32(0);
                }
                dbread.Close();
            }
            catch ( Exception )
            {
                // Any error counts as used, so a caller searching for a free ID never accepts one
                // whose state is unknown.
                return true;
            }
            return (nCount > 0);
        }

        /// <summary>
        /// Is the supplied origin customer ID used
        /// </summary>
        /// <param name="strCustomerID"></param>
        /// <returns></returns>
        public bool IsCustomerIDOriginUsed( string strCustomerID )
        {
            int nCount = 0;
            try
            {
                DbCommand dbcom = m_database.Connection.CreateCommand();
                // Compared without upper-casing, unlike IsCustomerIDUsed.
                dbcom.CommandText = "SELECT COUNT(*) FROM CUSTOMER WHERE CustomerID = '" + strCustomerID.Replace("'", "''") + "'";
                DbDataReader dbread = dbcom.ExecuteReader();
                if (dbread.Read())
                {
                    nCount = dbread.GetInt32(0);
                }
                dbread.Close();
            }
            catch ( Exception )
            {
                // As in IsCustomerIDUsed, an error reports the ID as used.
                return true;
            }
            return ( nCount > 0 );
        }

        /// <summary>
        /// Supplies the timestamp of the last change
        /// </summary>
        /// <param name="strCustomerID"></param>
        /// <returns></returns>
        public DateTime GetLastChange( string strCustomerID )
        {
            // MinValue is returned when no row matches, when LastChange is NULL (GetDateTime
            // throws) or on any other error.
            DateTime tmLastChange = DateTime.MinValue;
            try
            {
                DbCommand dbcom = m_database.Connection.CreateCommand();
                dbcom.CommandText = "SELECT LastChange FROM CUSTOMER WHERE CustomerID = '" + strCustomerID.Replace("'", "''") + "'";
                DbDataReader dbread = dbcom.ExecuteReader();
                if (dbread.Read())
                {
                    tmLastChange = dbread.GetDateTime(0);
                }
                dbread.Close();
            }
            catch ( Exception )
            {
            }
            return tmLastChange;
        }


        /// <summary>
        /// Finds an available customer ID. Customer identifiers are usually composed out of
        /// of 8 digits, which do not make sense, e.g. twelve times the same and similar numbers.
        /// This algorithm takes the count of customers and determines a random number until
        /// this number is not used by any customer.
        /// </summary>
        /// <returns></returns>
        public string GetNextCustomerID()
        {
            // Config selects the strategy: numeric IDs count upward from the highest stored one,
            // otherwise a random free number is searched for.
            Config config = new Config(m_database);
            if (config.IsCustomerIDNumeric)
            {
                // With an empty table or a failed query this stays "0", so the first numeric ID is
                // "1".
                string str = "0";
                // Sorting by the integer value ranks "100" above "99", so the first row read holds
                // the highest ID.
                string strGetID = "SELECT CustomerIDShown FROM CUSTOMER ORDER BY int(CustomerIDShown) DESC";
                try
                {
                    DbCommand dbcom = m_database.Connection.CreateCommand();
                    dbcom.CommandText = strGetID;
                    DbDataReader dbread = dbcom.ExecuteReader();
                    if (dbread.Read())
                    {
                        str = dbread.GetString(0);
                    }
                    dbread.Close();
                }
                catch
                {
                }
                try
                {
                    // Example: a highest shown ID of "41" gives "42"; if str does not parse, the
                    // empty catch falls through to the random search.
                    return Convert.ToString(Convert.ToInt32(str) + 1);
                }
                catch
                {
                }
            }
            // Starts at 1 so that a failed count still gives a range of 1 to 100.
            int nCount = 1;
            try
            {
                DbCommand dbcom = m_database.Connection.CreateCommand();
                dbcom.CommandText = "SELECT COUNT(*) FROM CUSTOMER";
                DbDataReader dbread = dbcom.ExecuteReader();
                if (dbread.Read())
                {
                    nCount = dbread.GetInt32(0);
                }
                dbread.Close();
            }
            catch (DbException ex)
            {
                m_database.ShowDBError(ex);
            }
            int nContinuousErrors = 0;
            Random randGen = new Random();
            do
            {
                // Draws from 1 to 100 × nCount; with 250 customers that is 1 to 25000. With an
                // empty table nCount is 0, Next(0) returns 0 and the candidate is 1.
                int nIndex = randGen.Next(100 * nCount) + 1;
                int nGetCount = 0;
                try
                {
                    DbCommand dbcom = m_database.Connection.CreateCommand();
                    // The candidate consists only of digits, so it is inserted without quote
                    // escaping, and the comparison uses no UCASE.
                    dbcom.CommandText = "SELECT COUNT(*) FROM CUSTOMER WHERE CUSTOMERIDSHOWN = '" + Convert.ToString(nIndex) + "'";
                    DbDataReader dbread = dbcom.ExecuteReader();
                    if (dbread.Read())
                    {
                        nGetCount = dbread.GetInt32(0);
                    }
                    dbread.Close();
                }
                catch (DbException ex)
                {
                    // nGetCount stays 0 after a database error, so the candidate is then returned.
                    m_database.ShowDBError(ex);
                }
                if (nGetCount == 0)
                {
                    return Convert.ToString(nIndex);
                }
                // Counts taken candidates; after 100 of them the loop ends and the fixed fallback
                // ID below is returned.
                ++nContinuousErrors;
            } while (nContinuousErrors < 100);
            // All our sophisticated algorithms didn't find an ID
            // Let's implement something really stupid
            return "12345678";
        }


        /// <summary>
        /// Insert new customer into the database, using a customer dataset
        /// </summary>
        /// <param name="programType"></param>
        /// <param name="fields">New customer data</param>
        /// <returns></returns>
        public DatabaseError Insert( ProgramType programType, FieldList fields )
        {
            // LastName receives the incoming CustomerIDShown before that field is overwritten
            // below, so the order of these steps matters.
            if ( programType == ProgramType.Service )
            {
                fields.SetField( "LastName", fields.GetField( "CustomerIDShown" ) );
            }

            // Creating the customer from dictionary has set the
            // ID to the shown ID. Now we have to delete this and
            // set a creation date and a renewed ID, which is not known.
            string strID = fields.GetField( "CustomerID" );
            // A non-empty incoming CustomerID becomes the shown ID; an empty one leaves
            // CustomerIDShown as supplied.
            if (strID.Length > 0)
            {
                fields.SetField( "CustomerIDShown", strID );
            }
            // The stored key is a new GUID in its default 36-character hyphenated form.
            fields.SetField( "CustomerID", Guid.NewGuid().ToString() );
            // MakeInsert builds the INSERT text for table Customer from the field list; the
            // command is created outside the try, so failures here reach the caller.
            string cmd = m_database.MakeInsert( "Customer", fields );
            DbCommand dbcom = m_database.Connection.CreateCommand();
            dbcom.CommandText = cmd;
            // Only OleDbException and SqlException are caught; any other exception reaches the
            // caller.
            try
            {
                dbcom.ExecuteNonQuery();
            }
            catch (OleDbException ex)
            {
                // 9999 remains when the error collection is empty or its SQLSTATE text is not a
                // number, so the error is then reported as general.
                int nError = 9999;
                try
                {
                    nError = Convert.ToInt32( ex.Errors[0].SQLState );
                }
                catch ( Exception )
                {
                }
                // This is due to a primary duplicate index exception.
                // We cannot detect this in version 9.0 of the database engine.
                if ( nError == 3022 )
                {
                    // The duplicate is returned without ShowDBError, which leaves the reaction to
                    // the caller.
                    return DatabaseError.DuplicateKey;
                }
                m_database.ShowDBError( ex );
                return DatabaseError.GeneralError;
            }
            catch ( SqlException ex )
            {
                // Duplicate primary key?
                int nError = ex.Errors[0].Number;
                // SqlClient supplies the server error number directly; 2627 is treated like 3022
                // above.
                if ( nError == 2627 )
                {
                    return DatabaseError.DuplicateKey;
                }
                m_database.ShowDBError( ex );
                return DatabaseError.GeneralError;
            }
            return DatabaseError.NoError;
        }

        /// <summary>
        /// Update customer in the database with new data
        /// </summary>
        /// <param name="fields">New data</param>
        /// <returns></returns>
        public bool Update(FieldList fields)
        {
            // Only the listed columns that are present in fields are named, so absent columns keep
            // their stored values. Example: fields holding just CustomerID and City give UPDATE
            // Customer SET City = '…', LastChange = <timestamp> WHERE CustomerID = '…'.
            string strUpdate = "UPDATE Customer SET ";
            strUpdate = BuildUpdate( strUpdate, fields, "CustomerIDShown" );
            strUpdate = BuildUpdate(strUpdate, fields, "Title");
            strUpdate = BuildUpdate(strUpdate, fields, "FirstName");
            strUpdate = BuildUpdate(strUpdate, fields, "LastName");
            strUpdate = BuildUpdate(strUpdate, fields, "AddName");
            strUpdate = BuildUpdate(strUpdate, fields, "Street");
            strUpdate = BuildUpdate(strUpdate, fields, "City");
            strUpdate = BuildUpdate(strUpdate, fields, "ZIPCode");
            strUpdate = BuildUpdate(strUpdate, fields, "PostBox");
            strUpdate = BuildUpdate(strUpdate, fields, "PBZIPCode");
            strUpdate = BuildUpdate(strUpdate, fields, "PBCity");
            strUpdate = BuildUpdate(strUpdate, fields, "Region");
            strUpdate = BuildUpdate(strUpdate, fields, "Country");
            strUpdate = BuildUpdate(strUpdate, fields, "Phone");
            strUpdate = BuildUpdate(strUpdate, fields, "Phone2");
            strUpdate = BuildUpdate(strUpdate, fields, "Mobile");
            strUpdate = BuildUpdate(strUpdate, fields, "Fax");
            strUpdate = BuildUpdate(strUpdate, fields, "Email");
            strUpdate = BuildUpdate(strUpdate, fields, "Remark");
            // LastChange comes last and closes the trailing comma of the last fragment;
            // CurrentTimestamp is inserted as SQL text without quotes.
            strUpdate = strUpdate + "LastChange = " + m_database.CurrentTimestamp + " WHERE CustomerID = '" + fields.GetField( "CustomerID" ).Replace("'", "''") + "'";
            DbCommand dbcom = m_database.Connection.CreateCommand();
            dbcom.CommandText = strUpdate;
            try
            {
                dbcom.ExecuteNonQuery();
            }
            catch (DbException ex)
            {
                // A failed customer update returns before the SYSTEM row is touched.
                m_database.ShowDBError(ex);
                return false;
            }
            // If this is the owner's customer, also update system data
            // ServeOrder uses a separated address dataset.
            string strSys = "UPDATE System SET ";
            // AddName is stored as ContactPerson in SYSTEM, so it is appended here by hand instead
            // of through BuildUpdate.
            if ( fields.IsAvailable( "AddName" ) )
            {
                strSys = strSys + " ContactPerson = '" + fields.GetField( "AddName" ).Replace("'", "''") + "', ";
            }
            strSys = BuildUpdate( strSys, fields, "Street" );
            strSys = BuildUpdate( strSys, fields, "City" );
            strSys = BuildUpdate( strSys, fields, "ZIPCode" );
            strSys = BuildUpdate( strSys, fields, "Phone" );
            strSys = BuildUpdate( strSys, fields, "Mobile" );
            strSys = BuildUpdate( strSys, fields, "Fax" );
            strSys = BuildUpdate( strSys, fields, "Email" );
            // The OwnerAddress condition restricts the copy to the owner's address row; for other
            // customers no row matches and nothing changes.
            strSys = strSys + "LastChange = " + m_database.CurrentTimestamp + " WHERE CustomerID = '" + fields.GetField("CustomerID").Replace("'", "''") + "' AND OwnerAddress = true";
            DbCommand dbcomSys = m_database.Connection.CreateCommand();
            dbcomSys.CommandText = strSys;
            try
            {
                dbcomSys.ExecuteNonQuery();
            }
            catch (DbException ex)
            {
                m_database.ShowDBError(ex);
                return false;
            }
            // true only when both statements ran without a database error.
            return true;
        }


        /// <summary>
        /// Delete a customer from the database
        /// </summary>
        /// <param name="strCustomerID"></param>
        public void Delete(string strCustomerID)
        {
            // Each system ID is stored under its read position as key, "0", "1" and so on.
            int nIndex = 0;
            FieldList fldSystems = new FieldList();
            string strHeatingSystems = "SELECT SystemID FROM SYSTEM WHERE CustomerID = '" + strCustomerID.Replace("'", "''") + "'";
            DbCommand dbcom = m_database.Connection.CreateCommand();
            dbcom.CommandText = strHeatingSystems;
            // All IDs are gathered and the reader is closed before HeatingSystem.Delete runs on
            // the same connection.
            try
            {
                DbDataReader dbread = dbcom.ExecuteReader();
                while (dbread.Read())
                {
                    fldSystems.AddField( nIndex.ToString(), dbread.GetString(0) );
                    ++nIndex;
                }
                dbread.Close();
            }
            catch (DbException ex)
            {
                m_database.ShowDBError(ex);
                // On any read error nothing is deleted, neither systems nor the customer.
                return;
            }
            catch (Exception)
            {
                return;
            }
            HeatingSystem heatingSystem = new HeatingSystem( m_database );
            for (int i = 0; i < fldSystems.Count; ++i)
            {
                // The systems are removed first and the customer row only after them.
                heatingSystem.Delete( fldSystems[i] );
            }
            m_database.Delete( "Customer", "CustomerID", strCustomerID );
        }
        
        /// <summary>
        /// Read all available customer data into a list
        /// </summary>
        /// <param name="strCustomerID">Customer related</param>
        /// <param name="listData">Empty list to fill</param>
        /// <param name="bInvariant">Supply locale independent data</param>
        public void FillCustomerData( string strCustomerID, FieldList listData, bool bInvariant )
        {
            FieldList fields = GetCustomerDetails( strCustomerID, bInvariant );
            for (int nField = 0; nField < fields.Count; ++nField)
            {
                // Each column is copied with the prefix "Customer", e.g. City becomes
                // CustomerCity; LastChange and REPLIKID are skipped, compared case-insensitively.
                string strName = fields.GetFieldName( nField );
                string strValue = fields.GetField( nField );
                if ( !strName.ToUpper().Equals( "LASTCHANGE" ) && !strName.ToUpper().Equals( "REPLIKID" ) )
                {
                    listData.AddField( "Customer" + strName, strValue );
                }
            }

            // Supply the combination of title, first and last name
            string strTitle = fields.GetField( "Title" );
            string strFirstName = fields.GetField( "FirstName" );
            string strLastName = fields.GetField( "LastName" );
            string strCompleteName = CompleteName(strTitle,strFirstName,strLastName);
            // Two combined entries follow the columns: this name, and the city that
            // Address.CompleteCity builds from the ZIP code and city.
            listData.AddField( "CustomerNameComplete", strCompleteName );

            // And supply the city
            listData.AddField( "CustomerCityComplete", Address.CompleteCity( fields.GetField( "ZIPCode" ), fields.GetField( "City" ) ) );
        }

        /// <summary>
        /// Combine the three name fields properly
        /// </summary>
        /// <param name="title"></param>
        /// <param name="firstName"></param>
        /// <param name="lastName"></param>
        /// <returns></returns>
        public static string CompleteName(string title, string firstName, string lastName)
        {
            // Nulls become empty strings so that the Length checks and concatenation below work.
            if ( title == null )
            {
                title = string.Empty;
            }
            if ( firstName == null )
            {
                firstName = string.Empty;
            }
            if (lastName == null)
            {
                lastName = string.Empty;
            }

            // Without a company name the distinction between first and last name may be blurred...
            string str = lastName;
            // Later rules override earlier ones, so a title replaces the first name. Examples:
            // (null, "Anna", "Berg") gives "Anna Berg", ("Dr.", "Anna", "Berg") gives "Dr. Berg"
            // and ("", "", "Berg") gives "Berg".
            if (firstName.Length > 0)
            {
                str = firstName + " " + lastName;
            }

            // With a title, the company name is separated by a blank
            if ( title.Length > 0 )
            {
                str = title + " " + lastName;
            }
            // Trim removes the blank left when lastName is empty, e.g. ("", "Anna", "") gives
            // "Anna".
            return str.Trim();
        }

        /// <summary>
        /// Set the shown ID to the origin ID, due to replication
        /// </summary>
        public void SetCustomerIDShown()
        {
            // Every customer's shown ID is set to its CustomerID through Update with a two-field
            // list, which also refreshes LastChange here and in the owner's SYSTEM row.
            string strHS = "SELECT CustomerID FROM CUSTOMER";
            DbCommand dbcom = m_database.Connection.CreateCommand();
            dbcom.CommandText = strHS;
            try
            {
                DbDataReader dbread = dbcom.ExecuteReader();
                while (dbread.Read())
                {
                    FieldList fields = new FieldList();
                    fields.AddField( "CustomerID", dbread.GetString( 0 ) );
                    fields.AddField( "CustomerIDShown", dbread.GetString( 0 ) );
                    // A false return from Update is ignored and the loop goes on; only an
                    // exception ends it, silently, and the rows after it keep their shown IDs.
                    Update( fields );
                }
                dbread.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
