/*
 * Registers three services with Autofac as single instances, so each interface resolves to one
 * shared object per container: the archive explorer proxy, the connection informer and the message
 * pump, built on the shown main window (the one registration of the pump).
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
            builder.Register(c => new Obbera.Base.MessagePump(c.ResolveNamed<System.Windows.Window>("Application.MainWindow"))).As<IMessagePump>().SingleInstance();
        }
    }
}
