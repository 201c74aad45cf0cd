/*
 * Looks up a WPF application resource by key and wraps it in a DrawingImage when it is found.
 */
using System.Windows;
using Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Framework.Archive.BL
{
	public class ResourceResolver : IResourceResolver
	{
		public System.Windows.Media.DrawingImage? GetDrawingImage(string strKey)
		{
			System.Windows.Media.DrawingImage? image = null;
			// The cast throws if the resource exists but is not a Drawing. A missing key, a null
			// key or no current application yields null instead.
			var drawing = (System.Windows.Media.Drawing?)GetResource(strKey);
			if (drawing is not null)
			{
				image = new System.Windows.Media.DrawingImage
				{
					Drawing = drawing,
				};
			}
			return image;
		}

		private object? GetResource(string strKey)
		{
			object? resource = null;
			if (strKey is not null)
			{
				var application = Application.Current;
				if (application is not null)
				{
					resource = application.TryFindResource(strKey);
				}
			}
			return resource;
		}
	}
}
