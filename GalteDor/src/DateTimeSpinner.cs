using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace GalteDor
{
    /// <summary>
    /// A date box: shows Value as a short date, takes a typed date when it loses focus, and steps
    /// the date by a day with the Up and Down keys.
    /// </summary>
    public class DateTimeSpinner : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime), typeof(DateTimeSpinner),
            new FrameworkPropertyMetadata(DateTime.Today, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged) { DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });

        public DateTimeSpinner()
        {
            Text = Value.ToShortDateString();
        }

        public DateTime Value
        {
            get { return (DateTime)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DateTimeSpinner)d).Text = ((DateTime)e.NewValue).ToShortDateString();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                Value = Value.AddDays(e.Key == Key.Up ? 1 : -1);
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            DateTime typed;
            if (DateTime.TryParse(Text, out typed))
            {
                Value = typed;
            }
            Text = Value.ToShortDateString();
        }
    }
}
