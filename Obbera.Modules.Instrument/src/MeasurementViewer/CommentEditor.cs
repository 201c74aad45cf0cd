/*
 * Decides whether a grid cell gets a comment editor and hands one out. RequestForEditor returns
 * null unless the cell value is a MeasureValueViewModel that is not a date/time column value and
 * that is also ICommentable. One AdornerMeasureValue is created on the first successful request
 * and reused after that. Each request points it at the new cell and gives it a fresh
 * CommentEditorViewModel whose close action is the editor's RemoveContextAndRetire.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using Infragistics.Windows.Editors;
    using GalteDor;
    using Obbera.BusinessObjects.Measurement.Interfaces;
    using Obbera.Modules.Interfaces;

    /// <summary>
    /// This Provider connects the datagrid with the Editor control
    /// </summary>
    public class CommentEditor : ICellEditorProvider
    {
        private readonly LocalizerClass _localize;
        private AdornerMeasureValue _editor;

        public CommentEditor(LocalizerClass localize)
        {
            _localize = localize;
        }
        public Control RequestForEditor(RequestAdorningEditorRoutedEventArgs args)
        {
            ICommentable commentableValue = args.AdornedCell.Value as ICommentable;

            if (IsDateTimeColumnValue(args))
            {
                return null;
            }            
            if (commentableValue == null)
            {
                return null;
            }
            if (_editor == null)
            {
                _editor = new AdornerMeasureValue();
            }
            if (_editor.Visibility == Visibility.Hidden)
            {
                _editor.Visibility = Visibility.Visible;
            }
            _editor.AdornedCell = args.AdornedCell;
            _editor.SetContext(new CommentEditorViewModel(commentableValue, new System.Action(_editor.RemoveContextAndRetire), _localize));

            return _editor;
        }

        /// <summary>
        /// Returns true both for date/time column values and for any cell value that is not a
        /// MeasureValueViewModel, so RequestForEditor rejects both.
        /// </summary>
        private static bool IsDateTimeColumnValue(RequestAdorningEditorRoutedEventArgs args)
        {
            bool result = false;

            MeasureValueViewModel mvModel = args.AdornedCell.Value as MeasureValueViewModel;
            if (mvModel == null || mvModel.IsDateTimeColumnValue)
            {
                result = true;
            }

            return result;
        }
    }
}
