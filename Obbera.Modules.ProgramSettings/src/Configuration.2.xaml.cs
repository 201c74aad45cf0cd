/*
 * Code-behind of the configuration page: a click on Apply goes to the DataContext, which must be a
 * ConfigurationViewModel or the cast throws.
 */
using System.Windows;
using System.Windows.Controls;
using GalteDor;

namespace Obbera.Modules.ProgramSettings
{
    public partial class Configuration : UserControl
    {
        public Configuration()
        {
            InitializeComponent();
        }

        private void OnApplyClicked(object sender, RoutedEventArgs e)
        {
            ((ConfigurationViewModel)DataContext).OnApplyClicked();
        }
    }
}
