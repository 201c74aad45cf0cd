using System.Collections.Generic;
using System.Collections.ObjectModel;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Library.Measurement;

namespace Obbera.Framework.Archive.BL
{
    public class Archive : IArchive
    {
        #region Members

        /// <summary>
        /// List of trees.
        /// </summary>
        private ObservableCollection<IArchiveTree> m_trees;
        #endregion

        #region Constructors
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="clientLocalizer">Client localizer</param>
        public Archive(ILocalizer clientLocalizer)
        {
            NodesToPaste = new List<IArchiveNode>();

            //Create localization dispatcher.
            var resManager = new System.Resources.ResourceManager(
                                "Obbera.Framework.Archive.BL.Resources", this.GetType().Assembly);

            ILocalizer localizer = new Localizer(resManager);

            this.LocalizationDispatcher = new LocalizationDispatcher(localizer, clientLocalizer);  
 
            m_trees = new ObservableCollection<IArchiveTree>();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Add tree.
        /// </summary>
        /// <param name="tree">Tree.</param>
        public void Add(IArchiveTree tree)
        {
            m_trees.Add(tree);
        }

        /// <summary>
        /// Remove tree.
        /// </summary>
        /// <param name="tree">Tree.</param>
        public void Remove(IArchiveTree tree)
        {
            m_trees.Remove(tree);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets list of trees.
        /// </summary>
        public ObservableCollection<IArchiveTree> Trees 
        {
            get { return m_trees; } 
        }

        /// <summary>
        /// Localization dispatcher.
        /// </summary>
        public ILocalizationDispatcher LocalizationDispatcher
        {
            get;
            private set;
        }

        /// <summary>
        /// List of nodes to paste.
        /// </summary>
        public List<IArchiveNode> NodesToPaste
        {
            get;
            set;
        }

        /// <summary>
        /// Source nodes are cut.
        /// </summary>
        public bool NodesToPasteAreCut
        {
            get;
            set;
        }

        #endregion
    }
}
