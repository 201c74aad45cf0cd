/*
 * Holds a two-level model of categories and data fields, together with a tree control that lets
 * the user drag a single field out as text. A category keeps its subcategories and its fields in
 * two separate lists and merges them into Items each time that property is read. SetDataToTRV
 * hands a TreeViewItem to the tree as its DataContext. On a mouse press, a selected field starts a
 * copy drag carrying its Name, while a selected category starts a drag that allows no effect.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using System.Windows.Media;


namespace Obbera.Modules.Explorer   
{
    //Ein Datenfeld
    public class trvRDFDetails
    {
        public int Key { get; set; }
        public string Name { get; set; }
        public string NameLocalized { get; set; }
        public string PrintKeyLocalized { get; set; }
        public string PrintKey { get; set; }
    }

    //Eine Kategorie
    public class trvRDFCategory
    {
        public int Key { get; set; }
        public string Name { get; set; }
        public string NameLocalized { get; set; }
        public string PrintKey { get; set; }
        public string PrintKeyLocalized { get; set; }

        public IList<trvRDFCategory> mySubGroups { get; set; }          //eine Liste von SubGruppen

        public IList<trvRDFDetails> myDetails { get; set; }            //eine Liste der Details

        /// <summary>
        /// Builds a new list on every read rather than caching one. For example, two subcategories
        /// and three fields give five objects, with the subcategories at positions 0 and 1 and the
        /// fields at 2 to 4. Adding to the returned list changes neither mySubGroups nor myDetails.
        /// </summary>
        public IList<object> Items         //SubGruppen und Details in einer Liste
        {
            get
            {
                IList<object> coll = new List<object>();
                foreach (trvRDFCategory o in this.mySubGroups)
                {
                    coll.Add(o);
                }
                foreach (trvRDFDetails o in this.myDetails)
                {
                    coll.Add(o);
                }
                return coll;
            }
        }

        /// <summary>
        /// Creates both lists so that a new category reads Items as an empty list. The setters are
        /// public, and if either list is set to null, reading Items throws NullReferenceException.
        /// </summary>
        public trvRDFCategory()     //Konstruktor
        {
            this.mySubGroups = new List<trvRDFCategory>();
            this.myDetails = new List<trvRDFDetails>();
        }
    }

    /// <summary>
    /// Interaction logic for RDDatenfelderTree.xaml
    /// </summary>
    public partial class RDDatenfelderTree : UserControl
    {

        public RDDatenfelderTree()
        {
            InitializeComponent();
        }

        //Erstellen einer Drag und Drop Aktion beim Drücken der Maustaste im TRV
        private void _myDataFieldsTreeView_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            TreeView treeView = (TreeView)sender;

            // This handler runs on the tunnelling preview event, so SelectedItem still holds the
            // item that was selected before this press; the pressed item is found from the event
            // source instead. When no item is under the mouse, no drag starts.
            object pressedItem = GetPressedItem(e.OriginalSource as DependencyObject);
            if (pressedItem != null)
            {
                // Matches the runtime type by its full name as text, so renaming trvRDFDetails or
                // its namespace sends every selection to the else branch.
                if (pressedItem.GetType().ToString() == "Obbera.Modules.Explorer.trvRDFDetails")
                {
                    trvRDFDetails TRVDetails = (trvRDFDetails)pressedItem;
                    // DoDragDrop blocks until the drop completes or is cancelled. The dragged data
                    // is the field's Name, not its Key or its localised name.
                    DragDrop.DoDragDrop(treeView, TRVDetails.Name, DragDropEffects.Copy);
                }
                else
                {
                    DragDrop.DoDragDrop(treeView, "", DragDropEffects.None);
                }
            }
        }

        //Ermittelt das Element unter der Maus
        private static object GetPressedItem(DependencyObject source)
        {
            while (source != null && !(source is TreeViewItem))
            {
                source = (source is Visual) ? VisualTreeHelper.GetParent(source) : LogicalTreeHelper.GetParent(source);
            }
            TreeViewItem container = source as TreeViewItem;
            if (container == null)
            {
                return null;
            }
            ItemsControl owner = ItemsControl.ItemsControlFromItemContainer(container);
            if (owner == null)
            {
                return null;
            }
            object item = owner.ItemContainerGenerator.ItemFromContainer(container);
            return item == DependencyProperty.UnsetValue ? null : item;
        }

        //ReportingdatenFelder werden zugewiesen
        public void SetDataToTRV( TreeViewItem myCollection)
        {
            try
            {
                //hier wird der TreeViewItem zugeweisen
                _myDataFieldsTreeView.DataContext = myCollection; 
            }
            catch (Exception)
            {
                throw;
            }
        }

        //Expander erhält den Fokus, wenn er angewählt wird
        private void Expander_GotFocus(object sender, RoutedEventArgs e)
        {
            Expander expander= (Expander)sender;
            expander.Focus();
        }

        //Expander erhält beim Aufklappen den Fokus
        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            Expander expander = (Expander)sender;
            expander.Focus();
        }

    }
}
