/*
 * Code-behind for a WPF user control that passes a got-focus event on to the PasswordViewModel in
 * its data context.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    public partial class Password : UserControl
    {
        public Password()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast throws if DataContext is null or of another type when focus arrives.
        /// </summary>
        private void OnPasswordGotFocus(object sender, RoutedEventArgs e)
        {
            ((PasswordViewModel)DataContext).PasswordGotFocus();
        }
    }
}
