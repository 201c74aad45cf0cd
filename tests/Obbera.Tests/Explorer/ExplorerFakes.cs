/*
 * Builds test doubles for interfaces from remoting proxies. Fake<T> answers property getters from
 * a dictionary keyed by property name. Explorers chains two of these, so that an archive
 * explorer's PcExplorer returns an explorer whose ExplorerDescription is the given tree
 * description. Explorers also loads the modules' resources from the assembly that holds
 * PcExplorer.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Modules;
using Obbera.Modules.Interfaces;

namespace Obbera.Tests.Explorer
{
    /// <summary>
    /// An interface whose property getters answer fixed values; any other member throws.
    /// </summary>
    internal sealed class Fake<T> : RealProxy
    {
        private readonly Dictionary<string, object> m_values;

        private Fake(Dictionary<string, object> values) : base(typeof(T)) { m_values = values; }

        public static T With(Dictionary<string, object> values)
        {
            // The transparent proxy sends every call on the returned T through Invoke.
            return (T)new Fake<T>(values).GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object value;
            // The getter name minus its get_ prefix is the dictionary key. A getter with no entry,
            // any setter and any method all fall through to NotSupportedException.
            if (call.MethodName.StartsWith("get_") && m_values.TryGetValue(call.MethodName.Substring(4), out value))
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            return new ReturnMessage(new NotSupportedException(call.MethodName), call);
        }
    }

    internal static class Explorers
    {
        /// <summary>The archive explorer as the PC explorer's commands see it: the PC tree's description.</summary>
        public static IArchiveExplorer Over(IObberaArchiveTreeDescription description)
        {
            var pc = Fake<IExplorer>.With(new Dictionary<string, object> { { "ExplorerDescription", description } });
            return Fake<IArchiveExplorer>.With(new Dictionary<string, object> { { "PcExplorer", pc } });
        }

        public static ResourceManager Resources
        {
            // Each read creates a new ResourceManager; the base name must match the embedded
            // resource's name in that assembly.
            get { return new ResourceManager("Obbera.Modules.Obbera.Modules", typeof(PcExplorer).Assembly); }
        }
    }
}
