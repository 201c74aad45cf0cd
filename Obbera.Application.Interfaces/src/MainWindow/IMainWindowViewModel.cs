using Solrolin.Framework.WPF.ViewModels;
using Solrolin.Framework.WPF.Commands;
using System.ComponentModel;

namespace Obbera.Application.MainWindow
	{
	/// <summary>
	/// Interface beschreibt MainwindowViewModel bzw Application
	/// </summary>
	public interface IMainWindowViewModel : IViewModel, ICommandSink, INotifyPropertyChanged, IDataErrorInfo
		{
		/// <summary>
		/// Das jeweilige ViewModel für den Content
		/// </summary>
		IViewModel ContentViewModel {get;}
		/// <summary>
		/// Methode fragt ob ein Schliessen der Anwendung erlaubt wird.
		/// </summary>
		/// <returns>true wenn Anwendung geschlossen werden kann.</returns>
		bool CloseRequest();
		}
	}
