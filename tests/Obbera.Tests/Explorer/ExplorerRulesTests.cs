/*
 * Checks the explorer's rules at their edges: when removing and renaming are allowed, what a
 * failed measurement import leaves behind, how the upgrade task parses INSERT_ resource entries,
 * and how export target names are built. Private members are reached through reflection, so
 * renaming them breaks these tests at run time, not at compile time.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.Framework.Archive.BL;
using Obbera.Modules;
using Obbera.Tests.Archive;
using Xunit;

namespace Obbera.Tests.Explorer
{
    public class ExplorerRulesTests
    {
        /// <summary>
        /// An unmarked customer leaves the command disabled; a marked one enables it.
        /// </summary>
        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void RemoveMarked_NeedsMarkedNodesThatMayBeRemoved(bool markCustomer, bool expected)
        {
            using (var f = new ArchiveFixture())
            {
                var customer = f.Add(f.Root, NodeType.Customer);
                customer.IsMarked = markCustomer;
                Assert.Equal(expected, new MarkedRemoveCmnd(f.Tree).CanExecute(null));
                // Once the root is marked the command is disabled, whether or not the customer is
                // marked too.
                f.Root.IsMarked = true;
                Assert.False(new MarkedRemoveCmnd(f.Tree).CanExecute(null));
            }
        }

        [Fact]
        public void Rename_DeletedNode_IsRefused()
        {
            using (var f = new ArchiveFixture())
            {
                var customer = f.Add(f.Root, NodeType.Customer, "Smith");
                // The state is set directly, with no removal, and that state alone makes rename
                // refuse.
                customer.ModificationState = Modification.Deleted;
                Assert.False(new RenameCmnd(Explorers.Resources, customer, null).CanExecute(null));
            }
        }

        [Fact]
        public void ImportMeasurement_MissingFileOrParentWithoutMeasurements_AddsNothing()
        {
            using (var f = new ArchiveFixture())
            {
                var customer = f.Add(f.Root, NodeType.Customer);
                var import = new MeasurementImportDefault { ArchiveExplorer = Explorers.Over(f.Description) };
                string missing = Path.Combine(Path.GetTempPath(), "missing-" + System.Guid.NewGuid() + ".xml");
                // A missing file throws FileNotFoundException and leaves no child under the
                // customer.
                Assert.Throws<FileNotFoundException>(() => import.Import(customer, new[] { missing }));
                Assert.Empty(customer.Children);
                import.Import(f.Root, new[] { missing });
                Assert.Equal(new[] { customer }, f.Root.Children.ToArray());
            }
        }

        // The upgrade task turns each INSERT_ resource entry into an insert: "A_" tables are
        // rejoined from the key, quotes inside a quoted value are doubled and REPLIKID gets a new id.
        [Fact]
        public void Upgrade_InsertResourceEntry_BuildsTheInsertStatement()
        {
            // Split_A_Tables keeps A_ joined to the table name and returns a trailing empty part:
            // INSERT_A_MEASURESITE_NAME gives INSERT, A_MEASURESITE, NAME and "".
            var split = (string[])typeof(UpgradeStartupTask).GetMethod("Split_A_Tables", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { "INSERT_A_MEASURESITE_NAME" });
            Assert.Equal(new[] { "INSERT", "A_MEASURESITE", "NAME", "" }, split);
            // The second part of the split is the table name.
            var task = new DbInsertTask(split[1]);
            // The quote inside O'Hara is kept and doubled in the statement.
            Assert.True(task.ParseOneFieldValue("NAME='O'Hara'"));
            // REPLIKID's 0 is replaced by a new id of 32 lower-case hexadecimal characters, as the
            // pattern below requires.
            Assert.True(task.ParseOneFieldValue("REPLIKID=0"));
            // An entry with no field name or no value is rejected and left out, so the statement
            // has only two columns.
            Assert.False(task.ParseOneFieldValue("=1"));
            Assert.False(task.ParseOneFieldValue("CITY="));
            Assert.Matches(@"^INSERT INTO A_MEASURESITE \(NAME,REPLIKID\) VALUES \('O''Hara','[0-9a-f]{32}'\)$", task.InsertStatement);
        }

        // Exported files are named after their node (invalid characters replaced) and counted
        // when the name is taken in the chosen folder.
        [Fact]
        public void ExportMeasurements_TargetNamedAfterNodeAndCountedWhenTaken()
        {
            string dir = Path.Combine(Path.GetTempPath(), "export-" + System.Guid.NewGuid());
            using (var f = new ArchiveFixture())
            {
                var measurement = f.Add(f.Add(f.Root, NodeType.Customer), NodeType.Measurement, "A/B");
                var export = new CommandDescriptionExportMeasurements(Explorers.Over(f.Description).PcExplorer, dir, ProgramType.EasyKool);
                // GetUniqueFileName takes the target folder, the source file name and the node.
                MethodInfo target = typeof(CommandDescriptionExportMeasurements).GetMethod("GetUniqueFileName", BindingFlags.NonPublic | BindingFlags.Instance);
                string first = (string)target.Invoke(export, new object[] { dir, "M00000007.XML", measurement });
                // The slash in A/B becomes an underscore, and the extension keeps the source's
                // upper-case XML.
                Assert.Equal(dir + @"\A_B.XML", first);
                File.WriteAllText(first, "");
                try
                {
                    // Once A_B.XML exists, (1) is inserted before the extension, which then comes
                    // back in lower case.
                    Assert.Equal(dir + @"\A_B(1).xml", target.Invoke(export, new object[] { dir, "M00000007.XML", measurement }));
                }
                finally
                {
                    // Removes the file written to occupy the first name.
                    File.Delete(first);
                }
            }
        }
    }
}
