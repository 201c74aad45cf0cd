/*
 * Registers an IDevice implementation with Autofac, built from the container's IProtocolManager
 * and tagged with a single metadata entry.
 */
#region Using

using System.Collections.Generic;
using Autofac;
using Common.Logging;
using Obbera.BusinessObjects.Measurement.Interfaces;
using ElnoRex.Interfaces;
using ElnoRex.Ixmevik;

#endregion

namespace ElnoRex.Ixmevik.Module
{
    public class CoreIxmevikModule : Autofac.Module
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            Log.Info(m => m("IxmevikModule::Load"));
            // With Autofac's default lifetime, each IDevice resolution builds a new Ixmevik, and
            // it fails if no IProtocolManager is registered; the single metadata key maps to null.
            builder.Register<IDevice>(c => new Ixmevik(c.Resolve<IProtocolManager>()))           .WithMetadata(new Dictionary<string, object>
                               {
                                   {"0009", null},
                               });
        }
    }
}
