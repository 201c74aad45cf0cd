/*
 * Code-behind for the computed-channel formula editor view, which does nothing beyond loading its
 * markup.
 */
using System.Windows.Controls;
using System.Windows.Markup;

namespace Obbera.Modules.Instrument.MeasurementViewer.Table.ComputedChannel
{
    /// <summary>
    /// Formula editor view.
    /// </summary>
    public partial class FormulaEditorView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormulaEditorView"/> class.
        /// </summary>
        public FormulaEditorView()
        {
            // Builds the elements declared in the markup; this class sets no data context or
            // handlers itself.
            this.InitializeComponent();
        }
    }
}
