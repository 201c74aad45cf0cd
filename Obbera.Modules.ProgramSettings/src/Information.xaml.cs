/*
 * Backs a user control whose layout is defined in markup; construction only loads that layout.
 */
namespace Obbera.Modules.ProgramSettings
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for Information.xaml
    /// </summary>
    public partial class Information : UserControl
    {
        public Information()
        {
            // Builds the element tree from markup and fills the named fields; without it the
            // control stays empty.
            InitializeComponent();
        }
    }
}
