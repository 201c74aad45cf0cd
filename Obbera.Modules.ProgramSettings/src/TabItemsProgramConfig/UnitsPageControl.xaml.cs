/*
 * Plain user control for units settings; the constructor only loads its XAML, and, unlike the tab
 * pages, it sets no style itself.
 */
using System.Windows;
using System.Windows.Controls;

using Obbera.Base;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules.ProgramSettings.TabItemsProgramConfig
{
    /// <summary>
    /// Interaktionslogik für UnitsPageControl.xaml
    /// </summary>
    public partial class UnitsPageControl : UserControl
    {
        public UnitsPageControl()
        {
            this.InitializeComponent();
        }
    }
}
