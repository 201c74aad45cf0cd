/*
 * Checks the rules TReport keeps when it saves and reads templates, and when the designer is
 * locked. These cover the field IDs of entry fields, missing or malformed template files, saving
 * without a name, the table options of classic and new templates, and a read-only designer.
 * EntryFile builds the same path the report reads its entry templates from, so a test can put any
 * XML there.
 */
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Obbera.Report;
using Xunit;

namespace Obbera.Tests.Reports
{
    [Collection("Reports")]
    public class ReportRulesTests
    {
        private static string EntryFile(ReportFolder folder, string name)
        {
            // The UI culture's LCID is padded to six digits, so 1033 gives 001033 and template T
            // becomes <folder>\E001033T.xml.
            return folder.Path + "\\E" + Thread.CurrentThread.CurrentUICulture.LCID.ToString().PadLeft(6, '0') + name + ".xml";
        }

        /// <summary>
        /// Only "Area_2" is saved; SaveTemplate returns false for the empty ID, for one starting
        /// with a digit and for one with a hyphen.
        /// </summary>
        [Theory]
        [InlineData("", false)]
        [InlineData("1st", false)]
        [InlineData("a-b", false)]
        [InlineData("Area_2", true)]
        public void SaveTemplate_ChecksTheFieldIdsOfEntryFields(string id, bool saved)
        {
            using (var folder = new ReportFolder())
            {
                TReport report = folder.NewReport();
                report.GenerateNewEntryTemplate("T");
                report.ReadTemplate("T", ReportType.EntryReport);
                TReportField field = report.ReportFields.Add(1, 0, 0, 100, 40);
                field.Type = TReportFieldType.checkBoxField;
                field.FieldID = id;
                Assert.Equal(saved, report.SaveTemplate(ReportType.EntryReport, null));
            }
        }

        /// <summary>
        /// null writes no file at all, the second text breaks off and the third has a non-numeric
        /// X; in each case ReadTemplate must return false instead of throwing.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("<EntryReport><Page><Height>2970</Height>")]
        [InlineData("<EntryReport><Field><X>ten</X></Field></EntryReport>")]
        public void ReadTemplate_FailsOnAMissingOrBrokenTemplate(string xml)
        {
            using (var folder = new ReportFolder())
            {
                if (xml != null)
                    File.WriteAllText(EntryFile(folder, "T"), xml);
                Assert.False(folder.NewReport().ReadTemplate("T", ReportType.EntryReport));
            }
        }

        [Fact]
        public void TemplateWithoutName_IsNotSaved()
        {
            using (var folder = new ReportFolder())
            {
                TReport report = folder.NewReport();
                // Without a read template the save fails even with a name; after reading, a null
                // name fails too.
                Assert.False(report.SaveTemplateAs("T", "T", ReportType.EntryReport));
                report.GenerateNewEntryTemplate("T");
                report.ReadTemplate("T", ReportType.EntryReport);
                Assert.False(report.SaveTemplateAs(null, "T", ReportType.EntryReport));
            }
        }

        /// <summary>
        /// Classic rows give only TableType and expect its flags, e.g. 2 gives measure and max
        /// values and 4 only min values; new rows give the flags, and average alone yields type 6.
        /// </summary>
        [Theory]
        [InlineData("<TableType>2</TableType>", 2, true, false, true, false)]
        [InlineData("<TableType>4</TableType>", 4, false, true, false, false)]
        [InlineData("<ShowTableMeasureValues>False</ShowTableMeasureValues><ShowTableAverageValues>True</ShowTableAverageValues>", 6, false, false, false, true)]
        [InlineData("<Text>RLT.Values</Text><TableType>0</TableType>", 0, true, false, false, false)]
        public void TableOptions_AreReadFromClassicAndNewTemplates(string options, int type, bool values, bool min, bool max, bool average)
        {
            using (var folder = new ReportFolder())
            {
                File.WriteAllText(EntryFile(folder, "T"),
                    "<EntryReport><Field><X>0</X><Y>0</Y><Width>100</Width><Height>100</Height><Type>table</Type>" + options + "</Field></EntryReport>");
                TReport report = folder.NewReport();
                Assert.True(report.ReadTemplate("T", ReportType.EntryReport));
                TReportField table = report.ReportFields.Single();
                Assert.Equal((type, values, min, max, average),
                    (table.TableType, table.ShowTableMeasureValues, table.ShowTableMinValues, table.ShowTableMaxValues, table.ShowTableAverageValues));
            }
        }

        [Fact]
        public void Designer_AddsNothingWhenReadOnlyOrWithoutArea()
        {
            using (var folder = new ReportFolder())
            using (var design = new DesignSurface())
            {
                TReport report = folder.NewReport();
                TReportField field = report.ReportFields.Add(1, 400, 400, 400, 80);
                design.Report = report;
                int added = 0, deleted = 0;
                design.FieldAdded += (s, e) => added++;
                design.FieldDeleted += (s, e) => deleted++;

                // A one-pixel drag spans no area and Delete has no actual field yet, so neither
                // raises an event.
                design.Drag(56, 56, 57, 57);
                design.Press(Keys.Delete);
                // With editing disabled, neither the drawing drag, the drag over the field nor
                // Delete on the actual field may change anything.
                design.EditEnabled = false;
                design.Drag(56, 56, 152, 92);
                design.Drag(150, 150, 210, 186);
                design.ActualField = field;
                design.Press(Keys.Delete);

                Assert.Equal((0, 0), (added, deleted));
                Assert.Equal(new System.Drawing.Rectangle(400, 400, 400, 80), field.Rectangle);
                Assert.Single(report.ReportFields);
            }
        }
    }
}
