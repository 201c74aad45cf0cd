/*
 * Backs a help panel with two dependency properties: HelpText, which defaults to an empty string,
 * and IsHelpExpanded, which defaults to false. The control's XAML can bind to both, and the code
 * adds no behavior beyond InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace GalteDor
{
    /// <summary>
    /// Interaction logic for ObberaHelpControl.xaml
    /// </summary>
    public partial class ObberaHelpControl : UserControl
    {
        public static readonly DependencyProperty HelpTextProperty =
            DependencyProperty.Register("HelpText", typeof(string), typeof(ObberaHelpControl), new UIPropertyMetadata(""));

        public string HelpText
        {
            get { return (string)GetValue(HelpTextProperty); }
            set { SetValue(HelpTextProperty, value); }
        }

        /// <summary>
        /// Plain flag with no change callback. Any expand or collapse effect must come from
        /// bindings or triggers on this property.
        /// </summary>
        public static readonly DependencyProperty IsHelpExpandedProperty =
            DependencyProperty.Register("IsHelpExpanded", typeof(bool), typeof(ObberaHelpControl), new UIPropertyMetadata(false));

        public bool IsHelpExpanded
        {
            get { return (bool)GetValue(IsHelpExpandedProperty); }
            set { SetValue(IsHelpExpandedProperty, value); }
        }

        public ObberaHelpControl()
        {
            InitializeComponent();
        }
    }
}
