/*
 * Registers implementations of an interface by scanning every assembly in
 * ModuleSearcher.AllAssembliesScanner. RegisterFamily keeps only types whose name ends in a suffix
 * and names each one by its type name with that suffix removed. RegisterGroup registers every
 * matching type under the interface, with no name.
 */
using System;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Core;

namespace Obbera.Application.Module
{
    public static class AutofacRegistrationExtensions
    {
        public static void RegisterFamily<T>(this ContainerBuilder b, string removalStringForNameDefinition)
        {
            RegisterFamily<T>(b, removalStringForNameDefinition, t => true);
        }

        public static void RegisterFamily<T>(this ContainerBuilder b, string removalStringForNameDefinition, Func<Type, bool> additionalFilter)
        {
            // Each type becomes a named singleton. For example, with the suffix
            // "ConnectionSource", a type called FileConnectionSource is named "File". Replace
            // removes every occurrence of the suffix text, not just the one at the end.
            b.RegisterAssemblyTypes(ModuleSearcher.AllAssembliesScanner.ToArray())
                .Where(t => t.Name.EndsWith(removalStringForNameDefinition))
                .Where(t => additionalFilter(t))
                .AssignableTo<T>()
                .Named(t => t.Name.Replace(removalStringForNameDefinition, ""), typeof(T))
                .As<T>()
                .SingleInstance();
        }

        public static void RegisterGroup<T>(this ContainerBuilder b)
        {
            RegisterGroup<T>(b, _ => true);
        }

        public static void RegisterGroup<T>(this ContainerBuilder b, Func<Type, bool> additionalFilter)
        {
            // There is no name and no lifetime, so Autofac's default of a new instance per resolve
            // applies, and resolving IEnumerable<T> yields all of these types.
            b.RegisterAssemblyTypes(ModuleSearcher.AllAssembliesScanner.ToArray())
                .Where(additionalFilter)
                .AssignableTo<T>()
                .As<T>();
        }
    }
}
