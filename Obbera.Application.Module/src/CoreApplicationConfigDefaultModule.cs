using Autofac;
using Common.Logging;
using Obbera.Application.Interfaces;

namespace Obbera.Application
{
    /// <summary>
    /// Autofac module for registration of the default application configration
    /// </summary>
    public class CoreApplicationConfigDefaultModule : Autofac.Module
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// <para>Override to add registrations to the container.
        /// </para>
        /// </summary>
        /// <remarks>
        /// <para>
        /// Note that the ContainerBuilder parameter is unique to this module.
        /// </para>
        /// </remarks>
        /// <param name="builder">The builder through which components can be
        /// registered.</param>
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            Log.Info(m=>m("CoreApplicationConfigDefaultModule::Load"));

            builder.Register(c => new ApplicationConfigDefault()).As<IApplicationConfig>().SingleInstance();      
        }
    }
}
