/*
 * Autofac module that, when registered with a container builder, adds factories mapping the
 * description-converter and structure-description interfaces to their EasyClimate implementations.
 */
using Autofac;
using Common.Logging;
using Obbera.Base.StructureDescription;
using Obbera.Base.StructureDescription.EasyClimate;
using Obbera.DataAccess.Interfaces;

namespace Obbera.BusinessObjects.Measurement
{
    public class CoreDescriptionConverterEasyClimate : Module
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            Log.Info(m => m("CoreDescriptionConverterEasyClimate::Load"));

            builder.Register<IDescriptionConverter>(c => new DescriptionConverterEasyClimate());

            // IDatabase is resolved from the container each time this factory runs, so it must be
            // registered elsewhere or resolving IStructureDescription fails.
            builder.Register<IStructureDescription>(c => new StructureDescriptionEasyClimate(c.Resolve<IDatabase>()));
        }
    }
}
