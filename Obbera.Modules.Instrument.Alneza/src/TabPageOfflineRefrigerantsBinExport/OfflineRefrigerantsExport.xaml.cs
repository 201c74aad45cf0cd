/*
 * Code-behind for the refrigerant export view, whose constructor only loads its markup: a grid
 * with one column and no child controls yet.
 */
using System.Windows;
using System.Windows.Controls;
using Obbera.BusinessObjects.Refrigerants;
using Microsoft.Win32;

namespace Obbera.Modules.Instrument.Alneza.TabPageOfflineRefrigerantsBinExport
{
    /// <summary>
    /// Interaction logic for OfflineRefrigerantsExport.xaml
    /// </summary>
    public partial class OfflineRefrigerantsExport : UserControl
    {
        public OfflineRefrigerantsExport()
        {
            InitializeComponent();
        }

    }
}
