/*
 * Type tests and conditional-cast helpers that run a callback only when an object is of the
 * requested reference type.
 */
using System;
using System.Linq;

namespace Obbera.Base
{
    public static class ReflectionExtensions
    {
        public static bool ImplementsInterface<T>(this Type obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            // Compares each implemented interface with T by exact equality, so T must be the
            // closed interface type; a class type for T gives false.
            bool ret = obj.GetInterfaces().Any(t => t == typeof (T));
            return ret;
        }

        public static bool DerivesFromType<T>(this Type obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException("obj");
            }
            // Also true when obj is T itself.
            bool ret = typeof(T).IsAssignableFrom(obj);
            return ret;
        }

        public static void MaybeAs<T>(this object target, Action<T> action)
            where T : class
        {
            var specificTarget = target as T;
            if (specificTarget != null)
            {
                action(specificTarget);
            }
        }

        public static R MaybeAs<T, R>(this object target, Func<T, R> action)
            where T : class
            where R : class
        {
            var specificTarget = target as T;
            // A null or mismatched target returns null without calling action.
            if (specificTarget == null)
            {
                return null;
            }
            return action(specificTarget);
        }
    }
}
