namespace Obbera.Modules.Instrument.MeasurementViewer
{
    using System.Windows;
    using System.Windows.Controls.Primitives;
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

            var model = (MeasurementsGrid.DataContext as OnlineTableViewModel);
            if (null != model && model.NotReadonlyMode)
            {
                MeasurementsGrid.InitializeRecord += MeasurementsGridInitializeRecord;
            }
        }

        private void OnlineTableUnloaded(object sender, RoutedEventArgs e)
        {
            MeasurementsGrid.MouseRightButtonUp -= OnMeasurementsGridMouseRightButtonUp;
            MeasurementsGrid.InitializeRecord -= MeasurementsGridInitializeRecord;
        }

        #region Choose computed channel

        private void OnMeasurementsGridMouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var viewModel = this.DataContext as OnlineTableViewModel;
            if(viewModel != null)
            {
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

        private void MeasurementsGridInitializeRecord(object sender, InitializeRecordEventArgs e)
        {
            //Obbera_524.Scrollen auf letzten Datensatz
            MeasurementsGrid.ShowLastRecord();
        }

        #endregion
    }
}
