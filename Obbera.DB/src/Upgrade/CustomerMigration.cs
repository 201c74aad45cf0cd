/*
 * Reads every customer, system and measurement from the loader's data set and writes them, depth
 * first, as rows of three archive tables inside a single Insert call. One counter hands out the
 * ids for all three tables. Each new id is passed down as the parentId of the rows beneath it. Run
 * also records the largest measurement id that parses as a whole number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Obbera.DB.Upgrade
{
    /// <summary>
    /// Moves the customers, systems and measurements of a version 1 or 2 database into the
    /// archive tree: customers under the archive root (id 0), each system as a measure site under
    /// its customer, each measurement under its system.
    /// </summary>
    public class CustomerMigration
    {
        /// <summary>
        /// Only the columns in these lists that the source table actually has are copied. Each one
        /// is renamed with "A_" plus the node's prefix, so a customer's LastName lands in
        /// A_CustomerLastName.
        /// </summary>
        private static readonly string[] CustomerColumns = { "CustomerIDShown", "LastName", "AddName", "Title", "Street", "ZIPCode", "City", "Phone", "Fax", "Mobile", "Email", "Remark" };
        private static readonly string[] SystemColumns = { "SystemIDShown", "AddName", "Street", "ZIPCode", "City", "Phone", "Fax", "Mobile", "Email", "Remark" };

        private readonly AccessDatabase _db;
        private readonly V1AndV2CustomerLoader _loader;
        /// <summary>
        /// The counter is shared by all three tables, so ids do not repeat across them within a
        /// run. One customer with one system and two measurements gets ids 1, 2, 3 and 4 in that
        /// order.
        /// </summary>
        private int _nextId;

        public CustomerMigration(AccessDatabase db, V1AndV2CustomerLoader loader)
        {
            _db = db;
            _loader = loader;
        }

        /// <summary>
        /// The largest numeric measurement id found while migrating.
        /// </summary>
        public int LargestMeasurementId { get; private set; }

        public void Run()
        {
            CustomerDataSet ds = _loader.LoadAll();
            // The counter is restarted on every call, so a second Run hands out ids from 1 again.
            _nextId = 1;
            _db.Insert(ins =>
            {
                foreach (DataRow customer in ds.Customers())
                {
                    // A parentId of 0 places the customer directly under the archive root, and the
                    // node is named after its LastName.
                    int customerId = InsertNode(ins, "A_Customer", 0, customer, "LastName", "Customer", CustomerColumns);
                    foreach (DataRow system in customer.GetChildRows(CustomerDataSetExtensions.CustomerSystemRelation))
                    {
                        int systemId = InsertNode(ins, "A_MeasureSite", customerId, system, "SystemIDShown", "MeasureSites", SystemColumns);
                        foreach (DataRow measurement in system.GetChildRows(CustomerDataSetExtensions.SystemMeasurementRelation))
                        {
                            // Measurements copy no extra columns; they get only the four base
                            // values, with MeasurementID as their name.
                            InsertNode(ins, "A_Measurement", systemId, measurement, "MeasurementID", "Measurement", new string[0]);
                            int measurementId;
                            // Ids that are not whole numbers are skipped, and because the property
                            // starts at 0, only positive ids can raise it. For ids "17", "5" and
                            // "M3" it ends at 17.
                            if (int.TryParse(Convert.ToString(measurement["MeasurementID"]), out measurementId) && measurementId > LargestMeasurementId)
                            {
                                LargestMeasurementId = measurementId;
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Takes the next id, builds the row values, selects the target table and inserts the row.
        /// It returns the id so the caller can use it as parentId for the children.
        /// </summary>
        private int InsertNode(Inserter ins, string table, int parentId, DataRow row, string nameColumn, string prefix, IEnumerable<string> columns)
        {
            int id = _nextId++;
            // Every node gets these four base columns. The name is the text of the chosen column,
            // and removeSupported is always 1.
            var values = new Dictionary<string, object>
            {
                { "id", id }, { "name", Convert.ToString(row[nameColumn]) }, { "removeSupported", 1 }, { "parentId", parentId }
            };
            foreach (string column in columns.Where(c => row.Table.Columns.Contains(c)))
            {
                // Source values are copied as they are, DBNull included, with no conversion.
                values["A_" + prefix + column] = row[column];
            }
            ins.Table(table);
            ins.InsertValues(values);
            return id;
        }
    }
}
