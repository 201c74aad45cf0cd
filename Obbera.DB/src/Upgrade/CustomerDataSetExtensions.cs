/*
 * Builds a three-table customer, system and measurement layout in a CustomerDataSet and reads
 * customer rows back. CreateTables adds empty tables, and ApplyConstraints must run only after
 * those tables have CustomerID and SystemID columns, since it looks them up by name to link the
 * tables. Customers and DynamicEnumerate then pass each customer row to a callback as a dynamic
 * value.
 */
using System.Linq;
using System.Data;
using System;
using System.Data.SqlClient;
using System.Collections.Generic;


namespace Obbera.DB.Upgrade
{
    public static class CustomerDataSetExtensions
    {
        public const string CustomerSystemRelation = "CustomerSystem";
        public const string SystemMeasurementRelation = "SystemMeasurement";
        public const string CustomerTableName = "Customer";
        public const string SystemTableName = "System";
        public const string MeasurementTableName = "Measurement";

        /// <summary>
        /// Adding a table whose name already exists throws, so this runs once per data set.
        /// </summary>
        public static void CreateTables(this CustomerDataSet ds)
        {
            ds.Tables.Add(CustomerTableName);
            ds.Tables.Add(SystemTableName);
            ds.Tables.Add(MeasurementTableName);
        }

        public static void ApplyConstraints(this CustomerDataSet ds)
        {
            var leftSide = ds.Tables[CustomerTableName].Columns["CustomerID"];

            var rightSide = ds.Tables[SystemTableName].Columns["CustomerID"];
            
            // The relation also adds a unique constraint on the parent column and a foreign key on
            // the child, so existing rows must already satisfy both.
            ds.Relations.Add(
                CustomerSystemRelation
                , leftSide
                , rightSide);

            var systemLeftSide = ds.Tables[SystemTableName].Columns["SystemID"];

            var measurementRightSide = ds.Tables[MeasurementTableName].Columns["SystemID"];

            ds.Relations.Add(
                SystemMeasurementRelation
                , systemLeftSide
                , measurementRightSide);
        }

        public static IEnumerable<DataRow> Customers(this CustomerDataSet ds)
        {
            // OfType makes the untyped row collection generic and reads rows only when enumerated.
            return ds.Tables[CustomerTableName].Rows.OfType<DataRow>();
        }

        public static void DynamicEnumerate(this IEnumerable<DataRow> rows, Action<dynamic> rowAction)
        {
            foreach (var r in rows)
            {
                rowAction(r.AsDynamic());
            }
        }
    }
}
//-------------------------------------------------------------------
// END OF FILE
//-------------------------------------------------------------------
