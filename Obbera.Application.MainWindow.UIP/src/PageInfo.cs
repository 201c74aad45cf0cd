/*
 * Plain data holder for one page: the page object, its category, name, child and enabled flags,
 * icon and module index.
 */
using System.Windows.Media;
using Common.Logging;
using Obbera.Modules.Interfaces;
using System.Windows.Controls;

namespace Obbera.Application.MainWindow
{
	class PageInfo
	{
		public IObberaPage Page;
		public string Category;
		public string Name;
		public bool IsChild;
		public bool IsEnabled;
		public ImageSource Bitmap;
		public ModulIndex ModulIndex;
	}
}
