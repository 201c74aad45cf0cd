/*
 * Applies the library's progress bar style, found by resource key at construction, falling back to
 * the default look if the key is missing.
 */
namespace GalteDor
{
    using System.Windows.Controls;

    /// <summary>
    /// A user interface control that shows the progress of software action to user.
    /// </summary>
    public class ObberaProgressBar : ProgressBar
    {
        /// <summary>
        /// Initializes a new instance of the ObberaProgressBar class.
        /// </summary>
        public ObberaProgressBar()
        {
            this.Style = (System.Windows.Style)TryFindResource("ObberaProgressBarStyle");
        }
    }
}
