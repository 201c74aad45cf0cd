/*
 * Code-behind that only loads the measurement-information XAML; the view model creating it sets
 * the DataContext that every binding reads from.
 */
using System.Windows.Controls;
using Common.Logging;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    /// <summary>
    /// Interaction logic for MeasurementInformation.xaml
    /// </summary>
    public partial class MeasurementInformation : UserControl
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of MeasurementInformation
        /// </summary>
        public MeasurementInformation()
        {
            InitializeComponent();
        }

        #endregion
    }
}
