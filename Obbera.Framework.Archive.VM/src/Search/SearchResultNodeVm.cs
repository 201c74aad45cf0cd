/*
 * Presents one search result node to the UI. Its name and tree path are read from the wrapped
 * archive node, and selection and double-click are forwarded to the business layer. The icon is
 * chosen from the node description's image set by modification state. It is then loaded as a
 * drawing through a ResourceResolver or as an image through the localization dispatcher, depending
 * on the set's resource type.
 */
using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Description;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.VM.Interfaces.Search;


namespace Obbera.Framework.Archive.VM.Search
{
    public class SearchResultNodeVm : ISearchResultNodeVm
    {
        protected ISearchResultNode m_businessNode;


        private ILocalizationDispatcher m_localizationDispatcher;
        private IResourceResolver m_resourceResolver;


        public SearchResultNodeVm(ISearchResultNode businessNode, ILocalizationDispatcher localizationDispatcher)
        {
            m_businessNode = businessNode;
            m_localizationDispatcher = localizationDispatcher;
            // Each instance creates its own resolver, used only for drawing resources in Image.
            m_resourceResolver = new ResourceResolver();
        }


        public string Name
        {
            get { return m_businessNode.ArchiveNode.Name; }
        }


        public string TreePath
        {
            get { return m_businessNode.ArchiveNode.TreePath; }
        }


        public bool IsSelected
        {
            get { return m_businessNode.IsSelected; }
            set { m_businessNode.IsSelected = value; }
        }


        /// <summary>
        /// Recomputed on every read, so a changed modification state gives a different icon on the
        /// next read.
        /// </summary>
        public System.Windows.Media.ImageSource Image
        {
            get
            {
                IArchiveNodeImageSet imageSet = m_businessNode.ArchiveNode.Description.ImageSet;
                string imageId = GetImageId(imageSet);


                System.Windows.Media.ImageSource imageSource;
                if (imageSet.ResourceType == ResourceType.Drawing)
                {
                    imageSource = m_resourceResolver.GetDrawingImage(imageId);
                }
                else
                {
                    imageSource = m_localizationDispatcher.GetImage(imageId);
                }

                return imageSource;
            }
        }


        /// <summary>
        /// Liefert die Id des Images basierend auf dem Change-Status des Knotens
        /// </summary>
        private string GetImageId(IArchiveNodeImageSet imageSet)
        {
            // Starting from the unchanged icon means any modification state other than New,
            // Unchanged or Changed also gets the unchanged icon.
            string imageId = imageSet.TreeIconUnchanged;
            if (m_businessNode.ArchiveNode.ModificationState == Modification.New)
            {
                imageId = imageSet.TreeIconNew;
            }
            else if (m_businessNode.ArchiveNode.ModificationState == Modification.Unchanged)
            {
                imageId = imageSet.TreeIconUnchanged;
            }
            else if (m_businessNode.ArchiveNode.ModificationState == Modification.Changed)
            {
                imageId = imageSet.TreeIconChanged;
            }
            return imageId;
        }


        /// <summary>
        /// Only forwards to the archive node, which decides what a double-click does.
        /// </summary>
        public void HandleDoubleClick()
        {
            m_businessNode.ArchiveNode.HandleSearchResultDoubleClick();
        }
    }
}
