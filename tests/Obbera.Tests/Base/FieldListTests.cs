/*
 * Checks how FieldList matches names and raises change events, and how Database.MakeInsert builds
 * an INSERT statement from such a list.
 */
using System;
using System.Collections.Generic;
using Obbera.Base;
using Obbera.DB;
using Xunit;

namespace Obbera.Tests.Base
{
    public class FieldListTests
    {
        [Fact]
        public void SetFieldMatchesNamesWithoutCaseAndAddsMissingOnes()
        {
            var fields = new FieldList();
            var changed = new List<string>();
            // Records the PropertyName of each change, in order.
            fields.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            fields.AddField("Price", "1,5");
            // Updates the existing Price entry despite the different case. The event carries the
            // name as it was passed, PRICE, while GetFieldName(0) keeps the original spelling.
            fields.SetField("PRICE", "1.5");
            // Setting the indexer with a new name appends a field, which is why the count is 2.
            fields["Unit"] = "kg";

            Assert.Equal(2, fields.Count);
            Assert.Equal("1.5", fields.GetField("price"));
            Assert.Equal("Price", fields.GetFieldName(0));
            Assert.Equal("kg", fields[1]);
            // A missing name returns an empty string rather than throwing.
            Assert.Equal(string.Empty, fields.GetField("Missing"));
            Assert.False(fields.IsAvailable("Missing"));
            Assert.Equal(new[] { "PRICE", "Unit" }, changed);
            // Removing the first field shifts the later ones down, so Unit moves to index 0.
            fields.RemoveField("price");
            Assert.Equal("Unit", fields.GetFieldName(0));
        }

        [Fact]
        public void MakeInsertLeavesOutEmptyFieldsAndEscapesQuotes()
        {
            var fields = new FieldList();
            fields.AddField("LastName", "O'Neil");
            fields.AddField("Remark", "");
            fields.AddField("City", "Cork");

            string sql = new Database().MakeInsert("Customer", fields);

            // The empty Remark is left out, and LastChange and ReplikID are appended after the
            // given fields. Only the start is compared, so the values for those two columns are
            // not checked.
            Assert.StartsWith("INSERT INTO Customer (LastName,City,LastChange,ReplikID) VALUES ('O''Neil','Cork',", sql);
        }

        [Fact]
        public void MakeInsertRefusesNoFieldsAndNullValues()
        {
            var fields = new FieldList();
            // Assert.Throws needs the exact type, so both an empty list and a null value must
            // throw a plain Exception.
            Assert.Throws<Exception>(() => new Database().MakeInsert("Customer", fields));
            fields.AddField("LastName", null);
            Assert.Throws<Exception>(() => new Database().MakeInsert("Customer", fields));
        }
    }
}
