/*
 * Registers three services with Autofac as single instances, so each interface resolves to one
 * shared object per container: the archive explorer proxy, the connection informer and the message
 * pump.
 */
using Autofac;
using GalteDor;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules
{
    public class CoreObberaModulesAutofacModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            //ARCHIVE-PROXY
            builder.RegisterType<Obbera.Modules.ArchiveExplorerProxy>().As<IArchiveExplorer>().SingleInstance();
            builder.RegisterType<Obbera.BusinessObjects.Instrument.ConnectionInformer>().As<Obbera.BusinessObjects.Instrument.Interfaces.IConnectionInformer>().SingleInstance();
            builder.RegisterType<Obbera.Base.MessagePump>().As<IMessagePump>().SingleInstance();
        }
    }
}
