/*
 * Finds paste handlers by loading every DLL in the application's base directory whose file name
 * starts with "Obbera." and collecting concrete types that implement
 * IObberaArchiveNodePasteHandler and carry ObberaArchiveNodePasteHandlerAttribute. The scan runs
 * once in the constructor, and each handler is instantiated once and stored under its attribute.
 * GetHandler builds an attribute from the construction-time program type plus the requested node
 * type and looks it up, falling back to the handler registered with NodeType.Unknown.
 */
using System;
using Obbera.Base;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using Obbera.BusinessObjects.Archive.Interfaces;

namespace Obbera.BusinessObjects.Archive
{
    public class RegisterObberaArchiveNodePasteHandler
    {

        private ProgramType ProgType { get; set; }

        private IObberaArchiveNodePasteHandler DefaultHandler { get; set; }

        public Dictionary<ObberaArchiveNodePasteHandlerAttribute, IObberaArchiveNodePasteHandler> PasteHandlers { get; private set; }
        public RegisterObberaArchiveNodePasteHandler(ProgramType programType)
        {
            ProgType = programType;
            DefaultHandler = null;
            Load();
        }

        public IObberaArchiveNodePasteHandler GetHandler(Base.StructureDescription.NodeType nodeType)
        {
            IObberaArchiveNodePasteHandler ret = null;

            var handlerAttribute = new ObberaArchiveNodePasteHandlerAttribute(ProgType, nodeType);
            // The freshly built attribute only finds a stored one if the key compares equal by
            // value; with no match and no Unknown handler found, null is returned.
            if (PasteHandlers.ContainsKey(handlerAttribute))
                ret = PasteHandlers[handlerAttribute];
            else
            {
                ret = DefaultHandler;
            }
            return ret;
        }

        /// <summary>
        /// A ReflectionTypeLoadException is swallowed, keeping whatever handlers were registered
        /// before it; other exceptions, e.g. from loading a file, reach the constructor's caller.
        /// </summary>
        protected void Load() {
            try
            {
                GetObberaArchiveNodePasteHandler();
            }
            catch (ReflectionTypeLoadException)
            {
            }
        }


        private static IEnumerable<Type> GetLoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Types that failed to load appear as null entries in Types, so only the ones that
                // did load are kept.
                return e.Types.Where(t => t != null);
            }
        }

        protected void GetObberaArchiveNodePasteHandler()
        {
            PasteHandlers = new Dictionary<ObberaArchiveNodePasteHandlerAttribute, IObberaArchiveNodePasteHandler>();
            var obberaHandlers = from f in new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory).GetFiles("*.dll").Where(f => f.Name.StartsWith("Obbera."))
                                let assembly = Assembly.LoadFrom(f.FullName)
                                from t in GetLoadableTypes(assembly) // filtering for all types
                                let attribute = t.GetCustomAttributes(typeof(ObberaArchiveNodePasteHandlerAttribute), false).FirstOrDefault() as ObberaArchiveNodePasteHandlerAttribute
                                where typeof(IObberaArchiveNodePasteHandler).IsAssignableFrom(t) && !t.IsAbstract && attribute != null
                                select new         // select anonymous type
                                    {
                                        ImplementationType = t,
                                        attribute = attribute
                                    };
            IObberaArchiveNodePasteHandler handler;
            foreach (var item in obberaHandlers)
            {
                 // Requires a public parameterless constructor. When several types share an
                 // attribute key, the one enumerated last wins, and likewise for the Unknown
                 // default.
                 handler = Activator.CreateInstance(item.ImplementationType) as IObberaArchiveNodePasteHandler;
                 if (item.attribute.nodeType == Base.StructureDescription.NodeType.Unknown)
                     DefaultHandler = handler;
                 else
                    PasteHandlers[item.attribute] = handler;
            }
        }

    }
}
