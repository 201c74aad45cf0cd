/*
 * Registers, on loading into an Autofac container, a factory that builds a ProtocolManager from a
 * new ProtocolReaderWriterArg and the container's IDatabase each time IProtocolManager is
 * resolved.
 */
using Autofac;
using Common.Logging;
using Obbera.BusinessObjects.Measurement.Interfaces;
using Obbera.DataAccess.Interfaces;

namespace Obbera.BusinessObjects.Measurement
{
    public class CoreProtocolReaderWriterXML : Autofac.Module
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            Log.Info(m => m("CoreProtocolReaderWriterXML::Load"));

            // IDatabase comes from the same container, so it must be registered there too, or
            // resolving IProtocolManager fails.
            builder.Register<IProtocolManager>(c => new ProtocolManager(new ProtocolReaderWriterArg(), c.Resolve<IDatabase>()));//calls the constructor of new ... when a IProtocolManager interface is needed
        }
    }
}
