/*
 * Resolves localized strings and images by id by asking three localizers in a fixed order: the one
 * built from the measurement library's own resources, then the client's, then the framework's. The
 * first non-null result wins. String lookups fall back to a fixed placeholder text when no
 * localizer knows the id, while image lookup returns null in that case.
 */
using System.Collections.Generic;
using System.Resources;
using System.Windows.Media.Imaging;
using Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Framework.Archive.BL
{
	///////////////////////////////////////////////////////////////////////////
	//	Suchreihenfolge
	///////////////////////////////////////////////////////////////////////////
	// 1.) GE
	// 2.) CL
	// 3.) FW
	///////////////////////////////////////////////////////////////////////////

	class LocalizationDispatcher : ILocalizationDispatcher
	{
		/// <summary>
		/// Returned by every GetString overload when all three localizers return null, so these
		/// methods never hand back a null string.
		/// </summary>
		const string UNDEFINED = "*** undefined ***";

		private ILocalizer m_libraryLocalizer;
		private ILocalizer m_frameworkLocalizer;
		private ILocalizer m_clientLocalizer;

		public LocalizationDispatcher(ILocalizer frameworkLocalizer, ILocalizer clientLocalizer)
		{
			m_frameworkLocalizer = frameworkLocalizer;
			m_clientLocalizer = clientLocalizer;
			// The library localizer is created eagerly, and Assembly.Load throws if that assembly
			// cannot be found, so construction fails instead of a later lookup.
			CreateLibraryLocalizer();
		}

		/// <summary>
		/// Selbst die Library Bibliothek ist lokalisiert und bringt dafür den entsprechenden Localizer mit.
		/// </summary>
		private void CreateLibraryLocalizer()
		{
			var resLibraryManager = new ResourceManager("Obbera.Library.Measurement.Obbera.Library.Measurement", System.Reflection.Assembly.Load("Obbera.Library.Measurement"));
			m_libraryLocalizer = new Localizer(resLibraryManager);
		}

		#region Implementation of ILocalizationDispatcher

		/// <summary>
		/// Later localizers are asked only when earlier ones return null, so an empty string from
		/// an earlier localizer counts as found.
		/// </summary>
		public string GetString(string strId, List<string> strMessageParameters)
		{
			// 1.) GE
			var s = m_libraryLocalizer.GetString(strId, strMessageParameters);

			// 2.) CL
			if (s == null)
				s = m_clientLocalizer.GetString(strId, strMessageParameters);

			// 3.) FW
			if (s == null)
				s = m_frameworkLocalizer.GetString(strId, strMessageParameters);

			// 4.) notfound
			if (s == null)
				s = UNDEFINED;

			return s;
		}

		public string GetString(string strId, string strMessageParameter)
		{
			// 1.) GE
			var s = m_libraryLocalizer.GetString(strId, strMessageParameter);

			// 2.) CL
			if (s == null)
				s = m_clientLocalizer.GetString(strId, strMessageParameter);

			// 3.) FW
			if (s == null)
				s = m_frameworkLocalizer.GetString(strId, strMessageParameter);

			// 4.) notfound
			if (s == null)
				s = UNDEFINED;

			return s;
		}

		public string GetString(string strId)
		{
			// 1.) GE
			var s = m_libraryLocalizer.GetString(strId);

			// 2.) CL
			if (s == null)
				s = m_clientLocalizer.GetString(strId);

			// 3.) FW
			if (s == null)
				s = m_frameworkLocalizer.GetString(strId);

			// 4.) notfound
			if (s == null)
				s = UNDEFINED;

			return s;
		}

		/// <summary>
		/// Unlike the string lookups there is no placeholder here, so callers must handle null.
		/// </summary>
		public BitmapImage? GetImage(string strId)
		{
			// 1.) GE
			var image = m_libraryLocalizer.GetImage(strId);

			// 2.) CL
			image ??= m_clientLocalizer.GetImage(strId);

			// 3.) FW
			image ??= m_frameworkLocalizer.GetImage(strId);

			return image;
		}

		#endregion
	}
}
