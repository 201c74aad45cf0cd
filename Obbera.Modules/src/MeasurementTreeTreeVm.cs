using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Resources;
using System.Windows.Controls;

using Obbera.Framework.Archive.VM;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces;

using Obbera.Modules.Interfaces;

namespace Obbera.Modules
{
    /// <summary> business logic for the overview tree generated from the given framework archive tree. 
    /// It extends the archive tree by adding user interface state specific informations (e.g. selected item, expanded item, is item editable)
    /// </summary>
    public class MeasurementTreeTreeVm : ArchiveTreeVm
    {
        private MeasurementTreeNodeVm _selectedItemVm;
        private IArchiveExplorer _archiveExplorer;
        private bool _isDeviceVM;
        /// <summary> If the vm is bye default readonly, for example for Device Explorers in ProtocolViewer
        /// </summary>
        private readonly bool _readOnlyMode;
        
        public MeasurementTreeTreeVm(ResourceManager rm, IArchiveTree archiveTree, IArchiveExplorer archiveExplorer, bool isDeviceVM, bool isSdCard, bool readOnlyMode)
            : base(archiveTree, false, archiveExplorer.Archive.LocalizationDispatcher)
        {
            _archiveExplorer = archiveExplorer;
            _isDeviceVM = isDeviceVM;
            _readOnlyMode = readOnlyMode;
            m_childrenCollection.Clear();
            SelectedItemVM = null;
            MarkedItems = new List<MeasurementTreeNodeVm>();
            foreach (IArchiveNode child in archiveTree.Children)
            {
                AddChild(new MeasurementTreeNodeVm(rm, child, archiveExplorer, isDeviceVM, true, isSdCard, _readOnlyMode, archiveExplorer.Archive.LocalizationDispatcher));
            }
        }

        public Visibility DeviceVisibility
        {
            get
            {
                if (!_isDeviceVM)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        public Visibility ArchiveVisibility
        {
            get
            {
                if (_isDeviceVM)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        #region Marked items

        /// <summary> The currently selected tree item node.
        /// </summary>
        public MeasurementTreeNodeVm SelectedItemVM
        {
            get
            {
                return _selectedItemVm;
            }
            set
            {
                _selectedItemVm = value;
            }
        }

        public Visibility StoreCmdVisibility
        {
            get
            {
                if (GetExplorer().ExplorerDescription.StructureDescription.AutomaticSave || _readOnlyMode)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        private IExplorer GetExplorer()
        {
            IExplorer explorer = null;
            if (_isDeviceVM)
            {
                explorer = _archiveExplorer.CurrentDeviceExplorer;
            }
            else
            {
                explorer = _archiveExplorer.PcExplorer;
            }
            return explorer;
        }

        /// <summary> Gets/Sets the list of marked items.
        /// </summary>
        protected List<MeasurementTreeNodeVm> MarkedItems { get; set; }

        /// <summary> Updates the current tree item node selection when user selects an item. The gui selection update must be lead before using this method. 
        /// Handles Ctrl+LeftMouseClick to interpret user selection as item marking. 
        /// </summary>
        public void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (SelectedItemVM != null && SelectedItemVM.NoDataChange)
            {
                return;
            }
            if (SelectedItemVM != null)
            {
                SelectedItemVM.IsSelected = false;
            }
            if (SelectedItemVM != null)
            {
                SelectedItemVM.IsEditable = false;
            }

            var item = ((TreeView)sender).SelectedItem;
            SelectedItemVM = item as MeasurementTreeNodeVm;
            if (SelectedItemVM != null)
            {
                SelectedItemVM.IsSelected = true;
            }
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) != 0)
            {
                if (SelectedItemVM != null)
                {
                    if (SelectedItemVM.IsMarked && !SelectedItemVM.ArchiveNode.Parent.IsMarked)
                    {
                        SelectedItemVM.IsMarked = false;
                        RemoveMarkedItem(_selectedItemVm);
                    }
                    else
                    {
                        SelectedItemVM.IsMarked = true;
                        AddMarkedItem(_selectedItemVm);
                    }
                }
                return;
            }
            ClearSelection();
            if (SelectedItemVM != null)
            {
                SelectedItemVM.IsMarked = true;
                SelectedItemVM.IsSelected = true;
                AddMarkedItem(SelectedItemVM);
            }
        }

        /// <summary> Adds a marked item to the internal list.
        /// </summary>
        private void AddMarkedItem(MeasurementTreeNodeVm node)
        {
            if (!MarkedItems.Contains(node))
            {
                MarkedItems.Add(node);
            }
        }

        /// <summary> Removes a marked item from the internal list.
        /// </summary>
        private void RemoveMarkedItem(MeasurementTreeNodeVm node)
        {
            node.IsMarked = false;
            node.IsSelected = false;
            MarkedItems.Remove(node);
        }

        /// <summary> Clears all the selected nodes.
        /// </summary>
        private void ClearSelection()
        {
            foreach (IArchiveNode child in BusinessTree.Children)
            {
                ClearChilds(child);
            }
            MarkedItems.Clear();
        }
    
        /// <summary> Clears all the selected child nodes.
        /// </summary>
        private static void ClearChilds(IArchiveNode item)
        {
            item.IsMarked = false;
            item.IsSelected = false;
            foreach (IArchiveNode child in item.Children)
            {
                ClearChilds(child);
            }
        }

        #endregion
    }
}
