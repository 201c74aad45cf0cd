using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace GalteDor
{
    /// <summary>
    /// A command made of delegates: SetExecute runs on Execute, SetCanExecute (when given) decides
    /// CanExecute; RaiseCanExecuteChanged tells bound controls to ask again.
    /// </summary>
    public class AdHocCommand : ICommand
    {
        public AdHocCommand()
        {
        }

        public AdHocCommand(Action<object> execute)
        {
            SetExecute = execute;
        }

        public AdHocCommand(Func<object, bool> canExecute, Action<object> execute)
        {
            SetCanExecute = canExecute;
            SetExecute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public Func<object, bool> SetCanExecute { private get; set; }

        public Action<object> SetExecute { private get; set; }

        public bool CanExecute(object parameter)
        {
            return SetCanExecute == null || SetCanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            if (SetExecute != null)
            {
                SetExecute(parameter);
            }
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged.Raise(this);
        }
    }

    /// <summary>
    /// Raises CanExecuteChanged on a group of AdHocCommands at once.
    /// </summary>
    public class CommandRefreshContainer
    {
        private readonly IEnumerable<ICommand> _commands;

        public CommandRefreshContainer(IEnumerable<ICommand> commands)
        {
            _commands = commands;
        }

        public void Requery()
        {
            foreach (var command in _commands)
            {
                var adHoc = command as AdHocCommand;
                if (adHoc != null)
                {
                    adHoc.RaiseCanExecuteChanged();
                }
            }
        }
    }
}
