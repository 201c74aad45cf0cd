using System;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.Report;
using Xunit;

namespace Obbera.Tests.Reports
{
    /// <summary>
    /// The report designer's backups: the backup and restore lists read the table the backup is written to.
    /// </summary>
    [Collection("Reports")]
    public class ReportBackupTableTests
    {
        /// <summary>A database that notes the table of an insert and then fails every call.</summary>
        private sealed class InsertTable : RealProxy
        {
            public string Table;

            public InsertTable() : base(typeof(IDatabase)) { }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "MakeInsert")
                    Table = (string)call.InArgs[0];
                return new ReturnMessage(new NotSupportedException(call.MethodName), call);
            }
        }

        [Theory]
        [InlineData(ProgramType.EasyClimate, "REPORTCLIMATE")]
        [InlineData(ProgramType.EasyKool, "REPORT")]
        public void BackupListsReadTheTableTheBackupIsWrittenTo(ProgramType product, string table)
        {
            var insert = new InsertTable();
            var database = (IDatabase)insert.GetTransparentProxy();

            var report = new TReport(database, product);
            // a template in hand: a new data sheet needs no database
            Assert.True(report.ReadTemplateFrom("none", "no-such-sheet.xml", ReportType.DataSheet));

            Assert.Throws<NotSupportedException>(() => report.SaveTemplateAs("Backup.1", "Before summer", ReportType.PrintReport));
            Assert.Equal(table, insert.Table);
            Assert.Equal(table, Obbera.DB.Report.ForProduct(database, product).GetTableName());
        }
    }
}
