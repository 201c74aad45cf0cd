/*
 * Keeps the refrigerant stock ledger. Bookings are written to the RefrigerantStock table, and a
 * report merges them with refrigerant amounts recorded in A_Measurement for one refrigerant.
 * GetDataSet reads both sources into one list ordered by execution date and runs a stock total
 * over the whole history. Only after that does it cut the requested date window, so the first
 * shown row already carries the stock built up before it. Recipients of measurement rows come from
 * GetAddressOfMeasureSite, which looks the parent id up in several tables in turn. Every command
 * runs on the connection of the IDatabase given to the constructor, and each inserted row gets a
 * new replication ID from Replication.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using Common.Logging;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.Library.Measurement;
using System.Data.Common;
using LogManager = Common.Logging.LogManager;

namespace Obbera.DB
{
    /// <summary>
    /// Provides methods for booking charging and discharging of refrigerants
    /// </summary>
    public class RefrigerantStock
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Supplies the connection used by every command in this class; nothing here opens or
        /// closes it.
        /// </summary>
        private IDatabase _database;

        /// <summary>
        /// One ledger row held in memory while the report is built. StockBefore and StockAfter
        /// start at 0 and are filled in by the running total pass in GetDataSet.
        /// </summary>
        internal class RefrigerantBooking
        {
            public DateTime ExecutionDate;
            /// <summary>
            /// Booking kind as the running total reads it: 1 sets the stock to Amount, 3 subtracts
            /// Amount, and 2 or any other value adds it. Measurement rows get 2 or 3 from the sign
            /// of their amount.
            /// </summary>
            public int Type;
            public double Amount;
            public double StockBefore;
            public double StockAfter;
            public string Recipient;
            public string ShortName;
        }

        /// <summary>
        /// Orders the SortedList keys of GetDataSet by date but never returns 0. Two bookings with
        /// the same timestamp therefore never count as a duplicate key, and both stay in the list.
        /// Key lookups such as ContainsKey or IndexOfKey never match, since no key ever compares as
        /// equal.
        /// </summary>
        private class DuplicateKeyComparer : IComparer<double>
        {
            public int Compare(double x, double y)
            {
                return x > y ? 1 : -1;
            }
        }

        /// <summary>
        /// Inits a new instance of the RefrigerantStock class.
        /// </summary>
        /// <param name="db">Database to use with the refrigerant stock</param>
        public RefrigerantStock(IDatabase db)
        {
            _database = db;
        }

        /// <summary>
        /// Returns the largest EntryID plus one, as a string. int(EntryID) makes the order numeric,
        /// so "9" ranks below "10", and only the first row is read. An empty table or a failed
        /// query leaves "0" and yields "1"; a value that is not an integer is returned unchanged.
        /// </summary>
        public string GetNextEntryID()
        {
            var strNextID = "0";
            var strQuery = "SELECT EntryID FROM RefrigerantStock ORDER BY int(EntryID) DESC";

            try
            {
                using (var command = _database.Connection.CreateCommand()) {
                    command.CommandText = strQuery;
                    using (var reader = command.ExecuteReader()) {
                        if (reader.Read()) {
                            // GetString needs a text column; any exception here is swallowed, so
                            // the result falls back to "1".
                            strNextID = reader.GetString(0);
                        }

                        reader.Close();
                    }
                }
            }
            catch
            {
                // ignored
            }

            try
            {
                // For a top EntryID of "41" this gives "42"; a value Convert.ToInt32 rejects drops
                // through to the unchanged return below.
                return Convert.ToString(Convert.ToInt32(strNextID) + 1);
            }
            catch
            {
                // ignored
            }
            return strNextID;
        }

        /// <summary>
        /// Adds a new booking to the refrigerant stock data table
        /// </summary>
        /// <param name="fields">Input field list for name and values</param>
        public DatabaseError Insert(FieldList fields)
        {
            // Reads Refrigerant, EntryID, ExecutionDate, Amount, Recipient, ShortName,
            // BookingDate, Type and SystemID by name from the list, and generates LastChange and
            // ReplikID here. Returns DuplicateKey on a key clash, GeneralError on other database
            // errors and NoError otherwise.
            if (_database.Connection == null) {
                throw new ApplicationException("not connected to database");
            }

            // Only the command is disposed at the end of this block; the shared connection it came
            // from is left as it was.
            using (var oleDbCommand = _database.Connection.CreateCommand()) {
                if (oleDbCommand.Connection == null) {
                    throw new ApplicationException("not connected to database");
                }
                // OleDb binds ? placeholders by position, not by parameter name, so the parameters
                // below must be added in exactly this column order.
                oleDbCommand.CommandText =
                    "INSERT INTO RefrigerantStock (Refrigerant,EntryID,ExecutionDate,Amount,Recipient,ShortName,BookingDate,Type,SystemID,LastChange,ReplikID) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
                
                var parameterRefrigerant =
                    new OleDbParameter("@Refrigerant", OleDbType.VarWChar);
                parameterRefrigerant.Value = fields.GetField("Refrigerant");
                oleDbCommand.Parameters.Add(parameterRefrigerant);

                var parameterEntryID = new OleDbParameter("@EntryID", OleDbType.VarWChar);
                parameterEntryID.Value = fields.GetField("EntryID");
                oleDbCommand.Parameters.Add(parameterEntryID);

                var parameterExecutionDate =
                    new OleDbParameter("@ExecutionDate", OleDbType.Date);
                // Parsed with the current culture. Text DateTime.Parse cannot read throws here,
                // before the insert is tried, and is not turned into a DatabaseError.
                parameterExecutionDate.Value = DateTime.Parse(fields.GetField("ExecutionDate"), DateTimeFormatInfo.CurrentInfo);
                oleDbCommand.Parameters.Add(parameterExecutionDate);

                var parameterAmount = new OleDbParameter("@Amount", OleDbType.Double);
                // Also uses the current culture, so "1,5" means 1.5 under a culture with a decimal
                // comma; unparsable text throws out of Insert.
                parameterAmount.Value = double.Parse(fields.GetField("Amount"));
                oleDbCommand.Parameters.Add(parameterAmount);

                var parameterRecipient =
                    new OleDbParameter("@Recipient", OleDbType.VarWChar);
                parameterRecipient.Value = fields.GetField("Recipient");
                oleDbCommand.Parameters.Add(parameterRecipient);

                var parameterShortName =
                    new OleDbParameter("@ShortName", OleDbType.VarWChar);
                parameterShortName.Value = fields.GetField("ShortName");
                oleDbCommand.Parameters.Add(parameterShortName);

                var parameterBookingDate =
                    new OleDbParameter("@BookingDate", OleDbType.Date);
                parameterBookingDate.Value = DateTime.Parse(fields.GetField("BookingDate"), DateTimeFormatInfo.CurrentInfo);
                oleDbCommand.Parameters.Add(parameterBookingDate);

                var parameterType = new OleDbParameter("@Type", OleDbType.Integer);
                // A non-integer Type throws here as well, before anything is written.
                parameterType.Value = int.Parse(fields.GetField("Type"));
                oleDbCommand.Parameters.Add(parameterType);

                var parameterSystemID = new OleDbParameter("@SystemID", OleDbType.VarWChar);
                parameterSystemID.Value = fields.GetField("SystemID");
                oleDbCommand.Parameters.Add(parameterSystemID);

                var parameterLastChange = new OleDbParameter("@LastChange", OleDbType.Date);
                // Written in UTC, while the two dates above are stored as parsed.
                parameterLastChange.Value = DateTime.UtcNow;
                oleDbCommand.Parameters.Add(parameterLastChange);

                var parameterReplikID = new OleDbParameter("@ReplikID", OleDbType.VarWChar);
                // A fresh GUID for every inserted row.
                parameterReplikID.Value = Replication.NextReplikID();
                oleDbCommand.Parameters.Add(parameterReplikID);              
                
                try {
                    oleDbCommand.ExecuteNonQuery();
                }
                catch (OleDbException data)
                {
                    // 9999 remains when the first error's SQLState is missing or not an integer,
                    // so the duplicate check fails and the error is logged and shown.
                    var code = 9999;
                    try
                    {
                        code = Convert.ToInt32(data.Errors[0].SQLState);
                    }
                    catch { }

                    // A SQLState of 3022 is mapped to DuplicateKey and returned without logging or
                    // showing the error.
                    if (code == 3022)
                    {
                        return DatabaseError.DuplicateKey;
                    }

                    // Every entry of Errors is logged before the error is passed to the database
                    // wrapper for display.
                    Log.Info("DBError " + data.Message);

                    for (var i = 0; i < data.Errors.Count; i++)
                    {
                        Log.Info("Message:     " + data.Errors[i].Message);
                        Log.Info("NativeError: " + data.Errors[i].NativeError);
                        Log.Info("Source:      " + data.Errors[i].Source);
                        Log.Info("SQLState:    " + data.Errors[i].SQLState);
                    }
                    _database.ShowDBError(data);
                    return DatabaseError.GeneralError;
                }
                catch (SqlException data)
                {
                    // 2627 is the SQL Server error number for a unique-key violation, mapped to
                    // DuplicateKey without showing the error.
                    if (data.Errors[0].Number == 2627)
                    {
                        return DatabaseError.DuplicateKey;
                    }
                    _database.ShowDBError(data);
                    return DatabaseError.GeneralError;
                }

                return DatabaseError.NoError;
            }
        }

        /// <summary>
        /// Determine if the RefrigerantStock table is empty
        /// </summary>
        /// <returns>'true' if the table is empty</returns>
        public bool IsEmpty()
        {
            return (_database.GetNumberOfRows("RefrigerantStock") == 0);
        }

        /// <summary>
        /// Returns a DataSet with one table of bookings for the refrigerant, dateStart to dateEnd
        /// inclusive, ordered by execution date. Amount and both stock columns are two-decimal
        /// strings.
        /// </summary>
        public DataSet GetDataSet(DateTime dateStart, DateTime dateEnd, string selectedRefrigerantItem)
        {
            Log.Info(m => m("RefrigerantStock::GetDataSet"));
            // Keyed by the OLE Automation date of each booking, so iteration runs oldest first;
            // the comparer lets equal timestamps coexist.
            var listBookings = new SortedList<double, RefrigerantBooking>(new DuplicateKeyComparer());

            using (var refrigerantStockCommand = _database.Connection.CreateCommand()) {
                if (refrigerantStockCommand.Connection == null) {
                    throw new ApplicationException("not connected to database");
                }
                refrigerantStockCommand.CommandText = "SELECT ExecutionDate, Type, Amount, Recipient, ShortName FROM RefrigerantStock WHERE Refrigerant = @p1";

                var paramP1 = new OleDbParameter("@p1", OleDbType.VarWChar);
                paramP1.Value = selectedRefrigerantItem;
                refrigerantStockCommand.Parameters.Add(paramP1);
                using (var readerStock = refrigerantStockCommand.ExecuteReader()) {
                    while (readerStock.Read()) {
                        var booking = new RefrigerantBooking();
                        booking.ExecutionDate = (DateTime)readerStock["ExecutionDate"];
                        // The direct casts need Type to be an Int32 column and Amount a double
                        // column. A DBNull in ExecutionDate, Type or Amount throws and ends the
                        // whole report.
                        booking.Type = (int)readerStock["Type"];
                        booking.Amount = (double)readerStock["Amount"];
                        booking.StockBefore = 0;
                        booking.StockAfter = 0;
                        booking.Recipient = readerStock["Recipient"] == DBNull.Value
                            ? String.Empty
                            : (string) readerStock["Recipient"];
                        booking.ShortName = readerStock["ShortName"] == DBNull.Value
                            ? String.Empty
                            : (string) readerStock["ShortName"];
                        // Equal dates cannot make Add throw because of the comparer; any other
                        // failure is logged and that row skipped.
                        try {
                            listBookings.Add(booking.ExecutionDate.ToOADate(), booking);
                        } catch (Exception e) {
                            Log.Info("Adding refrigerant booking failed: " + e.Message);
                        }
                    }
                    readerStock.Close();
                }
            }

            using (var measurementCommand = _database.Connection.CreateCommand()) {
                if(measurementCommand.Connection == null) {
                    throw new ApplicationException("not connected to database");
                }
                measurementCommand.CommandText = "SELECT A_MeasurementStart, A_RefrigerantAmount, A_MeasurementDeviceType, parentid FROM A_Measurement WHERE A_Refrigerant = @p1";
                // The display unit follows the configured preferred refrigerant. "1", "2" and "3"
                // pick R134a, R404a and R410a, and "0" or any other value picks R12.
                var cfg = new Config(_database);
                Unit refrigerantUnit;
                switch (cfg.PreferedRefrigerant) {
                    case "1":
                        refrigerantUnit = Unit.RefrigerantR134a;
                        break;
                    case "2":
                        refrigerantUnit = Unit.RefrigerantR404a;
                        break;
                    case "3":
                        refrigerantUnit = Unit.RefrigerantR410a;
                        break;
                    case "0":
                    default:
                        refrigerantUnit = Unit.RefrigerantR12;
                        break;
                }

                var paramP1 = new OleDbParameter("@p1", OleDbType.VarWChar);
                paramP1.Value = selectedRefrigerantItem;
                measurementCommand.Parameters.Add(paramP1);

                using (var readerMeasurement = measurementCommand.ExecuteReader()) {

                    while (readerMeasurement.Read()) {
                        // A_RefrigerantAmount must be a double column. It is narrowed to float for
                        // the conversion from the stored ISO unit to the user unit.
                        var amount = (double)readerMeasurement["A_RefrigerantAmount"];
                        amount = UnitConversion.ISOToUser((float)amount, refrigerantUnit);
                        var booking = new RefrigerantBooking();
                        booking.ExecutionDate = (DateTime)readerMeasurement["A_MeasurementStart"];
                        booking.Amount = amount;
                        booking.StockBefore = 0;
                        booking.StockAfter = 0;
                        // Resolves parentid to a recipient text, which costs at least one extra
                        // query per measurement row.
                        booking.Recipient = GetAddressOfMeasureSite((int)readerMeasurement["parentid"]);
                        booking.ShortName = (string)readerMeasurement["A_MeasurementDeviceType"];
                        // Zero amounts produce no booking. A negative amount becomes a type 2
                        // booking that adds to stock, and a positive one a type 3 booking that
                        // takes from it; for example, -1.5 is stored as type 2 with Amount 1.5.
                        if (booking.Amount == 0) continue;
                        if (booking.Amount < 0) {
                            booking.Type = 2;
                            booking.Amount = -amount;
                        }
                        else {
                            booking.Type = 3;
                        }

                        try {
                            listBookings.Add(booking.ExecutionDate.ToOADate(), booking);
                        } catch (Exception e) {
                            Log.Info("Adding refrigerant booking failed: " + e.Message);
                        }
                    }
                    readerMeasurement.Close();
                }
            }

            // The total runs over every booking of the refrigerant before any date filter, so rows
            // before dateStart still count toward the stock. Example: a type 1 of 10 sets 10, a
            // measurement of 2.5 (type 3) leaves 7.5, and a type 2 of 1 gives 8.5, each row
            // recording its before and after values.
            double stock = 0;
            foreach (KeyValuePair<double, RefrigerantBooking> pair in listBookings) {
                pair.Value.StockBefore = stock;

                switch (pair.Value.Type) {
                    case 1:
                        stock = pair.Value.Amount;
                        break;
                    case 3:
                        stock -= pair.Value.Amount;
                        break;
                    case 2:
                    default:
                        stock += pair.Value.Amount;
                        break;
                }
                pair.Value.StockAfter = stock;
            }

            DataSet listOfRefrigerantStock;
            listOfRefrigerantStock = new DataSet("RefrigerantStockList");

            // The table is added without a name argument, so callers reach it by index 0.
            listOfRefrigerantStock.Tables.Add();
            var tableRefrigerant = listOfRefrigerantStock.Tables[0];
            tableRefrigerant.Columns.Add("ExecutionDate", typeof(DateTime));
            tableRefrigerant.Columns.Add("Amount", typeof(string));
            tableRefrigerant.Columns.Add("StockBefore", typeof(string));
            tableRefrigerant.Columns.Add("StockAfter", typeof(string));
            tableRefrigerant.Columns.Add("Type", typeof(int));
            tableRefrigerant.Columns.Add("Recipient", typeof(string));
            tableRefrigerant.Columns.Add("ShortName", typeof(string));

            foreach (var pair in listBookings) {
                var booking = pair.Value;
                var executionDate = booking.ExecutionDate;

                // The list is sorted by date, so the first booking past dateEnd ends the loop
                // while earlier ones are only skipped. Both bounds are inclusive and compared
                // including the time of day.
                if (executionDate > dateEnd) {
                    break;
                }

                if (executionDate < dateStart) continue;

                var row = tableRefrigerant.NewRow();
                row["ExecutionDate"] = executionDate;
                // F2 uses the current culture, so 7.5 becomes "7.50" or "7,50".
                row["Amount"] = booking.Amount.ToString("F2");
                row["Type"] = booking.Type;
                row["StockBefore"] = booking.StockBefore.ToString("F2");
                row["StockAfter"] = booking.StockAfter.ToString("F2");
                row["Recipient"] = booking.Recipient;
                row["ShortName"] = booking.ShortName;
                tableRefrigerant.Rows.Add(row);
            }

            return listOfRefrigerantStock;

        }

        /// <summary>
        /// Turns an id into recipient text by trying A_Customer, A_MeasureSite, A_Installation and
        /// A_Component in that order and returning the first hit. An exception in one lookup moves
        /// on to the next, and an empty string comes back when none matches.
        /// </summary>
        private string GetAddressOfMeasureSite(int id)
        {
            try
            {
                using (var command = _database.Connection.CreateCommand()) {
                    if (command.Connection == null) {
                        throw new ApplicationException("not connected to database");
                    }
                    command.CommandText = "SELECT * FROM A_Customer WHERE Id = @p1";

                    var paramP1 = new OleDbParameter("@p1", OleDbType.Integer);
                    paramP1.Value = id;
                    command.Parameters.Add(paramP1);
                    using (var reader = command.ExecuteReader()) {

                        if (reader.Read()) {
                            // name must be non-null text; a DBNull here throws and sends the
                            // lookup on to the measure site table.
                            var name = (string) reader["name"];
                            var street = reader["A_CustomerStreet"] == DBNull.Value
                                ? String.Empty
                                : (string) reader["A_CustomerStreet"];
                            var zip = reader["A_CustomerZIPCode"] == DBNull.Value
                                ? String.Empty
                                : (string)reader["A_CustomerZIPCode"];
                            var city = reader["A_CustomerCity"] == DBNull.Value
                                ? String.Empty
                                : (string)reader["A_CustomerCity"];

                            // Builds "name;street,city" and then drops the final character, which
                            // is always the last separator added. With no street and an empty city
                            // string, only "name;" is built and "name" is returned.
                            var recipient = name + ";";
                            if (street.Length > 0) {
                                recipient += street + ",";
                            }
                            var cityString = Address.CompleteCity(zip, city);
                            if (cityString.Length > 0) {
                                recipient += cityString + ",";
                            }
                            return recipient.Remove(recipient.Length - 1);
                        }
                    }
                }
            }
            catch
            {
                // ignored
            }

            try
            {
                string strName, strStreet, strZip, strCity, strCityString;
                byte byOwnerAddress;
                int parentid;

                strName = strStreet = strZip = strCity = string.Empty;
                strCityString = string.Empty;
                byOwnerAddress = (byte)0;
                parentid = 0;
                // bFound stays false when no measure site row exists; the text built below is then
                // discarded and the installation table is tried.
                bool bFound = false;

                using (var command = _database.Connection.CreateCommand()) {
                    if (command.Connection == null) {
                        throw new ApplicationException("not connected to database");
                    }
                    command.CommandText = "SELECT * FROM A_MeasureSite WHERE Id = @p1";

                    var paramP1 = new OleDbParameter("@p1", OleDbType.Integer);
                    paramP1.Value = id;
                    command.Parameters.Add(paramP1);
                    using (var reader = command.ExecuteReader()) {

                        if (reader.Read()) {
                            strName = (string) reader["name"];
                            strStreet = reader["A_MeasureSitesStreet"] == DBNull.Value
                                ? String.Empty
                                : (string) reader["A_MeasureSitesStreet"];
                            strZip = reader["A_MeasureSitesZIPCode"] == DBNull.Value
                                ? String.Empty
                                : (string) reader["A_MeasureSitesZIPCode"];
                            strCity = reader["A_MeasureSitesCity"] == DBNull.Value
                                ? String.Empty
                                : (string) reader["A_MeasureSitesCity"];
                            // The casts need a byte column for the owner-address flag and an int
                            // parentid.
                            byOwnerAddress = (byte) reader["A_MeasureSitesOwnerAddress"];
                            parentid = (int) reader["parentid"];
                            bFound = true;
                        }
                    }
                }

                // A non-zero owner-address flag swaps in the street, ZIP and city of the parent
                // customer while keeping the measure site's own name. If that customer row is
                // missing, the site address remains.
                if (byOwnerAddress != 0)
                {
                    using (var command = _database.Connection.CreateCommand()) {
                        if (command.Connection == null) {
                            throw new ApplicationException("not connected to database");
                        }
                        command.CommandText = "SELECT * FROM A_Customer WHERE Id = @p1";
                        var paramP1 = new OleDbParameter("@p1", OleDbType.Integer);
                        paramP1.Value = parentid;
                        command.Parameters.Add(paramP1);
                        using (var reader = command.ExecuteReader()) {

                            if (reader.Read()) {
                                strStreet = reader["A_CustomerStreet"] == DBNull.Value
                                    ? String.Empty
                                    : (string) reader["A_CustomerStreet"];
                                strZip = reader["A_CustomerZIPCode"] == DBNull.Value
                                    ? String.Empty
                                    : (string) reader["A_CustomerZIPCode"];
                                strCity = reader["A_CustomerCity"] == DBNull.Value
                                    ? String.Empty
                                    : (string) reader["A_CustomerCity"];
                            }
                        }
                    }
                }

                string strRecipient;
                strRecipient = strName + ";";
                if (strStreet.Length > 0) strRecipient += strStreet + ",";
                strCityString = Address.CompleteCity(strZip, strCity);
                if (strCityString.Length > 0) strRecipient += strCityString + ",";
                if (bFound) return (strRecipient.Remove(strRecipient.Length - 1));
            }
            catch { }

            // Installations and components give only their name, without any address parts.
            try
            {
                string strName;
                using (DbCommand command = _database.Connection.CreateCommand())
                {
                    if(command.Connection == null) {
                        throw new ApplicationException("not connected to database");
                    }
                    command.CommandText = "SELECT * FROM A_Installation WHERE Id = @p1";

                    var paramP1 = new OleDbParameter("@p1", OleDbType.Integer);
                    paramP1.Value = id;
                    command.Parameters.Add(paramP1);
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            strName = (string)reader["name"];
                            return (strName);
                        }
                    }
                }
            }
            catch { }

            try
            {
                string strName;
                using (DbCommand command = _database.Connection.CreateCommand())
                {
                    if (command.Connection == null) {
                        throw new ApplicationException("not connected to database");
                    }
                    command.CommandText = "SELECT * FROM A_Component WHERE Id = @p1";

                    var paramP1 = new OleDbParameter("@p1", OleDbType.Integer);
                    paramP1.Value = id;
                    command.Parameters.Add(paramP1);
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            strName = (string)reader["name"];
                            return (strName);
                        }
                    }
                }
            }
            catch { }
            // Reached only when no table has a row with this id or every lookup threw.
            return (string.Empty);
        }
    }

    /// <summary>
    /// Holds the generator for the ReplikID values written by Insert.
    /// </summary>
    class Replication
    {
        /// <summary>
        /// creates a new globally unique ID
        /// </summary>
        public static string NextReplikID()
        {
            // The "N" format gives 32 hex digits without hyphens or braces.
            return System.Guid.NewGuid().ToString("N");
        }
    }
}
