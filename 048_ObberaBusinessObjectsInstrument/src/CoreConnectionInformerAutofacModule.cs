using Autofac;
using GalteDor;
using Obbera.Base;
using Obbera.BusinessObjects.Instrument.Interfaces;

namespace Obbera.BusinessObjects.Instrument
{
    public class CoreConnectionInformerAutofacModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ConnectionInformer>().As<IConnectionInformer>().SingleInstance();
            builder.RegisterType<MessagePump>().As<IMessagePump>().SingleInstance();
        }
    }
}
