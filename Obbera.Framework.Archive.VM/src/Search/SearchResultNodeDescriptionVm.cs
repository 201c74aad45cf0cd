/*
 * Presents one archive node description as a selectable result type in the search panel, with a
 * localized name and a tree icon. The name is localized once at construction, while the icon is
 * resolved again on every read from the description's image set.
 */
using Obbera.Framework.Archive.BL;
using System.Windows.Media;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.VM.Interfaces.Search;

namespace Obbera.Framework.Archive.VM.Search
{
	/// <summary>
	/// Describes a node type in the search control
	/// </summary>
	public class SearchResultNodeDescriptionVm : ISearchResultNodeDescriptionVm
	{
		#region Fields

		/// <summary>
		/// The resource resolver
		/// </summary>
		private IResourceResolver m_resourceResolver;

		/// <summary>
		/// The corresponding business description
		/// </summary>
		private IArchiveNodeDescription m_businessDescription;

		/// <summary>
		/// The localization dispatcher
		/// </summary>
		private ILocalizationDispatcher m_localizationDispatcher;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="businessDescription"></param>
		/// <param name="localizationDispatcher"></param>
		public SearchResultNodeDescriptionVm(IArchiveNodeDescription businessDescription, 
												ILocalizationDispatcher localizationDispatcher)
		{
			m_businessDescription = businessDescription;
			m_localizationDispatcher = localizationDispatcher;

			// The description's Name is used as a localization key, and the resulting text stays
			// fixed for the lifetime of this object.
			Name = localizationDispatcher.GetString(m_businessDescription.Name);
			// Each instance creates its own resolver for drawing resources.
			m_resourceResolver = new ResourceResolver();
		}
		#endregion

		#region ISearchResultNodeDescriptionVm Members
		/// <summary>
		/// Returns the localized name of this description
		/// </summary>
		public string Name
		{
			get;
			private set;
		}
		
		/// <summary>
		/// Returns the appropriate image of this description
		/// </summary>
		public ImageSource Image
		{
			get 
			{
				IArchiveNodeImageSet imageSet = m_businessDescription.ImageSet;

				ImageSource source;
				// Drawing resources are resolved through the resource resolver, and any other
				// resource type goes through the localization dispatcher. Both paths use the
				// unchanged tree icon key.
				if (imageSet.ResourceType == ResourceType.Drawing)
				{
					source = m_resourceResolver.GetDrawingImage(imageSet.TreeIconUnchanged);
				}
				else
				{
					source = m_localizationDispatcher.GetImage(imageSet.TreeIconUnchanged);
				}
				return source;
			}
		}


		/// <summary>
		/// This exposes the wrapped description so the search control can match it by reference
		/// against the description selected in the search settings.
		/// </summary>
		public IArchiveNodeDescription BusinessDescription
		{
			get
			{
				return m_businessDescription;
			}
		}
		#endregion
	}
}
