/*
 * Defines the main window view model, which exposes the current content view model and a boolean
 * close request.
 */
using System.ComponentModel;
using Systecs.Framework.WPF.ViewModels;
using Systecs.Framework.WPF.Commands;


namespace Obbera.Application.MainWindow
{
	public interface IMainWindowViewModel : IViewModel, IDataErrorInfo, ICommandSink, INotifyPropertyChanged
	{
		IViewModel ContentViewModel { get; }
		bool CloseRequest();
	}

}
