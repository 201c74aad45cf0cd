/*
 * Autofac module that, when loaded, builds one protocol reader-writer holding device-specific
 * persistence services keyed by device code, then registers a factory that creates protocol
 * managers over it and the resolved database.
 */
using Obbera.BusinessObjects.Measurement.Interfaces;

using Autofac;
using Common.Logging;
using Obbera.BusinessObjects.Measurement.Interfaces.Services;
using Obbera.DataAccess.Interfaces;

namespace Obbera.BusinessObjects.Measurement
{
    public class CoreProtocolReaderWriterARG : Module
    {
        static readonly ILog log = LogManager.GetCurrentClassLogger();


        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            log.Info(m => m("CoreProtocolReaderWriter::Load"));

            // Created once per module load and captured by the lambda below, so every resolved
            // IProtocolManager shares this instance and its registered services.
            EasyClimate.ProtocolReaderWriter proxyProtocolReaderWriter = new EasyClimate.ProtocolReaderWriter();

            // DeviceSpecific Classes
            proxyProtocolReaderWriter.Add("480", new T480.Services.ProtocolPersistenceService());
            proxyProtocolReaderWriter.Add("835", new T835.Services.ProtocolPersistenceService());


            builder.Register<IProtocolManager>(c => new ProtocolManager(proxyProtocolReaderWriter, c.Resolve<IDatabase>()));
        }
    }
}
