using Solrolin.Framework.WPF.ViewModels;
using Solrolin.Framework.WPF.Commands;
using System.ComponentModel;
using System.Windows.Input;

namespace Obbera.Application.MainWindow
	{
	/// <summary>
	/// Interface definiert Grundeigenschaften für alle ContentViewModels
	/// </summary>
	public interface IMainContentViewModel : IViewModel, ICommandSink, INotifyPropertyChanged, IDataErrorInfo
		{
		/// <summary>
		/// Return Command der alle Contents auf Home setzt.
		/// </summary>
		ICommand BackCmd {get;}
		}
	}
