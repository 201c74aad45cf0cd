using System.Collections.Generic;
using Autofac;
using Common.Logging;
using ElnoRex.Interfaces;
using ElnoRex.Alneza;

namespace ElnoRex.Alneza.Module
{
    public class CoreAlnezaModule : Autofac.Module
    {
        static readonly ILog Log = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // The lambda defers building the message until Info-level logging is enabled.
            Log.Info(m => m("AlnezaModule::Load"));
            // Each resolve runs this lambda and returns a new Alneza, since no lifetime scope is
            // set; the "0021" metadata key carries a null value.
            builder.Register<IDevice>(c => new Alneza()).WithMetadata(new Dictionary<string, object>
            {
                {"0021", null},
            });
        }
    }
}
