using System.Windows;

namespace Obbera.Application
{
	public partial class App
	{
	}
}
