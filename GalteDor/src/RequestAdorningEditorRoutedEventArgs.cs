using System.Windows;
using Infragistics.Windows.DataPresenter;

namespace GalteDor
{
    /// <summary>
    /// Asks an <see cref="ICellEditorProvider"/> for an editor to lay over a grid cell.
    /// </summary>
    public class RequestAdorningEditorRoutedEventArgs : RoutedEventArgs
    {
        public RequestAdorningEditorRoutedEventArgs(Cell adornedCell)
        {
            AdornedCell = adornedCell;
        }

        public Cell AdornedCell { get; private set; }
    }
}
