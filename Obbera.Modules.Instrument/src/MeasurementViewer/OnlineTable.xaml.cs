/*
 * Code-behind for the measurement table. On load it hooks grid mouse events and builds columns
 * from the header list of the OnlineTableViewModel in the grid's DataContext, rebuilding them
 * whenever that list changes. On unload it removes those handlers. A double click shows the view
 * model's comment editor for the current value in a popup. Load and right-click attach view models
 * to the computed-channel dialogs. In editable mode the grid is scrolled to the last record as
 * records arrive.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Input;
    using Infragistics.Windows.DataPresenter.Events;
    using Obbera.Modules.Instrument.MeasurementViewer.Table.ComputedChannel;
    using GalteDor;
    using Infragistics.Windows.DataPresenter;

    /// <summary>
    /// Interaction logic for OnlineTable.xaml
    /// </summary>
    public partial class OnlineTable
    {
        public OnlineTable()
        {
            InitializeComponent();
            ComputedChannelDialog.PopupAnimation = PopupAnimation.Scroll;
            DeleteComputedChannelDialog.PopupAnimation = PopupAnimation.Fade;
        }

        private void OnlineTableOnLoaded(object sender, RoutedEventArgs e)
        {
            MeasurementsGrid.MouseRightButtonUp += OnMeasurementsGridMouseRightButtonUp;
            MeasurementsGrid.MouseDoubleClick += OnMeasurementsGridMouseDoubleClick;

            var model = (MeasurementsGrid.DataContext as OnlineTableViewModel);
            // Scrolling to the last record is hooked only when the view model is not read-only.
            if (null != model && model.NotReadonlyMode)
            {
                MeasurementsGrid.InitializeRecord += MeasurementsGridInitializeRecord;
            }
            if (null != model)
            {
                model.HeadersData.CollectionChanged += OnHeadersDataChanged;
                CreateColumns(model.HeadersData);
            }
            // the New/Change/Delete computed channel buttons open these dialogs, before any right-click
            OnMeasurementsGridMouseRightButtonUp(sender, null);
        }

        private void OnlineTableUnloaded(object sender, RoutedEventArgs e)
        {
            MeasurementsGrid.MouseRightButtonUp -= OnMeasurementsGridMouseRightButtonUp;
            MeasurementsGrid.MouseDoubleClick -= OnMeasurementsGridMouseDoubleClick;
            // Removing a handler that was never added, as in read-only mode, does nothing.
            MeasurementsGrid.InitializeRecord -= MeasurementsGridInitializeRecord;
            var model = (MeasurementsGrid.DataContext as OnlineTableViewModel);
            if (null != model)
            {
                model.HeadersData.CollectionChanged -= OnHeadersDataChanged;
            }
        }

        #region Columns

        private void OnHeadersDataChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The sender is the header collection itself, and every change rebuilds all columns
            // from scratch.
            CreateColumns((IList<string>)sender);
        }

        // A row (MeasureDataModel) offers its values through its indexer only: one column per
        // header, showing the value at the header's index.
        private void CreateColumns(IList<string> headers)
        {
            MeasurementsGrid.AutoGenerateColumns = false;
            MeasurementsGrid.Columns.Clear();
            for (int i = 0; i < headers.Count; i++)
            {
                // For example the third header gets the binding "[2].Value", which reads row[2];
                // with one prepended timestamp, that is the row's second stored value.
                MeasurementsGrid.Columns.Add(new DataGridTextColumn { Header = headers[i], Binding = new Binding("[" + i + "].Value"), IsReadOnly = true });
            }
        }

        #endregion

        #region Comment a measure value

        // A double click on a value opens the view model's comment editor for it.
        private void OnMeasurementsGridMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var viewModel = this.DataContext as OnlineTableViewModel;
            var row = MeasurementsGrid.CurrentItem as MeasureDataModel;
            if (viewModel == null || row == null || MeasurementsGrid.CurrentColumn == null)
            {
                return;
            }
            // The column's position is used as the value index, matching the bindings from
            // CreateColumns, and the value is wrapped in a Cell for the shared CommentEditor.
            var cell = new Cell(new Record(row), row[MeasurementsGrid.Columns.IndexOf(MeasurementsGrid.CurrentColumn)]);
            var editor = viewModel.CellEditor.RequestForEditor(new RequestAdorningEditorRoutedEventArgs(cell));
            if (editor != null)
            {
                CommentDialog.Child = editor;
                CommentDialog.IsOpen = true;
                // The popup follows the editor's visibility, so it closes when the editor
                // collapses itself.
                editor.IsVisibleChanged += (s, args) => CommentDialog.IsOpen = editor.IsVisible;
            }
        }

        #endregion

        #region Choose computed channel

        /// <summary>
        /// Also called from OnlineTableOnLoaded with a null event argument, which this method never
        /// reads.
        /// </summary>
        private void OnMeasurementsGridMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var viewModel = this.DataContext as OnlineTableViewModel;
            if(viewModel != null)
            {
                // Each dialog view model is created only when its dialog has none yet, and it is
                // also stored on the table view model.
                if(!(ComputedChannelDialog.DataContext is FormulaEditorViewModel))
                {
                    viewModel.EditorViewModel = new FormulaEditorViewModel(viewModel.Channels, viewModel.CurrentProtocol, viewModel.Database);
                    ComputedChannelDialog.DataContext = viewModel.EditorViewModel;
                }

                if (!(DeleteComputedChannelDialog.DataContext is DeleteDialogViewModel))
                {
                    viewModel.DeleteViewModel = new DeleteDialogViewModel(viewModel.Channels, viewModel.CurrentProtocol);
                    DeleteComputedChannelDialog.DataContext = viewModel.DeleteViewModel;
                }
            }            
        }

        #endregion

        #region Move to last record

        /// <summary>
        /// Runs for each record the grid initialises, so newly added rows stay in view.
        /// </summary>
        private void MeasurementsGridInitializeRecord(object sender, InitializeRecordEventArgs e)
        {
            //Obbera_524.Scrollen auf letzten Datensatz
            MeasurementsGrid.ShowLastRecord();
        }

        #endregion
    }
}
