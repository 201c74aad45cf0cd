// Stand-in for the in-house Solrolin.Framework (WPF commands); the real library isn't available here.
using System;
using System.Windows.Input;

namespace Solrolin.Framework.WPF.Commands
{
    /// <summary>Marks a view model that offers commands to its view.</summary>
    public interface ICommandSink
    {
    }

    /// <summary>A command that runs an action; it can always execute.</summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action _execute;

        public DelegateCommand(Action execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute();
        }
    }

    /// <summary>A command that runs ExecuteDelegate with the command parameter; it can always execute.</summary>
    public class SimpleCommand : ICommand
    {
        public Action<object> ExecuteDelegate { get; set; }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            if (ExecuteDelegate != null)
                ExecuteDelegate(parameter);
        }
    }
}
