/*
 * Backs the configuration page, whose markup puts a scrollable tab control above a bottom row
 * reserved for buttons.
 */
namespace Obbera.Modules.ProgramSettings
{
    #region Using

    using System.Windows.Controls;

    #endregion

    /// <summary>
    /// Configuration settings page of the application.
    /// </summary>
    public partial class Configuration : UserControl
    {
        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Configuration"/> class.
        /// Constructs a new Configuration.
        /// </summary>
        public Configuration()
        {
            // Builds the page from its markup; named fields such as TabControlConfiguration stay
            // null until this call has run.
            InitializeComponent();
        }

        #endregion
    }
}
