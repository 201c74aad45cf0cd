/*
 * Wraps another ICommand so it can be placed where a command is expected while being bound through
 * a dependency property, for example from a resource. CanExecute and Execute forward to Command,
 * and the property callback moves the CanExecuteChanged link from the old command to the new one
 * whenever Command changes.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Obbera.Modules
{
    public class CommandReference : Freezable, ICommand
    {
        /// <summary>
        /// The callback unhooks the previous command and hooks the new one, so only the current
        /// command's changes reach listeners; null old or new values are skipped.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof (ICommand), typeof (CommandReference),
                                        new PropertyMetadata(
                                            (d, e) =>
                                                {
                                                    CommandReference reference = d as CommandReference;
                                                    var oldCommand = e.OldValue as ICommand;
                                                    var newCommand = e.NewValue as ICommand;
                                                    if (oldCommand != null)
                                                    {
                                                        oldCommand.CanExecuteChanged -= reference.OnCommandCanExecuteChanged;
                                                    }
                                                    if (newCommand != null)
                                                    {
                                                        newCommand.CanExecuteChanged += reference.OnCommandCanExecuteChanged;
                                                    }
                                                }));

        public event EventHandler CanExecuteChanged;

        private void OnCommandCanExecuteChanged(object sender, EventArgs e)
        {
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public ICommand Command
        {
            get { return (ICommand) GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public bool CanExecute(object parameter)
        {
            // This reports false while no command is set, which keeps bound controls disabled.
            return Command != null && Command.CanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            Command.Execute(parameter);
        }

        /// <summary>
        /// Freezable requires this factory to create a new instance when the object is cloned.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new CommandReference();
        }
    }
}
