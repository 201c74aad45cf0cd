/*
 * Reads texts and images by id from a resource manager. Texts can be filled with message
 * parameters, and images, stored either as bytes or as drawing images, come back as frozen WPF
 * bitmaps.
 */
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Windows.Media.Imaging;
using Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Framework.Archive.BL
{
	/// <summary>
	/// Looks up texts and images in one resource manager; an id it does not hold gives null.
	/// </summary>
	public class Localizer : ILocalizer
	{
		private ResourceManager m_resourceManager;

		public Localizer(ResourceManager resourceManager)
		{
			m_resourceManager = resourceManager;
		}

		public string GetString(string strId, List<string> strMessageParameters)
		{
			var s = GetString(strId);
			// A null parameter list returns the text unformatted, so any braces in it stay as they
			// are.
			return s == null || strMessageParameters == null ? s : string.Format(s, strMessageParameters.ToArray());
		}

		public string GetString(string strId, string strMessageParameter)
		{
			var s = GetString(strId);
			// This overload always formats, so a found text with a placeholder above {0} makes
			// string.Format throw.
			return s == null ? null : string.Format(s, strMessageParameter);
		}

		public string GetString(string strId)
		{
			return GetObject(strId) as string;
		}

		public BitmapImage? GetImage(string strId)
		{
			var resource = GetObject(strId);
			var bytes = resource as byte[];
			// A drawing image is encoded as PNG, so both kinds of resource go through the same
			// byte path below.
			if (resource is System.Drawing.Image picture)
			{
				using (var pictureStream = new MemoryStream())
				{
					picture.Save(pictureStream, System.Drawing.Imaging.ImageFormat.Png);
					bytes = pictureStream.ToArray();
				}
			}
			if (bytes == null)
				return null;
			var image = new BitmapImage();
			image.BeginInit();
			// OnLoad reads the whole stream at EndInit; Freeze then makes the image read-only and
			// usable from other threads.
			image.CacheOption = BitmapCacheOption.OnLoad;
			image.StreamSource = new MemoryStream(bytes);
			image.EndInit();
			image.Freeze();
			return image;
		}

		private object GetObject(string strId)
		{
			if (m_resourceManager == null || strId == null)
				return null;
			try
			{
				return m_resourceManager.GetObject(strId);
			}
			catch (MissingManifestResourceException)
			{
				// no resources of this name in the assembly: the id is not found here
				return null;
			}
		}
	}
}
