/*
 * Registers default implementations of the description-converter and structure-description
 * interfaces in an Autofac container, logging when the module loads.
 */
using Autofac;
using Common.Logging;

namespace Obbera.Base.StructureDescription
{
    public class CoreStructureDescriptionModule : Module
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            Log.Info(m => m("CoreStructureDescriptionModule::Load"));
            
            // With no lifetime set, Autofac creates a new instance from each lambda on every
            // resolve.
            builder.Register<IDescriptionConverter>(c => new DescriptionConverterDefault());
            builder.Register<IStructureDescription>(c => new StructureDescriptionDefault());
        }
    }
}
