using Autofac;
using Common.Logging;
using Obbera.Application;
using Obbera.Application.Interfaces;
using Obbera.DataAccess.ModelMDB;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.OleDb;

namespace Obbera.Application.Module
{
    /// <summary>
    /// Autofac module for registration of the default persistency manager
    /// </summary>
    public class CorePersistencyManagerDefaultModule : Autofac.Module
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
            Log.Info(m=>m("CorePersistencyManagerDefaultModule::Load"));

            builder.Register(c => new PersistencyManager()).As<IPersistencyManager>().SingleInstance();      
        }
    }
}
