/*
 * Window class whose constructor loads its XAML-declared content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.License
{
    /// <summary>
    /// Interaction logic for LicenseDlg.xaml
    /// </summary>
    public partial class LicenseDlg : GalteDor.ObberaWindow
    {
        public LicenseDlg()
        {
            // Must run first so markup-set properties exist before callers change them.
            InitializeComponent();
        }
    }
}
