namespace Obbera.Modules.ProgramSettings
{
    #region Using

    using System.Windows.Controls;

    #endregion

    /// <summary>
    /// Copyright information.
    /// </summary>
    public partial class Copyright : UserControl
    {
        #region Constructor/Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Copyright"/> class.
        /// Constructs a new Copyright.
        /// </summary>
        public Copyright()
        {
            // Loads the markup and assigns the HomepageText and EmailText fields, so neither may
            // be used before this call.
            InitializeComponent();
        }

        #endregion
    }
}
