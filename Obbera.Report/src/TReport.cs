/*
 * Loads, edits, saves and prints positioned report layouts. The layout's fields are held in a
 * TReportFields collection and stored as XML, either as files in the database directory or through
 * Obbera.DB.Report. ReadTemplateFrom parses the XML into the field collection and the page and
 * font settings kept in instance fields. SaveTemplateAs writes that same state back, emitting most
 * optional values only when they differ from the defaults the reader resets to. Print,
 * PreviewDialog, PrintPreview and PrintTemplate prepare shared print state (page cursor, template
 * mode, colour flag, an optional DataTablePrinter) and hand over a PrintDocument whose PrintPage
 * handler draws one page per call. Charts and tables the report cannot build itself are requested
 * from subscribers through events.
 */
using System;
using System.Data;
using System.Globalization;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Resources;
using System.Threading;
using System.Runtime.InteropServices;
using Common.Logging;

using Point = System.Drawing.Point;
using Pen = System.Drawing.Pen;

using Obbera.Base;
using Obbera.DB;
using Obbera.DataAccess.Interfaces;
using Obbera.Report.Printing;

namespace Obbera.Report
{
    /// <summary>
    /// This class alows you to edit, create and print reports
    /// </summary>
    public class TReport : ITReport
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// GetDeviceCaps capability indices asking for the printable area's offset from the
        /// physical paper edge, in device units. PrintPage subtracts the two results from every
        /// field position it converts to pixels.
        /// </summary>
        private const int PHYSICALOFFSETX = 112;
        private const int PHYSICALOFFSETY = 113;

        // Fields

        // ressources
        private ResourceManager m_rm;

        // used template name
        private string m_strTemplate;

        /// <summary>
        /// Supplies the directory where entry and datasheet files are looked up, and is handed to
        /// Obbera.DB.Report and Logo.
        /// </summary>
        private IDatabase m_database;
        /// <summary>
        /// Data field names the template declares in its DatabaseFields section. SearchForNewFields
        /// adds names seen in printed data, and SaveTemplateAs writes the list back out.
        /// </summary>
        private FieldList m_dataFieldList;
        /// <summary>
        /// Every field of the layout across all pages; each field carries its own page number,
        /// rectangle, type and styling.
        /// </summary>
        private TReportFields m_reportFields;
        /// <summary>
        /// One-based page currently shown in the editor. The ActualPage and Pages setters keep it
        /// within 1..m_iPages.
        /// </summary>
        private int m_iActualPage;
        /// <summary>
        /// Number of layout pages; PrintInternal and PreviewDialog print pages 0..m_iPages-1 unless
        /// a range is chosen.
        /// </summary>
        private int m_iPages;
        /// <summary>
        /// Page dimensions, grid and zoom, in the same units as field rectangles. The print code
        /// divides these units by 254 per inch, so they are tenths of a millimetre.
        /// </summary>
        private int m_iPageGrid;
        private int m_iPageHeight;
        private int m_iPageWidth;
        private int m_iZoom;
        /// <summary>
        /// Set by SearchForNewFields when printed data contains a non-empty value whose name is not
        /// yet in m_dataFieldList. Cleared at the start of PreviewDialog and PrintInternal.
        /// </summary>
        private bool m_bNewFieldsFound;
        /// <summary>
        /// Data supplied for a print job. PrintPage reads only element 0, so every page is filled
        /// from the same FieldList.
        /// </summary>
        private FieldList[] m_dataFieldPages;
        /// <summary>
        /// Zero-based page cursor for the running print job. PrintPage draws the fields whose Page
        /// equals m_iFirstPage+1 and then advances it.
        /// </summary>
        private int m_iFirstPage;
        /// <summary>
        /// Zero-based last page of the running job. PrintPage resets both cursors to the whole
        /// document once the job has no more pages.
        /// </summary>
        private int m_iLastPage;
        /// <summary>
        /// When true, data fields are drawn as their field name in angle brackets in blue, charts
        /// as a grey placeholder, and entry fields as a dotted underline instead of their values.
        /// </summary>
        private bool m_bPrintTemplate;  // Only used when print or preview is active
        /// <summary>
        /// Passed to ChartNeeded subscribers, so they can render a colour or monochrome chart to
        /// match the target printer.
        /// </summary>
        private bool m_bColor;

        // Font properties
        private String m_strFontName;
        /// <summary>
        /// Page-wide standard font. Fields whose FontType is not special draw with it, and it is
        /// read from and written to the Page element.
        /// </summary>
        private int m_iFontSize;
        private bool m_bBold;
        private bool m_bUnderline;
        private bool m_bItalics;
        private bool m_bStrikeout;

        /// <summary>
        /// Created only when the layout has a table field and a DataTable is supplied. PrintPage
        /// checks for null before using it in the table case.
        /// </summary>
        private DataTablePrinter m_dataTablePrinter = null;
        /// <summary>
        /// Negative (-1) means no automatically resized table is pending. A value of zero or more
        /// is the pixel Y where such a table starts, and it makes later PrintPage calls print table
        /// continuation.
        /// </summary>
        private float m_fTopMargin;
        /// <summary>
        /// Values keyed by FieldID that entry and checkbox fields show when not printing the
        /// template.
        /// </summary>
        private FieldList m_fieldsFormular;
        /// <summary>
        /// Handed to each DataTablePrinter that Print or PreviewDialog creates.
        /// </summary>
        private int[] m_iRanges;

        /// <summary>
        /// Selects which product's report store Obbera.DB.Report.ForProduct returns for template
        /// lookup and saving.
        /// </summary>
        private ProgramType _programType;

        /// <summary>
        /// The device context handle is declared as int, so PrintPage narrows the IntPtr from
        /// Graphics.GetHdc with ToInt32 before calling.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "GetDeviceCaps")]
        private static extern int GetDeviceCaps(int hdc, int capindex);

        // Konstruktor

        public TReport(IDatabase database, ProgramType programType)
        {
            // Source of localized field and datasheet names, message texts for Controls.Error, and
            // the ChartBitmap placeholder image.
            m_rm = new ResourceManager("Obbera.Report.ObberaReport", GetType().Assembly);
            // Stays empty until a template is read; SaveTemplateAs returns false while it is
            // empty.
            m_strTemplate = string.Empty;

            m_database = database;
            m_dataFieldList = new FieldList();
            m_fieldsFormular = new FieldList();
            m_reportFields = new TReportFields();

            m_iActualPage = 1;
            m_iPages = 1;
            // 2100 by 2970 tenth-millimetre units is 210 mm by 297 mm, which matches the values
            // GenerateNewTemplate writes for a new template.
            m_iPageWidth = 2100;
            m_iPageHeight = 2970;
            m_iPageGrid = 40;
            m_iZoom = 100;
            // -1 marks that no automatically resized table is waiting to be printed.
            m_fTopMargin = -1.0f;
            m_iRanges = null;

            m_bNewFieldsFound = false;
            m_bPrintTemplate = false;

            // Set Default Font
            m_strFontName = PDFWriter.GetEasternFontName("Arial");
            // Default size in points; ReadTemplateFrom overwrites it from the Page element.
            m_iFontSize = 10;
            m_bBold = false;
            m_bItalics = false;
            m_bUnderline = false;
            m_bStrikeout = false;
            m_bColor = false;

            _programType = programType;
        }

        // Properties

        public IDatabase Database
        {
            get { return m_database; }
        }

        /// <summary>
        /// The setter replaces the list that SearchForNewFields extends and SaveTemplateAs
        /// serialises.
        /// </summary>
        public FieldList DataFields
        {
            get { return m_dataFieldList; }
            set { m_dataFieldList = value; }
        }

        /// <summary>
        /// Holds entry values looked up by FieldID when printing entry and checkbox fields.
        /// </summary>
        public FieldList FieldsFormular
        {
            get { return m_fieldsFormular; }
            set { m_fieldsFormular = value; }
        }

        public TReportFields ReportFields
        {
            get { return m_reportFields; }
            set { m_reportFields = value; }
        }

        /// <summary>
        /// Out-of-range values are ignored rather than clamped: with 3 pages, setting 0 or 4 leaves
        /// the current page unchanged.
        /// </summary>
        public int ActualPage
        {
            get { return m_iActualPage; }
            set
            {
                if (value > 0 && value <= m_iPages)
                {
                    m_iActualPage = value;
                }
            }
        }

        /// <summary>
        /// Non-positive counts are ignored. Shrinking pulls the current page back: with ActualPage
        /// 5, setting Pages to 3 makes ActualPage 3.
        /// </summary>
        public int Pages
        {
            get { return m_iPages; }
            set
            {
                if (value > 0)
                {
                    m_iPages = value;
                    if (m_iActualPage > m_iPages)
                    {
                        m_iActualPage = m_iPages;
                    }
                }
            }
        }

        /// <summary>
        /// Values outside 1..99999 are ignored and the previous width kept. ReadTemplateFrom
        /// assigns the field directly and bypasses this check.
        /// </summary>
        public int PageWidth
        {
            get { return m_iPageWidth; }
            set
            {
                if (value > 0 && value < 100000)
                {
                    m_iPageWidth = value;
                }
            }
        }

        /// <summary>
        /// Same 1..99999 rule as PageWidth; out-of-range values leave the height unchanged.
        /// </summary>
        public int PageHeight
        {
            get { return m_iPageHeight; }
            set
            {
                if (value > 0 && value < 100000)
                {
                    m_iPageHeight = value;
                }
            }
        }

        /// <summary>
        /// Accepts 1..9999 only; anything else keeps the previous grid.
        /// </summary>
        public int PageGrid
        {
            get { return m_iPageGrid; }
            set
            {
                if (value > 0 && value < 10000)
                {
                    m_iPageGrid = value;
                }
            }
        }

        /// <summary>
        /// Clamps instead of ignoring: 10 becomes 20, 600 becomes 500, and 150 is kept.
        /// </summary>
        public int Zoom
        {
            get { return m_iZoom; }
            set
            {
                if (value < 20)
                {
                    m_iZoom = 20;
                }
                else
                {
                    if (value > 500)
                    {
                        m_iZoom = 500;
                    }
                    else
                    {
                        m_iZoom = value;
                    }
                }
            }
        }

        /// <summary>
        /// Read from and written to the Page element. Special-font fields carry their own font
        /// settings instead.
        /// </summary>
        public string FontName
        {
            get { return m_strFontName; }
            set { m_strFontName = value; }
        }

        public int FontSize
        {
            get { return m_iFontSize; }
            set { m_iFontSize = value; }
        }

        public bool Bold
        {
            get { return m_bBold; }
            set { m_bBold = value; }
        }

        public bool Italics
        {
            get { return m_bItalics; }
            set { m_bItalics = value; }
        }

        public bool Underline
        {
            get { return m_bUnderline; }
            set { m_bUnderline = value; }
        }

        public bool Strikeout
        {
            get { return m_bStrikeout; }
            set { m_bStrikeout = value; }
        }
        /// <summary>
        /// Liefert oder setzt den aktuell verwendeten Internationalisierungs-Bereich.
        /// </summary>
        public int[] Ranges
        {
            // Copied into DataTablePrinter.Ranges when Print or PreviewDialog builds a table
            // printer.
            get { return m_iRanges; }
            set { m_iRanges = value; }
        }

        /// <summary>
        /// Callers can check this after printing to learn whether the data held names the template
        /// did not declare.
        /// </summary>
        public bool NewFieldsFound
        {
            get { return m_bNewFieldsFound; }
            set { m_bNewFieldsFound = value; }
        }

        // Events

        public event TChartEventHandler ChartNeeded;
        /// <summary>
        /// Raised by GetRequiredPmvPpdChart; PrintPage draws nothing for pmvGraphicsField itself.
        /// </summary>
        public event TChartEventHandler PmvPpdChartNeeded;
        /// <summary>
        /// Raised by GetRequiredTable; the handler puts its result in TTableEventArgs.Table.
        /// </summary>
        public event TTableEventHandler TableNeeded;

        // Methoden

        /// <summary>
        /// Ermittelt alle zur Verfuegung stehenden (im Datenbank-Verzeichnis installierten) Report-Templates
        /// </summary>
        public FieldList AvailableTemplates()
        {
            // Delegates entirely to the product-specific database report store.
            Obbera.DB.Report report = Obbera.DB.Report.ForProduct(m_database, _programType);

            return report.AvailableTemplates();
        }

        /// <summary>
        /// Ermittelt alle zur Verfuegung stehenden (im Datenbank-Verzeichnis installierten)
        /// 'Entry'-Templates.
        /// </summary>
        /// <returns>Kurznamen und vollständige Dateinamen der gefundenen Templates</returns>
        public FieldList AvailableEntryTemplates()
        {
            // Each result uses the short name as both key and value. The short name is the file
            // name with the "E", the six-digit culture id and the extension removed.
            FieldList a = new FieldList();
            DirectoryInfo dio = new DirectoryInfo(m_database.Directory);
            // Only files for the current UI culture match. For example, LCID 1031 gives the
            // pattern "E001031*.xml".
            int lcid = Thread.CurrentThread.CurrentUICulture.LCID;
            string sFilename = "E" + lcid.ToString().PadLeft(6, '0') + "*.xml";
            foreach (FileInfo fileInfo in dio.GetFiles(sFilename))
            {
                string s = fileInfo.FullName;
                string sPath = fileInfo.DirectoryName;
                string sExtension = fileInfo.Extension;

                // Trace: FullName "C:\db\E001031Visit.xml" minus DirectoryName "C:\db" leaves
                // "\E001031Visit.xml". Dropping ".xml" gives "\E001031Visit", and removing 8
                // characters (separator, letter and six digits) leaves "Visit".
                s = s.Remove(0, sPath.Length).Replace(sExtension, string.Empty);
                s = s.Remove(0, 8);

                a.AddField(s, s);
            }

            return a;
        }

        /// <summary>
        /// Ermittelt alle zur Verfuegung stehenden (im Datenbank-Verzeichnis installierten)
        /// 'Datasheet'-Templates.
        /// </summary>
        /// <returns>Langname und vollständiger Dateiname der gefundenen Templates</returns>
        public FieldList AvailableDataSheets()
        {
            // Results map the localized long name to the full file path, with current-culture
            // files listed first and culture-neutral files second.
            FieldList a = new FieldList();
            DirectoryInfo dio = new DirectoryInfo(m_database.Directory);
            int lcid = Thread.CurrentThread.CurrentUICulture.LCID;
            string sFilename = "D" + lcid.ToString().PadLeft(6, '0') + "*.xml";
            foreach (FileInfo fileInfo in dio.GetFiles(sFilename))
            {
                string s = fileInfo.FullName;
                string sPath = fileInfo.DirectoryName;
                string sExtension = fileInfo.Extension;

                s = s.Remove(0, sPath.Length).Replace(sExtension, string.Empty);
                s = s.Remove(0, 8);
                // The short name left after the same prefix stripping as in
                // AvailableEntryTemplates is turned into a display name through the resources.
                s = GetDataSheetName(s);

                a.AddField(s, fileInfo.FullName);
            }
            // Second pass over culture-neutral files, whose six-digit id is all zeros
            // ("D000000*.xml").
            lcid = 0;
            sFilename = "D" + lcid.ToString().PadLeft(6, '0') + "*.xml";
            foreach (FileInfo fileInfo in dio.GetFiles(sFilename))
            {
                string s = fileInfo.FullName;
                string sPath = fileInfo.DirectoryName;
                string sExtension = fileInfo.Extension;

                s = s.Remove(0, sPath.Length).Replace(sExtension, string.Empty);
                s = s.Remove(0, 8);
                s = GetDataSheetName(s);

                // A neutral sheet is added only when the lookup by its long name yields an empty
                // value, so a current-culture sheet with the same long name takes precedence.
                if (a.GetField(s).Length == 0)
                {
                    a.AddField(s, fileInfo.FullName);
                }
            }

            return a;
        }

        /// <summary>
        /// Liefert den lokalisierten Langnamen des Datenblatt-Templates mit dem angegebenen Kurznamen.
        /// 1. Wird im Templates-Dll's-Ressourcen nach dem Langnamen gesucht.
        /// 2. Falls nicht, wird im Templates-Dll's-Ressourcen in der Sprache UICulture="" gesucht.
        /// 3. Falls nicht, wird der Kurzname zurückgegeben.
        /// </summary>
        /// <param name="strShortName">Kurzname des Templates</param>
        /// <returns>Langname des Templates</returns>
        private string GetDataSheetName(string strShortName)
        {
            // For example, the short name "Blood" is looked up under the resource key
            // "DataSheet.Blood".
            string s1 = "DataSheet." + strShortName;

            // When the current resources have no entry, Localize.GetText is asked for the same
            // key.
            string s2 = m_rm.GetString(s1);

            if (s2 != null)
            {
                s1 = s2;
            }
            else
            {
                s1 = Localize.GetText(m_rm, s1);
            }
            return s1;
        }


        /// <summary>
        /// Edit- and Printdialog
        /// </summary>
        public void PrintPreview(PrintPreviewControl previewControl)
        {
            // Clears any table printer and pending table state left from an earlier job, because
            // PrintPage checks m_fTopMargin first.
            m_dataTablePrinter = null;
            m_fTopMargin = -1.0f;

            // Printer ?
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                // Nothing is set up without an installed printer, so the preview control keeps its
                // previous document.
                Controls.Error.showError(m_rm, 15004);
                return;
            }

            // print first page only
            m_dataFieldPages = new FieldList[1];
            // The preview renders only the editor's data list, not page data supplied by a caller.
            m_dataFieldPages[0] = m_dataFieldList;

            // Template mode: data fields show their names and charts a placeholder.
            m_bPrintTemplate = true;

            // Previews only the page open in the editor. With ActualPage 2, both cursors become 1
            // and PrintPage draws the fields whose Page is 2, then reports no more pages.
            m_iFirstPage = m_iActualPage - 1;
            m_iLastPage = m_iFirstPage;

            previewControl.AutoZoom = true;
            previewControl.Rows = 1;
            previewControl.Columns = 1;
            // Assigning the document and invalidating makes the control call PrintPage to render
            // the page.
            previewControl.UseAntiAlias = true;

            PrintDocument prtDoc = new PrintDocument();
            prtDoc.DocumentName = string.Empty;
            // PaperSize takes hundredths of an inch, so tenth-millimetre units are divided by
            // 2.54. For example, 2100 / 2.54 = 826.7 truncates to 826, and 2970 gives 1169.
            prtDoc.DefaultPageSettings.PaperSize = new PaperSize("Report", (int)(m_iPageWidth / 2.54), (int)(m_iPageHeight / 2.54));
            prtDoc.PrintPage += new PrintPageEventHandler(this.PrintPage);
            previewControl.Document = prtDoc;
            previewControl.InvalidatePreview();
        }

        /// <summary>
        /// Print the template
        /// </summary>
        public void PrintTemplate()
        {
            // Template printing needs no table output, so any table printer from an earlier job is
            // dropped.
            m_dataTablePrinter = null;
            FieldList[] dataFieldPages = new FieldList[1];
            dataFieldPages[0] = m_dataFieldList;

            m_bPrintTemplate = true;

            // PrintInternal shows the print dialog and sets the page range before printing.
            PrintInternal(dataFieldPages);
        }

        /// <summary>
        /// Show the preview dialog
        /// </summary>
        public void PreviewDialog(FieldList[] dataFieldPages, DataTable dataTable)
        {
            // Builds the same print state as Print, then shows the document in a resizable, nearly
            // full-screen preview dialog instead of a print dialog.
            m_fTopMargin = -1.0f;
            bool bTableFound = false;
            m_dataTablePrinter = null;

            // Table Printer
            string sFontName = "Arial";
            int nFontSize = 9;
            // Only the first table field in collection order decides the font name and size given
            // to the table printer; later table fields are not considered here.
            foreach (TReportField field in m_reportFields)
            {
                if (field.Type == TReportFieldType.tableField)
                {
                    bTableFound = true;
                    sFontName = field.FontName;
                    nFontSize = field.FontSize;
                    break;
                }
            }
            // A table printer exists only when the layout has a table field and table data was
            // supplied. Without it, PrintPage skips table fields.
            if (bTableFound && dataTable != null)
            {
                // The preview always passes true where Print passes its bOptimizeOneRow argument.
                m_dataTablePrinter = new DataTablePrinter(dataTable, true, sFontName);
                m_dataTablePrinter.Ranges = m_iRanges;
                m_dataTablePrinter.FontHeight = nFontSize;
            }

            m_bPrintTemplate = false;
            m_fTopMargin = -1.0f;
            m_bNewFieldsFound = false;
            // PrintPage takes its data from element 0 of this array.
            m_dataFieldPages = dataFieldPages;

            // printer support color ?
            m_bColor = true;
            // Colour defaults to true and is taken from the first valid installed printer that is
            // the default. If none matches, charts are requested in colour.
            foreach (string printerName in PrinterSettings.InstalledPrinters)
            {
                PrinterSettings printerSettings = new PrinterSettings();
                printerSettings.PrinterName = printerName;
                if (printerSettings.IsValid && printerSettings.IsDefaultPrinter == true)
                {
                    m_bColor = printerSettings.SupportsColor;
                    break;
                }
            }

            // The preview covers every page, from 0 to m_iPages-1.
            m_iFirstPage = 0;
            m_iLastPage = m_iPages - 1;

            PrintDocument prtDoc;
            prtDoc = new PrintDocument();
            prtDoc.DocumentName = "obbera easysoft report";
            prtDoc.DefaultPageSettings.PaperSize = new PaperSize("Report", (int)(m_iPageWidth / 2.54), (int)(m_iPageHeight / 2.54));
            prtDoc.PrintPage += new PrintPageEventHandler(this.PrintPage);

            // ShowDialog blocks while the dialog renders pages through PrintPage; the dialog is
            // disposed once the user closes it.
            PrintPreviewDialog ppd = new PrintPreviewDialog();
            ppd.Document = prtDoc;
            ppd.UseAntiAlias = true;
            // Sized 10 pixels smaller than a maximized window on the primary monitor in each
            // direction.
            ppd.Width = SystemInformation.PrimaryMonitorMaximizedWindowSize.Width - 10;
            ppd.Height = SystemInformation.PrimaryMonitorMaximizedWindowSize.Height - 10;
            ppd.StartPosition = FormStartPosition.CenterParent;
            ppd.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            ppd.ShowDialog();
            ppd.Dispose();
        }

        /// <summary>
        /// Print the document
        /// </summary>
        public void Print(FieldList[] dataFieldPages, DataTable dataTable, bool bOptimizeOneRow)
        {
            // Sets up the table printer exactly as PreviewDialog does, except that the one-row
            // optimisation flag comes from the caller.
            m_fTopMargin = -1.0f;
            bool bTableFound = false;
            m_dataTablePrinter = null;

            // Table Printer
            string sFontName = "Arial";
            int nFontSize = 9;
            foreach (TReportField field in m_reportFields)
            {
                if (field.Type == TReportFieldType.tableField)
                {
                    bTableFound = true;
                    sFontName = field.FontName;
                    nFontSize = field.FontSize;
                    break;
                }
            }
            if (bTableFound && dataTable != null)
            {
                m_dataTablePrinter = new DataTablePrinter(dataTable, bOptimizeOneRow, sFontName);
                m_dataTablePrinter.Ranges = m_iRanges;
                m_dataTablePrinter.FontHeight = nFontSize;
            }

            // Real data is printed, not field names.
            m_bPrintTemplate = false;

            PrintInternal(dataFieldPages);
        }

        /// <summary>
        /// Print or show the document
        /// </summary>
        private void PrintInternal(FieldList[] dataFieldPages)
        {
            // Shared by Print and PrintTemplate; it resets per-job state so PrintPage starts with
            // no pending table.
            m_fTopMargin = -1.0f;
            m_bNewFieldsFound = false;
            m_dataFieldPages = dataFieldPages;

            PrintDocument prtDoc;
            prtDoc = new PrintDocument();
            prtDoc.DocumentName = "obbera easysoft";
            prtDoc.DefaultPageSettings.PaperSize = new PaperSize("Report", (int)(m_iPageWidth / 2.54), (int)(m_iPageHeight / 2.54));
            prtDoc.PrintPage += new PrintPageEventHandler(this.PrintPage);
            // The dialog starts with the page range 1..m_iPages; the user may narrow it.
            PrintDialog pd = new PrintDialog();
            pd.Document = prtDoc;
            pd.AllowSomePages = true;
            pd.PrinterSettings.FromPage = 1;
            pd.PrinterSettings.ToPage = m_iPages;
            // Cancelling returns without printing and without changing the page cursors.
            if (pd.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // printer support color ?
            m_bColor = pd.PrinterSettings.SupportsColor;

            // pages
            if (pd.PrinterSettings.PrintRange == PrintRange.SomePages)
            {
                // The chosen range is clamped to existing pages and converted to zero-based
                // cursors. For example, 0..9 with 3 pages becomes 1..3, and 5..3 becomes 3..3,
                // giving cursors 2..2.
                int iFrom = pd.PrinterSettings.FromPage;
                int iTo = pd.PrinterSettings.ToPage;
                if (iFrom < 1)
                {
                    iFrom = 1;
                }
                if (iTo > m_iPages)
                {
                    iTo = m_iPages;
                }
                if (iFrom > iTo)
                {
                    iFrom = iTo;
                }
                m_iFirstPage = iFrom - 1;
                m_iLastPage = iTo - 1;
            }
            else
            {
                // All pages, zero-based.
                m_iFirstPage = 0;
                m_iLastPage = m_iPages - 1;
            }
            try
            {
                // Print drives PrintPage once per page until HasMorePages is false. Any exception
                // is reported with its message and not rethrown.
                prtDoc.Print();
            }
            catch (Exception ex)
            {
                Controls.Error.showErrorText(m_rm, 15014, ex.Message);
            }
        }

        /// <summary>
        /// create a fontstyle combination
        /// </summary>
        public static FontStyle GetFontStyle(bool bBold, bool bItalics, bool bUnderline, bool bStrikeout)
        {
            // Builds the style by OR-ing in each requested flag, with Regular when none is set.
            // For example, bold and underline give Bold | Underline.
            FontStyle fontStyle = FontStyle.Regular;
            bool bSelected = false;
            if (bBold)
            {
                fontStyle = FontStyle.Bold;
                bSelected = true;
            }
            if (bItalics)
            {
                if (bSelected)
                {
                    fontStyle = fontStyle | FontStyle.Italic;
                }
                else
                {
                    fontStyle = FontStyle.Italic;
                }
                bSelected = true;
            }
            if (bUnderline)
            {
                if (bSelected)
                {
                    fontStyle = fontStyle | FontStyle.Underline;
                }
                else
                {
                    fontStyle = FontStyle.Underline;
                }
                bSelected = true;
            }
            if (bStrikeout)
            {
                if (bSelected)
                {
                    fontStyle = fontStyle | FontStyle.Strikeout;
                }
                else
                {
                    fontStyle = FontStyle.Strikeout;
                }
                bSelected = true;
            }
            return fontStyle;
        }


        /// <summary>
        /// Create the document page per page
        /// </summary>
        private void PrintPage(object sender, PrintPageEventArgs ev)
        {
            // the graphic device
            Graphics g = ev.Graphics;

            // Every page uses the first data list, whichever page is being printed.
            FieldList fieldList;
            fieldList = m_dataFieldPages[0];

            // Runs on each page callback, so names from the data that the template lacks are
            // recorded before drawing.
            SearchForNewFields(fieldList);

            IntPtr hdc;
            // The HDC must be released before drawing with the Graphics object again, hence the
            // query-then-release order.
            hdc = g.GetHdc();
            int physicalOffsetX = GetDeviceCaps(hdc.ToInt32(), PHYSICALOFFSETX);
            int physicalOffsetY = GetDeviceCaps(hdc.ToInt32(), PHYSICALOFFSETY);
            g.ReleaseHdc(hdc);

            // All coordinates below are in device pixels, computed from DpiX and DpiY.
            g.PageUnit = GraphicsUnit.Pixel;

            // A non-negative top margin means an automatically resized table continues from the
            // previous page. This call prints only table rows from the top, and the table printer
            // decides whether another page follows.
            if (m_fTopMargin >= 0.0)
            {
                ev.HasMorePages = m_dataTablePrinter.Print(g, 0.0f);
            }
            else
            {
                // the standard font
                Font stdFont;
                try
                {
                    // The page-wide font is created per page and disposed at the end of this
                    // branch. Special-font fields create and dispose their own copy.
                    stdFont = new Font(
                        m_strFontName
                        , m_iFontSize
                        , GetFontStyle(m_bBold, m_bItalics, m_bUnderline, m_bStrikeout)
                        , GraphicsUnit.Point);
                }
                catch
                {
                    // If the page font cannot be created, the job ends on this page and the
                    // cursors are reset for the next job.
                    MessageBox.Show("Cannot create font " + m_strFontName + " " + m_iFontSize.ToString());
                    ev.HasMorePages = false;
                    m_fTopMargin = -1.0f;
                    m_iFirstPage = 0;
                    m_iLastPage = m_iPages - 1;
                    return;
                }

                // This black brush is used only for entry field values.
                using (SolidBrush solidBrush = new SolidBrush(Color.Black))
                {
                    foreach (TReportField field in m_reportFields)
                    {
                        // Only fields whose one-based Page matches the current cursor are drawn.
                        if (field.Page == m_iFirstPage + 1)
                        {
                            // Converts tenth-millimetre layout units to pixels (254 units per
                            // inch), then shifts by the printable-area offset. For example, X 500
                            // at 600 dpi is 500 × 600 / 254 ≈ 1181 pixels, minus physicalOffsetX.
                            RectangleF fieldRect = new RectangleF(
                                field.Rectangle.X * g.DpiX / 254f - physicalOffsetX
                                , field.Rectangle.Y * g.DpiY / 254f - physicalOffsetY
                                , field.Rectangle.Width * g.DpiX / 254f
                                , field.Rectangle.Height * g.DpiY / 254f);

                            // A rounded field gets a filled band at its top and a rounded outline
                            // in place of a filled rectangle.
                            if (field.RoundedRectangle == true)
                            {
                                if (field.BackColor != Color.White)
                                {
                                    // The band is 120 units (12 mm) high whatever the field's
                                    // height, starting at the field's top edge; white means no
                                    // fill.
                                    RectangleF rect = new RectangleF(
                                        field.Rectangle.X * g.DpiX / 254f - physicalOffsetX
                                        , field.Rectangle.Y * g.DpiY / 254f - physicalOffsetY
                                        , field.Rectangle.Width * g.DpiX / 254f
                                        , 120.0f * g.DpiY / 254f);
                                    using (Brush brush = new SolidBrush(field.BackColor))
                                    {
                                        g.FillRectangle(brush, rect);
                                    }
                                }

                                // The 15-unit (1.5 mm) pen width also serves as the corner
                                // argument; at 600 dpi it is about 35.4 pixels.
                                float fPenWidth = 15.0f * g.DpiX / 254f;
                                Controls.RoundedRectangle roundRect;
                                roundRect = new Controls.RoundedRectangle(g);
                                using (Pen pen = new Pen(field.Color, fPenWidth))
                                {
                                    roundRect.DrawRoundRectangle(
                                        pen
                                        , fieldRect.X
                                        , fieldRect.Y
                                        , fieldRect.Width
                                        , fieldRect.Height
                                        , fPenWidth);
                                }
                            }
                            else
                            {
                                // White backgrounds are not painted, so underlying content shows
                                // through.
                                if (field.BackColor != Color.White)
                                {
                                    using (Brush brush = new SolidBrush(field.BackColor))
                                    {
                                        g.FillRectangle(brush, fieldRect);
                                    }
                                }
                            }

                            string text = string.Empty;

                            // Used for template-mode data fields and entry values.
                            // TextDrawing.Write gets the alignment enum directly. Only
                            // LeftCentered also centres vertically.
                            StringFormat stringFormat = new StringFormat();
                            switch (field.Alignment)
                            {
                                case TextDrawAlign.Left:
                                    stringFormat.Alignment = StringAlignment.Near;
                                    break;
                                case TextDrawAlign.Center:
                                    stringFormat.Alignment = StringAlignment.Center;
                                    break;
                                case TextDrawAlign.Right:
                                    stringFormat.Alignment = StringAlignment.Far;
                                    break;
                                case TextDrawAlign.LeftCentered:
                                    stringFormat.Alignment = StringAlignment.Near;
                                    stringFormat.LineAlignment = StringAlignment.Center;
                                    break;
                            }

                            // fFontsize follows the font actually used and is later given to the
                            // table printer as its font height.
                            Font font = stdFont;
                            float fFontsize = m_iFontSize;
                            if (field.FontType == TReportFieldFont.special)
                            {
                                // override font settings if necessary
                                try
                                {
                                    // On failure the message is shown and the page font is used
                                    // instead, while fFontsize keeps the page size.
                                    font = new Font(
                                        field.FontName
                                        , field.FontSize
                                        , GetFontStyle(
                                        field.Bold
                                        , field.Italics
                                        , field.Underline
                                        , field.Strikeout)
                                        , GraphicsUnit.Point);
                                    fFontsize = field.FontSize;
                                }
                                catch
                                {
                                    MessageBox.Show("Cannot create font " + field.FontName + " " + field.FontSize.ToString());
                                }
                            }

                            switch (field.Type)
                            {
                                // Static text is drawn in the field colour, or as a barcode when
                                // the field's font type is barcode.
                                case TReportFieldType.staticField:
                                    text = field.Text;
                                    // Barcode font?
                                    if (field.FontType == TReportFieldFont.barcode)
                                    {
                                        Barcode.PrintBarcode39(g, fieldRect, text, string.Empty, false, 10);
                                    }
                                    else
                                    {
                                        TextDrawing.Write(g, text, field.Color, font, fieldRect, field.Alignment);
                                    }
                                    break;
                                case TReportFieldType.dataField:
                                    // Looks up the value by the data field name stored in Text.
                                    text = fieldList.GetField(field.Text);
                                    if (m_bPrintTemplate)
                                    {
                                        // In template mode, the value looked up is wrapped in
                                        // angle brackets and drawn in blue, or passed to the
                                        // barcode routine.
                                        text = "<" + text + ">";
                                        // Barcode font?
                                        if (field.FontType == TReportFieldFont.barcode)
                                        {
                                            Barcode.PrintBarcode39(g, fieldRect, text, string.Empty, false, 10);
                                        }
                                        else
                                        {
                                            g.DrawString(text, font, System.Drawing.Brushes.Blue, fieldRect, stringFormat);
                                        }
                                    }
                                    else
                                    {
                                        // With real data, the font type chooses between a barcode,
                                        // a crossbox or normal text in the field colour.
                                        switch (field.FontType)
                                        {
                                            case TReportFieldFont.barcode:
                                                Barcode.PrintBarcode39(g, fieldRect, text, string.Empty, false, 10);
                                                break;
                                            case TReportFieldFont.crossbox:
                                                // Draws a square inset 5 units (0.5 mm, about 11.8
                                                // pixels at 600 dpi) from each edge of the field,
                                                // using four separate lines.
                                                using (System.Drawing.Pen pen = new System.Drawing.Pen(field.Color))
                                                {
                                                    float fOffsetX = 5 * g.DpiX / 254;
                                                    float fOffsetY = 5 * g.DpiY / 254;
                                                    g.DrawLine(pen, fieldRect.Left + fOffsetX, fieldRect.Top + fOffsetY, fieldRect.Left + fieldRect.Width - fOffsetX, fieldRect.Top + fOffsetY);
                                                    g.DrawLine(pen, fieldRect.Left + fOffsetX, fieldRect.Top + fOffsetY, fieldRect.Left + fOffsetX, fieldRect.Top + fieldRect.Height - fOffsetY);
                                                    g.DrawLine(pen, fieldRect.Left + fOffsetX, fieldRect.Top + fieldRect.Height - fOffsetY, fieldRect.Left + fieldRect.Width - fOffsetX, fieldRect.Top + fieldRect.Height - fOffsetY);
                                                    g.DrawLine(pen, fieldRect.Left + fieldRect.Width - fOffsetX, fieldRect.Top + fOffsetY, fieldRect.Left + fieldRect.Width - fOffsetX, fieldRect.Top + fieldRect.Height - fOffsetY);
                                                    // Any non-empty value other than "0" counts as
                                                    // checked and adds both diagonals.
                                                    if (text.Length > 0 && text != "0")
                                                    {
                                                        g.DrawLine(pen, fieldRect.Left + fOffsetX, fieldRect.Top + fOffsetY, fieldRect.Left + fieldRect.Width - fOffsetX, fieldRect.Top + fieldRect.Height - fOffsetY);
                                                        g.DrawLine(pen, fieldRect.Left + fOffsetX, fieldRect.Top + fieldRect.Height - fOffsetY, fieldRect.Left + fieldRect.Width - fOffsetX, fieldRect.Top + fOffsetY);
                                                    }
                                                }
                                                break;
                                            default:
                                                TextDrawing.Write(g, text, field.Color, font, fieldRect, field.Alignment);
                                                break;
                                        }
                                    }
                                    break;
                                case TReportFieldType.graphicsField:
                                    {
                                        Bitmap bitmap;
                                        bitmap = field.Bitmap;
                                        // A graphic field without an image draws nothing but its
                                        // borders.
                                        if (bitmap != null)
                                        {
                                            float fRatioWidth, fRatioHeight, fRatio;
                                            fRatioWidth = bitmap.Width / fieldRect.Width;
                                            fRatioHeight = bitmap.Height / fieldRect.Height;
                                            // Scales by the larger ratio so the whole image fits,
                                            // anchored at the top-left. For example, 400×200
                                            // pixels in a 200×200 field gives ratios 2 and 1, so
                                            // it is drawn 200×100.
                                            fRatio = fRatioWidth;
                                            if (fRatioHeight > fRatioWidth)
                                            {
                                                fRatio = fRatioHeight;
                                            }
                                            RectangleF recScale = new RectangleF(fieldRect.X
                                                , fieldRect.Y
                                                , bitmap.Width / fRatio
                                                , bitmap.Height / fRatio);
                                            g.DrawImage(bitmap, recScale);
                                        }
                                        break;
                                    }
                                case TReportFieldType.chartField:
                                    // The text "logo", in any letter case, draws the user logo
                                    // from the database, fitted the same way as graphic fields.
                                    if (field.Text.ToUpper() == "LOGO")
                                    {
                                        Logo logo = new Logo(m_database);
                                        Bitmap logoImage;
                                        logoImage = logo.UserLogo;
                                        float fRatioWidth, fRatioHeight, fRatio;
                                        fRatioWidth = logoImage.Width / fieldRect.Width;
                                        fRatioHeight = logoImage.Height / fieldRect.Height;
                                        fRatio = fRatioWidth;
                                        if (fRatioHeight > fRatioWidth)
                                        {
                                            fRatio = fRatioHeight;
                                        }
                                        RectangleF recScale = new RectangleF(fieldRect.X
                                            , fieldRect.Y
                                            , logoImage.Width / fRatio
                                            , logoImage.Height / fRatio);
                                        g.DrawImage(logoImage, recScale);
                                    }
                                    else
                                    {
                                        if (m_bPrintTemplate)
                                        {
                                            Rectangle rect;
                                            rect = new Rectangle((int)fieldRect.X, (int)fieldRect.Y, (int)fieldRect.Width, (int)fieldRect.Height);
                                            // Template mode shows a grey box with the resource
                                            // chart icon at its top-left, unscaled. The icon's
                                            // top-left pixel colour is made transparent.
                                            g.FillRectangle(Brushes.LightGray, rect);
                                            Bitmap bmp;
                                            bmp = ((System.Drawing.Bitmap)(m_rm.GetObject("ChartBitmap")));
                                            bmp.MakeTransparent(bmp.GetPixel(0, 0));
                                            g.DrawImageUnscaled(bmp, (int)fieldRect.X, (int)fieldRect.Y);
                                        }
                                        else
                                        {
                                            // Without a ChartNeeded subscriber, chart fields stay
                                            // empty. Otherwise the subscriber gets the field text
                                            // and the colour flag, and returns the image in Chart.
                                            if (ChartNeeded != null)
                                            {
                                                TChartEventArgs chartEventArgs;

                                                // get chart
                                                if (m_bColor)
                                                {
                                                    chartEventArgs = new TChartEventArgs(true, field.Text);
                                                }
                                                else
                                                {
                                                    chartEventArgs = new TChartEventArgs(false, field.Text);
                                                }
                                                ChartNeeded(this, chartEventArgs);
                                                if (chartEventArgs.Chart != null)
                                                {
                                                    Image img;
                                                    img = chartEventArgs.Chart as Image;
                                                    float fRatioWidth, fRatioHeight;
                                                    fRatioWidth = img.Width / fieldRect.Width;
                                                    fRatioHeight = img.Height / fieldRect.Height;
                                                    // Fits the chart by the larger ratio and centres it
                                                    // along the other axis. For example, 300×100 in
                                                    // 150×100 gives ratios 2 and 1, so the chart is
                                                    // drawn 150×50 shifted down by (100 − 50) / 2 = 25.
                                                    if (fRatioHeight > fRatioWidth)
                                                    {
                                                        // White space might be required on the side of the horizontal axis description
                                                        float fOffsetX = (img.Width / fRatioWidth - img.Width / fRatioHeight) / 2;
                                                        RectangleF recScale = new RectangleF(fieldRect.X + fOffsetX
                                                            , fieldRect.Y
                                                            , img.Width / fRatioHeight
                                                            , img.Height / fRatioHeight);
                                                        g.DrawImage(img, recScale);
                                                    }
                                                    else
                                                    {
                                                        // White space might be required below or above of the vertical axis description
                                                        float fOffsetY = (img.Height / fRatioHeight - img.Height / fRatioWidth) / 2;
                                                        RectangleF recScale = new RectangleF(fieldRect.X
                                                            , fieldRect.Y + fOffsetY
                                                            , img.Width / fRatioWidth
                                                            , img.Height / fRatioWidth);
                                                        g.DrawImage(img, recScale);
                                                    }
                                                }
                                            } // if
                                        } // else
                                    }
                                    break;
                                case TReportFieldType.tableField:
                                    if (m_dataTablePrinter != null)
                                    {
                                        // Overrides the font height set when the table printer was
                                        // created with this field's effective font size.
                                        m_dataTablePrinter.FontHeight = fFontsize;

                                        m_dataTablePrinter.ShowTableMinValues = field.ShowTableMinValues;
                                        m_dataTablePrinter.ShowTableMaxValues = field.ShowTableMaxValues;
                                        m_dataTablePrinter.ShowTableAverageValues = field.ShowTableAverageValues;
                                        m_dataTablePrinter.ShowTableMeasureValues = field.ShowTableMeasureValues;
                                        m_dataTablePrinter.TableArea = field.TableArea;
                                        m_dataTablePrinter.TableRange = field.TableRange;
                                        m_dataTablePrinter.TableType = field.TableType;
                                        // A fixed-area table is printed inside the field rectangle
                                        // on this page. An automatically resized one only records
                                        // its top and is printed after the last layout page.
                                        if (field.TableArea != TableArea.AutomaticResize)
                                        {
                                            m_dataTablePrinter.Bounds = fieldRect;
                                            m_dataTablePrinter.Print(g, 0);
                                        }
                                        else
                                        {
                                            m_fTopMargin = fieldRect.Top;
                                        }
                                    }
                                    break;
                                case TReportFieldType.entryField:
                                    // Template mode marks an entry field with a dotted line along
                                    // its bottom edge, using the INSET style.
                                    if (m_bPrintTemplate)
                                    {
                                        PrintBorder(g, field.Color, (int)ReportFieldBorder.INSET, fieldRect.X, fieldRect.Y + fieldRect.Height, fieldRect.X + fieldRect.Width, fieldRect.Y + fieldRect.Height);
                                    }
                                    else
                                    {
                                        string fieldID = field.FieldID;
                                        // Real output draws the entry value stored under this
                                        // field's FieldID, using the field's text alignment.
                                        string sFieldValue = m_fieldsFormular.GetField(fieldID);
                                        g.DrawString(sFieldValue, font, solidBrush, fieldRect, stringFormat);
                                    }
                                    break;
                                case TReportFieldType.checkBoxField:
                                    {
                                        string sFieldID = field.FieldID;
                                        string sValue = m_fieldsFormular.GetField(sFieldID);
                                        // The checkbox cross is inset 5 units on each side. The
                                        // rectangle is replaced, so the borders below are also
                                        // drawn on the inset box.
                                        fieldRect = new RectangleF(
                                                (field.Rectangle.X + 5) * g.DpiX / 254f - physicalOffsetX
                                                , (field.Rectangle.Y + 5) * g.DpiY / 254f - physicalOffsetY
                                                , (field.Rectangle.Width - 10) * g.DpiX / 254f
                                                , (field.Rectangle.Height - 10) * g.DpiY / 254f);

                                        // Only the exact value "1" draws the cross. The pen width
                                        // is DpiX / 100, for example 6 pixels at 600 dpi.
                                        if (sValue == "1")
                                        {
                                            Pen pen = new Pen(Color.Black);
                                            pen.Width = (float)(g.DpiX / 100.0);
                                            g.DrawLine(pen, fieldRect.Left, fieldRect.Top, fieldRect.Left + fieldRect.Width, fieldRect.Top + fieldRect.Height);
                                            g.DrawLine(pen, fieldRect.Left, fieldRect.Top + fieldRect.Height, fieldRect.Left + fieldRect.Width, fieldRect.Top);
                                            pen.Dispose();
                                        }
                                        break;
                                    }
                                // Buttons and PMV graphics produce no output beyond their borders.
                                case TReportFieldType.button:
                                    break;
                                case TReportFieldType.pmvGraphicsField:
                                    break;
                            }

                            // Print borders
                            PrintBorder(g, field.Color, field.BorderLeft, fieldRect.X, fieldRect.Y, fieldRect.X, fieldRect.Y + fieldRect.Height);
                            // Each side is drawn with its own border type in the field colour; a
                            // NOBORDER type draws nothing.
                            PrintBorder(g, field.Color, field.BorderRight, fieldRect.X + fieldRect.Width, fieldRect.Y, fieldRect.X + fieldRect.Width, fieldRect.Y + fieldRect.Height);
                            PrintBorder(g, field.Color, field.BorderTop, fieldRect.X, fieldRect.Y, fieldRect.X + fieldRect.Width, fieldRect.Y);
                            PrintBorder(g, field.Color, field.BorderBottom, fieldRect.X, fieldRect.Y + fieldRect.Height, fieldRect.X + fieldRect.Width, fieldRect.Y + fieldRect.Height);
                            stringFormat.Dispose();
                            // Only a per-field font was created here; the page font is disposed
                            // after the loop.
                            if (font != stdFont)
                            {
                                font.Dispose();
                            }
                        } // if (field.Page==m_iFirstPage+1)
                    } // foreach (TReportField field in m_reportFields)
                }

                // Advances the page cursor. While layout pages remain, another page is requested.
                m_iFirstPage++;
                if (m_iFirstPage <= m_iLastPage)
                {
                    ev.HasMorePages = true;
                }
                else
                {
                    // After the last layout page, a pending resized table starts at its recorded
                    // top on this same page. The table printer's return value decides whether
                    // continuation pages follow through the branch at the top.
                    if (m_fTopMargin >= 0.0)
                    {
                        ev.HasMorePages = m_dataTablePrinter.Print(g, m_fTopMargin);
                    }
                    else
                    {
                        ev.HasMorePages = false;
                    }
                }
                stdFont.Dispose();
            }

            // When the job ends, the state is reset so the next print or preview starts from the
            // whole document with no pending table.
            if (!ev.HasMorePages)
            {
                // Back to the roots
                m_fTopMargin = -1.0f;
                m_iFirstPage = 0;
                m_iLastPage = m_iPages - 1;
            }
        }

        /// <summary>
        /// Get a new chart (for some very usual cases)
        /// </summary>
        public Image GetRequiredChart(string strParameter, out Image legend)
        {
            TChartEventArgs chartEventArgs;
            // Always requests a colour chart. The chart and legend come back through the event
            // arguments, or null when nobody subscribes.
            chartEventArgs = new TChartEventArgs(true, strParameter);
            if (ChartNeeded != null)
            {
                ChartNeeded(this, chartEventArgs);

                legend = chartEventArgs.Legend;
                return chartEventArgs.Chart;
            }
            legend = null;
            return null;
        }

        /// <summary>
        /// Get a new pmv/ppd chart
        /// </summary>
        public Image GetRequiredPmvPpdChart()
        {
            // The request carries colour and an empty parameter. The result is null without a
            // subscriber.
            TChartEventArgs chartEventArgs = new TChartEventArgs(true, string.Empty);
            if (PmvPpdChartNeeded != null)
            {
                PmvPpdChartNeeded(this, chartEventArgs);

                return chartEventArgs.Chart;
            }
            return null;
        }

        /// <summary>
        /// Get a new table
        /// </summary>
        public DataTable GetRequiredTable(string strParamer)
        {
            TTableEventArgs tableEventArgs;
            // Returns whatever table the TableNeeded subscriber places in the arguments, or null
            // when there is none.
            tableEventArgs = new TTableEventArgs(strParamer);
            if (TableNeeded != null)
            {
                TableNeeded(this, tableEventArgs);
                return tableEventArgs.Table;
            }
            return null;
        }

        /// <summary>
        /// The the border lines
        /// </summary>
        private void PrintBorder(Graphics g, Color color, int iType, float iCol1, float iLine1, float iCol2, float iLine2)
        {
            // NOBORDER exits before a pen is created.
            if (iType == (int)ReportFieldBorder.NOBORDER)
            {
                return;
            }

            using (Pen pen = new Pen(color))
            {
                // PLAIN is solid, INSET dotted and DASHED dashed. Any other value keeps the pen's
                // default solid style.
                switch (iType)
                {
                    case (int)ReportFieldBorder.PLAIN:
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        break;
                    case (int)ReportFieldBorder.INSET:
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                        break;
                    case (int)ReportFieldBorder.DASHED:
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                        break;
                }
                // The line width scales with resolution: DpiX / 100, for example 3 pixels at 300
                // dpi.
                pen.Width = (float)(g.DpiX / 100.0);
                g.DrawLine(pen, iCol1, iLine1, iCol2, iLine2);
            }
        }

        /// <summary>
        /// Search new database
        /// </summary>
        private void SearchForNewFields(FieldList fieldList)
        {
            // Empty values are skipped, so only names that actually carry data are added, each
            // once, with the name as both key and value.
            for (int i = 0; i < fieldList.Count; i++)
            {
                if (fieldList.GetField(i).Length != 0)
                {
                    string s;
                    s = fieldList.GetFieldName(i);
                    if (!m_dataFieldList.IsAvailable(s))
                    {
                        m_dataFieldList.AddField(s, s);
                        m_bNewFieldsFound = true;
                    }
                }
            }
        }

        /// <summary>
        /// Read the report template from the database
        /// </summary>
        public bool ReadTemplate(string strTemplate, ReportType reportType)
        {
            // Loads and names the template with the same name.
            return ReadTemplateFrom(strTemplate, strTemplate, reportType);
        }

        /// <summary>
        /// Read the report template from the database
        /// </summary>
        public bool ReadTemplateFrom(string strFromTemplate, string strTemplate, ReportType reportType)
        {
            // Lets the loaded content come from strFromTemplate while storing it under
            // strTemplate. Only the PrintReport case uses strFromTemplate; the file-based types
            // use strTemplate as the source.
            Obbera.DB.Report report = Obbera.DB.Report.ForProduct(m_database, _programType);

            string sTemplate = string.Empty;
            switch (reportType)
            {
                case ReportType.DataSheet:
                    try
                    {
                        // For datasheets strTemplate is a file path. A missing file yields an
                        // empty new sheet and returns true without parsing, so the page settings
                        // keep their current values.
                        if (File.Exists(strTemplate) == false)
                        {
                            // new empty datasheet
                            m_strTemplate = strTemplate;
                            m_reportFields.Clear();
                            m_dataFieldList.Clear();
                            return true;
                        }
                        using (StreamReader stream = new StreamReader(strTemplate))
                        {
                            sTemplate = stream.ReadToEnd();
                        }
                    }
                    catch (Exception ex)
                    {
                        Controls.Error.showErrorText(m_rm, 15000, ex.Message);
                        return false;
                    }
                    break;

                case ReportType.EntryReport:
                    try
                    {
                        string s;
                        // Entry templates live in the database directory under "E", the six-digit
                        // current culture id, then the name. For example, LCID 1031 and name
                        // "Visit" give "\E001031Visit.xml".
                        s = m_database.Directory + "\\E" + Thread.CurrentThread.CurrentUICulture.LCID.ToString().PadLeft(6, '0') + strTemplate + ".xml";
                        using (StreamReader stream = new StreamReader(s))
                        {
                            sTemplate = stream.ReadToEnd();
                        }
                    }
                    catch (Exception ex)
                    {
                        Controls.Error.showErrorText(m_rm, 15000, ex.Message);
                        return false;
                    }
                    break;

                case ReportType.PrintReport:
                    while (true)
                    {
                        // Loops until the database returns the template. Each miss asks the user
                        // whether to create a default one under strTemplate and then retries with
                        // that name; declining or a failed creation returns false.
                        sTemplate = report.GetTemplate(strFromTemplate);
                        if (sTemplate != null)
                        {
                            break;
                        }
                        else
                        {
                            if (strTemplate == null)
                            {
                                return false;
                            }

                            if (!Controls.Error.showQuestion(m_rm, 15002))
                            {
                                return false;
                            }
                            else
                            {
                                if (!GenerateNewTemplate(strTemplate, string.Empty))
                                {
                                    return false;
                                }
                                strFromTemplate = strTemplate;
                            }
                        } // else
                    } // while
                    break;
            } // switch

            // The template is available 
            m_strTemplate = strTemplate;

            // Per-element accumulators. Text nodes store their value in currentText, and each end
            // tag moves it into the matching variable or field property.
            StringReader stringReader = new StringReader(sTemplate);
            int xPosition = 0, yPosition = 0,
                width = 0, height = 0, grid = 0, zoom = 0;
            int pageNumber = 1;
            int pages = 1;
            string currentText = string.Empty;
            TReportFieldType fieldType = TReportFieldType.staticField;
            string fieldText = string.Empty;
            string fieldID = string.Empty;
            string fieldHint = string.Empty;
            string fieldOtherCheckbox = string.Empty;
            Bitmap bitmap = null;
            string strChkBoxGroup = string.Empty;
            int borderLeft = 0;
            int borderRight = 0;
            int borderTop = 0;
            int borderBottom = 0;
            bool roundedRect = false;
            TReportFieldFont fontType = TReportFieldFont.standard;
            TReportEntryType entryType = TReportEntryType.alphanumeric;
            TextDrawAlign alignment = TextDrawAlign.Left;
            string fontName = PDFWriter.GetEasternFontName("Arial");
            int fontSize = 10;
            bool bold = false;
            bool italics = false;
            bool underline = false;
            bool strikeout = false;
            Color col = Color.Black;
            Color colBack = Color.White;
            bool bRequired = false;
            string sConditionRequired = string.Empty;
            float fMinValue = float.NaN;
            float fMaxValue = float.NaN;
            bool bShowTableMinValues = false;
            bool bShowTableMaxValues = false;
            bool bShowTableAverageValues = false;
            bool bShowTableMeasureValues = true;
            bool bHasNewTableOptions = false;
            int iTableArea = 0;
            int iTableRange = 0;
            int tableType = 0;
            bool bLastPageOfTable = false;
            bool bCopy = true;
            bool bHasTableRLTField = false;
            // The existing fields are cleared before parsing, so a parse error leaves the fields
            // read up to that point in the collection.
            m_reportFields.Clear();
            m_dataFieldList.Clear();
            try
            {
                XmlTextReader xmlReader = new XmlTextReader(stringReader);
                // Clearing the resolver stops the reader from loading any external resources the
                // XML refers to.
                xmlReader.XmlResolver = null;
                while (xmlReader.Read())
                {
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:   // The node is an element.
                            if (xmlReader.Name.Equals("Field"))
                            {
                                #region init
                                // Each Field start resets the per-field values, so an element
                                // missing from a field falls back to these defaults. The table
                                // show flags and bHasNewTableOptions are not reset here and carry
                                // over from earlier fields.
                                xPosition = 0;
                                yPosition = 0;
                                width = 0;
                                height = 0;
                                fieldType = TReportFieldType.staticField;
                                entryType = TReportEntryType.alphanumeric;
                                fieldText = string.Empty;
                                fieldID = string.Empty;
                                fieldHint = string.Empty;
                                fieldOtherCheckbox = string.Empty;
                                bitmap = null;
                                strChkBoxGroup = string.Empty;
                                pageNumber = 1;
                                borderLeft = 0;
                                borderRight = 0;
                                borderTop = 0;
                                borderBottom = 0;
                                roundedRect = false;
                                fontType = TReportFieldFont.standard;
                                alignment = TextDrawAlign.Left;
                                // A field starts from the page font read so far, so a Page element
                                // placed before the fields supplies these defaults.
                                fontName = m_strFontName;
                                fontSize = m_iFontSize;
                                bold = false;
                                underline = false;
                                italics = false;
                                strikeout = false;
                                col = Color.Black;
                                colBack = Color.White;
                                bRequired = false;
                                sConditionRequired = string.Empty;
                                fMinValue = float.NaN;
                                fMaxValue = float.NaN;
                                iTableArea = 0;
                                iTableRange = 0;
                                tableType = 0;
                                bLastPageOfTable = false;
                                bCopy = true;
                                #endregion
                            }
                            if (xmlReader.Name.Equals("Page"))
                            {
                                #region init
                                // Page settings are reset at the start of the Page element and
                                // applied to the members at its end tag.
                                width = 0;
                                height = 0;
                                grid = 0;
                                zoom = 0;
                                pages = 1;
                                fontName = PDFWriter.GetEasternFontName("Arial");
                                fontSize = 10;
                                bold = false;
                                underline = false;
                                strikeout = false;
                                #endregion
                            }
                            if (xmlReader.Name.Equals("Image"))
                            {
                                // Reads binary-hex image data in 100-byte chunks until a short
                                // read signals the end, then decodes the collected bytes as a
                                // bitmap for the current field.
                                MemoryStream stream = new MemoryStream();
                                byte[] data = new Byte[100];
                                int iDataRead;
                                do
                                {
                                    iDataRead = xmlReader.ReadBinHex(data, 0, 100);
                                    stream.Write(data, 0, iDataRead);
                                }
                                while (iDataRead >= 100);
                                bitmap = new Bitmap(stream);
                            }
                            break; // Element

                        case XmlNodeType.EndElement: //Display the end of the element.
                            // At the end of a Field element, the accumulated values become a new
                            // TReportField.
                            if (xmlReader.Name.Equals("Field"))
                            {
                                // Once any field text starts with "RLT." (in any letter case), the
                                // flag stays set for the rest of the document and forces
                                // measure-only table options on this and every later field.
                                if (fieldText.ToUpperInvariant().StartsWith("RLT."))
                                {
                                    bHasTableRLTField = true;
                                }
                                TReportField field;
                                field = m_reportFields.Add(pageNumber, xPosition, yPosition, width, height);

                                field.Type = fieldType;
                                field.Text = fieldText;

                                switch (fieldType)
                                {
                                    case TReportFieldType.dataField:
                                        // Data fields get a display name from the resources under
                                        // "Field.<text>.Text", or keep their raw name when no
                                        // entry exists.
                                        string sLocalizedText = m_rm.GetString("Field." + fieldText + ".Text");
                                        if (sLocalizedText == null)
                                        {
                                            sLocalizedText = fieldText;
                                        }
                                        else
                                        {
                                            sLocalizedText = Localize.GetText(
                                                m_rm
                                                , "Field." + fieldText + ".Text");
                                        }
                                        field.LocalizedText = sLocalizedText;
                                        break;
                                    case TReportFieldType.graphicsField:
                                        field.Bitmap = bitmap;
                                        break;
                                }
                                field.FieldID = fieldID;
                                field.Hint = fieldHint;
                                field.SetOtherCheckbox = fieldOtherCheckbox;
                                field.Page = pageNumber;
                                field.EntryType = entryType;
                                field.BorderLeft = borderLeft;
                                field.BorderRight = borderRight;
                                field.BorderTop = borderTop;
                                field.BorderBottom = borderBottom;
                                field.RoundedRectangle = roundedRect;
                                field.FontType = fontType;
                                field.Alignment = alignment;
                                field.Color = col;
                                field.BackColor = colBack;
                                field.CheckBoxGroup = strChkBoxGroup;
                                field.Required = bRequired;
                                field.ConditionRequired = sConditionRequired;
                                field.MinValue = fMinValue;
                                field.MaxValue = fMaxValue;
                                field.TableArea = (TableArea)iTableArea;
                                field.TableRange = iTableRange;

                                if (bHasTableRLTField == true)
                                {
                                    bShowTableAverageValues = false;
                                    bShowTableMaxValues = false;
                                    bShowTableMinValues = false;
                                    bShowTableMeasureValues = true;

                                    bHasNewTableOptions = true;
                                }
                                // Reconciles the show flags with the numeric table type in
                                // whichever direction applies, and the field receives the
                                // reconciled values.
                                UpdateTableOptions(bHasNewTableOptions, ref bShowTableMeasureValues, ref bShowTableMinValues, ref tableType, ref bShowTableMaxValues, ref bShowTableAverageValues);

                                field.ShowTableMinValues = bShowTableMinValues;
                                field.ShowTableMaxValues = bShowTableMaxValues;
                                field.ShowTableAverageValues = bShowTableAverageValues;
                                field.ShowTableMeasureValues = bShowTableMeasureValues;
                                field.TableType = tableType;
                                field.LastPageOfTable = bLastPageOfTable;
                                field.Copy = bCopy;

                                // Only special-font fields store font settings; the others draw
                                // with the page font.
                                if (fontType == TReportFieldFont.special)
                                {
                                    field.FontName = fontName;
                                    field.FontSize = fontSize;
                                    field.Bold = bold;
                                    field.Italics = italics;
                                    field.Underline = underline;
                                    field.Strikeout = strikeout;
                                }
                            }
                            else if (xmlReader.Name.Equals("X"))
                            {
                                // Convert.ToInt32 throws on non-numeric text. The outer catch then
                                // reports the error and the method returns false.
                                xPosition = System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("Y"))
                            {
                                yPosition = System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("Width"))
                            {
                                width = System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("Height"))
                            {
                                height = System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("Grid"))
                            {
                                grid = System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("Zoom"))
                            {
                                zoom = System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("BorderLeft"))
                            {
                                borderLeft = System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("BorderRight"))
                            {
                                borderRight = System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("BorderTop"))
                            {
                                borderTop = System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("BorderBottom"))
                            {
                                borderBottom = System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("RoundedRectangle"))
                            {
                                // Only the text "1" turns rounding on, matching what
                                // SaveTemplateAs writes.
                                roundedRect = (currentText == "1");
                            }
                            else if (xmlReader.Name.Equals("FontType"))
                            {
                                // SaveTemplateAs writes "standard", which matches none of these
                                // branches and keeps the reset value, itself standard.
                                if (currentText.Equals("default"))
                                {
                                    fontType = TReportFieldFont.standard;
                                }
                                if (currentText.Equals("special"))
                                {
                                    fontType = TReportFieldFont.special;
                                }
                                if (currentText.Equals("barcode"))
                                {
                                    fontType = TReportFieldFont.barcode;
                                }
                                if (currentText.Equals("crossbox"))
                                {
                                    fontType = TReportFieldFont.crossbox;
                                }
                            }
                            else if (xmlReader.Name.Equals("Alignment"))
                            {
                                // The stored integer is cast straight to the alignment enum, as
                                // SaveTemplateAs writes it.
                                alignment = (TextDrawAlign)System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("FontName"))
                            {
                                fontName = currentText;
                            }
                            else if (xmlReader.Name.Equals("FontSize"))
                            {
                                fontSize = System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("PageNumber"))
                            {
                                // One-based layout page the field belongs to, compared with
                                // m_iFirstPage + 1 when printing.
                                pageNumber = System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("Pages"))
                            {
                                pages = System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("Page"))
                            {
                                // Assigned straight to the members, so the property range checks
                                // do not apply. A Page element without Zoom or Grid leaves 0 from
                                // the reset above.
                                m_iPageHeight = height;
                                m_iPageWidth = width;
                                m_iPageGrid = grid;
                                m_iZoom = zoom;
                                m_iPages = pages;

                                m_strFontName = fontName;
                                m_iFontSize = fontSize;
                                m_bBold = bold;
                                m_bUnderline = underline;
                                m_bItalics = italics;
                                m_bStrikeout = strikeout;
                            }
                            else if (xmlReader.Name.Equals("Type"))
                            {
                                // Unknown type text matches no branch and leaves the field type at
                                // the reset default, static.
                                if (currentText.Equals("static"))
                                {
                                    fieldType = TReportFieldType.staticField;
                                }
                                if (currentText.Equals("data"))
                                {
                                    fieldType = TReportFieldType.dataField;
                                }
                                if (currentText.Equals("graphic"))
                                {
                                    fieldType = TReportFieldType.graphicsField;
                                }
                                if (currentText.Equals("pmvgraphic"))
                                {
                                    fieldType = TReportFieldType.pmvGraphicsField;
                                }
                                if (currentText.Equals("chart"))
                                {
                                    fieldType = TReportFieldType.chartField;
                                }
                                if (currentText.Equals("table"))
                                {
                                    fieldType = TReportFieldType.tableField;
                                }
                                if (currentText.Equals("entry"))
                                {
                                    fieldType = TReportFieldType.entryField;
                                }
                                if (currentText.Equals("checkbox"))
                                {
                                    fieldType = TReportFieldType.checkBoxField;
                                }
                                if (currentText.Equals("button"))
                                {
                                    fieldType = TReportFieldType.button;
                                }
                            }
                            else if (xmlReader.Name.Equals("Text"))
                            {
                                fieldText = currentText;
                            }
                            else if (xmlReader.Name.Equals("ID"))
                            {
                                // XmlTextReader reports no end tag for a self-closing element such
                                // as <Hint />. Such elements leave the per-field value at its
                                // reset default, and clearing currentText keeps this value from
                                // reaching a later tag.
                                fieldID = currentText;
                                currentText = string.Empty;
                            }
                            else if (xmlReader.Name.Equals("Hint"))
                            {
                                fieldHint = currentText;
                                currentText = string.Empty;
                            }
                            else if (xmlReader.Name.Equals("SetOtherCheckbox"))
                            {
                                fieldOtherCheckbox = currentText;
                                currentText = string.Empty;
                            }
                            else if (xmlReader.Name.Equals("EntryType"))
                            {
                                // Compares with the enum names, which is how SaveTemplateAs writes
                                // EntryType.
                                if (currentText.Equals(TReportEntryType.alphanumeric.ToString()))
                                {
                                    entryType = TReportEntryType.alphanumeric;
                                }
                                if (currentText.Equals(TReportEntryType.digits.ToString()))
                                {
                                    entryType = TReportEntryType.digits;
                                }
                                if (currentText.Equals(TReportEntryType.numeric.ToString()))
                                {
                                    entryType = TReportEntryType.numeric;
                                }
                                if (currentText.Equals(TReportEntryType.time.ToString()))
                                {
                                    entryType = TReportEntryType.time;
                                }
                            }
                            else if (xmlReader.Name.Equals("DataField"))
                            {
                                // Each declared data field is added to m_dataFieldList with its
                                // localized display name as the value.
                                string s = m_rm.GetString("Field." + currentText + ".Text");
                                if (s == null)
                                {
                                    s = currentText;
                                }
                                else
                                {
                                    s = Localize.GetText(m_rm, "Field." + currentText + ".Text");
                                }
                                m_dataFieldList.AddField(currentText, s);
                            }
                            else if (xmlReader.Name.Equals("CheckBoxGroup"))
                            {
                                strChkBoxGroup = currentText;
                            }
                            else if (xmlReader.Name.Equals("Bold"))
                            {
                                // Only the exact text "true" sets a style flag. Other text leaves
                                // the reset value false.
                                if (currentText.Equals("true"))
                                {
                                    bold = true;
                                }
                            }
                            else if (xmlReader.Name.Equals("Italics"))
                            {
                                if (currentText.Equals("true"))
                                {
                                    italics = true;
                                }
                            }
                            else if (xmlReader.Name.Equals("Underline"))
                            {
                                if (currentText.Equals("true"))
                                {
                                    underline = true;
                                }
                            }
                            else if (xmlReader.Name.Equals("Strikeout"))
                            {
                                if (currentText.Equals("true"))
                                {
                                    strikeout = true;
                                }
                            }
                            else if (xmlReader.Name.Equals("Color"))
                            {
                                // Colours are stored as signed ARGB integers; for example,
                                // -16777216 is opaque black.
                                col = Color.FromArgb(System.Convert.ToInt32(currentText));
                            }
                            else if (xmlReader.Name.Equals("BackColor"))
                            {
                                colBack = Color.FromArgb(System.Convert.ToInt32(currentText));
                            }
                            else if (xmlReader.Name.Equals("Required"))
                            {
                                if (currentText.Equals("true"))
                                {
                                    bRequired = true;
                                }
                            }
                            else if (xmlReader.Name.Equals("RequiredCondition"))
                            {
                                sConditionRequired = currentText;
                            }
                            else if (xmlReader.Name.Equals("MinValue"))
                            {
                                // Parsed with the invariant culture to match how SaveTemplateAs
                                // writes them, so "2.5" reads as 2.5 under any UI culture.
                                fMinValue = float.Parse(
                                    currentText
                                    , NumberFormatInfo.InvariantInfo);
                            }
                            else if (xmlReader.Name.Equals("MaxValue"))
                            {
                                fMaxValue = float.Parse(
                                    currentText
                                    , NumberFormatInfo.InvariantInfo);
                            }
                            else if (xmlReader.Name.Equals("TableArea"))
                            {
                                iTableArea = System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("TableRange"))
                            {
                                iTableRange = System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("ShowTableMinValues"))
                            {
                                // Any explicit show flag switches this and later fields to the
                                // new-style option handling in UpdateTableOptions.
                                bShowTableMinValues = System.Convert.ToBoolean(currentText);
                                bHasNewTableOptions = true;
                            }
                            else if (xmlReader.Name.Equals("ShowTableMaxValues"))
                            {
                                bShowTableMaxValues = System.Convert.ToBoolean(currentText);
                                bHasNewTableOptions = true;
                            }
                            else if (xmlReader.Name.Equals("ShowTableAverageValues"))
                            {
                                bShowTableAverageValues = System.Convert.ToBoolean(currentText);
                                bHasNewTableOptions = true;
                            }
                            else if (xmlReader.Name.Equals("ShowTableMeasureValues"))
                            {
                                bShowTableMeasureValues = System.Convert.ToBoolean(currentText);
                                bHasNewTableOptions = true;
                            }
                            else if (xmlReader.Name.Equals("TableType"))
                            {
                                tableType = System.Convert.ToInt32(currentText);
                            }
                            else if (xmlReader.Name.Equals("LastPageOfTable"))
                            {
                                if (currentText.Equals("true"))
                                {
                                    bLastPageOfTable = true;
                                }
                            }
                            else if (xmlReader.Name.Equals("Copy"))
                            {
                                // Copy is true unless the element is present with text other than
                                // "1".
                                bCopy = currentText.Equals("1");
                            }
                            break;

                        case XmlNodeType.Text: //Display the text in each element.
                            // Remembers the latest text node. Attributes are not read: every value
                            // comes from element text.
                            currentText = xmlReader.Value;
                            break;

                        case XmlNodeType.Attribute: //Display the attribute name and value.
                            break;
                    }
                }
                xmlReader.Close();
                stringReader.Close();
            }
            catch (Exception ex)
            {
                // Any parse or conversion error is reported with its message and ends the load
                // with false.
                Controls.Error.showErrorText(m_rm, 15000, ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Update settings of report-fields of type 'TableField'.
        /// </summary>
        private static void UpdateTableOptions(
            bool bHasNewTableOptions
            , ref bool bShowTableMeasureValues
            , ref bool bShowTableMinValues
            , ref int iTableType
            , ref bool bShowTableMaxValues
            , ref bool bShowTableAverageValues)
        {
            // With new-style flags, the table type is derived from them. Otherwise the flags are
            // derived from the stored type. For example, measure true with max true gives type 2,
            // and measure false with average true gives type 6.
            if (bHasNewTableOptions)
            {
                // use new parameters
                if (bShowTableMeasureValues)
                {
                    if (bShowTableMinValues)
                    {
                        iTableType = 1;
                    }
                    else if (bShowTableMaxValues)
                    {
                        iTableType = 2;
                    }
                    else if (bShowTableAverageValues)
                    {
                        iTableType = 3;
                    }
                    else
                    {
                        // Measure values alone map to type 0. Without measure values and no other
                        // flag, type 4 is chosen.
                        iTableType = 0;
                    }
                }
                else
                {
                    if (bShowTableMinValues)
                    {
                        iTableType = 4;
                    }
                    else if (bShowTableMaxValues)
                    {
                        iTableType = 5;
                    }
                    else if (bShowTableAverageValues)
                    {
                        iTableType = 6;
                    }
                    else
                    {
                        iTableType = 4;
                    }
                }
            }
            else
            {
                // use classic table options 
                switch (iTableType)
                {
                    // Classic types 0 and 1 both enable every column.
                    case 0:
                        bShowTableMeasureValues = true;
                        bShowTableMinValues = true;
                        bShowTableMaxValues = true;
                        bShowTableAverageValues = true;
                        break;
                    case 1:
                        bShowTableMeasureValues = true;
                        bShowTableMinValues = true;
                        bShowTableMaxValues = true;
                        bShowTableAverageValues = true;
                        break;
                    case 2:
                        bShowTableMeasureValues = true;
                        bShowTableMinValues = false;
                        bShowTableMaxValues = true;
                        bShowTableAverageValues = false;
                        break;
                    case 3:
                        bShowTableMeasureValues = true;
                        bShowTableMinValues = false;
                        bShowTableMaxValues = false;
                        bShowTableAverageValues = true;
                        break;
                    // Types 4 to 6 hide the measure values and show a single statistic.
                    case 4:
                        bShowTableMeasureValues = false;
                        bShowTableMinValues = true;
                        bShowTableMaxValues = false;
                        bShowTableAverageValues = false;
                        break;
                    case 5:
                        bShowTableMeasureValues = false;
                        bShowTableMinValues = false;
                        bShowTableMaxValues = true;
                        bShowTableAverageValues = false;
                        break;
                    case 6:
                        bShowTableMeasureValues = false;
                        bShowTableMinValues = false;
                        bShowTableMaxValues = false;
                        bShowTableAverageValues = true;
                        break;
                    // Unknown types fall back to measure values only.
                    default:
                        bShowTableMeasureValues = true;
                        bShowTableMinValues = false;
                        bShowTableMaxValues = false;
                        bShowTableAverageValues = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Create a new default template
        /// </summary>
        public bool GenerateNewTemplate(string strTemplate, string strDescription)
        {
            // Builds a minimal template with default page settings and an empty DatabaseFields
            // section, and stores it in the database under the current UI culture id.
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);
            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("Report");
            xmlWriter.WriteStartElement("Page");
            xmlWriter.WriteElementString("Height", "2970");
            xmlWriter.WriteElementString("Width", "2100");
            xmlWriter.WriteElementString("Grid", "40");
            xmlWriter.WriteElementString("Zoom", "100");
            xmlWriter.WriteElementString("FontName", PDFWriter.GetEasternFontName("Arial"));
            xmlWriter.WriteElementString("FontSize", "9");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("DatabaseFields");
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            xmlWriter.Close();

            new Obbera.DB.Config(m_database);
            // The record carries name, description, culture id and the XML text. Any result other
            // than NoError is reported and returns false.
            Obbera.DB.Report report = Obbera.DB.Report.ForProduct(m_database, _programType);
            FieldList newFields = new FieldList();
            newFields.AddField("TemplateName", strTemplate);
            newFields.AddField("Description", strDescription);
            newFields.AddField("Culture", Thread.CurrentThread.CurrentUICulture.LCID.ToString());
            newFields.AddField("TemplateXML", stringWriter.ToString());

            if (report.InsertUpdate(newFields) != DatabaseError.NoError)
            {
                Controls.Error.showError(m_rm, 15001);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Create a new default template for data entry
        /// </summary>
        public bool GenerateNewEntryTemplate(string strTemplateName)
        {
            // Writes a minimal entry template file for the current culture; any write failure
            // returns false without a message.
            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);
            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.WriteStartDocument();
            xmlWriter.WriteStartElement("EntryReport");
            xmlWriter.WriteStartElement("Page");
            xmlWriter.WriteElementString("Height", "2970");
            xmlWriter.WriteElementString("Width", "2100");
            xmlWriter.WriteElementString("Grid", "40");
            xmlWriter.WriteElementString("Zoom", "100");
            xmlWriter.WriteElementString("FontName", PDFWriter.GetEasternFontName("Arial"));
            xmlWriter.WriteElementString("FontSize", "9");
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            xmlWriter.Close();
            string s;
            // Same naming scheme that ReadTemplateFrom uses for entry reports: directory, "\E",
            // six-digit culture id, name, ".xml".
            s = m_database.Directory + "\\E" + Thread.CurrentThread.CurrentUICulture.LCID.ToString().PadLeft(6, '0') + strTemplateName + ".xml";
            try
            {
                StreamWriter writer = new StreamWriter(s);
                writer.Write(stringWriter.ToString());
                writer.Close();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Save the current document
        /// </summary>
        public bool SaveTemplate(ReportType reportType, string strDescription)
        {
            // check the field id
            int iCount, i;
            // Entry, checkbox and button fields need an ID that starts with a letter and continues
            // with letters, digits or underscores. For example, "a_1" passes, "1a" fails the first
            // check and "a-b" fails the loop.
            iCount = m_reportFields.Count;
            for (i = 0; i < iCount; i++)
            {
                if (m_reportFields[i].Type == TReportFieldType.entryField
                    || m_reportFields[i].Type == TReportFieldType.checkBoxField
                    || m_reportFields[i].Type == TReportFieldType.button)
                {
                    string fieldID;
                    fieldID = m_reportFields[i].FieldID;
                    if (fieldID.Length == 0)
                    {
                        Controls.Error.showError(m_rm, 15015);
                        return false;
                    }
                    if (!Char.IsLetter(fieldID, 0))
                    {
                        Controls.Error.showErrorText(m_rm, 15016, System.Environment.NewLine + fieldID + System.Environment.NewLine);
                        return false;
                    }
                    for (int k = 1; k < fieldID.Length; k++)
                    {
                        if (!Char.IsLetterOrDigit(fieldID, k) && fieldID[k] != '_')
                        {
                            Controls.Error.showErrorText(m_rm, 15017, System.Environment.NewLine + fieldID + System.Environment.NewLine);
                            return false;
                        }
                    }
                }
            }

            switch (reportType)
            {
                case ReportType.EntryReport:
                case ReportType.DataSheet:
                    // File-based reports are saved under their current name. The description
                    // argument is not used, and the name is passed in its place.
                    return SaveTemplateAs(m_strTemplate, m_strTemplate, reportType);

                case ReportType.PrintReport:
                    Obbera.DB.Report report = Obbera.DB.Report.ForProduct(m_database, _programType);
                    // no description ? - try to get it from the database
                    String newDescription = strDescription;
                    // The description comes from the argument, then from the database record for
                    // this template.
                    if (newDescription == null)
                    {
                        newDescription = report.GetDescription(m_strTemplate);
                    }
                    // description not available - try the file name 
                    if (newDescription == null)
                    {
                        // As a last resort, a name with exactly one dot supplies its second part:
                        // "Lab.Overview" gives "Overview". A name without a dot or with several
                        // dots leaves it null and the save fails.
                        string[] fileInfo = m_strTemplate.Split('.');
                        if (fileInfo.Length == 2)
                        {
                            newDescription = fileInfo[1];
                        }
                    }
                    if (newDescription == null)
                    {
                        return false;
                    }
                    return SaveTemplateAs(m_strTemplate, newDescription, reportType);

                default:
                    return false;
            }
        }

        /// <summary>
        /// Save the current document as new
        /// </summary>
        public bool SaveTemplateAs(string strTemplateName, string strDescription, ReportType reportType)
        {
            // Null name or description is reported; an empty loaded template name fails without a
            // message.
            if (strTemplateName == null || strDescription == null)
            {
                Controls.Error.showError(m_rm, 15005);
                return false;
            }

            if (m_strTemplate.Length == 0)
            {
                // No name ? Odd..
                return false;
            }

            StringWriter stringWriter = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(stringWriter);
            xmlWriter.Formatting = Formatting.Indented;
            xmlWriter.WriteStartDocument();
            // All report types are written under a "Report" root with a Page section, declared
            // data fields, then one Field element per field.
            xmlWriter.WriteStartElement("Report");

            xmlWriter.WriteStartElement("Page");
            // Pages is written only here. The templates from GenerateNewTemplate and
            // GenerateNewEntryTemplate omit it, and the reader then uses 1.
            xmlWriter.WriteElementString("Pages", m_iPages.ToString());
            xmlWriter.WriteElementString("Height", m_iPageHeight.ToString());
            xmlWriter.WriteElementString("Width", m_iPageWidth.ToString());
            xmlWriter.WriteElementString("Grid", m_iPageGrid.ToString());
            xmlWriter.WriteElementString("Zoom", m_iZoom.ToString());
            xmlWriter.WriteElementString("FontName", m_strFontName);
            xmlWriter.WriteElementString("FontSize", m_iFontSize.ToString());
            if (m_bBold)
            {
                xmlWriter.WriteElementString("Bold", "true");
            }
            if (m_bItalics)
            {
                xmlWriter.WriteElementString("Italics", "true");
            }
            if (m_bUnderline)
            {
                xmlWriter.WriteElementString("Underline", "true");
            }
            if (m_bStrikeout)
            {
                xmlWriter.WriteElementString("Strikeout", "true");
            }
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement("DatabaseFields");
            for (int i = 0; i < m_dataFieldList.Count; i++)
            {
                // Only the data field names are saved. Display names are recomputed from resources
                // when reading.
                xmlWriter.WriteElementString("DataField", m_dataFieldList.GetFieldName(i));
            }
            xmlWriter.WriteEndElement();

            // Walks the collection through GetNextReportField, starting from -1. Fields with zero
            // width or height are dropped from the saved file.
            TReportField field = m_reportFields.GetNextReportField(-1);
            while (field != null)
            {
                if (field.Rectangle.Width == 0 || field.Rectangle.Height == 0)
                {
                    field = m_reportFields.GetNextReportField(field.Index);
                    continue;
                }

                xmlWriter.WriteStartElement("Field");

                xmlWriter.WriteElementString("X", field.Rectangle.X.ToString());
                xmlWriter.WriteElementString("Y", field.Rectangle.Y.ToString());
                xmlWriter.WriteElementString("Width", field.Rectangle.Width.ToString());
                xmlWriter.WriteElementString("Height", field.Rectangle.Height.ToString());

                // Each type writes only the elements the reader uses for it. Element order inside
                // a field does not matter, because the reader applies values only at the Field end
                // tag.
                switch (field.Type)
                {
                    case TReportFieldType.staticField:
                        xmlWriter.WriteElementString("Type", "static");
                        if (field.Text.Length > 0)
                        {
                            xmlWriter.WriteElementString("Text", field.Text);
                        }
                        break;
                    case TReportFieldType.dataField:
                        xmlWriter.WriteElementString("Type", "data");
                        xmlWriter.WriteElementString("Text", field.Text);
                        break;
                    case TReportFieldType.graphicsField:
                        xmlWriter.WriteElementString("Type", "graphic");
                        Bitmap bitmap;
                        bitmap = field.Bitmap;
                        // The image is stored as BMP bytes in binary-hex text, which the reader
                        // decodes in 100-byte chunks.
                        if (bitmap != null)
                        {
                            MemoryStream stream = new MemoryStream();
                            bitmap.Save(stream, ImageFormat.Bmp);
                            byte[] image = stream.ToArray();
                            xmlWriter.WriteStartElement("Image");
                            xmlWriter.WriteBinHex(image, 0, image.Length);
                            xmlWriter.WriteEndElement();
                        }
                        break;
                    case TReportFieldType.pmvGraphicsField:
                        xmlWriter.WriteElementString("Text", field.Text);
                        xmlWriter.WriteElementString("Type", "pmvgraphic");
                        break;
                    case TReportFieldType.chartField:
                        xmlWriter.WriteElementString("Text", field.Text);
                        xmlWriter.WriteElementString("Type", "chart");
                        break;
                    case TReportFieldType.tableField:
                        xmlWriter.WriteElementString("Type", "table");
                        // Table settings are written with the invariant culture, so booleans
                        // appear as "True" or "False" for Convert.ToBoolean to read back.
                        xmlWriter.WriteElementString("TableArea", ((int)field.TableArea).ToString(CultureInfo.InvariantCulture));
                        xmlWriter.WriteElementString("TableRange", field.TableRange.ToString(CultureInfo.InvariantCulture));
                        xmlWriter.WriteElementString("TableType", field.TableType.ToString(CultureInfo.InvariantCulture));
                        xmlWriter.WriteElementString("ShowTableMinValues", field.ShowTableMinValues.ToString(CultureInfo.InvariantCulture));
                        xmlWriter.WriteElementString("ShowTableMaxValues", field.ShowTableMaxValues.ToString(CultureInfo.InvariantCulture));
                        xmlWriter.WriteElementString("ShowTableAverageValues", field.ShowTableAverageValues.ToString(CultureInfo.InvariantCulture));
                        xmlWriter.WriteElementString("ShowTableMeasureValues", field.ShowTableMeasureValues.ToString(CultureInfo.InvariantCulture));
                        break;
                    case TReportFieldType.entryField:
                        xmlWriter.WriteElementString("Type", "entry");
                        if (field.Required)
                        {
                            xmlWriter.WriteElementString("Required", "true");
                        }
                        if (field.ConditionRequired.Length > 0)
                        {
                            xmlWriter.WriteElementString("RequiredCondition", field.ConditionRequired);
                        }
                        // NaN means no limit, and such limits are omitted; the reader resets them
                        // to NaN.
                        if (!float.IsNaN(field.MinValue))
                        {
                            xmlWriter.WriteElementString(
                                "MinValue"
                                , field.MinValue.ToString(
                                    NumberFormatInfo.InvariantInfo));
                        }
                        if (!float.IsNaN(field.MaxValue))
                        {
                            xmlWriter.WriteElementString(
                                "MaxValue"
                                , field.MaxValue.ToString(
                                    NumberFormatInfo.InvariantInfo));
                        }
                        xmlWriter.WriteElementString("Copy", field.Copy ? "1" : "0");
                        xmlWriter.WriteElementString("ID", field.FieldID);
                        xmlWriter.WriteElementString("Hint", field.Hint);
                        xmlWriter.WriteElementString("EntryType", field.EntryType.ToString());
                        break;
                    case TReportFieldType.checkBoxField:
                        xmlWriter.WriteElementString("Type", "checkbox");
                        xmlWriter.WriteElementString("Copy", field.Copy ? "1" : "0");
                        xmlWriter.WriteElementString("ID", field.FieldID);
                        xmlWriter.WriteElementString("Hint", field.Hint);
                        xmlWriter.WriteElementString("SetOtherCheckbox", field.SetOtherCheckbox);
                        xmlWriter.WriteElementString("EntryType", field.EntryType.ToString());
                        xmlWriter.WriteElementString("CheckBoxGroup", field.CheckBoxGroup);
                        if (field.Required)
                        {
                            xmlWriter.WriteElementString("Required", "true");
                        }
                        if (field.ConditionRequired.Length > 0)
                        {
                            xmlWriter.WriteElementString("RequiredCondition", field.ConditionRequired);
                        }
                        break;
                    case TReportFieldType.button:
                        xmlWriter.WriteElementString("Type", "button");
                        xmlWriter.WriteElementString("Copy", field.Copy ? "1" : "0");
                        xmlWriter.WriteElementString("ID", field.FieldID);
                        xmlWriter.WriteElementString("Hint", field.Hint);
                        break;
                }
                // From here on, most values are written only when they differ from the defaults
                // the reader resets to, keeping the file small and round-trippable.
                xmlWriter.WriteElementString("PageNumber", field.Page.ToString());
                if (field.BorderLeft != 0)
                {
                    xmlWriter.WriteElementString("BorderLeft", field.BorderLeft.ToString());
                }
                if (field.BorderRight != 0)
                {
                    xmlWriter.WriteElementString("BorderRight", field.BorderRight.ToString());
                }
                if (field.BorderTop != 0)
                {
                    xmlWriter.WriteElementString("BorderTop", field.BorderTop.ToString());
                }
                if (field.BorderBottom != 0)
                {
                    xmlWriter.WriteElementString("BorderBottom", field.BorderBottom.ToString());
                }
                if (field.RoundedRectangle)
                {
                    xmlWriter.WriteElementString("RoundedRectangle", "1");
                }
                switch (field.FontType)
                {
                    case TReportFieldFont.standard:
                        xmlWriter.WriteElementString("FontType", "standard");
                        break;
                    case TReportFieldFont.special:
                        xmlWriter.WriteElementString("FontType", "special");
                        break;
                    case TReportFieldFont.barcode:
                        xmlWriter.WriteElementString("FontType", "barcode");
                        break;
                    case TReportFieldFont.crossbox:
                        xmlWriter.WriteElementString("FontType", "crossbox");
                        break;
                }
                // Left alignment is the reader's default and is omitted.
                if (field.Alignment != TextDrawAlign.Left)
                {
                    int i = (int)field.Alignment;
                    xmlWriter.WriteElementString("Alignment", i.ToString());
                }
                if (field.FontType == TReportFieldFont.special)
                {
                    xmlWriter.WriteElementString("FontName", field.FontName);
                    xmlWriter.WriteElementString("FontSize", field.FontSize.ToString());
                    if (field.Bold)
                    {
                        xmlWriter.WriteElementString("Bold", "true");
                    }
                    if (field.Italics)
                    {
                        xmlWriter.WriteElementString("Italics", "true");
                    }
                    if (field.Underline)
                    {
                        xmlWriter.WriteElementString("Underline", "true");
                    }
                    if (field.Strikeout)
                    {
                        xmlWriter.WriteElementString("Strikeout", "true");
                    }
                }
                // Colours are compared by ARGB value, so a black or white colour given without its
                // name still counts as the default and is omitted.
                if (field.Color.ToArgb() != Color.Black.ToArgb())
                {
                    xmlWriter.WriteElementString("Color", field.Color.ToArgb().ToString());
                }
                if (field.BackColor.ToArgb() != Color.White.ToArgb())
                {
                    xmlWriter.WriteElementString("BackColor", field.BackColor.ToArgb().ToString());
                }
                if (field.LastPageOfTable)
                {
                    xmlWriter.WriteElementString("LastPageOfTable", "true");
                }
                // ReadTemplateFrom has no branch for these two element names, so they are written
                // here but not read back into fields by that method.
                if (field.DescType != "")
                {
                    xmlWriter.WriteElementString("DescType", field.DescType);
                }
                if (field.DescParameter != "")
                {
                    xmlWriter.WriteElementString("DescParameter", field.DescParameter);
                }

                xmlWriter.WriteEndElement();

                field = m_reportFields.GetNextReportField(field.Index);
            }
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndDocument();
            xmlWriter.Close();

            // The finished XML goes to an entry file, a datasheet file or the database record,
            // depending on the report type.
            switch (reportType)
            {
                case ReportType.EntryReport:
                    string s;
                    // Uses the same entry file name scheme as ReadTemplateFrom and
                    // GenerateNewEntryTemplate, for the current UI culture.
                    s = m_database.Directory + "\\E" + Thread.CurrentThread.CurrentUICulture.LCID.ToString().PadLeft(6, '0')
                        + strTemplateName + ".xml";
                    try
                    {
                        using (StreamWriter writer = new StreamWriter(s))
                        {
                            writer.Write(stringWriter.ToString());
                            writer.Close();
                        }
                    }
                    catch
                    {
                        Controls.Error.showErrorText(m_rm, 15018, s);
                        return false;
                    }
                    break;
                case ReportType.DataSheet:
                    try
                    {
                        // Name manipulation:
                        // the LCID must be automatically specified into the name, if the name of the file comes up with 'D000000'.
                        FileInfo templateFileInfo = new FileInfo(strTemplateName);
                        string path = templateFileInfo.Directory.ToString();
                        string fileName = templateFileInfo.Name.ToUpper();
                        if (fileName.StartsWith("D000000"))
                        {
                            var lcid = Thread.CurrentThread.CurrentUICulture.LCID;
                            fileName = fileName.Replace("D000000", "D" + lcid.ToString().PadLeft(6, '0'));
                        }

                        try
                        {
                            // Write failures are reported with the target path. Failures before
                            // this point, such as an unusable path, return false silently through
                            // the outer catch.
                            StreamWriter writer = new StreamWriter(path + "\\" + fileName);
                            writer.Write(stringWriter.ToString());
                            writer.Close();
                        }
                        catch
                        {
                            Controls.Error.showErrorText(m_rm, 15018, path + "\\" + fileName);
                            return false;
                        }
                    }
                    catch
                    {
                        return false;
                    }
                    break;

                case ReportType.PrintReport:
                    new Obbera.DB.Config(m_database);
                    Obbera.DB.Report report = Obbera.DB.Report.ForProduct(m_database, _programType);
                    FieldList newFields = new FieldList();
                    newFields.AddField("TemplateName", strTemplateName);
                    newFields.AddField("Description", strDescription);
                    newFields.AddField("Culture", Thread.CurrentThread.CurrentUICulture.LCID.ToString());
                    newFields.AddField("TemplateXML", stringWriter.ToString());

                    // A duplicate key and other database errors show different messages, and both
                    // return false.
                    switch (report.InsertUpdate(newFields))
                    {
                        case DatabaseError.NoError:
                            break;
                        case DatabaseError.DuplicateKey:
                            Controls.Error.showError(m_rm, 15019);
                            return false;
                        default:
                            Controls.Error.showError(m_rm, 15001);
                            return false;
                    }
                    break;
            }
            return true;
        }
    }
}
