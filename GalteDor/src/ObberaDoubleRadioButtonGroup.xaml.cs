/*
 * Keeps two radio buttons and an integer CheckedIndex in step: -1 means neither button is checked,
 * 0 the left one and 1 the right one. Clicks on either button flow through
 * RadioButton_Checked_Changed into CheckedIndex. Changes made from code or a binding reach the
 * property-changed callback, which calls RefreshData to check the matching button and then raises
 * the bubbling CheckedIndexChanged event with the old and new index. RadioButtonLabels supplies
 * the two button captions.
 */
using System.Windows;
using System.Windows.Controls;

namespace GalteDor
{
    /// <summary>
    /// Interaction logic for ObberaDoubleRadioButtonGroup.xaml
    /// </summary>
    public partial class ObberaDoubleRadioButtonGroup : UserControl
    {
        /// <summary>
        /// Set index of checked radiobutton.
        /// Get index of checked radiobutton.
        /// </summary>
        public static readonly DependencyProperty CheckedIndexProperty = DependencyProperty.Register("CheckedIndex", typeof(int), typeof(ObberaDoubleRadioButtonGroup), new FrameworkPropertyMetadata(-1, new PropertyChangedCallback(OnCheckedIndexChanged)));
        
        /// <summary>
        /// Set labels of radiobuttons.
        /// Get labels of radiobuttons.
        /// </summary>
        public static readonly DependencyProperty RadioButtonLabelsProperty = DependencyProperty.Register("RadioButtonLabels", typeof(string[]), typeof(ObberaDoubleRadioButtonGroup));

        /// <summary>
        /// Bubbling event carrying the old and new index. It is raised from OnCheckedIndexChanged
        /// after the buttons have been updated.
        /// </summary>
        public static readonly RoutedEvent CheckedIndexChangedEvent =
            EventManager.RegisterRoutedEvent("CheckedIndexChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(ObberaDoubleRadioButtonGroup));

        public event RoutedPropertyChangedEventHandler<int> CheckedIndexChanged
        {
            add { AddHandler(CheckedIndexChangedEvent, value); }
            remove { RemoveHandler(CheckedIndexChangedEvent, value); }
        }

        public int CheckedIndex
        {
            get
            {
                return (int)GetValue(CheckedIndexProperty);
            }
            set
            {
                // The equality test stops re-entry. Checking a button inside RefreshData fires its
                // Checked event, which comes back into this setter through
                // RadioButton_Checked_Changed. RefreshData then finds the button already checked
                // and does nothing more.
                if (CheckedIndex != value)
                {
                    RefreshData(value);

                    SetValue(CheckedIndexProperty, value);
                }
            }
        }

        public string[] RadioButtonLabels
        {
            get
            {
                return (string[])GetValue(RadioButtonLabelsProperty);
            }
            set
            {
                // The captions change only when the array has at least two entries. A shorter
                // array is still stored but changes no caption.
                if (value.Length >= 2)
                {
                    this.LeftRadioButton.Content = value[0];
                    this.RightRadioButton.Content = value[1];
                }

                SetValue(RadioButtonLabelsProperty, value);
            }
        }

        public ObberaDoubleRadioButtonGroup()
        {
            InitializeComponent();

            // Both Checked and Unchecked are handled, so the index is recomputed from both
            // buttons' current state whichever one changes.
            LeftRadioButton.Checked += RadioButton_Checked_Changed;
            LeftRadioButton.Unchecked += RadioButton_Checked_Changed;
            RightRadioButton.Checked += RadioButton_Checked_Changed;
            RightRadioButton.Unchecked += RadioButton_Checked_Changed;
        }

        /// <summary>
        /// Runs for every CheckedIndex change, including ones made through SetValue or a binding
        /// that skip the CLR setter. That is why RefreshData is applied here as well.
        /// </summary>
        protected virtual void OnCheckedIndexChanged(RoutedPropertyChangedEventArgs<int> args)
        {
            RefreshData(args.NewValue);

            RaiseEvent(args);
        }

        private int lastCheckedIndex = -1;
        /// <summary>
        /// Static callback registered in the property metadata. It forwards to the instance method
        /// with typed routed-event arguments.
        /// </summary>
        private static void OnCheckedIndexChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            ThrowCheckedIndexChangedEvent(obj, args);
        }
        private static void ThrowCheckedIndexChangedEvent(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var toggleButton = ((ObberaDoubleRadioButtonGroup)obj);
            var myargs = new RoutedPropertyChangedEventArgs<int>((int)args.OldValue, (int)args.NewValue, CheckedIndexChangedEvent);
            toggleButton.OnCheckedIndexChanged(myargs);
        }

        private void RadioButton_Checked_Changed(object sender, RoutedEventArgs e)
        {
            // Starts at -1, so the index falls back to "none" whenever neither button is checked
            // at the moment the event arrives.
            int value = -1;
            if (LeftRadioButton.IsChecked.Value)
            {
                value = 0;
            }
            else
                if (RightRadioButton.IsChecked.Value)
                {
                    value = 1;
                }

            CheckedIndex = value;

            lastCheckedIndex = value;
        }
        /// <summary>
        /// Only ever checks a button. Index 0 checks the left one and 1 the right one. Any other
        /// value, including -1, leaves both buttons as they are, so this method cannot clear the
        /// selection. Checking a button raises its Checked event, which re-enters
        /// RadioButton_Checked_Changed.
        /// </summary>
        public void RefreshData(int val)
        {
            if (val == 0)
            {
                if (!LeftRadioButton.IsChecked.Value)
                {
                    LeftRadioButton.IsChecked = true;
                }
            }
            else
                if (val == 1)
                {
                    if (!RightRadioButton.IsChecked.Value)
                    {
                        RightRadioButton.IsChecked = true;
                    }
                }
        }
    }
}
