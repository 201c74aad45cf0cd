/*
 * Backs a WPF report designer page: it creates the ReportDesigner view, makes itself that view's
 * DataContext, and mirrors the design control's selected field into bindable properties for a
 * property panel. ActivateWPF loads a named print template into a TReport, hands it to the design
 * control and navigates the frame; Deactivate offers to save unsaved changes and drops the undo
 * history. Edits flow both ways: design-control events call FillTabPageField to push the selected
 * field's state into the panel properties, and the panel property setters write changes back to
 * that field, mark IsDirty and repaint. A re-entrance flag keeps the two directions from calling
 * each other in a loop. Undo works from a list of cloned field snapshots, and the commands are
 * RelayCommands created in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using Common.Logging;
using NValidate.Framework;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using Obbera.Modules.Interfaces;
using Obbera.Report;
using Obbera.Modules.Explorer;
using FontStyle = System.Drawing.FontStyle;
using Point = System.Drawing.Point;
using DragDropEffects = System.Windows.Forms.DragDropEffects;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;

namespace Obbera.Modules.Reporting
{
  /// <summary>
  /// Page view model whose state is split between the loaded TReport, the design control's
  /// ActualField and backing fields that mirror that field for binding.
  /// </summary>
  public class ReportDesignerViewModel : ObberaPage
  {
    #region _report
    /// <summary>
    /// _report and _strTemplate are public wrappers over _reportpriv and _strTemplatePriv; _report
    /// stays null until ActivateWPF loads a template.
    /// </summary>
    public TReport _report
    {
      get
      {
        return _reportpriv;
      }
      set
      {
        _reportpriv = value;
      }
    }
    #endregion
    #region _strTemplate
    public string _strTemplate
    {
      get
      {
        return _strTemplatePriv;
      }
      set
      {
        _strTemplatePriv = value;
      }
    }
    #endregion

    /// <summary>
    /// Builds and wires the view before any report exists. _report stays null until ActivateWPF, so
    /// until then the getters of Pages, Zoom and the page size properties return fixed defaults.
    /// </summary>
    public ReportDesignerViewModel(IProgramTypeProvider progProvider, IArchiveExplorer archiveExplorer)
          : base(new ResourceManager("Obbera.Modules.Reporting.Obbera.Modules.Reporting", typeof(ReportDesignerViewModel).Assembly))
    {
      _archiveExplorer = archiveExplorer;
      ReportDesigner reportDesigner = new ReportDesigner();

      // Bindings in the view resolve against the properties of this view model.
      reportDesigner.DataContext = this;
      Page                      = reportDesigner;

      _programtype              = progProvider.ProgramType;
      _designControl            = reportDesigner.ReportDesignControl;
      CreateCommandProperties();
      _isInFillTabPageField     = false;
      // The design control raises these events when the user adds, deletes, moves or selects a
      // field; each handler updates IsDirty, the undo history or the property panel.
      _designControl.FieldAdded   += OnFieldAdded;
      _designControl.FieldDeleted += OnFieldDeleted;
      _designControl.FieldMoved   += OnFieldMoved;
      _designControl.ActualFieldChanged += OnActualFieldChanged;
      // Drag&Drop aktivieren
      _designControl.AllowDrop  = true;
      _designControl.DragEnter += OnDragEnter;
      _designControl.DragDrop  += OnDragDrop;
      Colors                    = new ObservableCollection<ColorItem>();
      // Copying the palette into an ObservableCollection lets the colour pickers bind to it, and
      // the Color and BackColor setters only adopt values found in this collection.
      List<ColorItem> list = ColorPalettes.FullPalette;
      for (int count = 0; count < list.Count; ++count)
        Colors.Add(list[count]);

    }

    /// <summary>
    /// Exposed as double for numeric controls. The setter rounds to the nearest whole page, so 2.4
    /// becomes 2 and 2.5 becomes 3. It dereferences _report, so it may only be set after a report
    /// is loaded.
    /// </summary>
    public double Pages
    {
      get
      {
        if (_report == null)
          return 0;
        else
          return _report.Pages;
      }
      set
      {
        _report.Pages = (int) (value + 0.5);
        if (_designControl != null)
          _designControl.Invalidate();
        OnPropertyChanged("Pages");
        // Re-evaluates CanExecute so PrevPageCmd and NextPageCmd reflect the new page count.
        CommandManager.InvalidateRequerySuggested();
      }
    }

    /// <summary>
    /// Slider value in the same units as TReport.Zoom. Its setter forwards the value without
    /// rounding, repaints, and raises no PropertyChanged of its own.
    /// </summary>
    private int _intZoomSlider=100;
    public int intZoomSlider
    {
        get
       {
            return _intZoomSlider;
        }
        set
       {
            _intZoomSlider = value;
            _report.Zoom = _intZoomSlider;
            _designControl.Invalidate();
            
        }
    }

    /// <summary>
    /// The getter reports 100 when no report is loaded. The setter rounds the same way as Pages, so
    /// 149.6 becomes 150. The zoom value also scales the drop coordinates in OnDragDrop.
    /// </summary>
    public double Zoom
    {
       get
       {
         if (_report == null)
            return 100;
        else
            return _report.Zoom;
       }
       set
       {
         _report.Zoom = (int) (value+0.5);
         if(_designControl != null)
            _designControl.Invalidate();
         OnPropertyChanged("Zoom");
       }
    }

    #region trvDatenfelder
    public List<trvRDFCategory> trvDatenfelder
    {
        get
        {
            trvDatenfelderInit();
            return _trvDatenfelder;
        }
        set
        {
            _trvDatenfelder = value;
        }
    }
    #endregion
    #region trvDatenfelderOldSchool
    /// <summary>
    /// Each read rebuilds the category list through trvDatenfelderInitOldSchool, so every read
    /// returns a new list and replaces any value given to the setter.
    /// </summary>
    public List<trvRDFCategory> trvDatenfelderOldSchool
    {
        get
        {
            trvDatenfelderInitOldSchool();
            return _trvDatenfelderOldSchool;
        }
        set
        {
            _trvDatenfelderOldSchool = value;
        }
    }
    #endregion

    /// <summary>
    /// TReport stores the value as an integer in tenths of the shown value. A stored 2100 reads as
    /// "210.0" (F1, current culture), and typing "210,5" under a comma culture stores 2105. Text
    /// that does not parse is dropped without feedback: the report is unchanged and no
    /// PropertyChanged is raised.
    /// </summary>
    public string PageWidth
    {
      get
       {
         if (_report == null)
            return "210";
         else
            return (_report.PageWidth / 10.0).ToString("F1");
       }
       set
       {
          double isw;
         if(              !Double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo, out isw))
            return;
         else
         {
            // Adding 0.5 before truncation rounds positive input to the nearest tenth. For
            // example, 29.74 gives 297.4 + 0.5 = 297.9, which is stored as 297.
            _report.PageWidth = (int)(10.0 * isw + 0.5);
            if (_designControl != null)
               _designControl.Invalidate();
            OnPropertyChanged("PageWidth");
         }
       }
    }

    /// <summary>
    /// Uses the same tenths encoding and parsing rules as PageWidth, and shows "297" before a
    /// report is loaded.
    /// </summary>
    public string PageHeight
    {
      get
      {
         if (_report == null)
            return "297";
         else
            return (_report.PageHeight / 10.0).ToString("F1");
      }
      set
      {
         double ish;
         if(! Double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo, out ish))
            return;
         else
         {
            _report.PageHeight = (int) (10.0 * ish + 0.5);
            if(_designControl != null)
               _designControl.Invalidate();
            OnPropertyChanged("PageHeight");
         }
      }
    }

    /// <summary>
    /// Grid spacing uses the same tenths encoding. A stored PageGrid of 40 reads as "4.0", and "4"
    /// is the text shown when no report is loaded.
    /// </summary>
    public string GridSize
    {
       get
       {
         if (_report == null)
            return "4";
         else
            return (_report.PageGrid / 10.0).ToString("F1");
       }
       set
       {
          double igs;
         if(              !Double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.NumberFormatInfo.CurrentInfo, out igs))
            return;
         else
         {
            _report.PageGrid = (int)(10.0 * igs + 0.5);
            if(_designControl != null)
               _designControl.Invalidate();
            OnPropertyChanged("GridSize");
         }
       }
    }

    /// <summary>
    /// Setting IsDirty refreshes command state, because CanSave returns this flag. ActivateWPF
    /// writes _isDirty directly instead, so loading a template raises no change notification for
    /// it.
    /// </summary>
    public bool IsDirty
    {
      get
      {
        return _isDirty;
      }
      set
      {
        _isDirty = value;
        OnPropertyChanged("IsDirty");
        CommandManager.InvalidateRequerySuggested();
      }
    }

    /// <summary>
    /// The view binds to the command properties, and CreateCommandProperties fills their backing
    /// fields. The setters raise PropertyChanged so that a replaced command reaches the bindings.
    /// </summary>
    public ICommand SaveCmd
    {
      get
      {
        return _saveCmd;
      }
      set
      {
        _saveCmd = value;
        OnPropertyChanged("SaveCmd");
      }
    }

    public ICommand BackupAsCmd
    {
      get
      {
        return _backupAsCmd;
      }
      set
      {
        _backupAsCmd = value;
        OnPropertyChanged("BackupAsCmd");
      }
    }

    public ICommand RestoreFromCmd
    {
         get
         {
           return _restoreFromCmd;
         }
         set
         {
           _restoreFromCmd = value;
           OnPropertyChanged("RestoreFromCmd");
         }
    }

    public ICommand UndoCmd
    {
      get
      {
        return _undoCmd;
      }
      set
      {
        _undoCmd = value;
        OnPropertyChanged("UndoCmd");
      }
    }

    public ICommand PrintCmd
    {
      get
      {
         return _printCmd;
      }
      set
      {
        _printCmd = value;
        OnPropertyChanged("PrintCmd");
      }
    }

    public ICommand PrevPageCmd
    {
      get
      {
        return _prevPageCmd;
      }
      set
      {
        _prevPageCmd = value;
        OnPropertyChanged("PrevPageCmd");
      }
    }

    public ICommand NextPageCmd
    {
      get
      {
        return _nextPageCmd;
      }
      set
      {
        _nextPageCmd = value;
        OnPropertyChanged("NextPageCmd");
      }
    }

    public ICommand GraphicsFileCmd
    {
      get
      {
        return _graphicsFileCmd;
      }
      set
      {
        _graphicsFileCmd = value;
        OnPropertyChanged("GraphicsFileCmd");
      }
    }

    public ICommand DatabaseFieldCmd
    {
      get
      {
        return _databaseFieldCmd;
      }
      set
      {
        _databaseFieldCmd = value;
        OnPropertyChanged("DatabaseFieldCmd");
      }
    }

    public ICommand BorderAllCmd
    {
      get
      {
        return _borderAllCmd;
      }
      set
      {
        _borderAllCmd = value;
        OnPropertyChanged("BorderAllCmd");
      }
    }

    public ICommand SpecialFontCmd
    {
      get
      {
        return _specialFontCmd;
      }
      set
      {
        _specialFontCmd = value;
        OnPropertyChanged("SpecialFontCmd");
      }
    }

    public ICommand StandardFontCmd
    {
      get
      {
        return _standardFontCmd;
      }
      set
      {
        _standardFontCmd = value;
        OnPropertyChanged("StandardFontCmd");
      }
    }

    /// <summary>
    /// Localized description of the selected field's type, set by FillTabPageField.
    /// </summary>
    public string InfoText
    {
      get
      {
        return _infoText;
      }
      set
      {
        _infoText = value;
        OnPropertyChanged("InfoText");
      }
    }

    /// <summary>
    /// Unlike the graphics, logo, chart and table radios, the text and field radios only store and
    /// notify; they do not change the selected field's type.
    /// </summary>
    public bool IsRadioTextChecked
    {
      get
      {
        return _isRadioTextChecked;
      }
      set
      {
        _isRadioTextChecked = value;
        OnPropertyChanged("IsRadioTextChecked");
      }
    }

    public bool IsRadioFieldChecked
    {
      get
      {
        return _isRadioFieldChecked;
      }
      set
      {
        _isRadioFieldChecked = value;
        OnPropertyChanged("IsRadioFieldChecked");
      }
    }

    /// <summary>
    /// Checking this radio converts the selected field to a graphics field. A false value, sent for
    /// the radio being cleared, returns early. FillTabPageField then refreshes the panel for the
    /// new type.
    /// </summary>
    public bool IsRadioGraphicsChecked
    {
      get
      {
        return _isRadioGraphicsChecked;
      }
      set
      {
        _isRadioGraphicsChecked = value;
        OnPropertyChanged("IsRadioGraphicsChecked");
        if (value != true)
          return;
        TReportField actualField1 = _designControl.ActualField;
        if (actualField1 == null)
          return;
        if (actualField1.Type != TReportFieldType.graphicsField)
        {
          actualField1.Type = TReportFieldType.graphicsField;
          FillTabPageField();
          IsDirty = true;
          _designControl.Invalidate();
        }
      }
    }

    public bool IsRadioLogoChecked
    {
      get
      {
        return _isRadioLogoChecked;
      }
      set
      {
        _isRadioLogoChecked = value;
        OnPropertyChanged("IsRadioLogoChecked");
        if (value != true)
          return;
        TReportField actualField1 = _designControl.ActualField;
        if (actualField1 == null)
          return;
        // Logo and chart fields share chartField and differ only by the marker text "LOGO", so the
        // field is rewritten when either the type or the marker is wrong.
        if (actualField1.Type != TReportFieldType.chartField || actualField1.Text != "LOGO")
        {
          actualField1.Type = TReportFieldType.chartField;
          actualField1.Text = "LOGO";
          FillTabPageField();
          IsDirty = true;
          _designControl.Invalidate();
        }
      }
    }

    public bool IsRadioChartChecked
    {
      get
      {
        return _isRadioChartChecked;
      }
      set
      {
        _isRadioChartChecked = value;
        OnPropertyChanged("IsRadioChartChecked");
        if (value != true)
          return;
        TReportField actualField1 = _designControl.ActualField;
        if (actualField1 == null)
          return;
        // The inverse of the logo test: a chartField that still carries "LOGO" becomes a plain
        // chart when its text is cleared.
        if (actualField1.Type != TReportFieldType.chartField || actualField1.Text == "LOGO")
        {
          actualField1.Type = TReportFieldType.chartField;
          actualField1.Text = string.Empty;
          FillTabPageField();
          IsDirty = true;
          _designControl.Invalidate();
        }
      }
    }

    public bool IsRadioTableChecked
    {
      get
      {
        return _isRadioTableChecked;
      }
      set
      {
        _isRadioTableChecked = value;
        OnPropertyChanged("IsRadioTableChecked");
        if (value != true)
          return;
        TReportField actualField1 = _designControl.ActualField;
        if (actualField1 == null)
          return;
        // Converts the selected field to a table field; FillTabPageField then loads TableArea and
        // TableType from it.
        if (actualField1.Type != TReportFieldType.tableField)
        {
          actualField1.Type = TReportFieldType.tableField;
          FillTabPageField();
          IsDirty = true;
          _designControl.Invalidate();
        }
      }
    }

    public string DatabaseFieldName
    {
      get
      {
        return _databaseFieldName;
      }
      set
      {
        _databaseFieldName = value;
        OnPropertyChanged("DatabaseFieldName");
      }
    }

    /// <summary>
    /// Writes through to the selected field only when the text differs. This way FillTabPageField
    /// can assign the field's own text back without marking the page dirty.
    /// </summary>
    public string StaticText
    {
      get
      {
        return _staticText;
      }
      set
      {
        _staticText = value;
        OnPropertyChanged("StaticText");
        TReportField actualField = _designControl.ActualField;
        if (actualField == null || actualField.Text.Equals(value))
          return;
        actualField.Text = value;
        IsDirty = true;
        _designControl.Invalidate();
      }
    }

    /// <summary>
    /// Stored as int. The selected field is updated only for the values 0 and 1; other values are
    /// still kept in _tableArea and notified. This setter requests no repaint.
    /// </summary>
    public TableArea TableArea
    {
      get
      {
        return (TableArea) _tableArea;
      }
      set
      {
        _tableArea = (int) value;
        OnPropertyChanged("TableArea");
        TReportField actualField = _designControl.ActualField;
        if (actualField == null || (actualField.TableArea == value || (int) value < 0 || (int) value > 1))
          return;
        actualField.TableArea = value;
        IsDirty = true;
      }
    }

    /// <summary>
    /// The accepted range is 0 through 6. For example, 7 is stored in _tableType and notified, but
    /// the field keeps its previous TableType.
    /// </summary>
    public int TableType
    {
      get
      {
        return _tableType;
      }
      set
      {
        _tableType = value;
        OnPropertyChanged("TableType");
        TReportField actualField = _designControl.ActualField;
        if (actualField == null || (actualField.TableType == value || value < 0 || value > 6))
          return;
        actualField.TableType = value;
        IsDirty = true;
      }
    }

    /// <summary>
    /// All four border setters follow one pattern: store and notify, then write to the selected
    /// field only if the value differs, repaint and mark dirty. Because FillTabPageField assigns
    /// these properties from the field itself, the inequality check keeps that sync from setting
    /// IsDirty.
    /// </summary>
    public int SelectedBorderLeft
    {
      get
      {
        return _selectedBorderLeft;
      }
      set
      {
        _selectedBorderLeft = value;
        OnPropertyChanged("SelectedBorderLeft");
        TReportField actualField = _designControl.ActualField;
        if (actualField == null || actualField.BorderLeft == value)
          return;
        actualField.BorderLeft = value;
        _designControl.Invalidate();
        IsDirty = true;
      }
    }

    public int SelectedBorderTop
    {
      get
      {
        return _selectedBorderTop;
      }
      set
      {
        _selectedBorderTop = value;
        OnPropertyChanged("SelectedBorderTop");
        TReportField actualField = _designControl.ActualField;
        if (actualField == null || actualField.BorderTop == value)
          return;
        actualField.BorderTop = value;
        _designControl.Invalidate();
        IsDirty = true;
      }
    }

    public int SelectedBorderRight
    {
      get
      {
        return _selectedBorderRight;
      }
      set
      {
        _selectedBorderRight = value;
        OnPropertyChanged("SelectedBorderRight");
        TReportField actualField = _designControl.ActualField;
        if (actualField == null || actualField.BorderRight == value)
          return;
        actualField.BorderRight = value;
        _designControl.Invalidate();
        IsDirty = true;
      }
    }

    public int SelectedBorderBottom
    {
      get
      {
        return _selectedBorderBottom;
      }
      set
      {
        _selectedBorderBottom = value;
        OnPropertyChanged("SelectedBorderBottom");
        TReportField actualField = _designControl.ActualField;
        if (actualField == null || actualField.BorderBottom == value)
          return;
        actualField.BorderBottom = value;
        _designControl.Invalidate();
        IsDirty = true;
      }
    }

    /// <summary>
    /// Follows the same pattern as the border setters, for the rounded-corner flag of the selected
    /// field.
    /// </summary>
    public bool IsRoundedRectangle
    {
      get
      {
        return _isRoundedRectangle;
      }
      set
      {
        _isRoundedRectangle = value;
        OnPropertyChanged("IsRoundedRectangle");
        TReportField actualField = _designControl.ActualField;
        if (actualField == null || actualField.RoundedRectangle == value)
          return;
        actualField.RoundedRectangle = value;
        _designControl.Invalidate();
        IsDirty = true;
      }
    }

    /// <summary>
    /// The int is the numeric value of TextDrawAlign and is cast in both directions, so a bound
    /// index must follow the order of the enum values.
    /// </summary>
    public int TextAlignment
    {
      get
      {
        return _textAlignment;
      }
      set
      {
        _textAlignment = value;
        OnPropertyChanged("TextAlignment");
        TReportField actualField = _designControl.ActualField;
        if (actualField == null || (int) actualField.Alignment == value)
          return;
        actualField.Alignment = (TextDrawAlign) value;
        _designControl.Invalidate();
        IsDirty = true;
      }
    }

    /// <summary>
    /// A false value, sent for the radio being cleared, is ignored. A true value switches the
    /// field's font type and calls FillTabPageField, which for barcode fonts also clears the
    /// borders and forces left alignment.
    /// </summary>
    public bool IsRadioStandardFontChecked
    {
      get
      {
        return _isRadioStandardFontChecked;
      }
      set
      {
        _isRadioStandardFontChecked = value;
        OnPropertyChanged("IsRadioStandardFontChecked");
        TReportField actualField = _designControl.ActualField;
        if (actualField == null || (!value || actualField.FontType == TReportFieldFont.standard))
          return;
        actualField.FontType = TReportFieldFont.standard;
        FillTabPageField();
        _designControl.Invalidate();
        IsDirty = true;
      }
    }

    public bool IsRadioSpecialFontChecked
    {
      get
      {
        return _isRadioSpecialFontChecked;
      }
      set
      {
        _isRadioSpecialFontChecked = value;
        OnPropertyChanged("IsRadioSpecialFontChecked");
        TReportField actualField = _designControl.ActualField;
        if (actualField == null || (!value || actualField.FontType == TReportFieldFont.special))
          return;
        actualField.FontType = TReportFieldFont.special;
        FillTabPageField();
        _designControl.Invalidate();
        IsDirty = true;
      }
    }

    public bool IsRadioBarcodeFontChecked
    {
      get
      {
        return _isRadioBarcodeFontChecked;
      }
      set
      {
        _isRadioBarcodeFontChecked = value;
        OnPropertyChanged("IsRadioBarcodeFontChecked");
        TReportField actualField = _designControl.ActualField;
        if (actualField == null || (!value || actualField.FontType == TReportFieldFont.barcode))
          return;
        actualField.FontType = TReportFieldFont.barcode;
        FillTabPageField();
        _designControl.Invalidate();
        IsDirty = true;
      }
    }

    /// <summary>
    /// Maps the stored WPF colour to its palette entry. If no entry matches, the first palette
    /// entry is returned, so the picker shows Colors[0] for a colour outside the palette.
    /// </summary>
    public ColorItem Color
    {
      get
      {
        for (int index = 0; index < Colors.Count; ++index)
        {
          if (_color == Colors[index].Color)
            return Colors[index];
        }
        return Colors[0];
      }
      set
      {
        // A value that is not in Colors leaves _color unchanged, and the code below then applies
        // that previous colour to the field.
        for (int index = 0; index < Colors.Count; ++index)
        {
          if (value.Color == Colors[index].Color)
          {
            _color = Colors[index].Color;
            break;
          }
        }
        OnPropertyChanged("Color");
        Log.Info("Color " + value.ToString());
        TReportField actualField = _designControl.ActualField;
        if (actualField == null)
          return;
        // TReportField holds a System.Drawing colour, so the WPF colour is copied channel by
        // channel. The field is updated only when the result differs from its current colour.
        System.Drawing.Color color = System.Drawing.Color.FromArgb(_color.A, _color.R, _color.G, _color.B);
        if (!(color != actualField.Color))
          return;
        actualField.Color = color;
        FillTabPageField();
        _designControl.Invalidate();
        IsDirty = true;
      }
    }

    /// <summary>
    /// Works like Color, but for the field's background colour, kept in _backColor.
    /// </summary>
    public ColorItem BackColor
    {
      get
      {
        for (int index = 0; index < Colors.Count; ++index)
        {
          if (_backColor == Colors[index].Color)
            return Colors[index];
        }
        return Colors[0];
      }
      set
      {
        for (int index = 0; index < Colors.Count; ++index)
        {
          if (value.Color == Colors[index].Color)
          {
            _backColor = Colors[index].Color;
            break;
          }
        }
        OnPropertyChanged("BackColor");
        Log.Info("BackColor " + value.ToString());
        TReportField actualField = _designControl.ActualField;
        if (actualField == null)
          return;
        System.Drawing.Color color = System.Drawing.Color.FromArgb(_backColor.A, _backColor.R, _backColor.G, _backColor.B);
        if (!(color != actualField.BackColor))
          return;
        actualField.BackColor = color;
        FillTabPageField();
        _designControl.Invalidate();
        IsDirty = true;
      }
    }

    public ObservableCollection<ColorItem> Colors { get; set; }

    /// <summary>
    /// Display text naming the report-wide font and size; ActivateWPF and StandardFont rebuild it.
    /// </summary>
    public string DefaultFont
    {
      get
      {
        return _defaultFont;
      }
      set
      {
        _defaultFont = value;
        OnPropertyChanged("DefaultFont");
      }
    }

    /// <summary>
    /// The host calls this with the target frame, the database and the template name as parameter.
    /// A non-string or empty parameter, or a template that ReadTemplate cannot load, is only
    /// logged; in those cases the frame is not navigated.
    /// </summary>
    public override void ActivateWPF(Frame frame, IDatabase database, object parameter = null)
    {
        // Scratch value that turns tenths into the display string, which the string setters then
        // parse back.
        double ssfooo;
      Demand.That<Frame>(frame, "frame").IsNotNull();
      Demand.That<IDatabase>(database, "database").IsNotNull();
      _database = database;
      _strTemplate = string.Empty;
      if (parameter is String)
        _strTemplate = parameter as String;
      if (_strTemplate.Length == 0)
      {
        Log.Debug(m => m("ReportDesignerViewModel::ActivateWPF: actual report template not defined"));
      }
      else
      {
        _report = new TReport(_database, _programtype);
        if (!  _report.ReadTemplate( _strTemplate, ReportType.PrintReport))
        {
          Log.Debug(m => m("ReportDesignerViewModel::ActivateWPF: report template not found"));
        }
        else
        {
          // Assigning through the property setters parses each value back into the report. This
          // round trip leaves the stored values unchanged and raises PropertyChanged for the bound
          // controls.
          Pages = _report.Pages;
          Zoom = _report.Zoom;
            ssfooo = _report.PageWidth / 10.0;
          PageWidth = ssfooo.ToString("F1");
            ssfooo = _report.PageHeight / 10.0;
          PageHeight = ssfooo.ToString("F1");
            ssfooo = _report.PageGrid / 10.0;
          GridSize = ssfooo.ToString("F1");
          // The undo history must exist before the call to OnReportTemplateChanged below. That
          // call adds the initial snapshot, which gives Undo a base state to return to.
          _listReportTemplates = new System.Collections.Generic.List<TReportFields>();
          _designControl.Database = database;
          _designControl.Report = _report;
          DefaultFont = localize["CurrentFont"] + ": " + _report.FontName + " " + _report.FontSize;
          OnReportTemplateChanged(this, EventArgs.Empty);
          // From here on, each ValueChanged of the field collection appends a snapshot to the undo
          // history.
          _report.ReportFields.ValueChanged += OnReportTemplateChanged;
          _designControl.FindTopLeftField();
          frame.Navigate(Page);
          OnPropertyChanged("trvDatenfelder");
          _isDirty = false;
        }
      }
    }

    /// <summary>
    /// Returns false to keep the page open, which happens when the user cancels the save prompt or
    /// when saving fails. Answering No discards the changes; Yes saves under the description stored
    /// for the template name.
    /// </summary>
    public override bool Deactivate()
    {
      if (IsDirty)
      {
        switch (ErrorBox.ShowYesNoCancel(localize.ResourceManager, 14001))
        {
          case WPFMessageBoxResult.No:
            break;
          case WPFMessageBoxResult.Yes:
            Obbera.DB.Report report = Obbera.DB.Report.ForProduct(_database, _programtype);
            if (_report.SaveTemplate(ReportType.PrintReport, report.GetDescription(_strTemplate)) == false)
            {
              ErrorBox.ShowInformation(localize.ResourceManager, 14004);
              return false;
            }
            IsDirty = false;
            break;
          default:
            return false;
        }
      }
      // The history is released when the page is left, so CanUndo returns false until the next
      // ActivateWPF creates a new list.
      if (_listReportTemplates != null)
      {
        _listReportTemplates.Clear();
        _listReportTemplates = null;
      }
      return true;
    }

    /// <summary>
    /// Assigns the backing fields directly, so no PropertyChanged is raised. The two font commands
    /// are created without a second delegate.
    /// </summary>
    private void CreateCommandProperties()
    {
      _saveCmd        = new RelayCommand(a => Save(),        b => CanSave());
      _backupAsCmd    = new RelayCommand(a => BackupAs(),    b => CanBackupAs());
      _restoreFromCmd = new RelayCommand(a => RestoreFrom(), b => CanRestoreFrom());
      _undoCmd        = new RelayCommand(a => Undo(),        b => CanUndo());
      _printCmd       = new RelayCommand(a => Print(),       b => CanPrint());
      _prevPageCmd    = new RelayCommand(a => PrevPage(),    b => CanPrevPage());
      _nextPageCmd    = new RelayCommand(a => NextPage(),    b => CanNextPage());
      _graphicsFileCmd = new RelayCommand(a => GraphicsFile(), b => CanGraphicsFile());
      _databaseFieldCmd = new RelayCommand(a => DatabaseField(), b => CanDatabaseField());
      _borderAllCmd   = new RelayCommand(a => BorderAll(),    b => CanBorderAll());
      _specialFontCmd = new RelayCommand(a => SpecialFont());
      _standardFontCmd = new RelayCommand(a => StandardFont());
    }

    /// <summary>
    /// Copies the state of the selected field into the panel properties. The radio and font setters
    /// it calls can call this method again, and _isInFillTabPageField makes such nested calls
    /// return at once. The flag must therefore be reset on every exit, including the early return
    /// when nothing is selected.
    /// </summary>
    private void FillTabPageField()
    {
      if (_isInFillTabPageField)
        return;

      _isInFillTabPageField = true;
      TReportField actualField = _designControl.ActualField;
      if (actualField == null)
      {
         _isInFillTabPageField = false;
         return;
      }

      // Only the properties that belong to the field's type are refreshed. A static field updates
      // StaticText and a table field updates TableArea and TableType, while the other
      // type-specific panel values keep whatever an earlier field set.
      switch (actualField.Type)
      {
      case TReportFieldType.staticField:
         InfoText = localize["Info.Static.Text"];
         IsRadioTextChecked = true;
         StaticText = actualField.Text;
         break;
      case TReportFieldType.dataField:
         InfoText = localize["Info.Data.Text"];
         IsRadioFieldChecked = true;
         DatabaseFieldName = actualField.LocalizedText;
         break;
      case TReportFieldType.graphicsField:
         InfoText = localize["Info.Graphics.Text"];
         IsRadioGraphicsChecked = true;
         break;
      case TReportFieldType.chartField:
         if (actualField.Text == "LOGO")
         {
            InfoText = localize["Info.Logo.Text"];
            IsRadioLogoChecked = true;
         }
         else
         {
            InfoText = localize["Info.Chart.Text"];
            IsRadioChartChecked = true;
         }
         break;
      case TReportFieldType.tableField:
         InfoText = localize["Info.Table.Text"];
         IsRadioTableChecked = true;
         TableArea = actualField.TableArea;
         TableType = actualField.TableType;
         break;
      }
      // The colours are written to the backing fields and announced directly, not through the
      // Color setters, so syncing the panel cannot write a colour back to the field.
      _color = System.Windows.Media.Color.FromArgb(actualField.Color.A, actualField.Color.R, actualField.Color.G, actualField.Color.B);
      _backColor = System.Windows.Media.Color.FromArgb(actualField.BackColor.A, actualField.BackColor.R, actualField.BackColor.G, actualField.BackColor.B);
      OnPropertyChanged("Color");
      OnPropertyChanged("BackColor");
      switch (actualField.FontType)
      {
      case TReportFieldFont.standard:
         IsRadioStandardFontChecked = true;
         break;
      case TReportFieldFont.special:
         IsRadioSpecialFontChecked = true;
         break;
      // Barcode fields are normalized here, before the border and alignment properties are read
      // below, so the panel shows the cleared borders and the left alignment.
      case TReportFieldFont.barcode:
         IsRadioBarcodeFontChecked = true;
         actualField.BorderLeft = 0;
         actualField.BorderTop = 0;
         actualField.BorderRight = 0;
         actualField.BorderBottom = 0;
         actualField.Alignment = TextDrawAlign.Left;
         break;
      }
      // The field already holds these values, so the setters' inequality checks leave it
      // untouched.
      TextAlignment = (int) actualField.Alignment;
      SelectedBorderLeft = actualField.BorderLeft;
      SelectedBorderTop = actualField.BorderTop;
      SelectedBorderBottom = actualField.BorderBottom;
      SelectedBorderRight = actualField.BorderRight;
      IsRoundedRectangle = actualField.RoundedRectangle;
      _isInFillTabPageField = false;
    }

    /// <summary>
    /// Module metadata for the host: this page is a child module listed under the localized
    /// settings category, with its own name, icon and index.
    /// </summary>
    public override bool IsChildModul()
    {
      return true;
    }

    public override string GetCategory()
    {
      return localize["Category.Settings.Text"];
    }

    public override string GetName()
    {
      return localize["Name.ReportDesigner.Text"];
    }

    public override ImageSource GetImageSource()
    {
      return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Reporting;component/images/ReportDesign32.png", UriKind.RelativeOrAbsolute));
    }

    public override int GetIndex()
    {
      return 9200;
    }

    /// <summary>
    /// Opens a font dialog filled with the selected field's font and writes the chosen font back to
    /// that field. Without a selection it does nothing.
    /// </summary>
    private void SpecialFont()
    {
      TReportField actualField = _designControl.ActualField;
      if (actualField == null)
        return;
      // FontStyle.Regular is zero, so assigning the first set flag and OR-ing the later ones
      // yields the full combination. For example, bold plus underline gives Bold | Underline.
      FontStyle fontStyle = FontStyle.Regular;
      bool flag = false;
      if (actualField.Bold)
      {
        fontStyle = FontStyle.Bold;
        flag = true;
      }
      if (actualField.Italics)
      {
        if (flag)
          fontStyle |= FontStyle.Italic;
        else
          fontStyle = FontStyle.Italic;
        flag = true;
      }
      if (actualField.Underline)
      {
        if (flag)
          fontStyle |= FontStyle.Underline;
        else
          fontStyle = FontStyle.Underline;
        flag = true;
      }
      if (actualField.Strikeout)
      {
        if (flag)
          fontStyle |= FontStyle.Strikeout;
        else
          fontStyle = FontStyle.Strikeout;
        flag = true;
      }
      Font font1 = new Font(actualField.FontName, (float) actualField.FontSize, fontStyle, GraphicsUnit.Point);
      System.Windows.Forms.FontDialog fontDialog = new System.Windows.Forms.FontDialog();
      fontDialog.Font = font1;
      if (fontDialog.ShowDialog() != DialogResult.OK)
        return;
      actualField.FontName = fontDialog.Font.Name;
      // SizeInPoints is a float, and adding 0.5 rounds it to whole points: 10.5 becomes 11 and
      // 10.4 becomes 10.
      actualField.FontSize = (int) ((double) fontDialog.Font.SizeInPoints + 0.5);
      actualField.Bold = fontDialog.Font.Bold;
      actualField.Italics = fontDialog.Font.Italic;
      actualField.Underline = fontDialog.Font.Underline;
      actualField.Strikeout = fontDialog.Font.Strikeout;
      IsDirty = true;
      _designControl.Invalidate();
    }

    /// <summary>
    /// Does the same dialog round trip as SpecialFont, but for the report-wide default font. It
    /// needs a loaded _report rather than a selection, and afterwards refreshes the DefaultFont
    /// label.
    /// </summary>
    private void StandardFont()
    {
      FontStyle fontStyle = FontStyle.Regular;
      bool flag = false;
      if (_report.Bold)
      {
        fontStyle = FontStyle.Bold;
        flag = true;
      }
      if (_report.Italics)
      {
        if (flag)
          fontStyle |= FontStyle.Italic;
        else
          fontStyle = FontStyle.Italic;
        flag = true;
      }
      if (_report.Underline)
      {
        if (flag)
          fontStyle |= FontStyle.Underline;
        else
          fontStyle = FontStyle.Underline;
        flag = true;
      }
      if (_report.Strikeout)
      {
        if (flag)
          fontStyle |= FontStyle.Strikeout;
        else
          fontStyle = FontStyle.Strikeout;
      }
      Font font1 = new Font(_report.FontName, (float) _report.FontSize, fontStyle, GraphicsUnit.Point);
      System.Windows.Forms.FontDialog fontDialog = new System.Windows.Forms.FontDialog();
      fontDialog.Font = font1;
      if (fontDialog.ShowDialog() != DialogResult.OK)
        return;
      _report.FontName = fontDialog.Font.Name;
      _report.FontSize = (int) ((double) fontDialog.Font.SizeInPoints + 0.5);
      _report.Bold = fontDialog.Font.Bold;
      _report.Italics = fontDialog.Font.Italic;
      _report.Underline = fontDialog.Font.Underline;
      _report.Strikeout = fontDialog.Font.Strikeout;
      DefaultFont = localize["CurrentFont"] + ": " + _report.FontName + " " + _report.FontSize;
      IsDirty = true;
      _designControl.Invalidate();
    }

    /// <summary>
    /// Appends a deep copy of every report field to the undo history, so later edits to the live
    /// fields cannot alter stored snapshots. At most 500 snapshots are kept; the 501st push drops
    /// the oldest one. Requires _listReportTemplates, which exists between ActivateWPF and
    /// Deactivate.
    /// </summary>
    private void OnReportTemplateChanged(object sender, EventArgs e)
    {
      TReportFields fields = new TReportFields();
      fields.AddRange(_report.ReportFields.Select(field => (TReportField) field.Clone()));
      _listReportTemplates.Add(fields);
      if (_listReportTemplates.Count > 500)
        _listReportTemplates.RemoveAt(0);
    }

    /// <summary>
    /// Saves under the description stored for the current template name, then clears IsDirty, which
    /// disables SaveCmd through CanSave.
    /// </summary>
    private void Save()
    {
      Obbera.DB.Report report = Obbera.DB.Report.ForProduct(_database, _programtype);
      _report.SaveTemplate(ReportType.PrintReport, report.GetDescription(_strTemplate));
      IsDirty = false;
    }

    private bool CanSave()
    {
      return IsDirty;
    }

    /// <summary>
    /// Shows the backup dialog until the user cancels, enters an empty name or a save is attempted.
    /// Backups are stored under keys "Backup.N" with the entered name as description. A new name
    /// gets the highest N plus one, so with Backup.1 and Backup.3 saved it becomes Backup.4.
    /// </summary>
    private void BackupAs()
    {
      BackupAsDialog backupAsDialog = new BackupAsDialog(Obbera.DB.Report.ForProduct(_database, _programtype));
      while (backupAsDialog.ShowDialog() == DialogResult.OK)
        {
            string text = backupAsDialog.TemplateName;
            if (text == string.Empty) { return; }
            int tempMax = 0;
            bool overwrite = false;
            bool askAgain = false;
            Obbera.DB.Report report = Obbera.DB.Report.ForProduct(_database, _programtype);
            FieldList savedTemplates = report.SavedTemplates();
            for (int index = 0; index < savedTemplates.Count; ++index)
            {
                // Each saved key is expected to be "Backup." followed by an integer;
                // Convert.ToInt32 throws on any other form.
                string Backupnr = savedTemplates.GetFieldName(index).Replace("Backup.", string.Empty);
                int intBackupnr = Convert.ToInt32(Backupnr);
                
                if (intBackupnr > tempMax)
                    tempMax = intBackupnr;
                
                if (text == savedTemplates.GetField(index))
                {
                    // Declining the overwrite sets askAgain, which continues the loop and shows
                    // the dialog again for another name.
                    if (ErrorBox.ShowYesNo(localize.ResourceManager, 14005) != WPFMessageBoxResult.Yes)
                        askAgain = true;
                    else
                    {
                        // An overwrite reuses the number of the matching key, so the increment
                        // below is skipped.
                        tempMax = intBackupnr;
                        overwrite = true;
                    }

                    break;
                }
            }
            if (askAgain)
                continue;
            if (!overwrite)
                tempMax++;
            // The confirmation message is shown only when SaveTemplateAs reports success; either
            // way the method returns after this attempt.
            if (_report.SaveTemplateAs("Backup." + tempMax.ToString(), text, ReportType.PrintReport))
                ErrorBox.ShowInformation(localize.ResourceManager, 14006, text);
            return;
        }
    }

    private static bool CanBackupAs()
    {
      return true;
    }

    /// <summary>
    /// Finds the key of the chosen backup by its description, reads it into the current report,
    /// reselects a field and repaints, and sets IsDirty. If no saved description matches, the
    /// report is left untouched.
    /// </summary>
    private void RestoreFrom()
    {
      RestoreFromDialog restoreFromDialog = new RestoreFromDialog(Obbera.DB.Report.ForProduct(_database, _programtype));
      if (restoreFromDialog.ShowDialog() != DialogResult.OK)
        return;
      string text = restoreFromDialog.TemplateName;
      if (text == string.Empty)
        return;
      Obbera.DB.Report report = Obbera.DB.Report.ForProduct(_database, _programtype);
      FieldList savedTemplates = report.SavedTemplates();
      for (int index = 0; index < savedTemplates.Count; ++index)
      {
        if (text == savedTemplates.GetField(index))
        {
          string fieldName = savedTemplates.GetFieldName(index);
          _report.ReadTemplateFrom(fieldName, _strTemplate, ReportType.PrintReport);
          _designControl.FindTopLeftField();
          _designControl.Invalidate();
          IsDirty = true;
          break;
        }
      }
    }

    private static bool CanRestoreFrom()
    {
      return true;
    }

    /// <summary>
    /// The last snapshot mirrors the current state, so undo restores the snapshot before it and
    /// then drops the last one. For example, with 3 snapshots index becomes 2, entry 1 is cloned
    /// into the report and entry 2 is removed. With one snapshot or none, nothing happens.
    /// </summary>
    private void Undo()
    {
      int index = _listReportTemplates.Count;
      if (index <= 1)
        return;
      --index;
      _report.ReportFields.Clear();
      // Cloning again leaves the stored snapshot unchanged, so it can serve as the base for a
      // later undo.
      foreach (TReportField templateField in _listReportTemplates[index-1])
        _report.ReportFields.Add((TReportField) templateField.Clone());
      _listReportTemplates.RemoveAt(index);
      _designControl.Invalidate();
    }

    /// <summary>
    /// Checks only that a history exists; an empty or single-entry history is handled inside Undo.
    /// </summary>
    private bool CanUndo()
    {
      if (_listReportTemplates == null)
        return false;
      return true;
    }

    private void Print()
    {
      _report.PrintTemplate();
    }

    private static bool CanPrint()
    {
      return true;
    }

    /// <summary>
    /// Pages are numbered from 1. Changing the page clears the selection, so no field from the
    /// previous page stays selected.
    /// </summary>
    private void PrevPage()
    {
      if (_report.ActualPage <= 1)
        return;
      _report.ActualPage = _report.ActualPage - 1;
      _designControl.ActualField = null;
      _designControl.Invalidate();
    }

    private bool CanPrevPage()
    {
      if (_report == null)
        return false;

      return _report.ActualPage > 1;
    }

    /// <summary>
    /// Stops at _report.Pages; CanNextPage applies the same bound to enable the command.
    /// </summary>
    private void NextPage()
    {
      if (_report.ActualPage >= _report.Pages)
        return;
      _report.ActualPage = _report.ActualPage + 1;
      _designControl.ActualField = null;
      _designControl.Invalidate();
    }

    private bool CanNextPage()
    {
      if (_report == null)
        return false;
      return _report.ActualPage < _report.Pages;
    }

    /// <summary>
    /// Loads an image chosen by the user into the selected field. Images wider or taller than 250
    /// pixels are rejected. Any failure to load the file, such as an unreadable format, shows a
    /// message instead of throwing.
    /// </summary>
    private void GraphicsFile()
    {
      TReportField actualField = _designControl.ActualField;
      if (actualField == null)
        return;
      OpenFileDialog openFileDialog = new OpenFileDialog();
      openFileDialog.CheckFileExists = true;
      openFileDialog.Filter = localize["Images"] + "|*.bmp;*.gif;*.jpg;*.tif;*.png|" + localize["AllFiles"] + "|*.*";
      bool? nullable = openFileDialog.ShowDialog();
      // ShowDialog returns a nullable bool; any result other than true, including null, is treated
      // as cancel.
      if (!(nullable == true))
        return;
      try
      {
        Bitmap bitmap = new Bitmap(openFileDialog.FileName);
        if (bitmap.Width > 250 || bitmap.Height > 250)
        {
          ErrorBox.ShowError(localize.ResourceManager, 14015);
        }
        else
        {
          actualField.Bitmap = bitmap;
          _designControl.Invalidate();
          IsDirty = true;
        }
      }
      catch
      {
        ErrorBox.ShowError(localize.ResourceManager, 14002);
      }
    }

    private bool CanGraphicsFile()
    {
      return true;
    }

    /// <summary>
    /// Lets the user pick a data field for the selection, with the dialog starting on the field's
    /// current text. The field changes only on OK with a different international name; that change
    /// also sets the localized text shown in DatabaseFieldName.
    /// </summary>
    private void DatabaseField()
    {
      TReportField actualField1 = _designControl.ActualField;
      if (actualField1 == null)
        return;
      DataFieldsDialog dataFieldsDialog = new DataFieldsDialog(_programtype, _report.DataFields, _archiveExplorer.PcExplorer.ObberaFrameworkArchiveTree.Description)
      {
        ActualField = actualField1.Text
      };
      if (dataFieldsDialog.ShowDialog() != DialogResult.OK || actualField1.Text == dataFieldsDialog.InternationalName)
        return;
      actualField1.Text = dataFieldsDialog.InternationalName;
      actualField1.LocalizedText = dataFieldsDialog.LocalizedName;
      DatabaseFieldName = actualField1.LocalizedText;
      _designControl.Invalidate();
      IsDirty = true;
    }

    private void trvDatenfelderInit()
    {
    }

    private void trvDatenfelderInitOldSchool()
    {
      RDDatenfelderInit RDDFInit = new RDDatenfelderInit();
      List<trvRDFCategory> itemsDatenFelderNew = RDDFInit.GetObjCategory();
      _trvDatenfelderOldSchool = itemsDatenFelderNew;
    }

    private void trvDatenfelderInitOldSchoolClone()
    {
    }

    private bool CanDatabaseField()
    {
      return true;
    }

    /// <summary>
    /// Sets all four borders to 1, then lets FillTabPageField pull those values into the border
    /// properties.
    /// </summary>
    private void BorderAll()
    {
      TReportField actualField = _designControl.ActualField;
      if (actualField == null)
        return;
      actualField.BorderLeft = 1;
      actualField.BorderTop = 1;
      actualField.BorderRight = 1;
      actualField.BorderBottom = 1;
      FillTabPageField();
      _designControl.Invalidate();
      IsDirty = true;
    }

    private bool CanBorderAll()
    {
      return true;
    }

    /// <summary>
    /// Called when the user draws a new field. The rectangle from the control becomes a field on
    /// the current page, and that field is selected and shown in the panel.
    /// </summary>
    private void OnFieldAdded(object sender, TFieldAddedEventArgs e)
    {
      Rectangle bounds = e.Bounds;
      TReportField tReportField = _report.ReportFields.Add(_report.ActualPage, bounds.X, bounds.Y, bounds.Width, bounds.Height);
      tReportField.Page = _report.ActualPage;
      _designControl.ActualField = tReportField;
      IsDirty = true;
      FillTabPageField();
    }

    /// <summary>
    /// Records a snapshot after a deletion so the deletion can be undone.
    /// </summary>
    private void OnFieldDeleted(object sender, TFieldDeletedEventArgs e)
    {
      IsDirty = true;
      FillTabPageField();
      OnReportTemplateChanged(this, EventArgs.Empty);
    }

    private void OnActualFieldChanged(object sender, TActualFieldChangedEventArgs e)
    {
      FillTabPageField();
    }

    /// <summary>
    /// Moving a field marks the page dirty but records no undo snapshot.
    /// </summary>
    private void OnFieldMoved(object sender, EventArgs e)
    {
      IsDirty = true;
    }

    /// <summary>
    /// Accepts drags that carry text, as a copy, and refuses everything else, so OnDragDrop
    /// receives text or nothing.
    /// </summary>
    private void OnDragEnter(object sender, System.Windows.Forms.DragEventArgs e)
    {
      if (e.Data.GetDataPresent(System.Windows.DataFormats.Text))
      {
        e.Effect = DragDropEffects.Copy;
      }
      else
      {
        e.Effect = DragDropEffects.None;
      }
    }

    /// <summary>
    /// Creates a field where text is dropped on the design control; the dropped text decides what
    /// kind of field is created.
    /// </summary>
    private void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
    {
        int tempY;
        if (e.Data.GetDataPresent(System.Windows.DataFormats.Text))
        {
            int tempx, isx;
            int imx, imy;
            // Drop coordinates arrive in screen pixels and are first converted to client pixels.
            Point client = _designControl.PointToClient(new Point(e.X, e.Y));
            tempx = client.X;
            tempY = client.Y;
            
            // Client pixels become report units: subtract the border, scale by 1000 / (3 * Zoom)
            // and add the offset. For example, with X 160, border 10, zoom 100 and offset 0, the
            // result is (150 * 1000) / 300 = 500. Integer division truncates the result.
            isx = tempx;
            isx -= _designControl.m_iBorderLeft;
            isx *= 1000;
            isx /= 3 * _report.Zoom;
            isx += _designControl.m_iOffsetX;
            imx = isx;
            
            isx = tempY;
            isx -= _designControl.m_iBorderTop;
            isx *= 1000;
            isx /= 3 * _report.Zoom;
            isx += _designControl.m_iOffsetY;
            imy = isx;
            
            
            Point point = new Point(imx, imy);
            string droppedValue = (string)e.Data.GetData(System.Windows.DataFormats.Text, true);
            // Matching ignores case, but the default branch stores the text with its original
            // casing.
            switch (droppedValue.ToLower())
            {
                // A barcode drop creates no field; only the final repaint runs.
                case "navbarcode":
                    break;
                case "navtextfeld":
                    _designControl.ActualField = _report.ReportFields.Add(_report.ActualPage, point.X, point.Y, 300, 050);
                    _designControl.ActualField.Type = TReportFieldType.staticField;
                    _designControl.ActualField.Page = _report.ActualPage;
                    IsDirty = true;
                    FillTabPageField();
                    break;
                case "navtextblock":
                    _designControl.ActualField = _report.ReportFields.Add(_report.ActualPage, point.X, point.Y, 300, 050);
                    _designControl.ActualField.Type = TReportFieldType.dataField;
                    _designControl.ActualField.Page = _report.ActualPage;
                    // Opens the data field dialog at once so the new field can be bound. If the
                    // dialog is cancelled, the text stays as Add created it.
                    DatabaseField();
                    IsDirty = true;
                    FillTabPageField();
                    break;
                case "navgrafik":
                    _designControl.ActualField = _report.ReportFields.Add(_report.ActualPage, point.X, point.Y, 100, 100);
                    _designControl.ActualField.Type = TReportFieldType.graphicsField;
                    _designControl.ActualField.Page = _report.ActualPage;
                    // Opens the image picker at once. If it is cancelled or the image is rejected,
                    // the graphics field stays without a bitmap.
                    GraphicsFile();
                    IsDirty = true;
                    FillTabPageField();
                    break;
                case "navgrid":
                    _designControl.ActualField = _report.ReportFields.Add(_report.ActualPage, point.X, point.Y, 300, 200);
                    _designControl.ActualField.Type = TReportFieldType.tableField;
                    _designControl.ActualField.Page = _report.ActualPage;
                    IsDirty = true;
                    FillTabPageField();
                    break;
                // Any other text is taken as a data field name of the form type.parameter. For
                // example, "order.date" sets DescType to "order" and DescParameter to "date".
                default:
                    _designControl.ActualField = _report.ReportFields.Add(_report.ActualPage, point.X, point.Y, 300, 050);
                    _designControl.ActualField.Type = TReportFieldType.dataField;
                    _designControl.ActualField.Page = _report.ActualPage;

                    try
                    {
                        // Without a dot, array[1] throws and the exception is swallowed. DescType
                        // has already received the whole text, and DescParameter keeps its
                        // previous value.
                        string[] array = droppedValue.Split(new char[] { '.' });
                        _designControl.ActualField.DescType      = array[0];
                        _designControl.ActualField.DescParameter = array[1];
                    }
                    catch (Exception)
                    {
                    }
                  
                    _designControl.ActualField.Text          = droppedValue;
                    _designControl.ActualField.LocalizedText = droppedValue;
                    DatabaseFieldName = _designControl.ActualField.LocalizedText;
                    _designControl.Invalidate();
                    IsDirty = true;
                    FillTabPageField();
                    break;
            }
        }
        // Repaints even when the drop carried no text.
        _designControl.Invalidate();
    }

    static readonly ILog Log = LogManager.GetCurrentClassLogger();

    #region Fields
    private readonly IArchiveExplorer _archiveExplorer;
    private readonly ProgramType      _programtype;
    private TReport _reportpriv;
    /// <summary>
    /// Undo history of cloned field lists, newest last; null before ActivateWPF and after
    /// Deactivate.
    /// </summary>
    private List<TReportFields> _listReportTemplates;
    private readonly TDesignControl _designControl;
    private IDatabase _database;
    private bool _isDirty;
    private string  _strTemplatePriv;
    /// <summary>
    /// Re-entrance guard for FillTabPageField, set for the duration of one sync.
    /// </summary>
    private bool _isInFillTabPageField;
    private List<trvRDFCategory> _trvDatenfelder;
    private List<trvRDFCategory> _trvDatenfelderOldSchool;
    private ICommand _saveCmd;
    private ICommand _backupAsCmd;
    private ICommand _restoreFromCmd;
    private ICommand _undoCmd;
    private ICommand _printCmd;
    private ICommand _prevPageCmd;
    private ICommand _nextPageCmd;
    private ICommand _graphicsFileCmd;
    private ICommand _databaseFieldCmd;
    private ICommand _borderAllCmd;
    private ICommand _specialFontCmd;
    private ICommand _standardFontCmd;
    private string _infoText;
    private bool _isRadioTextChecked;
    private bool _isRadioFieldChecked;
    private bool _isRadioGraphicsChecked;
    private bool _isRadioLogoChecked;
    private bool _isRadioChartChecked;
    private bool _isRadioTableChecked;
    private string _databaseFieldName;
    private string _staticText;
    /// <summary>
    /// Stored as int and cast to TableArea by the property.
    /// </summary>
    private int _tableArea;
    private int _tableType;
    private int _selectedBorderLeft;
    private int _selectedBorderTop;
    private int _selectedBorderRight;
    private int _selectedBorderBottom;
    private bool _isRoundedRectangle;
    private int _textAlignment;
    private bool _isRadioStandardFontChecked;
    private bool _isRadioSpecialFontChecked;
    private bool _isRadioBarcodeFontChecked;
    /// <summary>
    /// Selected colours kept as WPF colours for the picker and converted to System.Drawing colours
    /// when applied to the field.
    /// </summary>
    private System.Windows.Media.Color _color;
    private System.Windows.Media.Color _backColor;
    private string _defaultFont;
    #endregion
  }
}
