/*
 * Registers a real and a simulated Soldalin with Autofac as IDevice, each tagged with its own
 * metadata key.
 */
using Autofac;

using Common.Logging;

using ElnoRex.Interfaces;
using ElnoRex.Soldalin;

namespace ElnoRex.Soldalin.Module
{
    public class CoreSoldalinModule : Autofac.Module
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            Log.Info(m => m("SoldalinModule::Load"));

            // Both registrations share the IDevice service, so a plain resolve yields the later
            // simulation; consumers select one by its metadata key, whose value is null.
            builder.Register<IDevice>(c => new Soldalin())
                .WithMetadata(new System.Collections.Generic.Dictionary<string, object>() { { "0026", null } });

            builder.Register<IDevice>(c => new Soldalin_Simulation())
                .WithMetadata(new System.Collections.Generic.Dictionary<string, object>() { { "1026", null } });

        }

    }
}
