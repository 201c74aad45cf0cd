/*
 * Lets markup run a command when an element raises a named event, through three attached
 * properties: Command, CommandParameter and Event. Each change is forwarded to one
 * CommandBehaviorBinding per element, kept in the private Behavior property and created on first
 * use by GetBehavior. Setting Event unhooks any earlier event and hooks the new one by name. The
 * binding reads the stored command and parameter when the event fires, so the three properties may
 * be set in any order. BehaviorBinding is a separate Freezable holder of the same three values for
 * use as a collection item.
 */
using System.Windows;
using System.Windows.Input;

namespace Obbera.Modules.AttachedCommandBehavior
{
    /// <summary>
    /// Attached properties that run Command with CommandParameter when the element raises Event.
    /// </summary>
    public static class CommandBehavior
    {
        /// <summary>
        /// Private, so only GetBehavior creates or reads the per-element binding.
        /// </summary>
        private static readonly DependencyProperty BehaviorProperty = DependencyProperty.RegisterAttached(
            "Behavior", typeof(CommandBehaviorBinding), typeof(CommandBehavior));

        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached(
            "Command", typeof(ICommand), typeof(CommandBehavior),
            new FrameworkPropertyMetadata(null, (d, e) => GetBehavior(d).Command = (ICommand)e.NewValue));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.RegisterAttached(
            "CommandParameter", typeof(object), typeof(CommandBehavior),
            new FrameworkPropertyMetadata(null, (d, e) => GetBehavior(d).CommandParameter = e.NewValue));

        public static readonly DependencyProperty EventProperty = DependencyProperty.RegisterAttached(
            "Event", typeof(string), typeof(CommandBehavior),
            new FrameworkPropertyMetadata(null, OnEventChanged));

        public static ICommand GetCommand(DependencyObject d) { return (ICommand)d.GetValue(CommandProperty); }
        public static void SetCommand(DependencyObject d, ICommand value) { d.SetValue(CommandProperty, value); }
        public static object GetCommandParameter(DependencyObject d) { return d.GetValue(CommandParameterProperty); }
        public static void SetCommandParameter(DependencyObject d, object value) { d.SetValue(CommandParameterProperty, value); }
        public static string GetEvent(DependencyObject d) { return (string)d.GetValue(EventProperty); }
        public static void SetEvent(DependencyObject d, string value) { d.SetValue(EventProperty, value); }

        /// <summary>
        /// Stores the new binding on the element, so later property changes on that element reach
        /// the same instance.
        /// </summary>
        private static CommandBehaviorBinding GetBehavior(DependencyObject d)
        {
            var behavior = (CommandBehaviorBinding)d.GetValue(BehaviorProperty);
            if (behavior == null)
            {
                behavior = new CommandBehaviorBinding();
                d.SetValue(BehaviorProperty, behavior);
            }
            return behavior;
        }

        private static void OnEventChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CommandBehaviorBinding behavior = GetBehavior(d);
            // Unhooks the previous event first, so switching names never leaves two handlers. A
            // null new value only unhooks. On the first call Event is still null, so Dispose does
            // nothing.
            behavior.Dispose();
            if (e.NewValue != null)
            {
                behavior.BindEvent(d, (string)e.NewValue);
            }
        }
    }

    /// <summary>
    /// One event-to-command binding as an item of a BehaviorBindingCollection.
    /// </summary>
    public class BehaviorBinding : Freezable
    {
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(BehaviorBinding));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register(
            "CommandParameter", typeof(object), typeof(BehaviorBinding));

        public static readonly DependencyProperty EventProperty = DependencyProperty.Register(
            "Event", typeof(string), typeof(BehaviorBinding));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public string Event
        {
            get { return (string)GetValue(EventProperty); }
            set { SetValue(EventProperty, value); }
        }

        /// <summary>
        /// Freezable cloning and freezing create new instances through this factory.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BehaviorBinding();
        }
    }
}
