/*
 * Popup editor for commenting a measure value. It starts hidden and becomes visible when
 * SetContext gives it a comment view model. It focuses its text box whenever it turns visible.
 * RemoveContextAndRetire drops the model, collapses the editor and clears the active and selected
 * state on the adorned cell and its record.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{
    using System.Windows;
    using System.Windows.Controls;
    using Infragistics.Windows.DataPresenter;

    public partial class AdornerMeasureValue
    {
        public AdornerMeasureValue()
        {
            InitializeComponent();
            Visibility = Visibility.Hidden;
            IsVisibleChanged += OnVisibleChanged;
        }

        public Cell AdornedCell { private get; set; }

        private void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue.Equals(true))
            {
                // Focusing on the visibility change puts typing straight into the comment field
                // each time the editor appears.
                text.Focus();
            }
        }

        public void SetContext(CommentEditorViewModel model)
        {
            DataContext = model;
            Visibility = Visibility.Visible;
        }

        public void RemoveContextAndRetire()
        {
            DataContext = null;
            Visibility = Visibility.Collapsed;
            if (null != AdornedCell)
            {
                AdornedCell.Record.IsActive = false;
                AdornedCell.Record.IsSelected = false;
                AdornedCell.IsActive = false;
                AdornedCell.IsSelected = false;
            }
        }
    }
}
