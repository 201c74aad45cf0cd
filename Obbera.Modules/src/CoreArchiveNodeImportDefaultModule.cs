/*
 * An Autofac module that, when the container builder loads it, logs the load and registers
 * ArchiveNodeImportDefault as the IArchiveNodeImport implementation.
 */
using Autofac;
using Autofac.Builder;
using Obbera.Modules.Interfaces;
using Common.Logging;

namespace Obbera.Modules
{
  public class CoreArchiveNodeImportDefaultModule : Module
  {
    private static readonly ILog Log = LogManager.GetCurrentClassLogger();

    protected override void Load(ContainerBuilder builder)
    {
      base.Load(builder);

      Log.Info(m => m("CoreArchiveNodeImportDefaultModule::Load"));

      // No lifetime is set, so Autofac's per-dependency default applies and each resolve of
      // IArchiveNodeImport constructs a new instance.
      builder.Register<IArchiveNodeImport>(c =>
        new ArchiveNodeImportDefault());

    }
  }
}
