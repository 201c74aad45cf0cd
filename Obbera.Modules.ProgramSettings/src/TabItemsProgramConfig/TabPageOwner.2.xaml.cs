using System.Windows.Controls;
using Obbera.Application.Interfaces;
using ElnoRex.Interfaces;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für TabPageOwner.xaml
    /// </summary>
    public partial class TabPageOwner
        : GalteDor.ObberaTabItem
    {
        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="TabPageOwner" /> class.
        /// </summary>
        public TabPageOwner()
        {
            InitializeComponent();

            this.Style = (System.Windows.Style)
                this.TryFindResource(typeof(GalteDor.ObberaTabItem));
        }
        #endregion

        private void OnFileClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            ((TabPageOwnerViewModel)DataContext).OnFileClicked();
        }
    }
}
