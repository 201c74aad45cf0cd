/*
 * An Autofac module that, when the container builder loads it, logs the load and registers
 * MeasurementImportDefault as the IMeasurementImport implementation.
 */
using Autofac;
using Autofac.Builder;
using Obbera.Modules.Interfaces;
using Common.Logging;

namespace Obbera.Modules
{
  public class CoreMeasurementImportDefaultModule : Module
  {
    private static readonly ILog Log = LogManager.GetCurrentClassLogger();

    protected override void Load(ContainerBuilder builder)
    {
      base.Load(builder);

      Log.Info(m => m("CoreMeasurementImportDefaultModule::Load"));

      // With no lifetime given, Autofac creates a new MeasurementImportDefault for each resolve of
      // IMeasurementImport rather than sharing one.
      builder.Register<IMeasurementImport>(c =>
        new MeasurementImportDefault());

    }
  }
}
