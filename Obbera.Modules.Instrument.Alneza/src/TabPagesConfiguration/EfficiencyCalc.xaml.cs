/*
 * Code-behind for a XAML view; its constructor only loads the markup through InitializeComponent.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace Obbera.Modules.Instrument.Alneza.TabPagesConfiguration
{
    /// <summary>
    /// Interaktionslogik für EfficiencyCalc.xaml
    /// </summary>
    public partial class EfficiencyCalc 
    {

		public EfficiencyCalc()
		{
		    InitializeComponent();
		}
    }
}
