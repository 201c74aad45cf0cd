/*
 * Wraps one business archive node for the tree view. It mirrors the node's name, state, selection,
 * expansion and mark events as PropertyChanged notifications. It builds view models for the node's
 * commands and visible parameter groups, and computes validity and the first error message
 * recursively over the groups and child nodes. Moving into or out of the deleted state raises
 * DeletedChanged, which lets the parent hide or restore the node. ArchiveVm keeps a collection of
 * tree view models that follows the business archive's tree collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.VM.Interfaces;



namespace Obbera.Framework.Archive.VM
{

  /// <summary>
  /// The base constructor runs first, so this node's children are created before m_businessNode and
  /// the command lists exist.
  /// </summary>
  public class ArchiveNodeVm : ArchiveNodeParentVm, IArchiveNodeVm, IArchiveNodeParentVm, INotifyPropertyChanged, IDataErrorInfo
  {

    /// <summary>
    /// These strings are passed to RaisePropertyChanged and compared by parents and groups, so each
    /// must equal the name of the property it signals.
    /// </summary>
    public const string NAME_PROPERTY_NAME = "Name";
    public const string SORT_KEY_PROPERTY_NAME = "SortKey";
    public const string IS_TREE_VALID_PROPERTY_NAME = "IsTreeValid";
    public const string LOCALIZED_ERROR_MESSAGE_PROPERTY_NAME = "LocalizedErrorMessage";
    public const string IMAGE_PROPERTY_NAME = "Image";
    public const string IS_SELECTED_PROPERTY_NAME = "IsSelected";
    public const string IS_EXPANDED_PROPERTY_NAME = "IsExpanded";
    public const string IS_MARKED_PROPERTY_NAME = "IsMarked";
    public const string ALL_COMMANDS_PROPERTY_NAME = "AllCommands";

    /// <summary>
    /// Änderungen an der IsDeleted Eigenschaft werden an die ElternVms weitergerreicht.
    /// </summary>
    public event DeletedChangedHandler DeletedChanged;
    
    protected IArchiveNodeParentVm m_parent;
    protected IArchiveNode m_businessNode;

    ICmndVm m_copyCommand;
    ICmndVm m_cutCommand;
    ICmndVm m_pasteCommand;
    ICmndVm m_removeCommand;

    ICmndVm m_moveUpCmnd;
    ICmndVm m_moveDownCmnd;

    /// <summary>
    /// The custom commands are kept in the business order and appended last in AllCommands.
    /// </summary>
    List<ICmndVm> m_customCommands;

    List<ICmndVm> m_addCommands;

    List<IParameterGroupVm> m_parameterGroups;

    /// <summary>
    /// A plain CollectionView over a List is never notified of changes, so the groups have to be
    /// complete before this view is used.
    /// </summary>
    CollectionView m_parameterGroupsView;

    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="businessNode">Das BusinessObjekt</param>
    /// <param name="bIsManualSort">Gibt an ob das Sortieren manuell ist</param>
    /// <param name="localizationDispatcher">Der LocalizationDispatcher</param>
    public ArchiveNodeVm(IArchiveNode businessNode, bool bIsManualSort, ILocalizationDispatcher localizationDispatcher)
      : base(businessNode, bIsManualSort, localizationDispatcher){

      // Set before InitParameterGroups and InitCommands, which both read the business node.
      this.m_businessNode = businessNode;

      this.m_customCommands = new List<ICmndVm>();
      this.m_addCommands = new List<ICmndVm>();
      this.m_parameterGroups = new List<IParameterGroupVm>();

      this.m_parameterGroupsView = new CollectionView(m_parameterGroups);

      InitParameterGroups(localizationDispatcher);
      InitCommands(businessNode);

      // The first parameter group, in its sorted order, becomes the current item.
      m_parameterGroupsView.MoveCurrentToFirst();

      // The business node holds these handlers, so it keeps this view model reachable for as long
      // as the node itself lives.
      this.m_businessNode.NameChanged += new SimplePropertyChangedHandler(BusinessNode_NameChanged);
      this.m_businessNode.ModificationStateChanged += new MofificationStateChangedHandler(BusinessNode_ModificationStateChanged);
      this.m_businessNode.IsSelectedChanged += new SimplePropertyChangedHandler(BusinessNode_IsSelectedChanged);
      this.m_businessNode.IsExpandedChanged += new SimplePropertyChangedHandler(BusinessNode_IsExpandedChanged);
      this.m_businessNode.IsMarkedChanged += new SimplePropertyChangedHandler(BusinessNode_IsMarkedChanged);
      this.m_businessNode.IsRemoveSupportedChanged += new SimplePropertyChangedHandler(BusinessNode_IsRemoveSupportedChanged);
      this.m_businessNode.ChildOrderChanged += new SimplePropertyChangedHandler(BusinessNode_ChildOrderChanged);
    }

    #region BusinessNode

    /// <summary>
    /// A new child order only takes effect in the view once it is refreshed.
    /// </summary>
    private void BusinessNode_ChildOrderChanged() {
      SortChildren();
    }

    #endregion

    #region CommandHandling

    private void InitParameterGroups(ILocalizationDispatcher localizationDispatcher) {
      IParameterGroupVm groupVm;
      foreach (IParameterGroup businessGroup in m_businessNode.ParameterGroups) {
        // If it's a static one, it must not be shown.
        if (!businessGroup.Description.HasOnlyStaticInvisibleParameters) {
          groupVm = CreateParameterGroup(businessGroup, localizationDispatcher, m_ResourceResolver);
          groupVm.PropertyChanged += new PropertyChangedEventHandler(ParameterGroupVm_PropertyChanged);
          m_parameterGroups.Add(groupVm);
        }
      }
      // List.Sort uses the default comparer, so the group view models must be comparable or the
      // sort throws an InvalidOperationException.
      this.m_parameterGroups.Sort();
    }

    /// <summary>
    /// Overridable factory for group view models, called from the constructor before the derived
    /// constructor body runs.
    /// </summary>
    protected virtual IParameterGroupVm CreateParameterGroup(IParameterGroup parameterGroup, ILocalizationDispatcher localizationDispatcher, IResourceResolver resourceResolver) {
      return new ParameterGroupVm(parameterGroup, localizationDispatcher, resourceResolver);
    }

    private void InitCommands(IArchiveNode businessNode) {
      foreach (Framework.Archive.BL.Interfaces.Commands.IAddCmnd addCmnd in businessNode.AddCommands) {
        // Add commands whose node type does not support adding are left out entirely.
        if (addCmnd.NodeDescription.IsAddSupported) {
          m_addCommands.Add(new AddCmndVm(addCmnd, LocalizationDispatcher));
        }
      }
      foreach (Framework.Archive.BL.Interfaces.Commands.ICustomNodeCmnd customCmnd in businessNode.CustomCommands) {
        m_customCommands.Add(new CustomNodeCmndVm(customCmnd, LocalizationDispatcher));
      }
      // Copy, cut, paste and remove only get a view model when the business node provides the
      // command. Otherwise the field stays null.
      if (businessNode.CopyCommand != null) {
        m_copyCommand = new CopyCmndVm(businessNode.CopyCommand, LocalizationDispatcher);
      }
      if (businessNode.CutCommand != null) {
        m_cutCommand = new CutCmndVm(businessNode.CutCommand, LocalizationDispatcher);
      }
      if (businessNode.PasteCommand != null) {
        m_pasteCommand = new PasteCmndVm(businessNode.PasteCommand, LocalizationDispatcher);
      }
      if (businessNode.RemoveCommand != null) {
        m_removeCommand = new RemoveCmndVm(businessNode.RemoveCommand, LocalizationDispatcher);
      }
      // The business command is only used as a presence check. The move command view models wrap
      // this view model itself.
      if (businessNode.MoveUpCommand != null) {
        this.m_moveUpCmnd = new MoveUpCmndVm(this, LocalizationDispatcher);
      }
      if (businessNode.MoveDownCommand != null) {
        this.m_moveDownCmnd = new MoveDownCmndVm(this, LocalizationDispatcher);
      }
    }

    #endregion

    #region ParameterGroup Behandlung

    private void ParameterGroupVm_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      // A change in a group's validity is passed on as an Image change and as this node's own
      // validity and error change.
      if (e.PropertyName == IS_TREE_VALID_PROPERTY_NAME) {
        RaisePropertyChanged(IMAGE_PROPERTY_NAME);
        HandleValidityChange();
      }
    }

    #endregion

    #region BusinessNode PropertyChanged gesteuerte Behandlung

    private void BusinessNode_NameChanged() {
      RaisePropertyChanged(NAME_PROPERTY_NAME);
      HandleValidityChange();
    }

    /// <summary>
    /// Image is refreshed on every state change because the icon depends on the modification state.
    /// DeletedChanged fires both on entering and on leaving Deleted, so the parent can remove the
    /// node or put it back.
    /// </summary>
    private void BusinessNode_ModificationStateChanged(IModification oldState, IModification newState) {
      RaisePropertyChanged(IMAGE_PROPERTY_NAME);
      if (newState == Modification.Deleted || oldState == Modification.Deleted){
        RaiseDeletedChanged();
      }
    }

    private void BusinessNode_IsSelectedChanged() {
      RaisePropertyChanged(IS_SELECTED_PROPERTY_NAME);
    }

    private void BusinessNode_IsExpandedChanged() {
      RaisePropertyChanged(IS_EXPANDED_PROPERTY_NAME);
    }

    private void BusinessNode_IsMarkedChanged() {
      RaisePropertyChanged(IS_MARKED_PROPERTY_NAME);
    }

    private void BusinessNode_IsRemoveSupportedChanged() {
      // AllCommands includes the remove command only while removal is supported, so the whole list
      // is signalled as changed.
      RaisePropertyChanged(ALL_COMMANDS_PROPERTY_NAME);
    }

    #endregion

    /// <summary>
    /// Compares references, so only the exact business instance matches.
    /// </summary>
    public bool IsViewModelOf(IArchiveNode businessNode) {
      return this.m_businessNode == businessNode;
    }

    /// <summary>
    /// Representiert den Text des Namens Labels.
    /// </summary>
    public string NameLabelText {
      get {
        return LocalizationDispatcher.GetString("FW.ARCHIVE.Label.Name");
      }
    }

    /// <summary>
    /// Representiert den lokalisierten Namen der Description.
    /// </summary>
    public string DescriptionName {
      get {
        return LocalizationDispatcher.GetString(m_businessNode.DescriptionName);
      }
    }

    /// <summary>
    /// Gibt das Bild des Knotens wieder.
    /// </summary>
    public ImageSource Image {
      get {
        IArchiveNodeImageSet imageSet = m_businessNode.Description.ImageSet;
        string imageId = GetImageId(imageSet);

        ImageSource image;

        // The same resource-type switch as the add command icon: Drawing sets go through
        // the resolver, all others through the dispatcher.
        if (imageSet.ResourceType == ResourceType.Drawing) {
          image = m_ResourceResolver.GetDrawingImage(imageId);
        }
        else {
          image = LocalizationDispatcher.GetImage(imageId);
        }
        return image;
      }
    }

    private string GetImageId(IArchiveNodeImageSet imageSet) {
      // The unchanged icon is the fallback. A node in the Deleted state, or any other state not
      // tested below, therefore shows the unchanged icon.
      string imageId = imageSet.TreeIconUnchanged;
      if (this.m_businessNode.ModificationState == Modification.New) {
        imageId = imageSet.TreeIconNew;
      }
      else if (this.m_businessNode.ModificationState == Modification.Unchanged) {
        imageId = imageSet.TreeIconUnchanged;
      }
      else if (this.m_businessNode.ModificationState == Modification.Changed) {
        imageId = imageSet.TreeIconChanged;
      }
      return imageId;
    }


    /// <summary>
    /// Der Name des Knotens.
    /// </summary>
    public string Name {
      get {
        return m_businessNode.Name;
      }
      set {
        m_businessNode.Name = value;
      }
    }

    /// <summary>
    /// Die maximale Länge eines Namens.
    /// </summary>
    public int MaxLengthName {
      get {
        return m_businessNode.MaxLengthName;
      }
    }
    
    /// <summary>
    /// Der SortierSchlüssel des Knotens.
    /// </summary>
    public object SortKey {
      get {
        return m_businessNode.SortKey; 
      }
    }
    
    /// <summary>
    /// Gibt an ob der Knoten gelöscht wurde.
    /// </summary>
    public bool IsDeleted {
      // Based only on the business modification state, which is also what triggers DeletedChanged.
      get { return m_businessNode.ModificationState == Modification.Deleted; }
    }

    /// <summary>
    /// Gibt an ob der Knoten markiert ist. Wird an das Business-Objekt weitergereicht.
    /// </summary>
    public bool IsMarked {
      get {
        return m_businessNode.IsMarked;
      }
      set {
        m_businessNode.IsMarked = value;
      }
    }

    /// <summary>
    /// Gibt an ob der Knoten selektiert ist. Wird an das Business-Objekt weitergereicht.
    /// </summary>
    public bool IsSelected {
      get {
        return m_businessNode.IsSelected;
      }
      set {
        m_businessNode.IsSelected = value;
      }
    }

    /// <summary>
    /// Gibt an ob der Knoten aufgeklappt ist. Wird an das Business-Objekt weitergereicht.
    /// </summary>
    public bool IsExpanded {
      get {
        return m_businessNode.IsExpanded;
      }
      set {
        m_businessNode.IsExpanded = value;
      }
    }

    /// <summary>
    /// Der gesamte textuelle Pfad des Knotens.
    /// </summary>
    public string PathString {
      get { return m_businessNode.TreePath; }
    }

    /// <summary>
    /// Gibt an ob der Knoten Parameter hat.
    /// </summary>
    public bool HasParameters {
      get { return m_businessNode.HasParameters; }
    }

    /// <summary>
    /// Die ParameterGruppen.
    /// </summary>
    public CollectionView ParameterGroups {
      get { return m_parameterGroupsView; }
    }

    /// <summary>
    /// Alle verfügbaren Kommandos.
    /// </summary>
    public List<ICmndVm> AllCommands {
      // A new list is built on every read, in this order: add commands, cut, copy, paste, remove,
      // move up and down (only with manual sorting), then custom commands. For example, a
      // copy-only node with remove support and no manual sort gives the add commands, copy, paste,
      // remove, then the custom commands.
      get {
        List<ICmndVm> commands = new List<ICmndVm>();
        commands.AddRange(m_addCommands);
        if (this.m_businessNode.Description.IsCutSupported) {
          commands.Add(m_cutCommand);
        }
        if (this.m_businessNode.Description.IsCopySupported) {
          commands.Add(m_copyCommand);
        }
        if (m_pasteCommand != null) {
          commands.Add(m_pasteCommand);
        }
        if (this.m_businessNode.IsRemoveSupported) {
          commands.Add(m_removeCommand);
        }
        if (m_bIsManualSort) {
          commands.Add(m_moveUpCmnd);
          commands.Add(m_moveDownCmnd);
        }
        commands.AddRange(m_customCommands);
        return commands;
      }
    }

    /// <summary>
    /// Liste aller nutzbaren Add-Kommandos dieses ArchiveNodeVm
    /// </summary>
    public virtual List<ICmndVm> AddCommands {
      get { return this.m_addCommands; }
    }

    /// <summary>
    /// Liste aller nutzbaren Custom-Kommandos dieses ArchiveNodeVm
    /// </summary>
    public List<ICmndVm> CustomCommands {
      get { return this.m_customCommands; }
    }

    /// <summary>
    /// Das Copy "Command"
    /// </summary>
    public ICmndVm CopyCommand {
      get { return this.m_copyCommand; }
    }
    
    /// <summary>
    /// Das Cut "Command"
    /// </summary>
    public ICmndVm CutCommand {
      get { return this.m_cutCommand; }
    }
    
    /// <summary>
    /// Das Paste "Command"
    /// </summary>
    public ICmndVm PasteCommand {
      get { return this.m_pasteCommand; }
    }
    
    /// <summary>
    /// Das Remove "Command"
    /// </summary>
    public ICmndVm RemoveCmnd {
      get { return this.m_removeCommand; }
    }
    
    /// <summary>
    /// Das MoveUp "Command"
    /// </summary>
    public ICmndVm MoveUpCmnd {
      get { return m_moveUpCmnd; }
    }
    
    /// <summary>
    /// Das MoveDown "Command"
    /// </summary>
    public ICmndVm MoveDownCmnd {
      get { return m_moveDownCmnd; }
    }

    public bool IsTreeValid {
      get {
        bool bIsValid = false;
        // A deleted node always counts as valid, so errors inside it never invalidate its parent.
        if (m_businessNode.ModificationState == Modification.Deleted) {
          bIsValid = true;
        }
        else {
          // A node is valid only if all its parameter groups, all its visible child nodes and the
          // node's own validation are valid.
          bIsValid = this.AreGroupsValid && AreChildrenValid && m_businessNode.HasNodeValidationErrors == false;
        }
        return bIsValid;
      }
    }

    /// <summary>
    /// Representiert die LokalisierteFehlerNachricht des ArchiveNodeVm.
    /// </summary>
    public string LocalizedErrorMessage {
      get {
        string localizedErrorMessage = null;
        ILocalizableString errorMessage = RawErrorMessage;
        if (errorMessage != null) {
          localizedErrorMessage = errorMessage.GetLocalizedText(LocalizationDispatcher);
        }
        return localizedErrorMessage; 
      }
    }

    /// <summary>
    /// Die lokalisierbare raw Fehlernachricht des ArchiveNodeVm.
    /// </summary>
    public ILocalizableString RawErrorMessage {
      get {
        ILocalizableString errorMessage = null;
        // The first error is taken in a fixed order: parameter groups first, then the node's own
        // validation message, then the children in sorted view order. Deleted nodes report none.
        if (m_businessNode.ModificationState != Modification.Deleted) {
          errorMessage = GetRawErrorMessageFromGroups();
          if (errorMessage == null) {
            errorMessage = m_businessNode.NodeValidationErrorMessage;
            if (errorMessage == null) {
              // The view holds no deleted children, because those are taken out of the collection
              // when they are deleted.
              foreach (IArchiveNodeVm childVm in this.Children) {
                if (errorMessage == null) {
                  errorMessage = childVm.RawErrorMessage;
                }
              }
            }
          }
        }
        return errorMessage;
      }
    }

    /// <summary>
    /// Returns the first non-null group message in sorted group order, or null if there is none.
    /// Later groups are still read.
    /// </summary>
    private ILocalizableString GetRawErrorMessageFromGroups() {
      ILocalizableString groupErrorMessage = null;
      foreach (IParameterGroupVm groupVm in m_parameterGroups) {
        if (groupErrorMessage == null) {
          groupErrorMessage = groupVm.RawErrorMessage;
        }
      }
      return groupErrorMessage;
    }

    /// <summary>
    /// Gibt an ob die ParameterGruppe einen gültigen Status haben.
    /// </summary>
    bool AreGroupsValid {
      get {
        bool bIsAllGroupsValid = true;
        // The check runs before each step. For groups [valid, invalid, valid], index 0 sets the
        // flag to true, index 1 sets it to false, and the loop then stops at index 2. An empty
        // list gives true.
        for (int index = 0; index < m_parameterGroups.Count && bIsAllGroupsValid != false;
              bIsAllGroupsValid = m_parameterGroups[index].IsTreeValid, index++) { }
        return bIsAllGroupsValid;
      }
    }

    #region IDataErrorInfo Members

    ///<summary>
    /// Gibt immer "null" zurück.
    /// </summary>
    public string Error {
      // An object-level error is never reported. All errors come through the indexer.
      get { return null; }
    }

    /// <summary>
    /// Gibt immer die Fehlermeldung des ArchiveNodes zurück.
    /// </summary>
    public string this[string propertyName] {
      // Every bound property reports the node's whole error message, whatever property name is
      // asked for.
      get {
        return LocalizedErrorMessage;
      }
    }

    #endregion

    /// <summary>
    /// Any validity change in the groups, the children or the name re-signals both the validity and
    /// the error text, so bindings read them again and walk the tree.
    /// </summary>
    protected override void HandleValidityChange() {
      RaisePropertyChanged(IS_TREE_VALID_PROPERTY_NAME);
      RaisePropertyChanged(LOCALIZED_ERROR_MESSAGE_PROPERTY_NAME);
    }

    /// <summary>
    /// Reicht die Doppelklick-Information an den BusinessNode weiter.
    /// </summary>
    public void HandleDoubleClick() {
      m_businessNode.HandleTreeDoubleClick();
    }

    /// <summary>
    /// Gibt die zugehörige ArchiveNode zurück.
    /// </summary>
    public IArchiveNode ArchiveNode {
      get { return m_businessNode; }
    }

    #region DeletedChanged

    /// <summary>
    /// Weiterreichen eines Deletedchanged Ereignisses an OneUp
    /// </summary>
    private void RaiseDeletedChanged() {
      // The handler is null when no parent has subscribed.
      if (DeletedChanged != null) {
        DeletedChanged(this);
      }
    }

    #endregion

  }

  #region ArchiveVm

  /// <summary>
  /// Holds the tree view models shown for a business archive. The collection starts empty. Trees
  /// enter it through business Add events or through CreateAndAddTree.
  /// </summary>
  public class ArchiveVm
  {
    #region members

    protected IArchive m_businessArchive;
    ObservableCollection<IArchiveTreeVm> m_trees;
    
    #endregion

    public ArchiveVm(IArchive businessArchive, Framework.Archive.BL.Interfaces.ILocalizer clientLocalizer) {
      this.m_businessArchive = businessArchive;
      this.m_businessArchive.Trees.CollectionChanged += new NotifyCollectionChangedEventHandler(Trees_CollectionChanged);
      this.m_trees = new ObservableCollection<IArchiveTreeVm>();
    }

    /// <summary>
    /// New trees are wrapped through the CreateTree factory. Removed trees are looked up and dropped.
    /// </summary>
    private void Trees_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
      if (e.Action == NotifyCollectionChangedAction.Add) {
        foreach (IArchiveTree tree in e.NewItems) {
          // tree is added.
          m_trees.Add(CreateTree(tree));
        }
    }
      if (e.Action == NotifyCollectionChangedAction.Remove) {
        foreach (IArchiveTree oldTree in e.OldItems) {
          m_trees.Remove(GetViewModel(oldTree));
        }
      }
    }

    private IArchiveTreeVm GetViewModel(IArchiveTree businessTree) {
      // Single throws an InvalidOperationException if no view model, or more than one, wraps the
      // removed tree.
      return m_trees.Where(viewModel => viewModel.BusinessTree == businessTree).Single();
    }

    #region PublicMethods

    /// <summary>
    /// Erzeugt aus dem übergebenen IArchiveTree ein neues ViewModel vom Typ IArchiveTreeVm
    /// über die Fabrikmethode CreateTree() und fügt es den verwalteten Bäumen hinzu.
    /// </summary>
    /// <param name="businessTree">zugehöriges IArchiveTree(Business)-Objekt</param>
    /// <returns>das erzeugte ArchiveTreeVm</returns>
    public IArchiveTreeVm CreateAndAddTree(IArchiveTree businessTree) {
      // Goes through the overridable factory and adds the result. If the business archive also
      // raises an Add event for the same tree, a second view model is added.
      IArchiveTreeVm archiveTreeVm = CreateTree(businessTree);
      m_trees.Add(archiveTreeVm);
      return archiveTreeVm;
    }


    #endregion

    #region FabrikmethodVirtuals

    protected virtual IArchiveTreeVm CreateTree(IArchiveTree businessTree) {
      // Each tree takes its manual-sort flag from its own description and its dispatcher from the
      // archive.
      return new ArchiveTreeVm(businessTree, businessTree.Description.IsManualSort, m_businessArchive.LocalizationDispatcher);
    }

    #endregion

    #region ArchiveVm.Properties

    /// <summary>
    /// Liefert die verwalteten Tree-ViewModels.
    /// </summary>
    public ObservableCollection<IArchiveTreeVm> Trees {
      get { return m_trees; }
    }

    #endregion


  }
  #endregion
}
