/*
 * Gives the combo box and its items the library's styles, found by resource key when the control
 * is constructed.
 */
namespace GalteDor
{
    using System.Windows.Controls;

    /// <summary>
    /// A combo box that applies the library's combo box styles.
    /// </summary>
    public class ObberaComboBox : ComboBox
    {
        /// <summary>
        /// Initializes a new instance of the ObberaComboBox class.
        /// </summary>
        public ObberaComboBox()
            : base()
        {
            // TryFindResource returns null for a missing key, which leaves the control with its
            // default theme style.
            this.Style = (System.Windows.Style)TryFindResource("ObberaComboBoxStyle");
            this.ItemContainerStyle = (System.Windows.Style)TryFindResource("ObberaComboBoxItemStyle");
        }
    }
}
