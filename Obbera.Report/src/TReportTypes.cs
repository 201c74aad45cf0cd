/*
 * Declares the report event delegates with their argument types, the enums that describe fields,
 * alignment, table sizing and report kind, and the ITReport contract for a report template.
 * PDFWriter reads its page size, fonts, fields, ranges, database and chart images through these.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using NValidate;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;

namespace Obbera.Report
{
  /// <summary>
  /// Raised when a table is needed; TTableEventArgs carries the request parameter and the table
  /// that comes back.
  /// </summary>
  public delegate void TTableEventHandler(object sender, TTableEventArgs e);

  public delegate void TChartEventHandler(object sender, TChartEventArgs e);

  public delegate void TFieldAddedEventHandler(object sender, TFieldAddedEventArgs e);

  public delegate void TFieldDeletedEventHandler(object sender, TFieldDeletedEventArgs e);

  public delegate void TActualFieldChangedEventHandler(object sender, TActualFieldChangedEventArgs e);

  public class TTableEventArgs : EventArgs
  {
    /// <summary>
    /// Both constructors start with a null Table; Parameter is empty unless one is given.
    /// </summary>
    public TTableEventArgs()
    {
      Table = null;
      Parameter = string.Empty;
    }

    public TTableEventArgs(string strParameter)
    {
      Table = null;
      Parameter = strParameter;
    }

    #region properties

    public string Parameter { get; set; }

    /// <summary>
    /// Settable, so whoever handles the event can fill it in.
    /// </summary>
    public DataTable Table { get; set; }

    #endregion
  }

  /// <summary>
  /// The values are set explicitly, so the number stored for each member does not depend on member
  /// order.
  /// </summary>
  public enum TableArea
  {
    AutomaticResize = 0,
    NoAutomaticResize = 1,
    /// <summary>
    /// PDFWriter gives this value to DataTablePrinter when a field asks for AutomaticResize.
    /// </summary>
    OlisAutomaticResize = 17
  }

  public enum TextDrawAlign
  {
    Left,
    Center,
    Right,
    Justify,
    /// <summary>
    /// Left aligned and vertically middle; the other members are bottom-aligned in PDFWriter.
    /// </summary>
    LeftCentered
  }

  public enum TReportEntryType
  {
    alphanumeric,
    numeric,
    digits,
    time
  };

  /// <summary>
  /// The values are implicit, from 0 to 8 in declaration order, so inserting or reordering members
  /// changes them.
  /// </summary>
  public enum TReportFieldType
  {
    staticField,
    dataField,
    graphicsField,
    chartField,
    tableField,
    entryField,
    checkBoxField,
    button,
    pmvGraphicsField
  };

  public enum TReportFieldFont
  {
    standard,
    special,
    barcode,
    /// <summary>
    /// Draws static or data field text as a check box instead of letters.
    /// </summary>
    crossbox
  }

  public enum ReportType
  {
    PrintReport,
    EntryReport,
    DataSheet
  };

  public interface ITReport
  {
    #region properties

    int ActualPage { get; set; }

    bool Bold { get; set; }

    IDatabase Database { get; }

    FieldList DataFields { get; set; }

    FieldList FieldsFormular { get; set; }

    string FontName { get; set; }

    int FontSize { get; set; }

    bool Italics { get; set; }

    bool NewFieldsFound { get; set; }

    int PageGrid { get; set; }

    int PageHeight { get; set; }

    int Pages { get; set; }

    int PageWidth { get; set; }

    int[] Ranges { get; set; }

    TReportFields ReportFields { get; set; }

    bool Strikeout { get; set; }

    bool Underline { get; set; }

    int Zoom { get; set; }

    #endregion

    #region events

    event TChartEventHandler ChartNeeded;

    event TChartEventHandler PmvPpdChartNeeded;

    #endregion

    #region methods

    FieldList AvailableDataSheets();

    FieldList AvailableEntryTemplates();

    FieldList AvailableTemplates();

    bool GenerateNewEntryTemplate(string strTemplateName);

    bool GenerateNewTemplate(string strTemplate, string strDescription);

    /// <summary>
    /// Returns the chart image and sets legend to a separate legend image or null; PDFWriter splits
    /// the field 90/10 only when a legend comes back.
    /// </summary>
    Image GetRequiredChart(string strParameter, out Image legend);

    void PreviewDialog(FieldList[] dataFieldPages, DataTable dataTable);

    void Print(FieldList[] dataFieldPages, DataTable dataTable, bool bOptimizeOneRow);

    void PrintPreview(PrintPreviewControl previewControl);

    void PrintTemplate();

    bool ReadTemplate(string strTemplate, ReportType reportType);

    bool ReadTemplateFrom(string strFromTemplate, string strTemplate, ReportType reportType);

    bool SaveTemplate(ReportType reportType, string strDescription);

    bool SaveTemplateAs(string strTemplateName, string strDescription, ReportType reportType);

    #endregion
  }
}
