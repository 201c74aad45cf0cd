/*
 * Provides an online view model that passes this module's resource manager to its base class. It
 * meets the report requirements by handing out chart and legend image streams.
 */
using System.IO;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DB;
using Obbera.BusinessObjects.Instrument.Interfaces;
using ElnoRex;
using Obbera.Base.StructureDescription;
using Obbera.Library.Measurement;
using Obbera.BusinessObjects.Measurement;
using Obbera.Report;
using C1.WPF.C1Chart;

namespace Obbera.Modules.Instrument.MeasurementViewer.Turbulence
{
    internal sealed class TurbulenceIntensityViewModel : OnlineViewModel, IReportRequirements
    {
        #region public Methods
        public TurbulenceIntensityViewModel()
            : base(ResourceHandler.GetResourceManager())
        { }

        /// <summary>
        /// Each call returns a new, empty MemoryStream at position zero, and the caller then owns
        /// it.
        /// </summary>
        public Stream GetChartImage()
        {
            Stream stream = new MemoryStream();
            return stream;
        }

        public Stream GetLegendImage()
        {
            Stream stream = new MemoryStream();
            return stream;
        }

        #endregion
    }
}
