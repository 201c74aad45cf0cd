/*
 * Passes the execution parameter straight to the binding's Action.
 */
using System;

namespace Obbera.Modules.AttachedCommandBehavior
{
    public class ActionExecutionStrategy : IExecutionStrategy
    {
        public CommandBehaviorBinding Behavior { get; set; }

        public void Execute(object parameter)
        {
            Behavior.Action(parameter);
        }
    }
}
