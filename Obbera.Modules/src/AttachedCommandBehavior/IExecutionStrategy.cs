/*
 * Contract for running a command with a parameter against a settable CommandBehaviorBinding.
 */
using System.Diagnostics.Contracts;

namespace Obbera.Modules.AttachedCommandBehavior
{
   public interface IExecutionStrategy
   {
      CommandBehaviorBinding Behavior { get; set; }
      void Execute(object parameter);
   }
}
