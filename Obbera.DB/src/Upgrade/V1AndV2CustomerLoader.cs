/*
 * Loads the CUSTOMER, SYSTEM and MEASUREMENT tables from an Access database into one
 * CustomerDataSet. Read gets a factory that creates the empty typed tables, and then the three
 * queries. Constraints are applied only after all three tables are filled.
 */
using System.Data;

namespace Obbera.DB.Upgrade {
    public class V1AndV2CustomerLoader {

        private readonly AccessDatabase _db;
        private readonly Sql _customerLoad;
        private readonly Sql _systemLoad;
        private readonly Sql _measurementLoad;

        public V1AndV2CustomerLoader(AccessDatabase db) {
            _db = db;
            _customerLoad = new Sql {
                TableName = "Customer" , Stmnt = "SELECT * FROM CUSTOMER"
            };
            _systemLoad = new Sql {
                TableName = "System", Stmnt = "SELECT * FROM SYSTEM"
            };
            _measurementLoad = new Sql {
                TableName = "Measurement", Stmnt = "SELECT * FROM MEASUREMENT"
            };
        }

        public CustomerDataSet LoadAll() {
            // Read takes PrepareDs as its factory, so the returned DataSet can be cast to
            // CustomerDataSet.
            var ds = (CustomerDataSet)_db.Read(PrepareDs, _customerLoad, _systemLoad, _measurementLoad);

            ds.ApplyConstraints();
            return ds;
        }

        /// <summary>
        /// CreateTables runs before Read fills the set, so the three tables already exist.
        /// </summary>
        private static DataSet PrepareDs() {
            var ds = new CustomerDataSet();
            ds.CreateTables();
            return ds;
        }
    }
}
