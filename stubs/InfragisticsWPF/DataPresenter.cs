// Stand-in for the Infragistics WPF DataPresenter (XamDataGrid and its field, record, cell and summary
// types); the real library isn't available here. The grid is a WPF DataGrid: DataSource feeds the rows,
// auto-generated columns become the Fields of one FieldLayout, and each loaded row raises InitializeRecord.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Infragistics.Windows.DataPresenter.Events;

[assembly: XmlnsDefinition("http://infragistics.com/DataPresenter", "Infragistics.Windows.DataPresenter")]
[assembly: XmlnsDefinition("http://infragistics.com/DockManager", "Infragistics.Windows.DockManager")]

namespace Infragistics.Windows.DataPresenter
{
    public enum GroupByAreaLocation { None }

    public class FieldLayoutSettings
    {
        public FieldLayoutSettings()
        {
            AutoGenerateFields = true;
        }

        public bool AutoGenerateFields { get; set; }
        public bool HighlightAlternateRecords { get; set; }
    }

    public class Field
    {
        private string _label;
        internal object Column;

        public string Name { get; set; }

        public string Label
        {
            get { return _label; }
            set
            {
                _label = value;
                var column = Column as DataGridColumn;
                if (column != null)
                    column.Header = value;
            }
        }
    }

    public class FieldLayout
    {
        public FieldLayout()
        {
            Fields = new Collection<Field>();
        }

        public Collection<Field> Fields { get; private set; }
    }

    public class Record
    {
        internal object Row;
        private bool _isActive;
        private bool _isSelected;

        public Record(object dataItem)
        {
            DataItem = dataItem;
        }

        public object DataItem { get; private set; }

        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                if (value && Row != null)
                    ((DataGridRow)Row).Focus();
            }
        }

        public bool IsSelected
        {
            get { return Row != null ? ((DataGridRow)Row).IsSelected : _isSelected; }
            set
            {
                _isSelected = value;
                if (Row != null)
                    ((DataGridRow)Row).IsSelected = value;
            }
        }
    }

    public class Cell
    {
        public Cell(Record record, object value)
        {
            Record = record;
            Value = value;
        }

        public Record Record { get; private set; }
        public object Value { get; set; }
        public bool IsActive { get; set; }
        public bool IsSelected { get; set; }
    }

    public class SummaryResult
    {
    }

    public abstract class SummaryCalculator
    {
        public abstract string Name { get; }
        public abstract string Description { get; }
        public abstract bool IsCalculationAffectedBySort { get; }
        public abstract bool CanProcessDataType(Type dataType);
        public abstract void BeginCalculation(SummaryResult summaryResult);
        public abstract void Aggregate(object dataValue, SummaryResult summaryResult, Record record);
        public abstract object EndCalculation(SummaryResult summaryResult);

        public virtual string ApplyDefaultFormat(object summaryResultValue, SummaryResult context)
        {
            return Convert.ToString(summaryResultValue);
        }
    }

    public class XamDataGrid : DataGrid
    {
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(IEnumerable), typeof(XamDataGrid),
            new FrameworkPropertyMetadata(null, (d, e) => ((XamDataGrid)d).ItemsSource = (IEnumerable)e.NewValue));

        /// <summary>
        /// The theme name is only stored and nothing here reads it, so setting it changes no look,
        /// unlike the library, which applies the named theme.
        /// </summary>
        public static readonly DependencyProperty ThemeProperty = DependencyProperty.Register("Theme", typeof(string), typeof(XamDataGrid));

        public static readonly DependencyProperty GroupByAreaLocationProperty = DependencyProperty.Register("GroupByAreaLocation", typeof(GroupByAreaLocation), typeof(XamDataGrid));

        private FieldLayoutSettings _fieldLayoutSettings = new FieldLayoutSettings();

        public XamDataGrid()
        {
            FieldLayouts = new ObservableCollection<FieldLayout> { new FieldLayout() };
        }

        public event EventHandler<InitializeRecordEventArgs> InitializeRecord;

        public event EventHandler<CellUpdatedEventArgs> CellUpdated;

        public IEnumerable DataSource
        {
            get { return (IEnumerable)GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public string Theme
        {
            get { return (string)GetValue(ThemeProperty); }
            set { SetValue(ThemeProperty, value); }
        }

        public GroupByAreaLocation GroupByAreaLocation
        {
            get { return (GroupByAreaLocation)GetValue(GroupByAreaLocationProperty); }
            set { SetValue(GroupByAreaLocationProperty, value); }
        }

        public FieldLayoutSettings FieldLayoutSettings
        {
            get { return _fieldLayoutSettings; }
            set
            {
                _fieldLayoutSettings = value;
                AutoGenerateColumns = value.AutoGenerateFields;
                AlternationCount = value.HighlightAlternateRecords ? 2 : 0;
            }
        }

        public ObservableCollection<FieldLayout> FieldLayouts { get; private set; }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            FieldLayouts[0].Fields.Clear();
            base.OnItemsSourceChanged(oldValue, newValue);
        }

        protected override void OnAutoGeneratingColumn(DataGridAutoGeneratingColumnEventArgs e)
        {
            base.OnAutoGeneratingColumn(e);
            if (!e.Cancel)
                FieldLayouts[0].Fields.Add(new Field { Name = e.PropertyName, Label = e.PropertyName, Column = e.Column });
        }

        protected override void OnLoadingRow(DataGridRowEventArgs e)
        {
            base.OnLoadingRow(e);
            var handler = InitializeRecord;
            if (handler != null)
                handler(this, new InitializeRecordEventArgs(new Record(e.Row.Item) { Row = e.Row }));
        }

        protected override void OnCellEditEnding(DataGridCellEditEndingEventArgs e)
        {
            base.OnCellEditEnding(e);
            var handler = CellUpdated;
            // Raised as the edit ends, before the row's item takes the new value, and Cell.Value
            // is the edited text as a string, or null for any editor that is not a TextBox; the
            // library's event follows the update and gives the cell's stored value.
            if (handler != null && e.EditAction == DataGridEditAction.Commit)
                handler(this, new CellUpdatedEventArgs(new Cell(new Record(e.Row.Item) { Row = e.Row }, e.EditingElement is TextBox ? ((TextBox)e.EditingElement).Text : null)));
        }
    }
}

namespace Infragistics.Windows.DataPresenter.Events
{
    public class InitializeRecordEventArgs : EventArgs
    {
        public InitializeRecordEventArgs(Record record)
        {
            Record = record;
        }

        public Record Record { get; private set; }
    }

    public class CellUpdatedEventArgs : EventArgs
    {
        public CellUpdatedEventArgs(Cell cell)
        {
            Cell = cell;
        }

        public Cell Cell { get; private set; }
    }
}

namespace Infragistics.Windows.DataPresenter.Resources
{
    public static class Customizer
    {
        private static readonly System.Collections.Generic.Dictionary<string, string> Strings = new System.Collections.Generic.Dictionary<string, string>();

        public static void SetCustomizedString(string name, string text)
        {
            Strings[name] = text;
        }
    }
}
