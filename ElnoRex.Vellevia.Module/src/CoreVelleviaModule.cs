/*
 * An Autofac module that, when its Load runs on a container builder, logs the call and registers
 * Vellevia as an IDevice.
 */
namespace ElnoRex.Vellevia.Module
{
    using System.Collections.Generic;
    using Autofac;
    using Common.Logging;
    using ElnoRex.Interfaces;

    public class CoreVelleviaModule : Module
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            Log.Info(m => m("VelleviaModule::Load"));
            // Without a lifetime setting, Autofac builds a new Vellevia on every resolve; the
            // metadata holds two keys whose values are null.
            builder.Register<IDevice>(c => new Vellevia())
                .WithMetadata(new Dictionary<string, object> { { "0016", null }, { "1016", null } }) ;
        }
    }
}
