/*
 * Backs the RLT measurement tab. It takes the model from RltModelProvider, subscribes to its
 * NotifyDataRead event, and on each notification copies the probe identity, timestamp, velocity
 * and volume-flow readings into string properties for binding. Child view models for the average
 * data grid and the cross-section drawing are built on the same model instance. When the viewer
 * parameter names a single protocol, the constructor reads it after this object and both children
 * exist, then creates the tab and a view bound to this object. For reports it returns placeholder
 * one-pixel chart and legend images.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Media.Imaging;
using Obbera.BusinessObjects.Measurement.Interfaces.RLT;
using Obbera.BusinessObjects.Measurement.RLT;
using Obbera.DataAccess.Interfaces;
using Obbera.Library.Measurement;
using Obbera.Modules.Explorer;
using GalteDor;

namespace Obbera.Modules.Instrument.MeasurementViewer.RLT
{
    internal sealed class RltViewModel : OnlineViewModel, IReportRequirements
    {
        #region Private fields
        private readonly MeasurementViewerParameter _viewerParameter;

        /// <summary>
        /// Guards against attaching OnModelDataUpdated twice.
        /// </summary>
        private bool isNotificationActivated;

        private AverageDataGridViewModel averageDataViewModel;

        private CrossSectionGeometryViewModel crossSectionViewModel;

        private string instrument;

        private string serialNumber;

        private DateTime timeStamp;

        /// <summary>
        /// Taken from RltModelProvider.Instance.Model; both child view models receive this same
        /// instance.
        /// </summary>
        private readonly IRltModel model;

        /// <summary>
        /// Shows a dash until the first data notification arrives, while the other readings start
        /// as empty strings.
        /// </summary>
        private string velocity = "-";

        private string velocityUncertainty = "-";

        private string velocityUnit = string.Empty;

        private string volumeFlow = string.Empty;

        private string referenceVolumeFlow = string.Empty;

        private string referenceVolumeFlowUnit = string.Empty;

        private string volumeFlowUncertainty = string.Empty;

        private string volumeFlowUnit = string.Empty;
        #endregion

        #region Ctor

        public RltViewModel(MeasurementViewerParameter viewerParameter, IUnitConfig unitConfig)
            : base(ResourceHandler.GetResourceManager())
        {
            _viewerParameter = viewerParameter;
            model = RltModelProvider.Instance.Model;
            // Subscribing before ReadData below means any NotifyDataRead raised by that read
            // reaches OnModelDataUpdated.
            ActivateNotification();

            averageDataViewModel = new AverageDataGridViewModel(model, localize);
            // The cross-section view model subscribes in its own constructor, so creating it
            // before ReadData lets it redraw from that same read.
            crossSectionViewModel = new CrossSectionGeometryViewModel(model);
            // Data is read here only when the parameter reports a single protocol, using the first
            // file name; otherwise the model is not read at this point.
            if (viewerParameter.ContainsSingleProtocol)
            {
                model.ReadData(unitConfig, viewerParameter.ProtocolFileNames[0]);
            }
            
            // The header text is looked up by key in the localized resources.
            ObberaTabItem = new ObberaTabItem() { Header = localize["Tab.Rlt.Text"] };
            var rltView = new RltView { DataContext = this };
            ObberaTabItem.Content = rltView;
        }

        #endregion

        #region Public methods

        public void ActivateNotification()
        {
            if (isNotificationActivated == false)
            {
                isNotificationActivated = true;
                model.NotifyDataRead += OnModelDataUpdated;
            }
        }

        public void DeactivateNotification()
        {
            model.NotifyDataRead -= OnModelDataUpdated;
            isNotificationActivated = false;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Runs on every model notification and overwrites all displayed readings. Each setter
        /// raises a change event only when the new value differs from the old one.
        /// </summary>
        private void OnModelDataUpdated(object sender, EventArgs e)
        {
            Instrument = model.ProbeIdent.ToString();
            SerialNumber = model.ProbeSerialNumber.ToString();
            TimeStamp = model.TimeStamp;
            Velocity = model.Velocity.ValueAsString;
            VelocityUncertainty = model.Velocity.UncertaintyAsString;
            VelocityUnit = UnitName.GetLocalizedName(model.Velocity.UnitOfValue);
            VolumeFlow = model.VolumeFlow.ValueAsString;
            VolumeFlowUncertainty = model.VolumeFlow.UncertaintyAsString;
            VolumeFlowUnit = UnitName.GetLocalizedName(model.VolumeFlow.UnitOfValue);
            // A missing reference flow clears both texts, which makes
            // ReferenceVolumeFlowVisibility collapse.
            if (model.ReferenceVolumeFlow != null)
            {
                ReferenceVolumeFlow = model.ReferenceVolumeFlow.ValueAsString;
                ReferenceVolumeFlowUnit = UnitName.GetLocalizedName(model.ReferenceVolumeFlow.UnitOfValue);
            }
            else
            {
                ReferenceVolumeFlow = string.Empty;
                ReferenceVolumeFlowUnit = string.Empty;
            }
            // These properties are computed from the model and have no setters, so their change
            // events are raised here explicitly.
            OnPropertyChanged(() => MeasuringType);
            OnPropertyChanged(() => MeasuringTypeVisibility);
            OnPropertyChanged(() => MeasuringRate);
            OnPropertyChanged(() => MeasuringRateVisibility);
        }
        #endregion

        #region Propterties
        public AverageDataGridViewModel AverageDataViewModel
        {
            get { return averageDataViewModel; }
            set
            {
                if (averageDataViewModel != value)
                {
                    averageDataViewModel = value;
                    OnPropertyChanged(() => AverageDataViewModel);
                }
            }
        }

        public CrossSectionGeometryViewModel CrossSectionViewModel
        {
            get { return crossSectionViewModel; }
            set
            {
                if (crossSectionViewModel != value)
                {
                    crossSectionViewModel = value;
                    OnPropertyChanged(() => CrossSectionViewModel);
                }
            }
        }

        public string Instrument
        {
            get { return instrument; }
            set
            {
                if (instrument != value)
                {
                    instrument = value;
                    OnPropertyChanged(() => Instrument);
                }
            }
        }

        public string SerialNumber
        {
            get { return serialNumber; }
            set
            {
                if (serialNumber != value)
                {
                    serialNumber = value;
                    OnPropertyChanged(() => SerialNumber);
                }
            }
        }

        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set
            {
                if (timeStamp != value)
                {
                    timeStamp = value;
                    OnPropertyChanged(() => TimeStamp);
                }
            }
        }

        public string Velocity
        {
            get { return velocity; }
            set
            {
                if (velocity != value)
                {
                    velocity = value;
                    OnPropertyChanged(() => Velocity);
                }
            }
        }

        public string VelocityUncertainty
        {
            get { return velocityUncertainty; }
            set
            {
                if (velocityUncertainty != value)
                {
                    velocityUncertainty = value;
                    OnPropertyChanged(() => VelocityUncertainty);
                }
            }
        }

        public string VelocityUnit
        {
            get { return velocityUnit; }
            set
            {
                if (velocityUnit != value)
                {
                    velocityUnit = value;
                    OnPropertyChanged(() => VelocityUnit);
                }
            }
        }

        public string VolumeFlow
        {
            get { return volumeFlow; }
            set
            {
                if (volumeFlow != value)
                {
                    volumeFlow = value;
                    OnPropertyChanged(() => VolumeFlow);
                }
            }
        }

        public string ReferenceVolumeFlow
        {
            get { return referenceVolumeFlow; }
            set
            {
                if (referenceVolumeFlow != value)
                {
                    referenceVolumeFlow = value;
                    OnPropertyChanged(() => ReferenceVolumeFlow);
                    // The visibility is derived from this text, so it is notified together with
                    // it.
                    OnPropertyChanged(() => ReferenceVolumeFlowVisibility);
                }
            }
        }

        public string ReferenceVolumeFlowUnit
        {
            get { return referenceVolumeFlowUnit; }
            set
            {
                if (referenceVolumeFlowUnit != value)
                {
                    referenceVolumeFlowUnit = value;
                    OnPropertyChanged(() => ReferenceVolumeFlowUnit);
                }
            }
        }

        /// <summary>
        /// Visible only when a reference flow text is present; null or empty collapses it.
        /// </summary>
        public Visibility ReferenceVolumeFlowVisibility
        {
            get { return string.IsNullOrEmpty(referenceVolumeFlow) ? Visibility.Collapsed : Visibility.Visible; }
        }

        public string VolumeFlowUncertainty
        {
            get { return volumeFlowUncertainty; }
            set
            {
                if (volumeFlowUncertainty != value)
                {
                    volumeFlowUncertainty = value;
                    OnPropertyChanged(() => VolumeFlowUncertainty);
                }
            }
        }

        public string VolumeFlowUnit
        {
            get { return volumeFlowUnit; }
            set
            {
                if (volumeFlowUnit != value)
                {
                    volumeFlowUnit = value;
                    OnPropertyChanged(() => VolumeFlowUnit);
                }
            }
        }

        /// <summary>
        /// Codes 0, 1 and 2 map to localized texts, and any other code shows "---". When there is
        /// no code at all, the result is an empty string and MeasuringTypeVisibility collapses the
        /// row.
        /// </summary>
        public string MeasuringType
        {
            get
            {
                if (model.MeasurementType.HasValue)
                {
                    if (model.MeasurementType == 0)
                        return localize["Enum.Archive.Klima.IntegerAttribute.MeasuringTypeContious"];
                    if (model.MeasurementType == 1)
                        return localize["Enum.Archive.Klima.IntegerAttribute.MeasuringTypePunctual"];
                    if (model.MeasurementType == 2)
                        return localize["Enum.Archive.Klima.IntegerAttribute.MeasuringTypeContiousPunctual"];
                    return "---";
                }
                return string.Empty;
            }
        }

        public Visibility MeasuringTypeVisibility
        {
            get { return model.MeasurementType.HasValue ? Visibility.Visible : Visibility.Collapsed; }
        }

        public string MeasuringRate
        {
            get
            {
                if (model.MeasurementRate.HasValue)
                {
                    // Formats the held value of the nullable rate, so a rate of 10 gives "10".
                    return model.MeasurementRate.ToString();
                }
                return string.Empty;
            }
        }

        public System.Windows.Visibility MeasuringRateVisibility
        {
            get { return model.MeasurementRate.HasValue ? Visibility.Visible : Visibility.Collapsed; }
        }

        #endregion

        #region IReportRequirements
            
        /// <summary>
        /// Writes a PNG into a fresh memory stream and returns it with its position left at the end
        /// of the written data. The stride of 4 is one Pbgra32 pixel of four bytes, at 96 dpi.
        /// </summary>
        public Stream GetChartImage()
        {
            var result = new MemoryStream();
            var bitSouce = new PngBitmapEncoder();
            // the RLT tab draws no chart: a blank image, as an encoder without frames cannot save
            bitSouce.Frames.Add(BitmapFrame.Create(BitmapSource.Create(1, 1, 96, 96, System.Windows.Media.PixelFormats.Pbgra32, null, new byte[4], 4)));
            bitSouce.Save(result);
            return result;            
        }

        /// <summary>
        /// Produces the same one-pixel placeholder as GetChartImage, written to its own new stream
        /// on each call.
        /// </summary>
        public Stream GetLegendImage()
        {
            var result = new MemoryStream();
            var bitSouce = new PngBitmapEncoder();
            // the RLT tab draws no chart: a blank image, as an encoder without frames cannot save
            bitSouce.Frames.Add(BitmapFrame.Create(BitmapSource.Create(1, 1, 96, 96, System.Windows.Media.PixelFormats.Pbgra32, null, new byte[4], 4)));
            bitSouce.Save(result);
            return result;
        }

        #endregion
    }
}
