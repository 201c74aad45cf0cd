/*
 * Registers ConnectionInformer with Autofac so every IConnectionInformer request in the container
 * gets one shared instance.
 */
using Autofac;
using Obbera.BusinessObjects.Instrument.Interfaces;

namespace Obbera.BusinessObjects.Instrument
{
    public class CoreConnectionInformerAutofacModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Created on first resolve, then reused.
            builder.RegisterType<ConnectionInformer>().As<IConnectionInformer>().SingleInstance();
        }
    }
}
