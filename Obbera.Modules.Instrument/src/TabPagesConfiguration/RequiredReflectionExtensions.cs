/*
 * Tells whether a type is assignable to every given interface; an empty list yields true.
 */
using System;
using System.Linq;

namespace Obbera.Modules.Instrument.TabPagesConfiguration
{
    public static class RequiredReflectionExtensions
    {
        public static bool ImplementsAllInterfaces(this Type implType, params Type[] interfaces)
        {
            return interfaces.All(itf => itf.IsAssignableFrom(implType));
        }
    }
}
