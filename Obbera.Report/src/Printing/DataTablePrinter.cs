/*
 * Lays a DataTable out as a ruled grid, either drawn with GDI+ onto a printer Graphics page by
 * page or placed as text and thin canvas lines on Infragistics report section pages. The
 * constructor copies the source into a string-only working table, or a two-column Value/Unit table
 * for a single row. Summary rows of minimum, maximum and average are appended once, and column
 * widths are measured on the first pass. Print is called repeatedly, one page per call, keeping
 * row and column position in fields until it returns false; PrintPDF lays out the whole table in
 * one call and returns every page it used. Columns that do not fit the width are split into bands,
 * and in the PDF path column 0 is repeated on each later band; cell prefixes '*', 'empty' and a
 * '|' separator select italics, a blank cell and a numbered footnote.
 */
using System.Drawing;
using System.Data;
using System.Drawing.Printing;
using System.Collections;
using System;
using System.Collections.Generic;
using Infragistics.Documents.Reports.Report.Section;
using System.Runtime.InteropServices;

namespace Obbera.Report.Printing
{
    /// <summary>
    /// Holds both layout paths in one instance; the GDI and PDF paths share the same position
    /// fields (m_yPos, m_iCurrentRow, m_iFirstColumn, m_fColumnWidths), so running one path
    /// overwrites state the other relies on.
    /// </summary>
    public class DataTablePrinter
    {
        /// <summary>
        /// Win32 GetDeviceCaps index values; HORZRES and VERTRES return the printable width and
        /// height in device pixels, which Print uses as its right and bottom limits.
        /// </summary>
        private const int HORZRES = 8;
        private const int VERTRES = 10;
        private const int PHYSICALOFFSETX = 112;
        private const int PHYSICALOFFSETY = 113;

    /// <summary>
    /// Reads a device capability from a GDI device context; Init passes the handle taken from the
    /// Graphics through GetHdc and releases it right after.
    /// </summary>
    [DllImport("gdi32.dll")]
    private static extern int GetDeviceCaps(
    int hdc,  // handle to DC
    int nIndex // index of capability
    );

        /// <summary>
        /// Class logger; AddPage writes a debug entry for each page it creates.
        /// </summary>
        private static readonly Common.Logging.ILog Log = Common.Logging.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// When true, each PDF column band after the first starts with column 0 again; it is read
        /// by DetermineColumnToStartNextPageIfNeeded and ColumnIndexesForCurrentPage, not by the
        /// GDI Print path.
        /// </summary>
        bool m_RepeatFirstColumnOnEveryPage;

        /// <summary>
        /// Working copy built by the constructor: every column is typed string, and summary rows or
        /// section-channel rows are appended to it later, so its row count can grow after
        /// construction.
        /// </summary>
        private DataTable m_dataTable;

        private Font m_font;
        private Font m_fontItalics;

        /// <summary>
        /// PDF fonts: the regular and italic ones are rebuilt at m_fHeightFont size at the start of
        /// each PrintPDF call, while the 6-point footnote font keeps its constructor size.
        /// </summary>
        private Infragistics.Documents.Reports.Graphics.Font m_fontPDF;
        private Infragistics.Documents.Reports.Graphics.Font m_fontPDFFootnote;
        private Infragistics.Documents.Reports.Graphics.Font m_fontPDFItalic;

        /// <summary>
        /// Font size used for the GDI fonts, the PDF fonts and PDF row heights; starts at 10 and
        /// changes through FontHeight.
        /// </summary>
        private float m_fHeightFont;
        private bool m_bFirstCall;// First call of Print(), do initialisations
        private float[] m_fColumnWidths;// contains columns widths
        private float m_fTotalWidth;// width of the whole table
        private float m_fLineWidth;// width of lines
        private float m_fBorder;// space at the left and right side of each column
        /// <summary>
        /// Running vertical position; each header or row adds its height here, so the order of
        /// drawing calls sets the layout. Pixels in Print, page units in PrintPDF.
        /// </summary>
        private float m_yPos; // y position of the lines in the current page

        private float m_fLeftMargin;// left page border
        private int m_iCurrentRow;// current row to print
        private int m_iLastRow;// last row to print
        private int m_iHorzRes;// display resolution in x direction
        private int m_iVertRes;// display resolution in y direction
        private int m_iFirstColumn;// first column to print on the current page
        private int m_iPrintColumnsOnCurrentPage;// number of columns to print on the current page
        /// <summary>
        /// Y position at which the current column band started, so a following band can restart at
        /// the same height on a new page.
        /// </summary>
        private float m_fLastTopMargin;
        /// <summary>
        /// False for the transposed single-row table; it suppresses header captions and also the
        /// summary rows, since AddSummary is only called when this is true.
        /// </summary>
        private bool m_bPrintHeader;

        // arguments of the constructor:
        // the data to print
        // wether the table should be optimized for one row (for Setup header table in editing dialog)
        // font name for the table
        // end of arguments

        private TableArea m_iTableArea;// table Size: (0: resize automaticaly to the printing area, 1: keep defined size)
        private int m_iTableRange;// range to print (for 1: 0: whole curve, 1 to 4: single ranges)
        private int m_iTableType;// table type (0: single table, 1 to 3: single table per range , 4 : data info)
        /// <summary>
        /// Row ranges as (start, count) pairs: indexes 0 and 1 for range 1, 2 and 3 for range 2, 4
        /// and 5 for range 3.
        /// </summary>
        private int[] m_iRanges;// points of beginning and end of ranges
        /// <summary>
        /// Fixed area used when TableArea is not AutomaticResize; Print uses it as clip and origin,
        /// PrintPDF scales it by 72/256.
        /// </summary>
        private RectangleF m_rectBounds;// table bounds	
        // for table statistics
        private float[] m_fRangesMin;
        private float[] m_fRangesMax;
        private float[] m_fRangesMean;
        private int[] m_iRangesCount;
        /// <summary>
        /// Decimal digits per column taken from the parsed cell text and used as the 'F' format
        /// precision of summary values.
        /// </summary>
        private int[] m_iPrecision;
        /// <summary>
        /// Index of the column that absorbs the remaining page width in Print; -1 means none, and a
        /// caption ending in '$flexible' sets it during Init or InitPDF.
        /// </summary>
        private int m_iFlexColumn;
        /// <summary>
        /// Guards AddSummary so summary rows are appended only once per instance, even over
        /// repeated Print or PrintPDF calls.
        /// </summary>
        private bool m_bAddSumary;
        /// <summary>
        /// Row index at which summary rows start; PrintPDF jumps there for table types above 3.
        /// </summary>
        private int m_iSummaryIndex;
        /// <summary>
        /// Pages used by the current PrintPDF call, starting with the page passed in; AddPage
        /// appends each new one.
        /// </summary>
        private List<ISectionPage> m_addedPages = new List<ISectionPage>();
        /// <summary>
        /// Next footnote number to print beside a cell; reset to 1 together with _footnoteTexts at
        /// the start of each print call, so each number matches its list position plus one.
        /// </summary>
        private int _footnote = 1;
        private List<string> _footnoteTexts = new List<string>();
        /// <summary>
        /// Indexes of the unique section and point label columns in the source; 0 also means not
        /// found, so a label in column 0 is treated as absent.
        /// </summary>
        private int m_sectionColumnIndex = 0;
        private int m_pointColumnIndex = 0;
        /// <summary>
        /// Set by AddSectionChannels; when present, PrintPDF removes the unique label columns
        /// instead of appending summary rows.
        /// </summary>
        private ISectionChannelPrinter m_scPrinter = null;
        /// <summary>
        /// Set after the first jump to m_iSummaryIndex and never cleared, so that jump happens at
        /// most once per instance.
        /// </summary>
        private bool m_bSummaryIndexTaken = false;
        private bool _showTableMinValues;
        private bool _showTableMaxValues;
        private bool _showTableAverageValues;
        private bool _showTableMeasureValues;

        /// <summary>
        /// Copies the source into a string-typed working table and builds the fonts. With
        /// bOptimizeOneRow and exactly one row, the table is transposed into Value/Unit rows, one
        /// per source column, and printed without header; otherwise all captions become column
        /// names and all rows are copied, with the header on. The current row starts at -1 so the
        /// first Print call performs its row setup.
        /// </summary>
        public DataTablePrinter(DataTable dataTable, bool bOptimizeOneRow, string fontName)
        {
            m_iTableArea = TableArea.AutomaticResize;
            m_iTableRange = 0;
            m_RepeatFirstColumnOnEveryPage = true;
            m_iTableType = 0;
            m_iRanges = null;
            m_rectBounds = new RectangleF(0.0f, 0.0f, 100, 100);

            m_bAddSumary = true;
            m_iFlexColumn = -1;

            m_fHeightFont = 10.0f;


            m_iFirstColumn = 0;
            m_iPrintColumnsOnCurrentPage = dataTable.Columns.Count;
            m_iCurrentRow = -1;
            m_iLastRow = dataTable.Rows.Count;
            m_bFirstCall = true;

            // Example: source columns A and B with one row ("1", "2") become rows (Value "1", Unit
            // "A") and (Value "2", Unit "B").
            if (dataTable.Rows.Count == 1 && bOptimizeOneRow != false)
            {
                m_dataTable = new DataTable("PrintTable");
                m_dataTable.Columns.Add("Value", typeof(string));
                m_dataTable.Columns.Add("Unit", typeof(string));

                for (int c = 0; c < dataTable.Columns.Count; c++)
                {
                    DataRow row = m_dataTable.NewRow();
                    // Line breaks in captions are dropped because the caption becomes an ordinary
                    // cell value here.
                    row["Unit"] = dataTable.Columns[c].Caption.Replace("\n", "");
                    // The 'as string' cast leaves Value null for a cell that is not a string.
                    row["Value"] = dataTable.Rows[0][c] as string;
                    m_dataTable.Rows.Add(row);
                }
                m_bPrintHeader = false;
            }
            else
            {
                m_dataTable = new DataTable("PrintTable");
                int count = 1;

                for (int c = 0; c < dataTable.Columns.Count; c++)
                {
                    if (dataTable.Columns[c].ColumnName == Obbera.Base.SectionChannelLabels.UniqueSectionLabel)
                    {
                        m_sectionColumnIndex = c;
                    }

                    if (dataTable.Columns[c].ColumnName == Obbera.Base.SectionChannelLabels.UniquePointLabel)
                    {
                        m_pointColumnIndex = c;
                    }

                    // Captions become column names, which must be unique in a DataTable; a
                    // duplicate throws and the catch adds a numbered suffix instead.
                    try
                    {
                        m_dataTable.Columns.Add(dataTable.Columns[c].Caption, typeof(string));
                    }
                    catch
                    {
                        // The counter is shared by all duplicates: captions X, X, Y, Y become X,
                        // X(1), Y, Y(2).
                        m_dataTable.Columns.Add(dataTable.Columns[c].Caption + "(" + count.ToString() + ")", typeof(string));
                        count++;
                    }
                }

                // Cells are copied by index, so working column c matches source column c and the
                // section and point indexes found above stay valid.
                for (int r = 0; r < dataTable.Rows.Count; r++)
                {
                    DataRow row = m_dataTable.NewRow();
                    for (int c = 0; c < dataTable.Columns.Count; c++)
                    {
                        row[c] = (dataTable.Rows[r][c]);
                    }
                    m_dataTable.Rows.Add(row);
                }
                m_bPrintHeader = true;

                // Before any summary rows exist, the summary would start right after the data
                // rows.
                m_iSummaryIndex = dataTable.Rows.Count;
            }

            // GDI fonts for measuring and drawing in Print; FontHeight later replaces these two
            // but not the PDF fonts.
            m_font = new Font(PDFWriter.GetEasternFontName(fontName), m_fHeightFont);
            m_fontItalics = new Font(PDFWriter.GetEasternFontName(fontName), m_fHeightFont, FontStyle.Italic);

            m_fontPDF = new Infragistics.Documents.Reports.Graphics.Font(PDFWriter.GetEasternFontName(fontName), 9, Infragistics.Documents.Reports.Graphics.FontStyle.Regular);
            m_fontPDFFootnote = new Infragistics.Documents.Reports.Graphics.Font(PDFWriter.GetEasternFontName(fontName), 6, Infragistics.Documents.Reports.Graphics.FontStyle.Regular);
            m_fontPDFItalic = new Infragistics.Documents.Reports.Graphics.Font(PDFWriter.GetEasternFontName(fontName), 9, Infragistics.Documents.Reports.Graphics.FontStyle.Italic);
        }

        /// <summary>
        /// Expands the working table with section-channel rows when a section or point label column
        /// was found. The Show flags must be set before this call since they are handed to the new
        /// section printer here; afterwards TableType is 1 and the summary index comes either from
        /// the row count, when measure values are shown, or from the section printer.
        /// </summary>
        public void AddSectionChannels(DataTable dataTable)
        {
            if (m_pointColumnIndex > 0 || m_sectionColumnIndex > 0)
            {
                m_scPrinter = new SectionChannelPrinter(m_dataTable, ShowTableMinValues, ShowTableMaxValues, ShowTableAverageValues, ShowTableMeasureValues);
                m_dataTable = m_scPrinter.AddRows(m_dataTable, m_sectionColumnIndex, m_pointColumnIndex);
                TableType = 1;
                m_iSummaryIndex = ShowTableMeasureValues ? m_dataTable.Rows.Count : m_scPrinter.SummmaryIndex;
            }
        }


        internal TableArea TableArea
        {
            get { return m_iTableArea; }
            set { m_iTableArea = value; }
        }

        public int TableRange
        {
            get { return m_iTableRange; }
            set { m_iTableRange = value; }
        }
        public int TableType
        {
            get { return m_iTableType; }
            set { m_iTableType = value; }
        }

        public bool ShowTableMinValues 
        {
            get { return _showTableMinValues; }
            set { _showTableMinValues = value; }
        }
        public bool ShowTableMaxValues
        {
            get { return _showTableMaxValues; }
            set { _showTableMaxValues = value; }
        }
        public bool ShowTableAverageValues
        {
            get { return _showTableAverageValues; }
            set { _showTableAverageValues = value; }
        }
        public bool ShowTableMeasureValues
        {
            get { return _showTableMeasureValues; }
            set { _showTableMeasureValues = value; }
        }
        public RectangleF Bounds
        {
            get { return m_rectBounds; }
            set { m_rectBounds = value; }
        }
        public int[] Ranges
        {
            get { return m_iRanges; }
            set { m_iRanges = value; }
        }
        /// <summary>
        /// Setting this replaces both GDI fonts at the new size, keeping the current font name; the
        /// PDF fonts pick up the size at the next PrintPDF.
        /// </summary>
        public float FontHeight
        {
            get { return m_fHeightFont; }
            set
            {
                m_fHeightFont = value;
                // The name is read before disposal because the old font cannot be used afterwards.
                string fontName = m_font.Name;
                m_font.Dispose();
                m_fontItalics.Dispose();
                m_font = new Font(fontName, m_fHeightFont);
                m_fontItalics = new Font(fontName, m_fHeightFont, FontStyle.Italic);
            }
        }
        public int FlexColumn
        {
            get { return m_iFlexColumn; }
            set { m_iFlexColumn = value; }
        }

        /// <summary>
        /// Draws one page of the table on g in pixels and returns true while more pages are needed,
        /// so a caller keeps calling it with a fresh page until it returns false. In
        /// AutomaticResize mode progress is kept in m_iCurrentRow, m_iFirstColumn and
        /// m_fLastTopMargin between calls; in the other modes every call starts over inside
        /// m_rectBounds, draws what fits and returns false.
        /// </summary>
        public bool Print(Graphics g, float fTopMargin)
        {
            // Footnote state is reset on every call; only the PDF drawing adds to it.
            _footnote = 1;
            _footnoteTexts.Clear();
            // Summary rows are appended before layout so Init measures them and the row loop
            // prints them; AddSummary itself acts only once.
            if (m_bPrintHeader)
            {
                AddSummary();
            }

            g.PageUnit = GraphicsUnit.Pixel;
            int imCurrentRow = -1;
            int imFirstColumn = -1;

            // Fixed area: clip to the bounds and reset all progress, so each call redraws from the
            // first row at the bounds' origin.
            if (m_iTableArea != TableArea.AutomaticResize)
            {
                g.Clip = new Region(m_rectBounds);
                m_bFirstCall = true;
                m_iCurrentRow = -1;
                m_iFirstColumn = 0;
                m_fLeftMargin = m_rectBounds.X;
                m_yPos = m_rectBounds.Y;
            }
            else
            {
                // A page that begins with the first column band starts at fTopMargin; a page that
                // continues a later band restarts at the height where the previous band began.
                if (m_iFirstColumn == 0)
                {
                    m_yPos = fTopMargin;
                }
                else
                {
                    m_yPos = m_fLastTopMargin;
                }
            }

            // -1 marks that no row has been started yet; here the row window is set to the whole
            // table and then narrowed to the chosen range.
            if (m_iCurrentRow == -1)
            {
                m_iCurrentRow = 0;
                m_iLastRow = m_dataTable.Rows.Count;
                DetermineCurrentAndLastRowBasedOnRanges();
            }


            while (true)
            {
                imCurrentRow = -1;
                imFirstColumn = -1;

                // Remembers where this band starts, both for the same-page test below and for the
                // next call.
                m_fLastTopMargin = m_yPos;

                // Widths and page size are measured once per print run; the flag is set again when
                // a run finishes.
                if (m_bFirstCall)
                {
                    Init(g);
                }
                m_bFirstCall = false;

                // The flex column takes whatever width is left. Example: HorzRes 4800, left margin
                // 200, two other columns of 1000 each and line width 6: 4800 - 200 - 1006 - 1006 =
                // 2588.
                if (m_iFlexColumn >= 0)
                {
                    float r = m_iHorzRes - m_fLeftMargin;
                    for (int c = 0; c < m_fColumnWidths.Length; c++)
                    {
                        if (c != m_iFlexColumn)
                        {
                            r -= m_fColumnWidths[c] + m_fLineWidth;
                        }
                    }
                    m_fColumnWidths[m_iFlexColumn] = r;
                }
                float fXStart = m_fLeftMargin;
                int cCounter = m_iFirstColumn;
                m_iPrintColumnsOnCurrentPage = 0;
                m_fTotalWidth = m_fLineWidth;
                // Packs as many columns as fit before the right edge, starting at m_iFirstColumn;
                // the first column of a band is always taken even when wider than the page, so the
                // loop always advances. Where the next column does not fit, the band's start row
                // and that column are remembered for the next band.
                while (cCounter < m_dataTable.Columns.Count)
                {
                    if (fXStart + m_fColumnWidths[cCounter] < m_iHorzRes || m_iPrintColumnsOnCurrentPage == 0)
                    {
                        m_fTotalWidth += m_fColumnWidths[cCounter];
                        fXStart += m_fColumnWidths[cCounter];
                        m_iPrintColumnsOnCurrentPage++;
                        cCounter++;
                    }
                    else
                    {
                        imCurrentRow = m_iCurrentRow;
                        imFirstColumn = cCounter;
                        break;
                    }
                }

                // The header, or only the top rule when the header is off, is drawn before rows
                // and advances m_yPos.
                PrintHeader(g);
                // One pixel of spacing is added to the font's line height; PrintRow uses the same
                // formula, so the space test matches what a row really takes.
                float fRowHeight = m_font.GetHeight(g) + 1;

                // Table types above 3 draw only the header in this path and then finish.
                if (m_iTableType > 3)
                {
                    break;
                }

                while (m_iCurrentRow < m_iLastRow)
                {
                    // A row needs its height plus two line widths; if that would reach VertRes the
                    // page is full. In fixed mode drawing just stops; otherwise the position is
                    // saved for the next call.
                    if (m_yPos + fRowHeight + 2 * m_fLineWidth >= m_iVertRes)
                    {
                        if (m_iTableArea != TableArea.AutomaticResize)
                        {
                            break;
                        }
                        // With more columns still to come, the next page restarts at this band's
                        // first row with the next column group; otherwise rows continue from the
                        // current row at column 0.
                        if (imCurrentRow >= 0 && imFirstColumn >= 0)
                        {
                            m_iCurrentRow = imCurrentRow;
                            m_iFirstColumn = imFirstColumn;
                        }
                        else
                        {
                            m_iFirstColumn = 0;
                        }
                        g.ResetClip();
                        return true;
                    }
                    PrintRow(g);
                    m_iCurrentRow++;
                }

                // All rows of the band fit and columns remain: move to the next column group,
                // starting again at the band's first row.
                if (imCurrentRow >= 0 && imFirstColumn >= 0 && m_iTableArea == TableArea.AutomaticResize)
                {
                    m_iCurrentRow = imCurrentRow;
                    m_iFirstColumn = imFirstColumn;

                    // For a band that began at row 0, the next band goes on the same page if the
                    // height this band used plus three rows still fits below. Example: band from
                    // 100 to 400 with row height 20: 300 + 60 = 360, and 400 + 360 must be below
                    // VertRes; the next band then starts after a two-row gap.
                    if (m_iCurrentRow == 0)
                    {
                        float f = m_yPos - m_fLastTopMargin + fRowHeight * 3;
                        if (m_yPos + f < m_iVertRes)
                        {
                            m_yPos += fRowHeight * 2;
                            continue;
                        }
                    }
                    g.ResetClip();
                    return true;
                }
                break;
            }

            // Whole table done: reset progress so the next Print call starts a new run and
            // re-measures.
            m_iFirstColumn = 0;
            m_iCurrentRow = 0;
            m_bFirstCall = true;
            g.ResetClip();
            return(false);
        }

        private void Init(Graphics g)
        {
            // The device context is released right after the two queries, because the Graphics
            // cannot draw while its handle is held.
            System.IntPtr hdc = g.GetHdc();
            m_iHorzRes = GetDeviceCaps(hdc.ToInt32(), HORZRES);
            m_iVertRes = GetDeviceCaps(hdc.ToInt32(), VERTRES);
            g.ReleaseHdc(hdc);

            m_fLineWidth = (float)(g.DpiX / 100.0);// line width
            m_fBorder = (float)(g.DpiX / 25.0);// at the left and right side of each column

            int iColumns = m_dataTable.Columns.Count;
            int iRows = m_dataTable.Rows.Count;

            m_fColumnWidths = new float[iColumns];

            // Verify and compute column length
            for (int c = 0; c < iColumns; c++)
            {
                m_fColumnWidths[c] = 0.0f;
                try
                {
                    string cap = m_dataTable.Columns[c].Caption;
                    // A caption ending in '$flexible' marks the column that takes the remaining
                    // width; if several do, the last one wins.
                    if (cap.EndsWith("$flexible"))
                    {
                        m_iFlexColumn = c;
                    }

                    // The measured caption still includes any '$flexible' suffix, which is only
                    // removed when drawing.
                    SizeF sz = g.MeasureString(cap, m_font);
                    float sl = sz.Width;

                    if (sl > m_fColumnWidths[c])
                    {
                        m_fColumnWidths[c] = sl;
                    }
                }
                catch { }
            }

            // Every cell, including summary rows appended before Init, can widen its column; a
            // failure in measuring leaves the width as it was.
            for (int r = 0; r < iRows; r++)// all rows
            {
                DataRow rw = m_dataTable.Rows[r];
                for (int c = 0; c < iColumns; c++)
                {
                    try
                    {
                        string sc = rw[c] as string;
                        SizeF sz = g.MeasureString(sc, m_font);
                        float sl = sz.Width;

                        if (sl > m_fColumnWidths[c])
                        {
                            m_fColumnWidths[c] = sl;
                        }
                    }
                    catch { }
                }
            }

            // Adjust size
            for (int c = 0; c < iColumns; c++)
            {
                m_fColumnWidths[c] += m_fLineWidth + 2 * m_fBorder;
            }

            // The automatic margin is five average character widths, taken from a ten-letter
            // sample; fixed mode uses the bounds' X.
            if (m_iTableArea == TableArea.AutomaticResize)
            {
                //
                //left margin
                //

                float f = g.MeasureString("ABCDEFGHIJ", m_font).Width / 10;
                m_fLeftMargin = 5 * f;
            }
            else
            {
                m_fLeftMargin = m_rectBounds.X;
            }
        }

        /// <summary>
        /// Draws the header band for the current column group at m_yPos: a top rule, vertical lines
        /// at each column edge and the captions, then moves m_yPos down by one row height plus two
        /// line widths and draws the rule under it. Without a header only the move and lower rule
        /// happen, and that rule becomes the table's top edge.
        /// </summary>
        private void PrintHeader(Graphics g)
        {
            float rh = m_font.GetHeight(g) + 1;
            int iColumns = m_dataTable.Columns.Count;

            Pen pen = new Pen(System.Drawing.Color.Gray);
            pen.Width = m_fLineWidth;

            if (m_bPrintHeader)
            {
                g.DrawLine(pen, m_fLeftMargin, m_yPos, m_fLeftMargin + m_fTotalWidth, m_yPos);

                float xPos = m_fLeftMargin;
                // m_iPrintColumnsOnCurrentPage + 1 vertical lines: one left of each column and one
                // after the last; the guard stops the x advance past the table's last column.
                for (int c = 0; c <= m_iPrintColumnsOnCurrentPage; c++)
                {
                    g.DrawLine(pen, xPos, m_yPos, xPos, m_yPos + rh + 2 * m_fLineWidth);
                    if (c + m_iFirstColumn < m_fColumnWidths.Length)
                    {
                        xPos += m_fColumnWidths[m_iFirstColumn + c];
                    }
                }

                StringFormat f = new StringFormat();
                f.Alignment = StringAlignment.Near;

                xPos = m_fLeftMargin + m_fBorder + m_fLineWidth;
                for (int c = 0; c < m_iPrintColumnsOnCurrentPage; c++)
                {
                    RectangleF rt = new RectangleF(xPos, m_yPos + m_fLineWidth,
                        m_fColumnWidths[m_iFirstColumn + c],
                        m_yPos + m_fLineWidth + rh);
                    // For table types above 3 the caption of the band's first column is left
                    // blank.
                    if (m_iTableType <= 3 || c > 0)
                    {
                        string s = m_dataTable.Columns[m_iFirstColumn + c].Caption;
                        if (s.EndsWith("$flexible"))
                        {
                            s = s.Replace("$flexible", string.Empty);
                        }
                        g.DrawString(s, m_font, Brushes.Black, rt, f);
                    }
                    xPos += m_fColumnWidths[m_iFirstColumn + c];
                }
            }

            m_yPos += rh + 2 * m_fLineWidth;
            g.DrawLine(pen, m_fLeftMargin, m_yPos, m_fLeftMargin + m_fTotalWidth, m_yPos);
            pen.Dispose();
        }

        /// <summary>
        /// Appends minimum, maximum and average rows, each only if its Show flag is set, and only
        /// on the first call. All requested rows are computed before any is appended, so later
        /// statistics do not include earlier summary rows. Column 0 of each row gets the localized
        /// label; the other cells come from FillResults.
        /// </summary>
        private void AddSummary()
        {
            if (!m_bAddSumary)
            {
                return;
            }
            m_bAddSumary = false;

            // Fill summary
            m_iSummaryIndex = m_dataTable.Rows.Count;
            // Localized labels come from the report resources of this assembly.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager("Obbera.Report.ObberaReport", this.GetType().Assembly);

            List<string[]> summaryRows = new List<string[]>(3);
            List<string> texts = new List<string>(3);

            if (ShowTableMinValues)
            {
                texts.Add(Obbera.Base.Localize.GetText(resources, "Label.Minimum.Text"));
                summaryRows.Add(FillResults(true, false, false, false));
            }
            if (_showTableMaxValues)
            {
                texts.Add(Obbera.Base.Localize.GetText(resources, "Label.Maximum.Text"));
                summaryRows.Add(FillResults(false, true, false, false));
            }
            if (_showTableAverageValues)
            {
                texts.Add(Obbera.Base.Localize.GetText(resources, "Label.Average.Text"));
                summaryRows.Add(FillResults(false, false, true, false));
            }

            // Cell 0 of each FillResults result is skipped because the label goes there.
            for (int i = 0; i < texts.Count; i++)
            {
                var row = m_dataTable.NewRow();
                row[0] = texts[i];
                for (int c = 1; c < summaryRows[i].Length; c++)
                {
                    row[c] = summaryRows[i][c];
                }
                m_dataTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Draws the row at m_iCurrentRow for the current column group: vertical edge lines, each
        /// cell's text after the left padding, then advances m_yPos and draws the rule below. A
        /// leading '*' prints the rest in italics; other text wider than its column is shortened
        /// with ' ...'.
        /// </summary>
        private void PrintRow(Graphics g)
        {
            float rh = m_font.GetHeight(g) + 1;
            int iColumns = m_dataTable.Columns.Count;

            Pen pen = new Pen(System.Drawing.Color.Gray);
            pen.Width = m_fLineWidth;

            // draw table grid
            float fXStart = m_fLeftMargin;
            for (int c = 0; c <= m_iPrintColumnsOnCurrentPage; c++)
            {
                g.DrawLine(pen, fXStart, m_yPos, fXStart, m_yPos + rh + 2 * m_fLineWidth);
                if (m_iFirstColumn + c < m_fColumnWidths.Length)
                {
                    fXStart += m_fColumnWidths[m_iFirstColumn + c];
                }
            }


            // Value rows
            DataRow row = m_dataTable.Rows[m_iCurrentRow];
            StringFormat f = new StringFormat();
            f.Alignment = StringAlignment.Near;

            fXStart = m_fLeftMargin + m_fBorder + m_fLineWidth;
            for (int c = 0; c < m_iPrintColumnsOnCurrentPage; c++)
            {
                // Non-string or null cells print as empty.
                string s = row[m_iFirstColumn + c] as string;
                if (s == null)
                {
                    s = string.Empty;
                }
                RectangleF rt = new RectangleF(fXStart, m_yPos + m_fLineWidth,
                    m_fColumnWidths[m_iFirstColumn + c],
                    m_yPos + m_fLineWidth + rh);

                // Italic text is drawn without the width check and is not shortened.
                if (s.StartsWith("*"))
                {
                    g.DrawString(s.Substring(1), m_fontItalics, Brushes.Black, rt, f);
                }
                else
                {
                    string printValue = s;

                    SizeF sz = g.MeasureString(printValue, m_font);
                    // Drops characters from the end until the text plus ' ...' is narrower than
                    // the cell, e.g. a too-wide 'Temperature' may print as 'Tempera ...'. If even
                    // one character with ' ...' does not fit, that one-character form is drawn
                    // anyway.
                    if (sz.Width > rt.Width)
                    {
                        for (int i = s.Length; i > 0; i--)
                        {
                            printValue = s.Substring(0, i) + " ...";
                            if (g.MeasureString(printValue, m_font).Width < rt.Width)
                            {
                                break;
                            }
                        }
                    }
                    g.DrawString(printValue, m_font, Brushes.Black, rt, f);
                }

                fXStart += m_fColumnWidths[m_iFirstColumn + c];
            }

            m_yPos += rh + 2 * m_fLineWidth;
            g.DrawLine(pen, m_fLeftMargin, m_yPos, m_fLeftMargin + m_fTotalWidth, m_yPos);
            pen.Dispose();
        }

        /// <summary>
        /// Lays out the whole table from its first row onto PDF section pages in one call, starting
        /// on page and adding pages to sectionPDF as needed, and returns all pages used. In
        /// AutomaticResize mode rows start at fFieldTop and continue onto new pages; in
        /// NoAutomaticResize mode the table is confined to the scaled bounds and rows that do not
        /// fit are left out. A positive fFirstPageMaxY above the page's bottom limit becomes that
        /// limit for the rest of the call.
        /// </summary>
        public List<ISectionPage> PrintPDF(ISection sectionPDF, ISectionPage page,
            float fFieldLeft, float fFieldTop, float fFieldWidth, float fFieldHeight, float fFirstPageMaxY = -1)
        {
            // The returned list always starts with the caller's page.
            m_addedPages.Clear();
            m_addedPages.Add(page);
            _footnote = 1;
            _footnoteTexts.Clear();

            // The regular and italic PDF fonts are rebuilt at m_fHeightFont, so a FontHeight
            // change reaches the PDF output.
            m_fontPDF = new Infragistics.Documents.Reports.Graphics.Font(PDFWriter.GetEasternFontName(m_fontPDF.Name),
            m_fHeightFont, Infragistics.Documents.Reports.Graphics.FontStyle.Regular);
            m_fontPDFItalic = new Infragistics.Documents.Reports.Graphics.Font(PDFWriter.GetEasternFontName(m_fontPDF.Name),
            m_fHeightFont, Infragistics.Documents.Reports.Graphics.FontStyle.Italic);

            // With section channels the unique label columns are removed before layout so they
            // never appear; without them the summary rows are appended instead.
            if (m_bPrintHeader)
            {
                if (m_scPrinter != null)
                {
                    if (m_sectionColumnIndex > 0 && m_dataTable.Columns.Contains(Obbera.Base.SectionChannelLabels.UniqueSectionLabel))
                    {
                        m_dataTable.Columns.Remove(Obbera.Base.SectionChannelLabels.UniqueSectionLabel);
                    }
                    if (m_pointColumnIndex > 0 && m_dataTable.Columns.Contains(Obbera.Base.SectionChannelLabels.UniquePointLabel))
                    {
                        m_dataTable.Columns.Remove(Obbera.Base.SectionChannelLabels.UniquePointLabel);
                    }
                }
                else
                {
                    AddSummary();
                }
            }

            ISectionPage pdfPage = page;

            // Automatic modes start at fFieldTop; fixed mode starts at the bounds' Y scaled by
            // 72/256 (Y 512 gives 144) and always re-measures.
            if (m_iTableArea == TableArea.AutomaticResize || m_iTableArea == TableArea.OlisAutomaticResize)
            {
                m_yPos = fFieldTop;
            }
            else
            {
                m_yPos = 72.0f * m_rectBounds.Y / 256;
                m_bFirstCall = true;
            }
            if (m_bFirstCall)
            {
                InitPDF();
            }
            m_bFirstCall = false;
            m_iFirstColumn = 0;

            // Default limits keep 30 units free on the right and 20 at the bottom of the page.
            float fRightBorder = page.Width - 30;
            float fLowBorder = page.Height - 20;
            switch (m_iTableArea)
            {
                case TableArea.AutomaticResize:
                    m_fLeftMargin = 40;
                    if (fFirstPageMaxY > 0 && fFirstPageMaxY < fLowBorder)
                        fLowBorder = fFirstPageMaxY;
                    break;

                // Fixed area: left, right and bottom limits come from the scaled bounds, the
                // bottom measured from the starting y.
                case TableArea.NoAutomaticResize:
                    m_fLeftMargin = 72.0f * m_rectBounds.X / 256;
                    fRightBorder = m_fLeftMargin + 72.0f * m_rectBounds.Width / 256;
                    fLowBorder = m_yPos + 73.0f * m_rectBounds.Height / 256;
                    break;

                case TableArea.OlisAutomaticResize:
                    m_fLeftMargin = 72.0f * m_rectBounds.X / 256;
                    fRightBorder = m_fLeftMargin + 72.0f * m_rectBounds.Width / 256;
                    // The mode is stored back as AutomaticResize, so the rest of this call and any
                    // later call take the AutomaticResize paths, including the fixed left margin
                    // of 40.
                    m_iTableArea = TableArea.AutomaticResize;
                    if (fFirstPageMaxY > 0 && fFirstPageMaxY < fLowBorder)
                        fLowBorder = fFirstPageMaxY;
                    break;
            }

            // Rows restart from the top on every call, then are narrowed to the selected range.
            m_iCurrentRow = 0;
            m_iLastRow = m_dataTable.Rows.Count;

            DetermineCurrentAndLastRowBasedOnRanges();

            while (true)
            {
                m_fLastTopMargin = m_yPos;

                int iFirstRowNextPage;
                int iFirstColumnNextPage;
                // Works out which columns fit this band and, if some do not, where the next band
                // starts.
                DetermineColumnToStartNextPageIfNeeded(fRightBorder, out iFirstRowNextPage, out iFirstColumnNextPage);

                PrintHeaderPDF(pdfPage);
                // Row height for the space test is the font size plus 1; the test below adds two
                // line widths.
                float fRowHeight = m_fHeightFont + 1;

                // Type above 3: the first band skips straight to the summary rows, once per
                // instance.
                if (m_iTableType > 3 && !m_bSummaryIndexTaken)
                {
                    m_iCurrentRow = m_iSummaryIndex;
                    m_bSummaryIndexTaken = true;
                }

                bool bPageFull = false;
                while (m_iCurrentRow < m_iLastRow)
                {
                    // Page full: either restart at this band's first row with the next column
                    // group, or keep the current row at column 0; in AutomaticResize mode a new
                    // page follows.
                    if (m_yPos + fRowHeight + 2 * m_fLineWidth >= fLowBorder)
                    {
                        if (iFirstRowNextPage >= 0 && iFirstColumnNextPage >= 0)
                        {
                            m_iCurrentRow = iFirstRowNextPage;
                            m_iFirstColumn = iFirstColumnNextPage;
                        }
                        else
                        {
                            m_iFirstColumn = 0;
                        }
                        bPageFull = true;
                        break;
                    }
                    PrintRowPDF(pdfPage);
                    m_iCurrentRow++;
                }

                // The band ended because all its rows were placed.
                if (!bPageFull)
                {
                    if (iFirstRowNextPage >= 0 && iFirstColumnNextPage >= 0 && m_iTableArea == TableArea.AutomaticResize)
                    {
                        m_iCurrentRow = iFirstRowNextPage;
                        m_iFirstColumn = iFirstColumnNextPage;

                        // Same-page rule as in Print: the next band stays on this page after a gap
                        // of two font sizes if the used height plus three rows still fits.
                        // Example: band from 100 to 250 with font 9 (row 10): 150 + 30 = 180, so
                        // 250 + 180 must be below the bottom limit.
                        if (m_iCurrentRow == 0)
                        {
                            float f = m_yPos - m_fLastTopMargin + fRowHeight * 3;
                            if (m_yPos + f < fLowBorder)
                            {
                                m_yPos += m_fHeightFont * 2;
                                continue;
                            }
                        }
                    }
                    else
                    {
                        // Nothing left: footnotes follow the table on this or later pages, and the
                        // pages are returned.
                        pdfPage = PrintFootnotes(sectionPDF, fLowBorder, pdfPage);
                        return m_addedPages;
                    }
                }

                // Fixed area fills only one page; remaining rows are dropped.
                if (m_iTableArea != TableArea.AutomaticResize)
                {
                    break;
                }
                // On the new page the next band or the remaining rows begin at the height the band
                // started at on the previous page.
                pdfPage = AddPage(sectionPDF);
                m_yPos = m_fLastTopMargin;
            }

            // Reached after a fixed-area page fills up; m_yPos is cleared afterwards.
            pdfPage = PrintFootnotes(sectionPDF, fLowBorder, pdfPage);

            m_yPos = 0;
            return m_addedPages;
        }

        /// <summary>
        /// Sets m_iPrintColumnsOnCurrentPage and m_fTotalWidth for the band starting at
        /// m_iFirstColumn, and returns -1/-1 when all remaining columns fit, or else the band's
        /// start row and the first column that did not fit. Example: right border 565, left margin
        /// 40, widths 100 each, band from column 6 with column 0 repeated: column 0 takes x to 140,
        /// columns 6 to 9 to 540, column 10 would reach 640, so the next band starts at column 10.
        /// </summary>
        private void DetermineColumnToStartNextPageIfNeeded(float fRightBorder, out int iFirstRowNextPage, out int iFirstColumnNextPage)
        {
            iFirstRowNextPage = -1;
            iFirstColumnNextPage = -1;

            m_iPrintColumnsOnCurrentPage = 0;
            float fXStart = m_fLeftMargin;
            m_fTotalWidth = 0;
            int cCounter = m_iFirstColumn;

            // Column 0's width is reserved first when it will be repeated at the band's left.
            if (cCounter != 0 && m_RepeatFirstColumnOnEveryPage)
            {
                fXStart += m_fColumnWidths[0];
                m_fTotalWidth += m_fColumnWidths[0];
            }

            while (cCounter < m_dataTable.Columns.Count)
            {
                // The first column of a band is always accepted, so a column wider than the page
                // still gets printed and the loop moves on.
                if (fXStart + m_fColumnWidths[cCounter] < fRightBorder || m_iPrintColumnsOnCurrentPage == 0)
                {
                    m_fTotalWidth += m_fColumnWidths[cCounter];
                    fXStart += m_fColumnWidths[cCounter];
                    m_iPrintColumnsOnCurrentPage++;
                    cCounter++;
                }
                else
                {
                    iFirstRowNextPage = m_iCurrentRow;
                    iFirstColumnNextPage = cCounter;
                    return;
                }
            }
        }

        /// <summary>
        /// Narrows the row window to one of the three ranges for TableRange 1 to 3; other values
        /// keep the whole table. Example: Ranges {0, 40, 40, 25, 65, 30} and TableRange 2 give rows
        /// 40 to 64.
        /// </summary>
        private void DetermineCurrentAndLastRowBasedOnRanges()
        {
            if (m_iRanges != null)
            {
                switch (m_iTableRange)
                {
                    case 1:
                        m_iCurrentRow = m_iRanges[0];
                        m_iLastRow = m_iRanges[0] + m_iRanges[1];
                        break;
                    case 2:
                        m_iCurrentRow = m_iRanges[2];
                        m_iLastRow = m_iRanges[2] + m_iRanges[3];
                        break;
                    case 3:
                        m_iCurrentRow = m_iRanges[4];
                        m_iLastRow = m_iRanges[4] + m_iRanges[5];
                        break;
                }
                // A range running past the table is clipped to the rows that exist.
                if (m_iLastRow > m_dataTable.Rows.Count)
                {
                    m_iLastRow = m_dataTable.Rows.Count;
                }
            }
        }

        /// <summary>
        /// Measures column widths for the PDF path on an off-screen bitmap in points, with Arial at
        /// m_fHeightFont whatever font name the constructor got. Line width is 1 and padding 4, so
        /// each column gets its widest caption or cell, cells plus half the font's pixel height,
        /// then plus 9.
        /// </summary>
        private void InitPDF()
        {
            m_fLineWidth = 1;// line width
            m_fBorder = 4;// at the left and right side of each column

            int iColumns = m_dataTable.Columns.Count;
            int iRows = m_dataTable.Rows.Count;

            // The bitmap only supplies a Graphics for measuring; it is disposed at the end.
            Bitmap b = new Bitmap(5000, 1000);
            Graphics g = Graphics.FromImage(b);
            g.PageUnit = GraphicsUnit.Point;
            Font font = new Font(PDFWriter.GetEasternFontName("Arial"), m_fHeightFont);

            float cm3left = 1.0f;
            int fontHeight = font.Height;
            string cap = string.Empty;
            float sl = 0;

            m_fColumnWidths = new float[iColumns];

            // Verify and compute colums lengths

            for (int c = 0; c < iColumns; c++)
            {
                sl = 0;
                m_fColumnWidths[c] = 0.0f;
                try
                {
                    cap = m_dataTable.Columns[c].Caption;
                    if (cap.EndsWith("$flexible"))
                    {
                        m_iFlexColumn = c;
                    }

                    // Caption widths include any '$flexible' suffix and seed the width; cells can
                    // only widen it.
                    sl = cm3left * g.MeasureString(cap, font).Width;
                    m_fColumnWidths[c] = sl;
                }
                catch { }
            }

            for (int r = 0; r < iRows; r++)// all rows
            {
                DataRow rw = m_dataTable.Rows[r];
                for (int c = 0; c < iColumns; c++)
                {
                    try
                    {
                        sl = 0;
                        string s = rw[c] as string;
                        // Footnote text after '|' is left out, since only the part before it
                        // appears in the cell.
                        if (s != null)
                        {
                            // if there is a footnote
                            if (s.Contains("|"))
                            {
                                string[] arr = s.Split('|');
                                s = arr[0];
                            }

                            // Half the font's integer pixel height is added to each cell width,
                            // with integer division, so a height of 15 adds 7.
                            sl = cm3left * g.MeasureString(s, font).Width + fontHeight / 2;
                        }

                        if (sl > m_fColumnWidths[c])
                        {
                            m_fColumnWidths[c] = sl;
                        }
                    }
                    catch { }
                }
            }

            for (int c = 0; c < iColumns; c++)
            {
                m_fColumnWidths[c] += m_fLineWidth + 2 * m_fBorder;
            }

            font.Dispose();
            g.Dispose();
            b.Dispose();
        }

        /// <summary>
        /// Draws a gray line as a filled canvas one line width thick: vertical when both x values
        /// are equal, otherwise horizontal from fX1 to fX2 at fY1. Callers pass the smaller
        /// coordinate first, since the size is the plain difference.
        /// </summary>
        private void AddLinePDF(ISectionPage pdfPage, float fX1, float fY1, float fX2, float fY2)
        {
            if (fX1 == fX2)
            {
                var line = pdfPage.AddCanvas(fX1, fY1);
                line.Width = new Infragistics.Documents.Reports.Report.FixedWidth(m_fLineWidth);
                line.Height = new Infragistics.Documents.Reports.Report.FixedHeight(fY2 - fY1);
                line.Background = new Infragistics.Documents.Reports.Report.Background(Infragistics.Documents.Reports.Graphics.Colors.Gray);
            }
            else
            {
                var line = pdfPage.AddCanvas(fX1, fY1);
                line.Width = new Infragistics.Documents.Reports.Report.FixedWidth(fX2 - fX1);
                line.Height = new Infragistics.Documents.Reports.Report.FixedHeight(m_fLineWidth);
                line.Background = new Infragistics.Documents.Reports.Report.Background(Infragistics.Documents.Reports.Graphics.Colors.Gray);
            }
        }

        /// <summary>
        /// Places bold captions for the current band and the grid lines around them, then advances
        /// m_yPos and draws the rule below. Captions are placed before the vertical lines because
        /// the header height grows to fit the caption with the most line breaks, and the lines use
        /// that final height.
        /// </summary>
        private void PrintHeaderPDF(ISectionPage pdfPage)
        {
            // Base header height is 1.6 font sizes; a caption with n line breaks needs n + 1 times
            // that. Example: font 9 and one break gives 28.8.
            float rh = m_fHeightFont * 1.6f;

            if (m_bPrintHeader)
            {
                AddLinePDF(pdfPage, m_fLeftMargin, m_yPos, m_fLeftMargin + m_fTotalWidth, m_yPos);

                float xPos = m_fLeftMargin + m_fBorder + m_fLineWidth;
                // False yields one offset per column; a repeated column 0 comes first, with
                // m_iFirstColumn at 0 while it is handled.
                foreach (var c in ColumnIndexesForCurrentPage(false /*smaller*/))
                {
                    var label = pdfPage.AddText(xPos, m_yPos + m_fLineWidth);
                    string s = m_dataTable.Columns[m_iFirstColumn + c].Caption;
                    if (s.EndsWith("$flexible"))
                    {
                        s = s.Replace("$flexible", string.Empty);
                    }
                    label.Width = new Infragistics.Documents.Reports.Report.FixedWidth(m_fColumnWidths[m_iFirstColumn + c]);
                    var neededHeight = m_fHeightFont * (1 + CountNewlines(s)) * 1.6f;
                    if (neededHeight > rh)
                    {
                        rh = neededHeight;
                    }
                    label.Height = new Infragistics.Documents.Reports.Report.FixedHeight(neededHeight);

                    var font = m_fontPDF.Clone();
                    font.Style = Infragistics.Documents.Reports.Graphics.FontStyle.Bold;
                    label.Style = new Infragistics.Documents.Reports.Report.Text.Style(font, Infragistics.Documents.Reports.Graphics.Brushes.Black);
                    label.AddContent(s);
                    xPos += m_fColumnWidths[m_iFirstColumn + c];
                }

                xPos = m_fLeftMargin;
                foreach (var c in ColumnIndexesForCurrentPage(true))
                {
                    AddLinePDF(pdfPage, xPos, m_yPos, xPos, m_yPos + rh + 2 * m_fLineWidth);
                    if (c + m_iFirstColumn < m_fColumnWidths.Length)
                        xPos += m_fColumnWidths[m_iFirstColumn + c];
                }
            }

            m_yPos += rh + 2 * m_fLineWidth;

            AddLinePDF(pdfPage, m_fLeftMargin, m_yPos, m_fLeftMargin + m_fTotalWidth, m_yPos);
        }

        /// <summary>
        /// Yields offsets that callers add to m_iFirstColumn to reach the band's columns. When
        /// column 0 is repeated it first yields 0 while m_iFirstColumn is temporarily 0, so callers
        /// must read m_iFirstColumn inside the loop body. With smallerOrEquals an extra offset one
        /// past the last column is yielded for the closing line. Example: m_iFirstColumn 5, two
        /// columns, repeat on, true: yields 0 (column 0), then 0, 1, 2 (columns 5, 6 and the edge
        /// after 6).
        /// </summary>
        public IEnumerable<int> ColumnIndexesForCurrentPage(bool smallerOrEquals)
        {
            bool repeatInitialColumn = false;
            int iFirstColumnAfterInitialColumn = m_iFirstColumn;
            if (iFirstColumnAfterInitialColumn != 0 && m_RepeatFirstColumnOnEveryPage)
            {
                repeatInitialColumn = true;
            }

            for (int counter = 0; counter < m_iPrintColumnsOnCurrentPage; counter++)
            {
                // The field change lasts while the caller handles this item, because the iterator
                // resumes only at the next MoveNext.
                if (counter == 0 && repeatInitialColumn)
                {
                    m_iFirstColumn = 0;
                    yield return 0;
                    m_iFirstColumn = iFirstColumnAfterInitialColumn;
                }
                yield return counter;

                if (smallerOrEquals && counter + 1 == m_iPrintColumnsOnCurrentPage)
                {
                    yield return counter + 1;
                }
            }
        }

        /// <summary>
        /// Places the current row for the band: vertical lines, then each cell's text, with '|'
        /// splitting off a footnote marked by a numbered triangle in the cell's top right, '*' for
        /// italics and 'empty' for a blank cell. m_yPos then moves down by the font size plus two
        /// line widths plus 2 and a rule is drawn.
        /// </summary>
        private void PrintRowPDF(ISectionPage pdfPage)
        {
            DataRow row = m_dataTable.Rows[m_iCurrentRow];

            float xPos = m_fLeftMargin;
            foreach (var c in ColumnIndexesForCurrentPage(true))
            {
                // Vertical lines are skipped, and x not advanced, when the cell at m_iFirstColumn
                // (column 0 during a repeated column) holds exactly 'empty'.
                if (row[m_iFirstColumn] as string != "empty")
                {
                    AddLinePDF(pdfPage, xPos, m_yPos, xPos, m_yPos + m_fHeightFont + 2 * m_fLineWidth + 2);
                    if (c + m_iFirstColumn < m_fColumnWidths.Length)
                    {
                        xPos += m_fColumnWidths[m_iFirstColumn + c];
                    }
                }
            }

            xPos = m_fLeftMargin + m_fBorder + m_fLineWidth;
            foreach (var c in ColumnIndexesForCurrentPage(false))
            {
                string s = row[m_iFirstColumn + c] as string;
                if (s == null)
                {
                    s = string.Empty;
                }

                // Text before '|' is shown and the text after it is stored for PrintFootnotes; its
                // number is _footnote, which equals its list position plus one since both reset
                // together.
                if (s.Contains("|"))
                {
                    string[] arrInfo;
                    arrInfo = s.Split('|');
                    s = arrInfo[0];
                    _footnoteTexts.Add(arrInfo[1]);

                    // Builds a 50x50 marker, white below the diagonal and colored on and above it,
                    // later drawn at 10x10.
                    var bmp = new Bitmap(50, 50, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    for (int x = 0; x < 50; x++)
                        for (int y = 0; y < 50; y++)
                            if (y > x)
                                bmp.SetPixel(x, y, System.Drawing.Color.White);
                            else
                                bmp.SetPixel(x, y, System.Drawing.Color.FromArgb(255, 64, 255, 64));

                    var img = new Infragistics.Documents.Reports.Graphics.Image(bmp);
                    img.Preferences.Converter = Infragistics.Documents.Reports.Graphics.ImageConverters.RGB;
                    img.Preferences.Embed = true;
                    img.Preferences.Compressor = Infragistics.Documents.Reports.Graphics.ImageCompressors.Flate;

                    // The marker sits 10 units in from the cell's right padding and the number 6
                    // units in, over its right part.
                    var pdfImage = pdfPage.AddImage(img, xPos + m_fColumnWidths[m_iFirstColumn + c] - 10 - m_fBorder - m_fLineWidth, m_yPos + m_fLineWidth);
                    pdfImage.Width = new Infragistics.Documents.Reports.Report.FixedWidth(10);
                    pdfImage.Height = new Infragistics.Documents.Reports.Report.FixedHeight(10);

                    var number = pdfPage.AddText(xPos + m_fColumnWidths[m_iFirstColumn + c] - 6 - m_fBorder - m_fLineWidth, m_yPos + m_fLineWidth);
                    number.Alignment.Horizontal = Infragistics.Documents.Reports.Report.Alignment.Left;
                    number.Alignment.Vertical = Infragistics.Documents.Reports.Report.Alignment.Middle;
                    number.Width = new Infragistics.Documents.Reports.Report.FixedWidth(m_fColumnWidths[m_iFirstColumn + c]);
                    number.Height = new Infragistics.Documents.Reports.Report.FixedHeight(m_fHeightFont + 2);
                    number.Style = new Infragistics.Documents.Reports.Report.Text.Style(m_fontPDFFootnote, Infragistics.Documents.Reports.Graphics.Brushes.Black);
                    number.AddContent(_footnote.ToString());
                    _footnote++;
               }

                // Any text starting with 'empty' prints blank.
                if (s.StartsWith("empty"))
                {
                    s = "";
                }

                if (s.StartsWith("*"))
                {
                    var pdfText = pdfPage.AddText(xPos, m_yPos + m_fLineWidth);
                    pdfText.Width = new Infragistics.Documents.Reports.Report.FixedWidth(m_fColumnWidths[m_iFirstColumn + c]);
                    pdfText.Height = new Infragistics.Documents.Reports.Report.FixedHeight(m_fHeightFont + 2);
                    pdfText.Style = new Infragistics.Documents.Reports.Report.Text.Style(m_fontPDFItalic, Infragistics.Documents.Reports.Graphics.Brushes.Black);
                    pdfText.AddContent(s.Substring(1));
                }
                else
                {
                    var pdfText = pdfPage.AddText(xPos, m_yPos + m_fLineWidth);
                    pdfText.Width = new Infragistics.Documents.Reports.Report.FixedWidth(m_fColumnWidths[m_iFirstColumn + c]);
                    pdfText.Height = new Infragistics.Documents.Reports.Report.FixedHeight(m_fHeightFont + 2);
                    Infragistics.Documents.Reports.Graphics.Font font = m_fontPDF.Clone();
                    // Bold for the table's column 0, including the repeated one, since
                    // m_iFirstColumn is 0 while it is handled.
                    if (c == 0 && m_iFirstColumn == 0)
                    {
                        font.Style |= Infragistics.Documents.Reports.Graphics.FontStyle.Bold;
                    }
                    pdfText.Style = new Infragistics.Documents.Reports.Report.Text.Style(font,
                        Infragistics.Documents.Reports.Graphics.Brushes.Black);
                    pdfText.AddContent(s);
                }

                xPos += m_fColumnWidths[m_iFirstColumn + c];
            }

            m_yPos += m_fHeightFont + 2 * m_fLineWidth + 2;
            AddLinePDF(pdfPage, m_fLeftMargin, m_yPos, m_fLeftMargin + m_fTotalWidth, m_yPos);
        }

        /// <summary>
        /// Lists collected footnote texts below the table, numbered from 1 by position, moving to
        /// new pages when fBottom is reached; in NoAutomaticResize mode the remaining footnotes are
        /// left out instead. Returns the page the last footnote went on.
        /// </summary>
        private ISectionPage PrintFootnotes(ISection sectionPDF, float fBottom, ISectionPage pdfPage)
        {
            int count = _footnoteTexts.Count;

            if (count == 0)
            {
                return pdfPage;
            }
            // A small gap separates the table from the first footnote.
            m_yPos += 2;
            for (int i = 0; i < count; i++)
            {
                // New pages for footnotes start at y 40.
                if (m_yPos + m_fHeightFont > fBottom)
                {
                    if (m_iTableArea == TableArea.NoAutomaticResize)
                        return pdfPage;
                    pdfPage = AddPage(sectionPDF);
                    m_yPos = 40;
                }

                var pdfText = pdfPage.AddText(m_fLeftMargin, m_yPos);
                pdfText.Alignment.Vertical = Infragistics.Documents.Reports.Report.Alignment.Middle;
                pdfText.Width = new Infragistics.Documents.Reports.Report.FixedWidth(10);
                pdfText.Height = new Infragistics.Documents.Reports.Report.FixedHeight(m_fHeightFont + 1);
                pdfText.Style = new Infragistics.Documents.Reports.Report.Text.Style(m_fontPDFFootnote, Infragistics.Documents.Reports.Graphics.Brushes.Black);
                pdfText.AddContent((i + 1).ToString());

                pdfText = pdfPage.AddText(m_fLeftMargin + 10, m_yPos);
                pdfText.Width = new Infragistics.Documents.Reports.Report.FixedWidth(pdfPage.Width - 30);
                pdfText.Height = new Infragistics.Documents.Reports.Report.FixedHeight(m_fHeightFont + 1);
                pdfText.Style = new Infragistics.Documents.Reports.Report.Text.Style(m_fontPDF, Infragistics.Documents.Reports.Graphics.Brushes.Black);
                pdfText.AddContent(_footnoteTexts[i]);

                m_yPos += m_fHeightFont + 1;
            }

            return pdfPage;
        }

        /// <summary>
        /// Creates a page in the section and records it for PrintPDF's result.
        /// </summary>
        private ISectionPage AddPage(ISection section)
        {
            ISectionPage pdfPage = section.AddPage();
            m_addedPages.Add(pdfPage);
            Log.Debug("Creating page " + (m_addedPages.Count + 1));
            return pdfPage;
        }

        /// <summary>
        /// Returns one summary string per column, '-' where no value: minimum, maximum or mean, as
        /// the flags select. Types 1 to 3 use the selected range; other types compute every
        /// non-empty range in turn, leaving the last one's values in the result unless
        /// bOverallValue combines them; without ranges, all current rows are used.
        /// </summary>
        private string[] FillResults(bool bMin, bool bMax, bool bMean, bool bOverallValue)
        {
            int iColumns = m_dataTable.Columns.Count;
            string[] sz = new string[iColumns];

            // Cross-range accumulators and precisions restart on each call, so each summary row is
            // computed independently.
            m_fRangesMin = new float[iColumns];
            m_fRangesMax = new float[iColumns];
            m_fRangesMean = new float[iColumns];
            m_iRangesCount = new int[iColumns];
            m_iPrecision = new int[iColumns];

            for (int c = 0; c < iColumns; c++)
            {
                m_fRangesMin[c] = float.MaxValue;
                m_fRangesMax[c] = float.MinValue;
                m_fRangesMean[c] = 0;
                m_iRangesCount[c] = 0;
                m_iPrecision[c] = 0;
                sz[c] = "-";
            }

            if (!bMin && !bMax && !bMean)
            {
                return sz;
            }

            // Range-restricted types; a missing Ranges array leaves every cell '-' for ranges 1 to
            // 3.
            if (m_iTableType >= 1 && m_iTableType <= 3)
            {
                switch (m_iTableRange)
                {
                    case 0:// whole Curve
                        ComputeResults(ref sz, 0, m_dataTable.Rows.Count, 0, bMin, bMax, bMean);
                        break;
                    case 1:
                        if (m_iRanges != null)
                        {
                            ComputeResults(ref sz, m_iRanges[0], m_iRanges[1], 1, bMin, bMax, bMean);
                        }
                        break;
                    case 2:
                        if (m_iRanges != null)
                        {
                            ComputeResults(ref sz, m_iRanges[2], m_iRanges[3], 2, bMin, bMax, bMean);
                        }
                        break;
                    case 3:
                        if (m_iRanges != null)
                        {
                            ComputeResults(ref sz, m_iRanges[4], m_iRanges[5], 3, bMin, bMax, bMean);
                        }
                        break;
                }
                return sz;
            }

            if (m_iRanges != null)
            {
                for (int i = 0; i < 3; i++)
                {
                    // Only ranges with a positive count are computed.
                    if (m_iRanges[2 * i + 1] > 0)
                    {
                        ComputeResults(ref sz, m_iRanges[2 * i], m_iRanges[2 * i + 1], i + 1, bMin, bMax, bMean);
                    }
                }
                // Overall values: the lowest range minimum, the highest range maximum and the mean
                // of the range means, each from column 1 on.
                if (bOverallValue)
                {
                    if (bMin)
                    {
                        for (int c = 1; c < iColumns; c++)
                        {
                            if (m_fRangesMin[c] == float.MaxValue)
                            {
                                sz[c] = "-";
                            }
                            else
                            {
                                sz[c] = m_fRangesMin[c].ToString("F" + m_iPrecision[c].ToString());
                            }
                        }
                    }
                    if (bMax)
                    {
                        for (int c = 1; c < iColumns; c++)
                        {
                            if (m_fRangesMax[c] == float.MinValue)
                            {
                                sz[c] = "-";
                            }
                            else
                            {
                                sz[c] = m_fRangesMax[c].ToString("F" + m_iPrecision[c].ToString());
                            }
                        }
                    }
                    if (bMean)
                    {
                        for (int c = 1; c < iColumns; c++)
                        {
                            if (m_iRangesCount[c] > 0)
                            {
                                sz[c] = (m_fRangesMean[c] / m_iRangesCount[c]).ToString("F" + m_iPrecision[c].ToString());
                            }
                            else
                            {
                                sz[c] = "-";
                            }
                        }
                    }
                }
            }
            else
            {
                // Without ranges the whole table is one block.
                ComputeResults(ref sz, 0, m_dataTable.Rows.Count, 0, bMin, bMax, bMean);
            }
            return sz;
        }

        /// <summary>
        /// Parses numeric cells of columns 1 and up over iRows rows from iStart and writes min, max
        /// or mean into output, '-' where nothing parsed; column 0 holds row labels and is skipped.
        /// For iRange above 0 the results also feed the cross-range accumulators. iStart + iRows
        /// must stay within the table, since row access sits outside the try block.
        /// </summary>
        private void ComputeResults(ref string[] output, int iStart, int iRows, int iRange, bool bMin, bool bMax, bool bMean)
        {
            if (!bMin && !bMax && !bMean)
            {
                return;
            }

            int iColumns = m_dataTable.Columns.Count;
            float[] sMin = new float[iColumns];
            float[] sMax = new float[iColumns];
            float[] sMean = new float[iColumns];
            int[] iCount = new int[iColumns];

            for (int c = 0; c < iColumns; c++)
            {
                sMin[c] = float.MaxValue;
                sMax[c] = float.MinValue;
                sMean[c] = 0;
                iCount[c] = 0;
                output[c] = "-";
            }

            // The current culture's decimal separator, which Convert.ToSingle also uses, so
            // parsing and precision detection agree.
            string decSep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;

            for (int r = 0; r < iRows; r++) // number of rows
            {
                DataRow rw = m_dataTable.Rows[iStart + r];
                for (int c = 1; c < iColumns; c++) // number of columns
                {
                    // A null, non-string or non-numeric cell throws and is skipped by the empty
                    // catch; cells that are '-' are skipped without parsing.
                    try
                    {
                        string s = rw[c] as string;

                        // The italic marker and footnote text are stripped so only the number is
                        // parsed.
                        if (s.StartsWith("*"))
                        {
                            s = s.Substring(1);
                        }

                        if (s != "-")
                        {
                            // remove footnote info if present
                            if (s.Contains("|"))
                            {
                                string[] arr = s.Split('|');
                                s = arr[0];
                            }

                            float f = Convert.ToSingle(s);
                            if (f < sMin[c]) sMin[c] = f;
                            if (f > sMax[c]) sMax[c] = f;
                            sMean[c] += f;
                            iCount[c]++;
                            // Precision is the digit count after the separator, set by the latest
                            // parsed value that has one. Example: '12.345' with '.' gives 3, so
                            // values print as F3.
                            int idx = s.IndexOf(decSep);
                            if (idx >= 0) m_iPrecision[c] = s.Length - idx - 1;
                        }
                    }
                    catch { }
                }
            }

            if (bMin)
            {
                for (int c = 1; c < iColumns; c++)
                {
                    if (sMin[c] != float.MaxValue)
                    {
                        output[c] = sMin[c].ToString("F" + m_iPrecision[c].ToString());
                        // Only ranged calls update the cross-range minimum.
                        if (iRange > 0 && sMin[c] < m_fRangesMin[c])
                        {
                            m_fRangesMin[c] = sMin[c];
                        }
                    }
                    else
                    {
                        output[c] = "-";
                    }
                }
            }
            if (bMax)
            {
                for (int c = 1; c < iColumns; c++)
                {
                    if (sMax[c] != float.MinValue)
                    {
                        output[c] = sMax[c].ToString("F" + m_iPrecision[c].ToString());
                        if (iRange > 0 && sMax[c] > m_fRangesMax[c])
                        {
                            m_fRangesMax[c] = sMax[c];
                        }
                    }
                    else
                    {
                        output[c] = "-";
                    }
                }
            }
            if (bMean)
            {
                for (int c = 1; c < iColumns; c++)
                {
                    if (iCount[c] > 0)
                    {
                        output[c] = (sMean[c] / iCount[c]).ToString("F" + m_iPrecision[c].ToString());
                        // Each range adds its mean once, so the overall mean is unweighted: ranges
                        // with means 2 over 10 rows and 4 over 2 rows give 3.
                        if (iRange > 0)
                        {
                            m_fRangesMean[c] += sMean[c] / iCount[c];
                            m_iRangesCount[c]++;
                        }
                    }
                    else
                    {
                        output[c] = "-";
                    }
                }
            }
        }

        /// <summary>
        /// Counts newline characters, which PrintHeaderPDF uses to size multi-line captions.
        /// </summary>
        private static int CountNewlines(string s)
        {
            int length = s.Length;
            int newlines = 0;
            for (int i = 0; i < length; i++)
            {
                if (s[i] == '\n')
                    newlines++;
            }
            return newlines;
        }
    }
}
