/*
 * View model for a modal dialog in which the user picks a node in the archive tree. It wraps the
 * explorer's business tree in its own ExplorerArchiveTreeVm; the view binds to that tree's node
 * collections, and tree selection changes are forwarded to it. OK is enabled only while that tree
 * has a selected node. Pressing OK copies the node into SelectedNode and runs the shared framework
 * tree's store command before closing, and callers read SelectedNode after a true DialogResult.
 */
namespace Obbera.Modules.Refrigerants
{
    using System;
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using Obbera.BusinessObjects.Archive.Interfaces;
    using Obbera.Framework.Archive.BL.Interfaces;
    using Obbera.Framework.Archive.VM.Interfaces;
    using GalteDor;

    using Obbera.Base.StructureDescription;
    using Obbera.Modules.Interfaces;
    using Obbera.Framework.Archive.VM;
    using Obbera.DataAccess.Interfaces;
    using NodeType = Obbera.Base.StructureDescription.NodeType;
    public class SelectArchiveDlgViewModel : ObberaDialogBase
    {
        #region Fields
        /// <summary>
        /// Business tree taken from the explorer's framework tree and handed to the wrapping tree
        /// view model.
        /// </summary>
        private IArchiveTree _businessTree;
        /// <summary>
        /// Tree view model the dialog shows; its ArchiveNodeVm is the current selection read by _ok
        /// and _canOK.
        /// </summary>
        private ExplorerArchiveTreeVm _explorerArchiveTreeVm;
        /// <summary>
        /// The explorer's shared framework tree view model, whose StoreCmnd runs on OK.
        /// </summary>
        private IArchiveTreeVm _ArchiveTreeVm;
        private string _NameMeasurement;
        private Guid _NodeGuid;
        private IArchiveNodeVm _SelectedNode;
        #endregion

        #region Constructors
        /// <summary>
        /// DialogViewModel Constructor
        /// </summary>
        public SelectArchiveDlgViewModel(IArchiveExplorer archiveExplorer)
            : base(new ResourceManager("Obbera.Modules.Refrigerants.Obbera.Modules.Refrigerants",typeof(SelectArchiveDlg).Assembly))
        {
            this._view = new SelectArchiveDlg();
            this._ArchiveTreeVm = archiveExplorer.PcExplorer.FrameworkTreeViewModel;
            this._businessTree = archiveExplorer.PcExplorer.FrameworkTreeViewModel.BusinessTree;

            // The Folder node description is the tree's context where the layout has one
            // (EasyClimate's); the default layout has none, and the tree then takes null.
            IObberaArchiveNodeDescription contextArchiveNodeDescription;
            archiveExplorer.PcExplorer.ExplorerDescription.ObberaArchiveNodeDescriptions.TryGetValue(NodeType.Folder, out contextArchiveNodeDescription);
           

            this._explorerArchiveTreeVm = new ExplorerArchiveTreeVm(
                                            this._businessTree,
                                            archiveExplorer,
                                            contextArchiveNodeDescription
                                            , archiveExplorer.Archive.LocalizationDispatcher);
            this._NodeGuid = new Guid();
            // The view binds to this instance, so ArchiveNodes and Children resolve against it.
            this._view.DataContext = this;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Exposes the wrapped tree's collections for the view's bindings.
        /// </summary>
        public CollectionView ArchiveNodes
        {
            get { return this._explorerArchiveTreeVm.ArchiveNodes; }
        }

        public CollectionView Children
        {
            get { return this._explorerArchiveTreeVm.Children; }
        }

        public IArchiveTreeVm ArchiveTreeVm
        {
            get { return _ArchiveTreeVm; }
            set
            {
                _ArchiveTreeVm = value;
                OnPropertyChanged("ArchiveTreeVm");
            }
        }
        #endregion

        #region Methodes

        /// <summary>
        /// Takes the selection and runs StoreCmnd only when a node is selected, then closes through
        /// the base OK handler with a null parameter.
        /// </summary>
        protected override void _ok(object parameter)
        {
            if (this._explorerArchiveTreeVm.ArchiveNodeVm != null)
            {
                this._SelectedNode = this._explorerArchiveTreeVm.ArchiveNodeVm;
                this.ArchiveTreeVm.StoreCmnd.Execute(null);
            }
            base._ok(null);
        }

        /// <summary>
        /// Enables OK only while the wrapped tree has a selected node.
        /// </summary>
        protected override bool _canOK(object parameter)
        {

            if (this._explorerArchiveTreeVm.ArchiveNodeVm != null)
            {

                return true;
            }
            return false;
        }
        #endregion

        #region public Members

        /// <summary>
        /// Callback from Control "SelectedItemChanged"
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Forwarding keeps the wrapped tree's ArchiveNodeVm in step with the control, and both
            // _ok and _canOK read it.
            this._explorerArchiveTreeVm.OnSelectedItemChanged(sender, e);
        }
        #endregion

        public string NameMeasurement
        {
            get { return _NameMeasurement; }
            set
            {
                _NameMeasurement = value;
                OnPropertyChanged("NameMeasurement");
            }
        }

        /// <summary>
        /// Builds a new bitmap from the module's resources on every read.
        /// </summary>
        public ImageSource InfoImage
        {
            get { return new BitmapImage(new Uri("pack://application:,,,/Obbera.Modules.Refrigerants;component/images/info32.png", UriKind.RelativeOrAbsolute)); }
        }

        public Guid NodeGuid
        {
            get { return _NodeGuid; }
            set { _NodeGuid = value; }
        }

        /// <summary>
        /// Null until OK is pressed with a selection; ExecuteLocation reads its ArchiveNode.
        /// </summary>
        public IArchiveNodeVm SelectedNode
        {
            get { return _SelectedNode; }
            set { _SelectedNode = value; }
        }
    }

}
