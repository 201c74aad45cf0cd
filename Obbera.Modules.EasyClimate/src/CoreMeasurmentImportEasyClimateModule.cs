/*
 * Autofac module that logs when it is loaded into a container builder and registers
 * EasyClimateMeasurementImport as the IMeasurementImport implementation.
 */
using Autofac;
using Common.Logging;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules.EasyClimate
{
    public class CoreMeasurmentImportEasyClimateModule : Autofac.Module
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            Log.Info(m => m("CoreMeasurmentImportEasyClimateModule::Load"));

            // No lifetime scope is set, so Autofac's default applies and each resolve creates a
            // new instance.
            builder.Register<IMeasurementImport>(c => new EasyClimateMeasurementImport());

        }
    }
}
