/*
 * Adds hover feedback to an ObberaMainPageButton. On the button's first Loaded event, the behavior
 * adds two event triggers to the button's Interaction triggers: one for MouseEnter and one for
 * MouseLeave. Each trigger first calls a method on the button's DataContext. It then animates the
 * button content's Opacity, Width and Height over 300 ms, toward 1.0 and 60 on enter and toward
 * 0.6 and 50 on leave. The DataContext and Content references are taken when the triggers are
 * built, so the actions keep targeting those objects even if either is replaced later.
 */
using System;
using System.Windows;
using System.Windows.Interactivity;
using Microsoft.Expression.Interactivity.Core;
using EventTrigger = System.Windows.Interactivity.EventTrigger;
using TriggerCollection = System.Windows.Interactivity.TriggerCollection;

namespace GalteDor
{
    public class HoverAndNotifyBehavior : Behavior<ObberaMainPageButton>
    {
        #region Private members
        /// <summary>
        /// Guards OnLoaded, because Loaded can fire more than once, for example when the button is
        /// removed and re-added to the tree. Without this guard, each load would add another pair
        /// of triggers.
        /// </summary>
        private bool _isInitialized;
        #endregion

        #region Behavior overrides
        protected override void OnAttached()
        {
            base.OnAttached();

            // Trigger setup waits for Loaded instead of running here, so the DataContext and
            // Content captured by the actions are the ones present at load time.
            AssociatedObject.Loaded += new RoutedEventHandler(OnLoaded);
        }
        #endregion

        #region Private methods
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (_isInitialized)
                return;

            TriggerCollection triggerCollection = Interaction.GetTriggers(AssociatedObject);

            triggerCollection.Add(MouseEnterBehaviour());
            triggerCollection.Add(MouseLeaveBehaviour());

            _isInitialized = true;
        }

        private EventTrigger MouseEnterBehaviour()
        {
            EventTrigger enterTrigger = new EventTrigger("MouseEnter");

            // OnMouseEnter is invoked on the object that is the DataContext at this moment, not on
            // the button itself.
            enterTrigger.Actions.Add(new CallMethodAction
            {
                MethodName = "OnMouseEnter",
                TargetObject = AssociatedObject.DataContext
            });
            
            enterTrigger.Actions.Add(CreateChangePropertyAction("Opacity", 1.0));
            enterTrigger.Actions.Add(CreateChangePropertyAction("Width", 60));
            enterTrigger.Actions.Add(CreateChangePropertyAction("Height", 60));
            

            return enterTrigger;
        }

        private EventTrigger MouseLeaveBehaviour()
        {
            EventTrigger leaveTrigger = new EventTrigger("MouseLeave");

            leaveTrigger.Actions.Add(new CallMethodAction
            {
                MethodName = "OnMouseLeave",
                TargetObject = AssociatedObject.DataContext
            });
           
            leaveTrigger.Actions.Add(CreateChangePropertyAction("Opacity", 0.6));
            leaveTrigger.Actions.Add(CreateChangePropertyAction("Width", 50));
            leaveTrigger.Actions.Add(CreateChangePropertyAction("Height", 50));

            return leaveTrigger;
        }

        private ChangePropertyAction CreateChangePropertyAction(string propertyName, object value)
        {
            ChangePropertyAction action = new ChangePropertyAction();

            // Every property change targets the button's Content, not the button, so the content
            // object needs Opacity, Width and Height properties for these actions to apply.
            action.TargetObject = AssociatedObject.Content;
            action.PropertyName = propertyName;
            action.Duration = new Duration(TimeSpan.FromMilliseconds(300));
            action.Value = value;

            return action;
        }
        #endregion
    }
}
