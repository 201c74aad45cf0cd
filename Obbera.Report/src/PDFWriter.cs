/*
 * Renders a TReport template into an Infragistics PDF report: MakeReport builds one section sized
 * to the template and walks the template pages, drawing each field's background, borders and
 * content onto a section page. Table fields are handed to a DataTablePrinter, which can return
 * extra overflow pages; those pages are consumed before the template page counter advances, so the
 * fields of the table's template page are drawn again on each overflow page. Fields marked
 * LastPageOfTable wait for the last of those pages. The private Add helpers each draw one kind of
 * content, and all template coordinates pass through ReportUnits first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Common.Logging;
using Infragistics.Documents.Reports.Graphics;
using Infragistics.Documents.Reports.Report;
using Infragistics.Documents.Reports.Report.Section;
using Infragistics.Documents.Reports.Report.Text;
using Obbera.Base;
using Obbera.DB;
using Obbera.Report.Printing;
using Font = Infragistics.Documents.Reports.Graphics.Font;
using Image = Infragistics.Documents.Reports.Graphics.Image;
using Rectangle = System.Drawing.Rectangle;

namespace Obbera.Report
{
  public class PDFWriter
  {

    private readonly bool m_bBold;
    private readonly bool m_bItalics;
    private readonly bool m_bStrikeout;
    private readonly bool m_bUnderline;
    private readonly int m_iDefaultFontSize;
    /// <summary>
    /// Number of template pages to render; MakeReport loops while its page counter is at most this
    /// value.
    /// </summary>
    private readonly int m_iPages;
    private readonly TReport m_report;
    private readonly TReportFields m_reportFields;
    private readonly string m_strDefaultFontName;
    /// <summary>
    /// Created by MakeReport and returned to the caller; a new instance replaces it on each call.
    /// </summary>
    private Infragistics.Documents.Reports.Report.Report m_reportPDF;
    /// <summary>
    /// The single section of the current report; AddPageNumbers changes its page numbering, so it
    /// only works after MakeReport has created the section.
    /// </summary>
    private ISection m_section;

    static readonly ILog Log = Common.Logging.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Copies the report's layout and default font settings once, so later changes to the TReport's
    /// font properties are not seen by this writer.
    /// </summary>
    public PDFWriter(TReport report)
    {
      m_report = report;
      m_reportFields = m_report.ReportFields;
      m_iPages = m_report.Pages;
      // Arial is swapped for an East Asian font when the UI culture is Chinese, Japanese or
      // Korean.
      m_strDefaultFontName = GetEasternFontName(report.FontName);
      m_iDefaultFontSize = report.FontSize;
      m_bItalics = report.Italics;
      m_bBold = report.Bold;
      m_bUnderline = report.Underline;
      m_bStrikeout = report.Strikeout;
    }

    /// <summary>
    /// Returns the finished report, or null after logging and showing any exception other than
    /// OutOfMemoryException. bOptimizeOneRow is only passed on to DataTablePrinter.
    /// </summary>
    public Infragistics.Documents.Reports.Report.Report MakeReport(FieldList dataPageList, bool bOptimizeOneRow)
    {
      TReportField tableField = null;
      Infragistics.Documents.Reports.Graphics.FontStyle fontStyle;
      try
      {
        m_reportPDF = new Infragistics.Documents.Reports.Report.Report();
        m_reportPDF.Info.Title = dataPageList.GetField("Print.MeasureType");
        m_reportPDF.Info.Author = SystemInformation.UserName;
        m_reportPDF.Info.Keywords = "Keywords abc";
        m_reportPDF.Info.Subject = "Subject abc";
        m_section = m_reportPDF.AddSection();
        // PageWidth and PageHeight are template units; ReportUnits scales them by 72/254, so 2100
        // by 2970 becomes about 595.3 by 841.9.
        m_section.PageSize = new PageSize(ReportUnits(m_report.PageWidth), ReportUnits(m_report.PageHeight));
        // Margins are zero because every field is placed by its absolute template rectangle.
        m_section.PageMargins.All = 0;

        // This combined style applies only to standard-font fields; special fonts use each field's
        // own flags through GetReportFieldFontStyle.
        fontStyle = FontStyle.Regular;
        if (m_bItalics)
          fontStyle |= FontStyle.Italic;
        if (m_bBold)
          fontStyle |= FontStyle.Bold;
        if (m_bUnderline)
          fontStyle |= FontStyle.Underline;
        if (m_bStrikeout)
          fontStyle |= FontStyle.Strikeout;

        // Only the first table field in list order sets the position and page used for the bottom
        // limit below.
        TReportField tableReportField = m_reportFields.Where(f => f.Type == TReportFieldType.tableField).FirstOrDefault();
        int iTablePosition = -1;
        int iTablePage = -1;

        if (tableReportField != null)
        {
          iTablePosition = tableReportField.Rectangle.Y;
          iTablePage = tableReportField.Page;
        }

        // Becomes the smallest Y of any field lower than the table on the table's page, so the
        // table can stop above it; it stays -1 when there is no table, when the table's Y is 0 or
        // less, or when nothing lies below it.
        int iTableMaxYPosition = -1;

        if ((iTablePosition > 0) && (tableReportField != null))
        {
          var allFields = m_reportFields.Where(f => (f.Rectangle.Y > iTablePosition) && (f.Page == iTablePage));
          if (allFields.Count() > 0)
          {
            iTableMaxYPosition = allFields.Min(f => f.Rectangle.Y);
          }
        }

        // Filled by DataTablePrinter.PrintPDF with the overflow pages the table still needs, in
        // order.
        List<ISectionPage> listTablePages = new List<ISectionPage>();

        int iCurrentPage = 1;
        bool bTableProcessed = false;
        // A do-while, so one page is rendered even when the template reports zero pages.
        do
        {
          ISectionPage page;
          //we only have to create a new section page if we do not have any more table page left
          if (listTablePages.Count == 0)
          {
            // A fresh page is added only when no overflow page is waiting; otherwise the next
            // overflow page is reused and the same template page is drawn onto it.
            page = m_section.AddPage();
          }
          else
          {
            //grab the next table page
            page = listTablePages[0];
            listTablePages.RemoveAt(0);
          }

          foreach (var reportField in m_reportFields)
          {
            //is the report field even located on the current page
            if (reportField.Page != iCurrentPage)
              continue;

            //fields for the last page of the table wait until the table has been processed
            if (reportField.LastPageOfTable && !bTableProcessed)
              continue;

            //and until no more table pages are left
            if ((reportField.LastPageOfTable && bTableProcessed) && (listTablePages.Count > 0))
              continue;

            // draw fill backround, colored rounded rectangle
            if (reportField.RoundedRectangle && reportField.BackColor != System.Drawing.Color.White)
            {
              ICanvas canvasF = page.AddCanvas(ReportUnits(reportField.Rectangle.Left), ReportUnits(reportField.Rectangle.Top));
              canvasF.Width = new FixedWidth(ReportUnits(reportField.Rectangle.Width));
              // The fill for a rounded field has a fixed height of 120 template units, about 34.0
              // report units, whatever the field's own height.
              canvasF.Height = new FixedHeight(ReportUnits(120));
              canvasF.Background = new Background(new Color(reportField.BackColor));
            }

            // draw rectangle
            int BorderSpace = 0;
            // Rounded fields get a canvas 2 report units larger on each side, so the 7-wide pen
            // fits around the field rectangle.
            if (reportField.RoundedRectangle)
              BorderSpace = 2;
            ICanvas canvas = page.AddCanvas(ReportUnits(reportField.Rectangle.Left) - BorderSpace,
                                            ReportUnits(reportField.Rectangle.Top) - BorderSpace);
            canvas.Width = new FixedWidth(ReportUnits(reportField.Rectangle.Width) + 2 * BorderSpace);
            canvas.Height = new FixedHeight(ReportUnits(reportField.Rectangle.Height) + 2 * BorderSpace);
            if (reportField.RoundedRectangle)
            {
              var pen = new Pen(new Color(reportField.Color), 7f, DashStyle.Solid);

              canvas.Borders = new Borders(pen, 5f);
            }
            else
            {
              if (reportField.BackColor != System.Drawing.Color.White)
              {
                canvas.Background = new Background(new Color(reportField.BackColor));
              }
              // Check-box fields get no AddBorder lines, because AddCheckBox draws its own frame.
              if (reportField.Type != TReportFieldType.checkBoxField)
              {
                AddBorder(0, reportField.BorderTop, canvas);
                AddBorder(1, reportField.BorderRight, canvas);
                AddBorder(2, reportField.BorderBottom, canvas);
                AddBorder(3, reportField.BorderLeft, canvas);
              }
            }

            // draw text or graphic
            switch (reportField.Type)
            {
              case TReportFieldType.staticField:
              case TReportFieldType.dataField:
                string strText = reportField.Text;
                if (reportField.Type == TReportFieldType.dataField)
                {
                  // This marker configures section-wide page numbering instead of drawing text,
                  // and the text is cleared so nothing is drawn at the field itself.
                  if (reportField.Text == "E.PageNumbers")
                  {
                    AddPageNumbers(reportField);
                    strText = "";
                  }
                  else
                    strText = reportField.LocalizedText;
                }
                switch (reportField.FontType)
                {
                  case TReportFieldFont.standard:
                    AddText(page, strText, reportField.Rectangle, m_strDefaultFontName,
                            m_iDefaultFontSize, fontStyle, reportField.Alignment, reportField.Color);
                    break;
                  case TReportFieldFont.special:
                    AddText(page, strText, reportField.Rectangle,
                            GetEasternFontName(reportField.FontName),
                            reportField.FontSize, GetReportFieldFontStyle(reportField), reportField.Alignment,
                            reportField.Color);
                    break;
                  case TReportFieldFont.barcode:
                    AddBarcode(page, strText, reportField.Rectangle);
                    break;
                  case TReportFieldFont.crossbox:
                    // For the crossbox font, any non-empty text other than "0" counts as checked,
                    // so "1", "x" or "no" all tick the box.
                    bool bChecked = (strText.Length > 0 && strText != "0");
                    AddCheckBox(page, bChecked, reportField.Rectangle);
                    break;
                    
                }
                break;
              case TReportFieldType.graphicsField:
                AddImage(page, reportField.Bitmap, reportField.Rectangle);
                break;
              case TReportFieldType.pmvGraphicsField:
                {
                  // With no chart available the field keeps only its canvas from above.
                  var chart = m_report.GetRequiredPmvPpdChart();
                  if (chart == null)
                    break;
                  Rectangle r = reportField.Rectangle;
                  // The chart gets only the left 90% of the field width, with no legend image
                  // drawn; for a width of 1000 that is 900.
                  Rectangle chartNoLegendRect = new Rectangle(r.X, r.Y, (int)(0.9 * r.Width), r.Height);
                  AddImage(page, chart, chartNoLegendRect);
                  break;
                }
              case TReportFieldType.chartField:
                try
                {
                  // The LOGO match ignores case; any other text names the chart to request.
                  if (reportField.Text.ToUpper() == "LOGO")
                  {
                    var logo = new Logo(m_report.Database);
                    AddImage(page, logo.UserLogo, reportField.Rectangle);
                  }
                  else
                  {
                    System.Drawing.Image legend;
                    System.Drawing.Image chartImg = m_report.GetRequiredChart(reportField.Text, out legend);
                    Log.Info("Chart size " + chartImg.Width + " " + chartImg.Height);
                    if (legend != null)
                      Log.Info("Legend size " + legend.Width + " " + legend.Height);
                    if (legend == null)
                    {
                      AddImage(page, chartImg, reportField.Rectangle);
                    }
                    else
                    {
                      // The rectangle is split 90/10 between chart and legend: at X 100 and width
                      // 1000, the chart covers X 100 with width 900 and the legend starts at X
                      // 1000 with width 100.
                      Rectangle r = reportField.Rectangle;
                      Rectangle chartNoLegendRect = new Rectangle(r.X, r.Y, (int)(0.9 * r.Width), r.Height);
                      Rectangle legendRect = new Rectangle(r.X + (int)(0.9 * r.Width), r.Y, (int)(0.1 * r.Width), r.Height);
                      AddImage(page, chartImg, chartNoLegendRect);
                      AddImage(page, legend, legendRect);
                    }  
                  }
                }
                catch (Exception ex)
                {
                  // A failing chart is only logged, so the remaining fields and pages still
                  // render.
                  Log.Error("PDFWriter::MakeReport chart " + reportField.Text + " : " + Obbera.Base.Format.Exception(ex));
                }
                break;
              case TReportFieldType.tableField:
                // Only the first table field reached is processed. On overflow pages the table
                // field still gets its canvas and borders, but no table.
                if (bTableProcessed)
                  break;

                DataTable table;
                table = m_report.GetRequiredTable(reportField.Text);

                switch (reportField.TableArea)
                {
                  case TableArea.AutomaticResize:
                    // A missing table is marked as processed so LastPageOfTable fields can still
                    // be drawn.
                    if (table == null)
                    {
                      bTableProcessed = true;
                      break;
                    }
                    WrapHeaderLinesAtBracket(ref table);
                    var tablePrinter = new DataTablePrinter(table, bOptimizeOneRow, reportField.FontName);
                    tableField = reportField;
                    tablePrinter.FontHeight = tableField.FontSize;
                    tablePrinter.Bounds = reportField.Rectangle;
                    // The template value AutomaticResize is passed to the printer as
                    // OlisAutomaticResize.
                    tablePrinter.TableArea = TableArea.OlisAutomaticResize;
                    tablePrinter.TableRange = tableField.TableRange;
                    tablePrinter.ShowTableMinValues = reportField.ShowTableMinValues;
                    tablePrinter.ShowTableMaxValues = reportField.ShowTableMaxValues;
                    tablePrinter.ShowTableAverageValues = reportField.ShowTableAverageValues;
                    tablePrinter.ShowTableMeasureValues = reportField.ShowTableMeasureValues;
                    tablePrinter.TableType = tableField.TableType;
                    tablePrinter.AddSectionChannels(table);
                    tablePrinter.Ranges = m_report.Ranges;
                    // The last argument is a bottom limit in report units, given only when the
                    // current template page is the table's page; otherwise -1.0 is passed.
                    listTablePages = tablePrinter.PrintPDF(m_section, page, ReportUnits(tableField.Rectangle.Left), ReportUnits(tableField.Rectangle.Top), ReportUnits(tableField.Rectangle.Width), ReportUnits(tableField.Rectangle.Height),
                      iCurrentPage == iTablePage ? ReportUnits(iTableMaxYPosition) : -1.0f);
                    bTableProcessed = true;
                    break;

                  // Any other table area draws nothing here but still counts as processed, which
                  // releases LastPageOfTable fields.
                  default:
                    tableField = reportField;
                    bTableProcessed = true;
                    break;
                }
                break;
              case TReportFieldType.entryField:
                string fieldID = reportField.FieldID;
                // Entry fields show the value stored under their FieldID, always using the field's
                // own font settings.
                string entry = m_report.FieldsFormular.GetField(fieldID);
                AddText(page, entry, reportField.Rectangle, GetEasternFontName(reportField.FontName), reportField.FontSize, GetReportFieldFontStyle(reportField), reportField.Alignment, reportField.Color);
                break;
              case TReportFieldType.checkBoxField:
                string SfieldID = reportField.FieldID;
                string SEntry = m_report.FieldsFormular.GetField(SfieldID);
                // Unlike the crossbox font above, only the exact value "1" checks this box.
                bool bChecked2 = (SEntry == "1");
                AddCheckBox(page, bChecked2, reportField.Rectangle);
                break;
            }
          }


          // The page counter stays unchanged while overflow pages remain, so the next pass draws
          // the same template page onto the next table page.
          if (listTablePages.Count == 0)
            iCurrentPage++;

        } while (iCurrentPage <= m_iPages);
        return m_reportPDF;
      }
      catch (OutOfMemoryException ex)
      {
        throw ex;
      }
      catch (Exception ex)
      {
        // The error is logged and shown in a message box, and the method then returns null.
        string strMessage = Obbera.Base.Format.Exception(ex);
        Log.Error("PDFWriter::MakeReport : " + strMessage);
        MessageBox.Show("PDFWriter" + strMessage);
      }

      return null;
    }

    /// <summary>
    /// Wraps header lines after opening bracket, so that it is possble to shorten headers like "Ohrtemp.[°C]" to "Ohrtemp."+newline+"[°C]"
    /// </summary>
    /// <param name="table"></param>
    private void WrapHeaderLinesAtBracket(ref DataTable table)
    {
      // Each "[" in each caption gets a line break in front of it, not only the first one. This
      // changes the captions of the passed table itself, before DataTablePrinter reads them.
      foreach (DataColumn column in table.Columns)
      {
        column.Caption = column.Caption.Replace("[", "\n[");
      }
    }

    private void AddPageNumbers(TReportField reportField)
    {
      // Page numbering belongs to the whole section, so each page-number field that is drawn
      // overwrites the same settings, and the last one drawn wins.
      m_section.PageNumbering = new PageNumbering();
      m_section.PageNumbering.Continue = true;
      m_section.PageNumbering.Template = @"[Page #]/[TotalPages]";
      m_section.PageNumbering.SkipFirst = false;
      // Default font and black brush unless the field uses a special font, which brings its own
      // name, size and color; the style flags always come from the field.
      var font = new Font(m_strDefaultFontName, m_iDefaultFontSize);
      Brush brush = Brushes.Black;
      if (reportField.FontType == TReportFieldFont.special)
      {
        font = new Font(GetEasternFontName(reportField.FontName), reportField.FontSize);
        brush = new SolidColorBrush(new Color(reportField.Color));
      }
      font.Style = GetReportFieldFontStyle(reportField);
      m_section.PageNumbering.Style = new Style(font, brush);
      // The offset is measured from the page bottom: with a page height of 841.9 and a field top
      // of 2800 (about 793.7), OffsetY is 793.7 - 841.9 + 10 = -38.2.
      m_section.PageNumbering.OffsetY = ReportUnits(reportField.Rectangle.Top) - m_section.PageSize.Height + 10;
      if (reportField.Alignment == TextDrawAlign.Left)
      {
        m_section.PageNumbering.Alignment = PageNumberAlignment.Left;
        // Justify and LeftCentered match none of these three branches and leave alignment and
        // OffsetX unchanged.
        m_section.PageNumbering.OffsetX = ReportUnits(reportField.Rectangle.Left) - 19;
      }
      if (reportField.Alignment == TextDrawAlign.Right)
      {
        m_section.PageNumbering.Alignment = PageNumberAlignment.Right;
        m_section.PageNumbering.OffsetX = 19;
      }
      if (reportField.Alignment == TextDrawAlign.Center)
      {
        m_section.PageNumbering.Alignment = PageNumberAlignment.Center;
      }
    }

    private void AddBarcode(ISectionPage page, string strText, Rectangle rect)
    {
      // Draws Code 39 style bars: each character is looked up in the code list and drawn as five
      // bars with the spaces after them, assuming 16 units per character.
      FieldList list = Barcode.GetCodes39();

      // The asterisks frame the text as start and stop characters, and lowercase input is folded
      // to uppercase first.
      string strMyText = "*" + strText.ToUpperInvariant() + "*";      // flag on barcode
      int multiplikator = 1;
      const float DOT = 1.0f;

      float fXPos = ReportUnits(rect.Left);
      float fYPos = ReportUnits(rect.Top);
      float fWidth = ReportUnits(rect.Width);
      float fHeight = ReportUnits(rect.Height);

      // Bar height is capped at 24 report units; a taller field leaves room below for the text
      // line.
      if (fHeight > 24)
        fHeight = 24;

      ICanvas canvas = page.AddCanvas(fXPos, fYPos);
      canvas.Width = new FixedWidth(fWidth);
      canvas.Height = new FixedHeight(fHeight);

      // For "AB", framed as "*AB*", 4 × 16 = 64 units are needed. If the field is narrower,
      // nothing is drawn, although the empty canvas has already been added.
      int len = strMyText.Length * 16 * multiplikator;
      if (len > fWidth)
        return;

      float x0 = 0;

      for (int i = 0; i < strMyText.Length; i++)
      {
        string CodBin;

        // Characters missing from the code list are drawn with the code for a space.
        if (list.IsAvailable(strMyText.Substring(i, 1)))
          CodBin = list.GetField(strMyText.Substring(i, 1));
        else
          CodBin = list.GetField(" ");


        // Each code string is read in pairs: even positions give a bar and odd positions the space
        // after it, with "1" meaning 3 units wide and anything else 1 unit.
        for (int pair = 0; pair < 5; pair++)
        {
          float f = DOT;
          float v = 0;
          // A wide bar is drawn with a 3-unit pen along the line at x0 + 1, the middle of its
          // 3-unit slot.
          if (CodBin.Substring(2 * pair, 1).Equals("1"))
          {
            v = DOT;
            f = 3 * DOT;
          }
          canvas.Pen = new Pen(Colors.Black, f);

          canvas.DrawLine(x0 + v, 0, x0 + v, fHeight);
          x0 += f;

          if (CodBin.Substring(2 * pair + 1, 1).Equals("1"))
            x0 += (3 * DOT);
          else
            x0 += DOT;
        }
      }



      // Readable text is added only when the field is taller than 34 report units, leaving about
      // 10 units under the capped bars.
      if (ReportUnits(rect.Height) > 34)
      {
        for (int i = 1; i < strMyText.Length - 1; i++)
        {
          // Character i starts at 16 × i, so each readable letter sits under its own bars; the
          // start and stop asterisks are skipped.
          IText myText = page.AddText(fXPos + 16 * i, fYPos + fHeight);
          myText.Width = new FixedWidth(16);
          myText.Height = new FixedHeight(10);
          myText.Alignment.Horizontal = Infragistics.Documents.Reports.Report.Alignment.Center;
          myText.Alignment.Vertical = Infragistics.Documents.Reports.Report.Alignment.Bottom;
          myText.Style = new Style(new Font("Courier", 10), Brushes.Black);
          myText.AddContent(strMyText.Substring(i, 1));
        }
      }
    }

    /// <summary>
    /// iType 0 leaves the side without a border; 1, 2 and 3 give a solid, dashed or dotted black
    /// line. iSide 0 to 3 means top, right, bottom and left.
    /// </summary>
    private void AddBorder(int iSide, int iType, ICanvas canvas)
    {
      Pen pen = null;

      switch (iType)
      {
        case 0:
          return;
        case 1:
          pen = new Pen(Colors.Black, 1, DashStyle.Solid);
          break;
        case 2:
          pen = new Pen(Colors.Black, 1, DashStyle.Dash);
          break;
        case 3:
          pen = new Pen(Colors.Black, 1, DashStyle.Dot);
          break;
      }
      switch (iSide)
      {
        case 0:
          canvas.Borders.Top = new Border(pen);
          break;
        case 1:
          canvas.Borders.Right = new Border(pen);
          break;
        case 2:
          canvas.Borders.Bottom = new Border(pen);
          break;
        case 3:
          canvas.Borders.Left = new Border(pen);
          break;
      }
    }

    private void AddCheckBox(ISectionPage page, bool bChecked, Rectangle rect)
    {
      // The box is inset by 1 report unit on every side, so its outline stays inside the field
      // rectangle.
      float adj = 1.0f;
      float xpos = ReportUnits(rect.Left) + adj;
      float ypos = ReportUnits(rect.Top) + adj;
      float height = ReportUnits(rect.Height) - 2 * adj;
      float width = ReportUnits(rect.Width) - 2 * adj;

      ICanvas canvas = page.AddCanvas(xpos, ypos);

      canvas.Width = new FixedWidth(width);
      canvas.Height = new FixedHeight(height);

      canvas.Pen = new Pen(Colors.Black, 0.8f);

      canvas.DrawLine(0, 0, width, 0);
      canvas.DrawLine(width, 0, width, height);
      canvas.DrawLine(width, height, 0, height);
      canvas.DrawLine(0, 0, 0, height);

      // A checked box gets both diagonals, forming an X.
      if (bChecked)
      {
        canvas.DrawLine(0, 0, width, height);
        canvas.DrawLine(0, height, width, 0);
      }
    }

    /// <summary>
    /// Scales the image to fit the rectangle while keeping its aspect ratio, and centers it. A null
    /// bitmap draws nothing.
    /// </summary>
    private void AddImage(ISectionPage page, System.Drawing.Image bitmap, Rectangle rect)
    {
      if (bitmap == null)
        return;

      float fRatioPhoto = (float)bitmap.Width / (float)bitmap.Height;
      float fRatioRect = (float)rect.Width / (float)rect.Height;
      var gpbImage = new Image(bitmap);
      // The image is embedded as RGB with Flate compression.
      gpbImage.Preferences.Converter = ImageConverters.RGB;
      gpbImage.Preferences.Embed = true;
      gpbImage.Preferences.Compressor = ImageCompressors.Flate;

      float fMaxWidth = ReportUnits(rect.Width);
      float fMaxHeight = ReportUnits(rect.Height);

      float fWidth = 0.0f;
      float fHeight = 0.0f;
      // A 400×200 image (ratio 2) in a 1000×1000 rectangle (ratio 1) is limited by width: about
      // 283.5 by 141.7, so fDeltaY = (283.5 - 141.7) / 2 ≈ 70.9.
      if (fRatioPhoto > fRatioRect)
      {
        fWidth = ReportUnits(rect.Width);
        fHeight = ReportUnits(rect.Width / fRatioPhoto);
      }
      else
      {
        fWidth = ReportUnits(rect.Height * fRatioPhoto);
        fHeight = ReportUnits(rect.Height);
      }

      float fDeltaX = 0.0f;
      float fDeltaY = 0.0f;

      if (fWidth < fMaxWidth)
        fDeltaX = (fMaxWidth - fWidth) / 2.0f;

      if (fHeight < fMaxHeight)
        fDeltaY = (fMaxHeight - fHeight) / 2.0f;

      IImage myImage = page.AddImage(gpbImage, ReportUnits(rect.Left) + fDeltaX, ReportUnits(rect.Top) + fDeltaY);

      myImage.Width = new FixedWidth(fWidth);
      myImage.Height = new FixedHeight(fHeight);
    }

    private void AddText(ISectionPage page, string strText, Rectangle rect, string strFontName, int iFontSize, Infragistics.Documents.Reports.Graphics.FontStyle fontStyle, TextDrawAlign alignment, System.Drawing.Color colorText)
    {
      // Null or empty text adds nothing to the page.
      if (strText == null)
        return;

      if (strText.Length == 0)
        return;

      var sb = new SolidColorBrush(new Color(colorText));
      // The text box is indented 1 report unit from the left and from the right of the rectangle.
      int xtextindent = 1;
      IText myText = page.AddText(ReportUnits(rect.Left) + xtextindent, ReportUnits(rect.Top));
      myText.Width = new FixedWidth(ReportUnits(rect.Width) - 2 * xtextindent);
      myText.Height = new FixedHeight(ReportUnits(rect.Height));
      myText.Style = new Style(new Font(strFontName, iFontSize, fontStyle), sb);
      // Every alignment is bottom-aligned except LeftCentered, which is vertically middle.
      switch (alignment)
      {
        case TextDrawAlign.Center:
          myText.Alignment.Horizontal = Infragistics.Documents.Reports.Report.Alignment.Center;
          myText.Alignment.Vertical = Infragistics.Documents.Reports.Report.Alignment.Bottom;
          break;
        case TextDrawAlign.Justify:
          myText.Alignment.Horizontal = Infragistics.Documents.Reports.Report.Alignment.Justified;
          myText.Alignment.Vertical = Infragistics.Documents.Reports.Report.Alignment.Bottom;
          break;
        case TextDrawAlign.Left:
          myText.Alignment.Horizontal = Infragistics.Documents.Reports.Report.Alignment.Left;
          myText.Alignment.Vertical = Infragistics.Documents.Reports.Report.Alignment.Bottom;
          break;
        case TextDrawAlign.LeftCentered:
          myText.Alignment.Horizontal = Infragistics.Documents.Reports.Report.Alignment.Left;
          myText.Alignment.Vertical = Infragistics.Documents.Reports.Report.Alignment.Middle;
          break;
        case TextDrawAlign.Right:
          myText.Alignment.Horizontal = Infragistics.Documents.Reports.Report.Alignment.Right;
          myText.Alignment.Vertical = Infragistics.Documents.Reports.Report.Alignment.Bottom;
          break;
      }
      myText.AddContent(strText);
    }

    /// <summary>
    /// Builds the same combination of style flags as MakeReport does for the default style, but
    /// from the field's own flags.
    /// </summary>
    private Infragistics.Documents.Reports.Graphics.FontStyle GetReportFieldFontStyle(TReportField reportField)
    {
      Infragistics.Documents.Reports.Graphics.FontStyle fontStyle =
        Infragistics.Documents.Reports.Graphics.FontStyle.Regular;
      if (reportField.Italics)
        fontStyle |= Infragistics.Documents.Reports.Graphics.FontStyle.Italic;
      if (reportField.Bold)
        fontStyle |= Infragistics.Documents.Reports.Graphics.FontStyle.Bold;
      if (reportField.Underline)
        fontStyle |= Infragistics.Documents.Reports.Graphics.FontStyle.Underline;
      if (reportField.Strikeout)
        fontStyle |= Infragistics.Documents.Reports.Graphics.FontStyle.Strikeout;
      return fontStyle;
    }

    /// <summary>
    /// Scales by 72/254: 254 becomes 72 and 120 becomes about 34.0.
    /// </summary>
    private float ReportUnits(float fInternalUnit)
    {
      return 72f * fInternalUnit / 254f;
    }

    /// <summary>
    /// Only a name equal to Arial, ignoring case, is replaced; every other name is returned
    /// unchanged.
    /// </summary>
    public static string GetEasternFontName(string fontName)
    {
      if (fontName.ToUpper() == "ARIAL")
      {
        // The low byte of the LCID is the primary language, so every Chinese, Japanese or Korean
        // regional culture maps the same way.
        switch (CultureInfo.CurrentUICulture.LCID & 0x00ff)
        {
          case 0x04: // Chinese
            return "MingLiU";
          case 0x11: // Japanese
            return "MS Mincho";
          case 0x12: // Korean
            return "Gulim";
        }
      }
      return fontName;
    }
  }
}
