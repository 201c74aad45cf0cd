/*
 * Code-behind for a DataGrid of emissivity rows that lets the user reorder rows by dragging.
 * Pressing the left button records the row under the mouse in previousRowIndex and starts a move
 * drag with that item. Dropping on another row removes the item from the view model's Emissivities
 * collection and inserts it at the drop row. Rows are found by hit-testing the mouse position
 * against each generated row's bounds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Obbera.Modules.Instrument.Soldalin.Models;

namespace Obbera.Modules.Instrument.Soldalin.ConfigurationPages
{
   
    public partial class EmissivityTableSoldalin : UserControl
    {
        /// <summary>
        /// Row index where the last drag started, or -1 when the press was not on a row; Drop does
        /// nothing while it is negative.
        /// </summary>
        int previousRowIndex = -1;

        public EmissivityTableSoldalin()
        {
            InitializeComponent();

            emissivityGrid.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(OnEmissivityGridPreviewMouseLeftButtonDown);
            emissivityGrid.Drop += new DragEventHandler(OnEmissivityGridDrop);
            emissivityGrid.Focus();
        }

      /// <summary>
      /// Drops outside any row or on the source row are ignored; a drop on the last row shows a
      /// message instead of moving anything.
      /// </summary>
      void OnEmissivityGridDrop(object sender, DragEventArgs e)
      {
          if (previousRowIndex < 0)
              return;
          int index = GetDataGridItemCurrentRowIndex(new GetDragDropPosition(e.GetPosition));
          if (index < 0)
              return;
          if (index == previousRowIndex)
              return;
          if (index == emissivityGrid.Items.Count - 1)
          {
              MessageBox.Show("This row-index cannot be used for Drop Operations");
              return;
          }
          EmissivityTableSoldalinViewModel vm = this.DataContext as EmissivityTableSoldalinViewModel;
          
          EmissivityObservableCollection emissivities = vm.EmissivityTableDataContext.Emissivities;
          Emissivity emissivity = emissivities[previousRowIndex];
          // Removes the item, then inserts it at the drop index. Example: with rows A B C D E,
          // dragging B (1) onto D (3) gives A C D E after removal, then A C D B E after insertion.
          emissivities.RemoveAt(previousRowIndex);
          emissivities.Insert(index, emissivity);
      }
        private void OnEmissivityGridPreviewMouseLeftButtonDown(object sender,  MouseButtonEventArgs e)
        {        
             previousRowIndex = GetDataGridItemCurrentRowIndex(new GetDragDropPosition(e.GetPosition));
          if (previousRowIndex < 0)
          {
              return;
          }
         
          emissivityGrid.SelectedIndex = previousRowIndex;
          Emissivity selectedItem = emissivityGrid.Items[previousRowIndex] as Emissivity ;
          if (selectedItem == null)
              return;

          // DoDragDrop blocks until the drag ends, so the Drop handler runs before it returns; the
          // item is reselected only when a drop effect was reported.
          DragDropEffects dragdropeffects = DragDrop.DoDragDrop(emissivityGrid,
                                 selectedItem, DragDropEffects.Move);
          if (dragdropeffects != DragDropEffects.None)
          {
              emissivityGrid.SelectedItem = selectedItem;
          }
        }

        /// <summary>
        /// Gets the mouse position relative to the row through the delegate and tests it against
        /// the row's own descendant bounds.
        /// </summary>
        private bool IsTheMouseOnTargetRow(Visual target, GetDragDropPosition dragDropPosition)
        {
            Rect posBounds = VisualTreeHelper.GetDescendantBounds(target);
            Point mousePos = dragDropPosition((IInputElement)target);
            return posBounds.Contains(mousePos);
        }

        private DataGridRow GetDataGridRowItem(int index)
        {
            // Returns null until the grid has generated its row containers, and also for rows that
            // have no container.
            if (emissivityGrid.ItemContainerGenerator.Status
                    != System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated)
                return null;
            return emissivityGrid.ItemContainerGenerator.ContainerFromIndex(index)
                                                            as DataGridRow;
        }

        /// <summary>
        /// Scans rows in order and returns the first one whose bounds contain the mouse, or -1 if
        /// none does; rows without a container are skipped.
        /// </summary>
        private int GetDataGridItemCurrentRowIndex(GetDragDropPosition dragDropPosition)
        {
            int curIndex = -1;
            for (int i = 0; i < emissivityGrid.Items.Count; i++)
            {
                DataGridRow row = GetDataGridRowItem(i);
                if (row == null)
                    continue;
                if (IsTheMouseOnTargetRow(row, dragDropPosition))
                {
                    curIndex = i;
                    break;
                }
            }
            return curIndex;

        }

    }
}
