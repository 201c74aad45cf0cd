using System.Collections.Generic;
using Autofac;
using ElnoRex.Interfaces;

namespace ElnoRex.Obsator.Module
{
    /// <summary>
    /// Registers the demo instrument obbera 999 under its product id 9999.
    /// </summary>
    public class CoreObsatorModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.Register<IDevice>(c => new Obsator()).WithMetadata(new Dictionary<string, object> { { "9999", null } });
        }
    }
}
