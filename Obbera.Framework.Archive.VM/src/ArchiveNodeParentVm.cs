/*
 * Base view model for anything that has archive children. It builds one child view model per
 * business child and keeps that list in step with the business collection's add and remove events.
 * Children are exposed through a view sorted ascending by SortKey. Each child is subscribed to for
 * validity and deletion changes, and every change to the list calls the HandleValidityChange hook,
 * which subclasses override to notify the UI.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Data;
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces;


namespace Obbera.Framework.Archive.VM
{
  /// <summary>
  /// Owns m_childrenCollection; the view in m_childrenView only reads it. Subclasses add to or
  /// remove from the collection through AddChild and RemoveChild so that event subscriptions stay
  /// paired.
  /// </summary>
  public abstract class ArchiveNodeParentVm : IArchiveNodeParentVm, INotifyPropertyChanged
  {
    protected IResourceResolver m_ResourceResolver;

    protected ObservableCollection<IArchiveNodeVm> m_childrenCollection;
    protected ListCollectionView m_childrenView;
    protected bool m_bIsManualSort;


    #region INotifyPropertyChanged Members
    /// <summary>
    /// Benachrichtigung wenn sich eine Eigenschaft ändert.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    /// <summary>
    /// Initialisiert eine neue Instanz der ArchiveNodeParentVm Klasse.
    /// </summary>
    /// <param name="businessParent">Das Businessobjekt hinter der Instanz</param>
    /// <param name="bIsManualSort">Gibt an ob das Sortieren manuell ist</param>
    /// <param name="localizationDispatcher">Der LocalizationDispatcher</param>
    public ArchiveNodeParentVm(IArchiveNodeParent businessParent, bool bIsManualSort, ILocalizationDispatcher localizationDispatcher) {
      this.LocalizationDispatcher = localizationDispatcher;

      this.m_bIsManualSort = bIsManualSort;

      this.m_ResourceResolver = new ResourceResolver();

      this.m_childrenCollection = new ObservableCollection<IArchiveNodeVm>();
      this.m_childrenView = new ListCollectionView(m_childrenCollection);
      // The sort is by property name, so every child view model must expose a SortKey property.
      // Because it is set here, items appended later still appear in key order.
      this.m_childrenView.SortDescriptions.Add(new SortDescription("SortKey", ListSortDirection.Ascending));
      // Existing children are wrapped before the business collection is subscribed to, so none are
      // added twice.
      foreach (IArchiveNode child in businessParent.Children) {
        AddChild(CreateChild(child));
      }
      businessParent.Children.CollectionChanged += new NotifyCollectionChangedEventHandler(BusinessChildren_CollectionChanged);
    }


    #region Collection Handling
    /// <summary>
    /// Usercode der CollectionsChangedHandler
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">EventArg</param>
    protected virtual void BusinessChildren_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
      // Only Add and Remove are mirrored. Replace, Move and Reset actions are ignored here.
      if (e.Action == NotifyCollectionChangedAction.Add) {
        foreach (IArchiveNode node in e.NewItems) {
          AddChild(CreateChild(node));
        }
      }
      if (e.Action == NotifyCollectionChangedAction.Remove) {
        foreach (IArchiveNode node in e.OldItems) {
          // A business node with no matching view model is skipped.
          IArchiveNodeVm toDelete = GetChild(node);
          if (toDelete != null) {
            RemoveChild(toDelete);
          }
        }
      }
    }

    /// <summary>
    /// Erzeugt einen neuen IArchiveNodeVm.
    /// </summary>
    /// <param name="businessNode">Das Businessobjekt hinter dem VM</param>
    /// <returns>Der erzeugte IArchiveNodeVm</returns>
    protected virtual IArchiveNodeVm CreateChild(IArchiveNode businessNode) {
      return new ArchiveNodeVm(businessNode, this.m_bIsManualSort, LocalizationDispatcher);
    }

    /// <summary>
    /// Fügt einen Child zur ObservableCollection hinzu.
    /// </summary>
    /// <param name="child">Der hinzuzufügende Child</param>
    protected void AddChild(IArchiveNodeVm child) {
      // Subscriptions are made before the insert so that validity changes raised afterwards reach
      // this parent.
      child.PropertyChanged += new PropertyChangedEventHandler(ChildVm_PropertyChanged);
      child.DeletedChanged += new DeletedChangedHandler(ChildVm_DeletedChanged);
      m_childrenCollection.Add(child);
      HandleValidityChange();
    }

    private void ChildVm_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      
      if (e.PropertyName == ArchiveNodeVm.IS_TREE_VALID_PROPERTY_NAME){
        HandleValidityChange();
      }
    }

    /// <summary>
    /// Deleted children are taken out of the visible list but stay subscribed, so an undelete can
    /// put them back. A restored child is appended to the end, and the refresh puts it back in
    /// SortKey order.
    /// </summary>
    private void ChildVm_DeletedChanged(IArchiveNodeVm changedNode) {
      if (changedNode.IsDeleted){
        this.m_childrenCollection.Remove(changedNode);
      }
      else {
        this.m_childrenCollection.Add(changedNode);
        SortChildren();
      }
      HandleValidityChange();
    }

    /// <summary>
    /// Entfernt einen Child von der ObservableCollection.
    /// </summary>
    /// <param name="child">Der zu löschende Child</param>
    protected void RemoveChild(IArchiveNodeVm child) {
      // A new delegate with the same target and method compares equal, so this unsubscribes the
      // handler added in AddChild.
      child.PropertyChanged -= new PropertyChangedEventHandler(ChildVm_PropertyChanged);
      child.DeletedChanged -= new DeletedChangedHandler(ChildVm_DeletedChanged);
      this.m_childrenCollection.Remove(child);
      HandleValidityChange();
    }

    /// <summary>
    /// Ermittelt den Child der dem ArchiveNode entspricht.
    /// </summary>
    /// <param name="businessNode">Der zu suchende ArchiveNode</param>
    /// <returns>Der gefundene IArchiveNodeVm</returns>
    protected IArchiveNodeVm GetChild(IArchiveNode businessNode) {
      // The loop does not stop at the first hit, so with duplicates the last matching view model
      // is returned. If nothing matches, the result is null.
      IArchiveNodeVm result = null;
      foreach (IArchiveNodeVm viewModel in m_childrenCollection) {
        if (viewModel.IsViewModelOf(businessNode)) {
          result = viewModel;
        }
      }
      return result;
    }
    #endregion

    /// <summary>
    /// Children die von der View genutzt werden.
    /// </summary>
    public CollectionView Children {
      get { return m_childrenView; }
    }

    /// <summary>
    /// Gibt an ob alle Children einen gültigen Status haben.
    /// </summary>
    protected bool AreChildrenValid {
      get {
        bool bIsAllChildrenValid = true;
        // The loop stops at the first child whose subtree is invalid. An empty list counts as
        // valid.
        for (int index = 0; index < m_childrenCollection.Count && bIsAllChildrenValid != false; index++) {
          if (!m_childrenCollection[index].IsTreeValid) {
            bIsAllChildrenValid = false;
          }
        }
        return bIsAllChildrenValid;
      }
    }

    /// <summary>
    /// Löst eine erneute Sortierung der Children aus.
    /// </summary>
    public void SortChildren() {
      // Refresh rebuilds the view and reapplies the SortKey ordering. Sort keys that change in the
      // business layer are only picked up by calling this.
      m_childrenView.Refresh();
    }

    #region ILocalized Members

    /// <summary>
    /// Represents localizationDispatcher to be used.
    /// </summary>
    public ILocalizationDispatcher LocalizationDispatcher { get; private set; }

    #endregion

    #region IArchiveNodeVm Members

    /// <summary>
    /// Hook that runs after every change to the children list and every child validity
    /// notification. It does nothing here.
    /// </summary>
    protected virtual void HandleValidityChange() {
    }

    #endregion

   
    /// <summary>
    /// Benachrichtigt wenn sich eine Eigenschaft ändert.
    /// </summary>
    /// <param name="strPropertyName">Name der Eigenschaft</param>
    protected void RaisePropertyChanged(string strPropertyName) {
      // The handler is null when nobody is subscribed.
      if (PropertyChanged != null) {
        PropertyChanged(this, new PropertyChangedEventArgs(strPropertyName));
      }
    }
  }
}
