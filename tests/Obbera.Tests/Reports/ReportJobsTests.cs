/*
 * Runs the report engine end to end inside a ReportFolder. An entry template is generated, edited,
 * saved and read back. The designer control adds, deletes, draws and moves fields from simulated
 * mouse and key input, and a report with data, table and last-page fields is rendered to PDF.
 * Every test takes its own temporary folder and report. The Reports collection keeps these tests
 * from running in parallel with others because the folder switches the global smoke-test flag.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Infragistics.Documents.Reports.Report;
using Obbera.Base;
using Obbera.Report;
using Xunit;

namespace Obbera.Tests.Reports
{
    [Collection("Reports")]
    public class ReportJobsTests
    {
        [Fact]
        public void NewTemplate_IsGeneratedSavedAndReadBack()
        {
            using (var folder = new ReportFolder())
            {
                TReport report = folder.NewReport();
                // The template is generated and read first; the fields below are added to the
                // loaded template.
                Assert.True(report.GenerateNewEntryTemplate("Visit"));
                Assert.True(report.ReadTemplate("Visit", ReportType.EntryReport));
                // Add takes page, x, y, width and height, as the read-back rectangle (120, 200,
                // 400, 60) confirms.
                TReportField entry = report.ReportFields.Add(1, 120, 200, 400, 60);
                entry.Type = TReportFieldType.entryField;
                entry.FieldID = "Technician";
                entry.Required = true;
                TReportField data = report.ReportFields.Add(2, 120, 80, 400, 60);
                data.Type = TReportFieldType.dataField;
                data.Text = "Print.Device";
                data.Page = 2;
                // The data field's text is also registered in DataFields, whose first name is
                // checked after reading back.
                report.DataFields.AddField("Print.Device", "Device");
                report.Pages = 2;
                Assert.True(report.SaveTemplate(ReportType.EntryReport, null));

                TReport back = folder.NewReport();
                Assert.True(back.ReadTemplate("Visit", ReportType.EntryReport));
                Assert.Equal(2, back.Pages);
                // The test never sets a height, so 2970 is what the generated template carries
                // through the save and read.
                Assert.Equal(2970, back.PageHeight);
                // Single finds each field by its type, so the round trip must keep exactly one
                // field of each type.
                TReportField readEntry = back.ReportFields.Single(f => f.Type == TReportFieldType.entryField);
                Assert.Equal(("Technician", true, new Rectangle(120, 200, 400, 60)), (readEntry.FieldID, readEntry.Required, readEntry.Rectangle));
                TReportField readData = back.ReportFields.Single(f => f.Type == TReportFieldType.dataField);
                Assert.Equal(("Print.Device", 2), (readData.Text, readData.Page));
                Assert.Equal("Print.Device", back.DataFields.GetFieldName(0));
            }
        }

        [Fact]
        public void Designer_FieldsDrawnAndDeleted_RaiseTheirEvents()
        {
            using (var folder = new ReportFolder())
            using (var design = new DesignSurface())
            {
                TReport report = folder.NewReport();
                design.Report = report;
                TReportField deleted = null;
                // The control only raises FieldAdded with the dragged bounds; the handler creates
                // the field and makes it the actual one, and Assert.Single below depends on it.
                design.FieldAdded += (s, e) =>
                {
                    // as the report designer page does
                    design.ActualField = report.ReportFields.Add(report.ActualPage, e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height);
                };
                design.FieldDeleted += (s, e) => deleted = e.ReportField;

                // screen = unit * 3 * zoom / 1000 + 20, snapped to the 40 unit grid
                design.Drag(56, 56, 152, 92);
                TReportField added = Assert.Single(report.ReportFields);
                // The formula gives a zoom of 100 (120 * 3 * 100 / 1000 + 20 = 56); the drag from
                // (56, 56) to (152, 92) maps to units (120, 120) and (440, 240), already on the
                // grid, so the width is 320 and the height 120.
                Assert.Equal(new Rectangle(120, 120, 320, 120), added.Rectangle);
                Assert.Same(added, design.ActualField);

                // Delete removes the actual field, raises FieldDeleted with it and clears
                // ActualField.
                design.Press(Keys.Delete);
                Assert.Same(added, deleted);
                Assert.Empty(report.ReportFields);
                Assert.Null(design.ActualField);
            }
        }

        [Fact]
        public void Designer_LaysOutAndMovesAField()
        {
            using (var folder = new ReportFolder())
            using (var design = new DesignSurface())
            {
                TReport report = folder.NewReport();
                TReportField field = report.ReportFields.Add(1, 400, 400, 400, 80);
                field.Text = "Customer";
                design.Report = report;
                // With a single field on the page, FindTopLeftField makes that field the actual
                // one.
                design.FindTopLeftField();
                Assert.Same(field, design.ActualField);

                using (var bitmap = new Bitmap(design.Width, design.Height))
                {
                    design.DrawToBitmap(bitmap, new Rectangle(Point.Empty, design.Size));
                    // Screen (25, 25) lies near the page corner at (20, 20), where there is
                    // nothing drawn; the field spans screen 140 to 260 across and 140 to 164 down,
                    // so (140, 150) lies on its left edge, drawn blue.
                    Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(25, 25).ToArgb());
                    Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(140, 150).ToArgb());
                }

                int moved = 0;
                design.FieldMoved += (s, e) => moved++;
                // The drag moves 60 and 36 pixels, which is 200 and 120 units at zoom 100, so the
                // field lands at (600, 520), and one FieldMoved is raised for the whole drag.
                design.Drag(150, 150, 210, 186);
                Assert.Equal(new Rectangle(600, 520, 400, 80), field.Rectangle);
                Assert.Equal(1, moved);
            }
        }

        [Fact]
        public void MeasurementReport_IsPublishedToAPdfFile()
        {
            using (var folder = new ReportFolder())
            {
                TReport report = folder.NewReport();
                TReportField title = report.ReportFields.Add(1, 100, 100, 1000, 80);
                title.Text = "Measurement report";
                TReportField device = report.ReportFields.Add(1, 100, 200, 1000, 80);
                device.Type = TReportFieldType.dataField;
                device.LocalizedText = "Obsator 999";
                device.BorderBottom = (int)ReportFieldBorder.PLAIN;
                TReportField table = report.ReportFields.Add(1, 100, 400, 1900, 2400);
                table.Type = TReportFieldType.tableField;
                table.Text = "Values";
                table.ShowTableMeasureValues = true;

                var values = new DataTable();
                values.Columns.Add("Time");
                values.Columns.Add("Temperature [°C]");
                // 120 rows of times and temperatures from 20.0 upward fill the table field.
                for (int i = 0; i < 120; i++)
                    values.Rows.Add(DateTime.Today.AddMinutes(i).ToString("HH:mm"), (20 + i * 0.1).ToString("F1"));
                // TableNeeded passes the field's text as the parameter, so only "Values" gets the
                // rows; any other name gets null.
                report.TableNeeded += (s, e) => e.Table = e.Parameter == "Values" ? values : null;

                var fields = new FieldList();
                fields.AddField("Print.MeasureType", "Temperature");
                // The Print.MeasureType value turns up as the document title, as the /Title
                // assertion shows.
                Infragistics.Documents.Reports.Report.Report document = new PDFWriter(report).MakeReport(fields, true);

                string file = Path.Combine(folder.Path, "report.pdf");
                document.Publish(file, FileFormat.PDF);
                // ASCII decoding is enough to find the header and dictionary keys; "/Count 3" is
                // the page tree's page count in the PDF format.
                string pdf = Encoding.ASCII.GetString(File.ReadAllBytes(file));
                Assert.StartsWith("%PDF", pdf);
                Assert.Contains("/Title(Temperature)", pdf);
                Assert.Contains("/Count 3", pdf);
            }
        }

        [Fact]
        public void LastPageFields_ArePrintedWhenTheTableIsMissing()
        {
            using (var folder = new ReportFolder())
            {
                TReport report = folder.NewReport();
                TReportField table = report.ReportFields.Add(1, 100, 400, 1900, 1000);
                table.Type = TReportFieldType.tableField;
                table.Text = "Values";
                TReportField signature = report.ReportFields.Add(1, 100, 1600, 1000, 80);
                signature.Text = "Signature";
                // The signature belongs to the table's last page; TableNeeded gives null, so there
                // is no table, and the signature must still be printed.
                signature.LastPageOfTable = true;
                report.TableNeeded += (s, e) => e.Table = null;

                var fields = new FieldList();
                fields.AddField("Print.MeasureType", "Temperature");
                Infragistics.Documents.Reports.Report.Report document = new PDFWriter(report).MakeReport(fields, true);

                string file = Path.Combine(folder.Path, "report.pdf");
                document.Publish(file, FileFormat.PDF);
                Assert.Contains("Signature", Encoding.ASCII.GetString(File.ReadAllBytes(file)));
            }
        }

        [Fact]
        public void ClonedField_KeepsItsTableSettings()
        {
            // the designer's undo list holds clones of the fields
            var field = new TReportField(100, 400, 1900, 1000)
            {
                Type = TReportFieldType.tableField,
                LastPageOfTable = true,
                ShowTableMinValues = true,
                ShowTableAverageValues = true,
            };
            var clone = (TReportField)field.Clone();
            // ShowTableMaxValues and ShowTableMeasureValues stay false because they were never
            // set, and HasNewTableProps comes out true on the clone.
            Assert.Equal((true, true, false, true, false, true),
                (clone.LastPageOfTable, clone.ShowTableMinValues, clone.ShowTableMaxValues, clone.ShowTableAverageValues, clone.ShowTableMeasureValues, clone.HasNewTableProps));
        }
    }
}
