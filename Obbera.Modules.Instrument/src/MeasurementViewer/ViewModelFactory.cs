/*
 * Builds the online view model that the measurement viewer shows for a node, and CreateViewModel
 * picks the concrete type from the node type. Chart and RLT view models each get a new
 * Obbera.DB.Config wrapping the database. The PMV/PPD view model receives the database itself, and
 * the WBGT one takes only the protocol. The factory holds no fields, so its methods can be called
 * in any order.
 */
using NodeType = Obbera.Base.StructureDescription.NodeType;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using Obbera.Modules.Instrument.MeasurementViewer.PMVPPD;
using Obbera.Modules.Instrument.MeasurementViewer.Turbulence;
using Obbera.Modules.Explorer;
using Obbera.Modules.Instrument.MeasurementViewer.RLT;
using Obbera.Modules.Instrument.MeasurementViewer.WBGT;

namespace Obbera.Modules.Instrument.MeasurementViewer
{
    internal sealed class ViewModelFactory
    {
        public OnlineChartViewModel CreateChartViewModel(IProtocol protocol,
            IDatabase database)
        {
            // The Config is built inside the call, so no two chart view models share a
            // configuration object.
            Obbera.DB.Config dbConfig = new Obbera.DB.Config(database);
            OnlineChartViewModel onlineChartViewModel =
                new OnlineChartViewModel(protocol, dbConfig);
            return onlineChartViewModel;
        }

        public OnlineViewModel CreatePmvPpdViewModel(IProtocol protocol, IDatabase database)
        {
            PmvPpdViewModel viewModel = new PmvPpdViewModel(protocol, database);
            return viewModel;
        }

        public OnlineViewModel CreateRltViewModel(MeasurementViewerParameter ViewerParameter, IDatabase database)
        {
            RltViewModel viewModel = new RltViewModel(ViewerParameter, new Obbera.DB.Config(database));
            return viewModel;
        }

        public OnlineViewModel CreateTurbulenceIntensityViewModel(IProtocol protocol,
            IDatabase database)
        {
            TurbulenceIntensityViewModel viewModel = null;

            return viewModel;
        }

        public OnlineViewModel CreateViewModel(NodeType nodeType,
            IProtocol protocol,
            IDatabase database,
            MeasurementViewerParameter ViewerParameter)
        {
            OnlineViewModel viewModel = null;

            // Three node types map to the RLT view model, which is built from the viewer parameter
            // rather than the protocol. The chart case and all other node types get a chart view
            // model, so this method never returns null.
            switch (nodeType)
            {
                case NodeType.TMS_MSRPRT_TYPE_REPORT_INSTRUMENT:
                case NodeType.TMS_MSRPRT_TYPE_PROTOCOLS_INDOOR_AIR_CLIMATE:
                case NodeType.T480Mv:
                    viewModel = this.CreateRltViewModel(ViewerParameter, database);
                    break;
                case NodeType.TMS_MSRPRT_TYPE_PROTOCOLS_CHART:
                    viewModel = this.CreateChartViewModel(protocol, database);
                    break;
                default:
                    viewModel = this.CreateChartViewModel(protocol, database);
                    break;
            }
            return viewModel;
        }

        public OnlineViewModel CreateWbgtViewModel(IProtocol protocol)
        {
            WbgtViewModel viewModel = new WbgtViewModel(protocol);
            return viewModel;
        }
    }
}
