/*
 * Defines the main content view model: bindable, validatable and command-handling, with a back
 * command.
 */
using System.ComponentModel;
using Systecs.Framework.WPF.ViewModels;
using System.Windows.Input;
using Systecs.Framework.WPF.Commands;

namespace Obbera.Application.MainWindow
{
	public interface IMainContentViewModel : IViewModel, ICommandSink, INotifyPropertyChanged, IDataErrorInfo
	{
		ICommand BackCmd { get; }
	}
}
