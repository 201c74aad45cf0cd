/*
 * Registers the connection informer and device provider with Autofac as single
 * shared instances, so the informer's constructor, which picks a device and connects it, runs once
 * per container.
 */
using Autofac;
using Obbera.BusinessObjects.Instrument.Interfaces;

namespace Obbera.BusinessObjects.Instrument
{
    public class CoreBusinessInstrumentModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
			builder.RegisterType<ConnectionInformer>().As<IConnectionInformer>().SingleInstance();
            builder.RegisterType<DeviceProvider>().As<IDeviceProvider>().SingleInstance();
        }
    }
}
