using System.Resources;
using System.Windows.Controls;
using GalteDor;

namespace Obbera.Modules
{
    /// <summary>
    /// The Identifier of a Tab which includes a UserControl
    /// </summary>
    public class ObberaPageTabItem : UserControl
    {
        #region Member

        /// <summary>
        /// Containing Control; reference to the control contained in the tab control; can be retrieved via GalteDor.ObberaTabItem.Content
        /// </summary>
        private UserControl mContainingPage;
        /// <summary>
        /// module-specific resource manager of the page
        /// </summary>
        private ResourceManager mResourceManager;
        /// <summary>
        /// Tab item in which the control resides; also keeps a reference to this ObberaPageTabItem instance; can be retrieved via GalteDor.ObberaTabItem.TabPage
        /// </summary>
        private ObberaTabItem containingTabItem;

        #endregion

        #region Properties

        public ObberaTabItem ContainingTabItem
        {
            get { return containingTabItem; }
            set { containingTabItem = value; }
        }

        /// <summary>
        /// module-specific resource manager of the page
        /// </summary>
        public System.Resources.ResourceManager ResManager
        {
            get { return mResourceManager; }
            private set { this.mResourceManager = value; }
        }

        /// <summary>
        /// Control which is visible in the tab control; Contents and GalteDor.ObberaTabItem.Content should be the same
        /// </summary>
        public UserControl ContainingPage
        {
            get { return this.mContainingPage; }
            private set { this.mContainingPage = value; }
        }
        #endregion

        /// <summary>
        /// default constructor
        /// </summary>
        public ObberaPageTabItem()
        {
        }

        /// <summary>
        /// Creates the ObberaPageTabItem and implicitly sets it as the Content of the containingItem
        /// </summary>
        /// <param name="containingPage">Sets the containing UserControl of this ObberaPageTabItem</param>
        /// <param name="containingItem">Sets the ObberaTabItem which must contain containingPage; 
        ///                                  the ObberaPageTabItem is added as a Content of the ObberaTabItem</param>
        /// <param name="rm">Sets the module-specific resource manager of this ObberaPageTabItem</param>
        public ObberaPageTabItem(UserControl containingPage, ObberaTabItem containingItem, ResourceManager rm)
        {
            this.ContainingPage = containingPage;
            this.ContainingTabItem = containingItem;
            this.ResManager = rm;
        }
    }
}
