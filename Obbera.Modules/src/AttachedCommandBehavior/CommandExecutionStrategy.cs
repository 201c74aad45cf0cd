/*
 * Runs the bound command with the binding's CommandParameter, only when CanExecute allows it.
 */
using System;

namespace Obbera.Modules.AttachedCommandBehavior
{
    public class CommandExecutionStrategy : IExecutionStrategy
    {
        public CommandBehaviorBinding Behavior { get; set; }

        public void Execute(object parameter)
        {
            if (Behavior == null)
            {
                throw new InvalidOperationException("Behavior property cannot be null when executing a strategy");
            }

            // The parameter passed to Execute is ignored; CommandParameter is used for both calls.
            if (Behavior.Command.CanExecute(Behavior.CommandParameter))
            {
                Behavior.Command.Execute(Behavior.CommandParameter);
            }
        }
    }
}
