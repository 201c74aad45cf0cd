/*
 * Hooks one event of an element to a command or an action. Setting Command or Action installs the
 * matching execution strategy, and the later of the two wins. BindEvent finds the event by name
 * through reflection and builds a delegate of that event's handler type with
 * EventHandlerGenerator. That delegate is wired to the static Execute, with this binding attached,
 * and Dispose removes it again.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace Obbera.Modules.AttachedCommandBehavior
{
    /// <summary>
    /// Hooks one event of an element and runs a command (or an action) when it is raised.
    /// </summary>
    public class CommandBehaviorBinding : IDisposable
    {
        private IExecutionStrategy _strategy;
        private ICommand _command;
        private Action<object> _action;

        public DependencyObject Owner { get; private set; }

        public EventInfo Event { get; private set; }

        public Delegate EventHandler { get; private set; }

        public object CommandParameter { get; set; }

        public ICommand Command
        {
            get { return _command; }
            set
            {
                _command = value;
                // The strategy is rebuilt on every assignment, even when the value is null.
                _strategy = new CommandExecutionStrategy { Behavior = this };
            }
        }

        public Action<object> Action
        {
            get { return _action; }
            set
            {
                _action = value;
                _strategy = new ActionExecutionStrategy { Behavior = this };
            }
        }

        public void BindEvent(DependencyObject owner, string eventName)
        {
            Owner = owner;
            // Only public instance events are found; inherited public events are included.
            Event = owner.GetType().GetEvent(eventName, BindingFlags.Public | BindingFlags.Instance);
            if (Event == null)
            {
                throw new InvalidOperationException(string.Format("Could not resolve event name {0}", eventName));
            }
            EventHandler = EventHandlerGenerator.CreateDelegate(Event.EventHandlerType,
                typeof(CommandBehaviorBinding).GetMethod("Execute", BindingFlags.Public | BindingFlags.Static), this);
            Event.AddEventHandler(Owner, EventHandler);
        }

        /// <summary>
        /// Called by the generated handler with the event's arguments (slot 0 unused).
        /// </summary>
        public static object Execute(object[] eventArguments, CommandBehaviorBinding binding)
        {
            // With neither Command nor Action set, the event is ignored. The event arguments are
            // not passed on; only CommandParameter is.
            if (binding._strategy != null)
            {
                binding._strategy.Execute(binding.CommandParameter);
            }
            return null;
        }

        public void Dispose()
        {
            if (Event != null)
            {
                Event.RemoveEventHandler(Owner, EventHandler);
                // Clearing Event makes a second Dispose a no-op; Owner and EventHandler are kept.
                Event = null;
            }
        }
    }
}
