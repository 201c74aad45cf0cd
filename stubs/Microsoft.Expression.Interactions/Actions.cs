// Stand-in for the two Blend actions of Microsoft.Expression.Interactions (CallMethodAction,
// ChangePropertyAction); the real library isn't available here. Both are trigger actions on
// System.Windows.Interactivity.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Media.Animation;

namespace Microsoft.Expression.Interactivity.Core
{
    /// <summary>Calls the method MethodName of TargetObject (else of the associated object), without arguments or with (sender, event args).</summary>
    public class CallMethodAction : TriggerAction<DependencyObject>
    {
        /// <summary>
        /// MethodName and TargetObject are plain properties in this stub, so they cannot take a
        /// XAML binding, unlike the Blend action, where they are dependency properties.
        /// </summary>
        public string MethodName { get; set; }

        public object TargetObject { get; set; }

        protected override void Invoke(object parameter)
        {
            object target = TargetObject ?? AssociatedObject;
            if (target == null || string.IsNullOrEmpty(MethodName))
                return;
            // When no public method fits either signature, the loop ends and nothing happens in
            // this stub, whereas the Blend action throws an ArgumentException.
            foreach (MethodInfo method in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                if (method.Name != MethodName)
                    continue;
                ParameterInfo[] parameters = method.GetParameters();
                if (parameters.Length == 0)
                {
                    method.Invoke(target, null);
                    return;
                }
                if (parameters.Length == 2 && parameters[0].ParameterType == typeof(object) && (parameter == null || parameters[1].ParameterType.IsInstanceOfType(parameter)))
                {
                    method.Invoke(target, new[] { AssociatedObject, parameter });
                    return;
                }
            }
        }
    }

    /// <summary>Sets the property PropertyName of TargetObject (else of the associated object) to Value, animating numeric dependency properties over Duration.</summary>
    public class ChangePropertyAction : TriggerAction<DependencyObject>
    {
        public object TargetObject { get; set; }

        public string PropertyName { get; set; }

        public Duration Duration { get; set; }

        public object Value { get; set; }

        protected override void Invoke(object parameter)
        {
            object target = TargetObject ?? AssociatedObject;
            PropertyInfo property = target == null ? null : target.GetType().GetProperty(PropertyName);
            // A missing target or an unknown property name is silently ignored in this stub,
            // whereas the Blend action throws an ArgumentException for a property it cannot find.
            if (property == null)
                return;
            object value = Value == null || property.PropertyType.IsInstanceOfType(Value)
                ? Value
                : TypeDescriptor.GetConverter(property.PropertyType).ConvertFrom(null, System.Globalization.CultureInfo.InvariantCulture, Value.ToString());
            DependencyPropertyDescriptor descriptor = DependencyPropertyDescriptor.FromName(PropertyName, target.GetType(), target.GetType());
            var animatable = target as IAnimatable;
            if (descriptor != null && animatable != null && value is double && Duration.HasTimeSpan && Duration.TimeSpan > TimeSpan.Zero)
            {
                animatable.BeginAnimation(descriptor.DependencyProperty, new DoubleAnimation((double)value, Duration));
                return;
            }
            property.SetValue(target, value, null);
        }
    }
}
