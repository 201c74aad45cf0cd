/*
 * Wraps a DataRow so its columns can be read as members of a dynamic object, with DBNull turned
 * into null.
 */
using System;
using System.Data;
using System.Dynamic;

namespace Obbera.DB.Upgrade
{
    public static class DataRowExtensions
    {
        /// <summary>
        /// The row as a dynamic object whose members are its columns; DBNull reads as null.
        /// </summary>
        public static dynamic AsDynamic(this DataRow row)
        {
            return new DynamicRow(row);
        }

        private class DynamicRow : DynamicObject
        {
            private readonly DataRow _row;

            public DynamicRow(DataRow row)
            {
                _row = row;
            }

            public override bool TryGetMember(GetMemberBinder binder, out object result)
            {
                result = null;
                // Returning false for an unknown column makes the runtime binder throw, so a
                // misspelt column name fails instead of reading as null.
                if (!_row.Table.Columns.Contains(binder.Name)) return false;
                object value = _row[binder.Name];
                // Mapping DBNull to null lets callers test for a missing value with ordinary null
                // checks.
                result = value == DBNull.Value ? null : value;
                return true;
            }
        }
    }
}
