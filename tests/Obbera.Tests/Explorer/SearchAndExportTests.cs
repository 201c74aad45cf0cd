/*
 * Tests the archive's extended search query, the enable state of the measurement export and the
 * resource texts of the Excel export. The search test builds EasySoftSearchCmnd without a
 * constructor and calls its private CreateQuery by reflection. The export test writes a temporary
 * measurement file and deletes it in finally.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Modules;
using Obbera.Modules.Archive;
using Obbera.Tests.Archive;
using Xunit;

namespace Obbera.Tests.Explorer
{
    public class SearchAndExportTests
    {
        // The search window's extended search (EasySoftSearchCmnd without its WPF view model): the
        // result type's nodes below nodes whose filters match.
        [Fact]
        public void SearchWindowExtendedQuery_FindsResultTypeBelowMatchingFilters()
        {
            using (var f = new ArchiveFixture())
            {
                var miller = f.Add(f.Root, NodeType.Customer, "Miller");
                var hall = f.Add(miller, NodeType.MeasureSite, "Hall");
                // A second customer, Smith, also gets a site named Hall, so a query that followed
                // the simple expression "Smith" would return that site instead.
                f.Add(f.Add(f.Root, NodeType.Customer, "Smith"), NodeType.MeasureSite, "Hall");
                var settings = f.Tree.Search.Settings;
                settings.SimpleSearchExpression = "Smith";
                settings.SelectedResultDescription = f.NodeDescription(NodeType.MeasureSite);
                settings.GetNodeFilter(f.NodeDescription(NodeType.Customer)).Name.SearchExpression = "Miller";
                // Only ArchiveTree is set on the uninitialized command, and no constructor runs.
                var cmnd = (EasySoftSearchCmnd)FormatterServices.GetUninitializedObject(typeof(EasySoftSearchCmnd));
                cmnd.ArchiveTree = f.Tree;

                var query = (ISearchQuery)typeof(EasySoftSearchCmnd).GetMethod("CreateQuery", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(cmnd, new object[] { true });

                // Only Miller's Hall comes back, so the query built with true follows the customer
                // filter and the result type, not SimpleSearchExpression.
                Assert.Equal(new[] { hall }, query.Execute(f.Tree));
            }
        }

        // A measurement file stored by its name alone lies in the data folder.
        [Fact]
        public void ExportMeasurements_EnabledForFileNameInDataFolder()
        {
            // A GUID in the name keeps repeated runs from sharing one file.
            string file = Path.Combine(Path.GetTempPath(), "export-" + System.Guid.NewGuid() + ".xml");
            File.WriteAllText(file, "<protocol/>");
            try
            {
                using (var f = new ArchiveFixture())
                {
                    var measurement = f.Add(f.Add(f.Root, NodeType.Customer), NodeType.Measurement, "Run");
                    // Stores the file name without a folder, so the file has to be found through
                    // the data folder passed to the export below.
                    f.Description.SetStringValueToNode(measurement, StringAttributeType.MeasurementFile, Path.GetFileName(file));
                    measurement.IsMarked = true;
                    var export = new CommandDescriptionExportMeasurements(Explorers.Over(f.Description).PcExplorer, Path.GetTempPath(), ProgramType.EasyClimate);
                    Assert.True(export.CanExecute(f.Tree));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        // The texts the Excel export and the explorer read from the module's resources, through
        // the archive's localization as the explorer joins them.
        [Fact]
        public void ExcelExport_ReadsItsTextsFromTheModuleResources()
        {
            var resources = ResourceHandler.GetResourceManager();
            // The Excel command is built with null and empty arguments, and only its Text is read.
            var excel = new CommandDescriptionExportMeasurementsExcel(null, "", ProgramType.EasyClimate, null, null);
            var localization = new Framework.Archive.BL.Archive(new Localizer(resources)).LocalizationDispatcher;
            Assert.NotNull(resources.GetString("ExcelFile2007"));
            // If GetText returns something other than the key, the key resolves in the resources.
            Assert.NotEqual("Archive.Text", Localize.GetText(resources, "Archive.Text"));
            // The archive's dispatcher, over a Localizer of the same resources, resolves the Excel
            // command's Text instead of returning the undefined marker.
            Assert.NotEqual("*** undefined ***", localization.GetString(excel.Text));
        }
    }
}
