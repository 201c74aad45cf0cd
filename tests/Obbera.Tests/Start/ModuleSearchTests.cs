using System;
using System.Linq;
using System.Reflection;
using Autofac;
using Obbera.Application;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Application.Module;
using Solrolin.Framework.Autofac.Contracts;
using Xunit;

namespace Obbera.Tests.Start
{
    public class ModuleSearchTests
    {
        // The build output's Obbera*.dll, less those whose types need WPF (absent under Mono) and
        // the entry assembly, which the test host lacks.
        private class LoadableObberaAssemblies : AllLicensedObberaAssembliesScan
        {
            protected override void FillAssembliesList()
            {
                base.FillAssembliesList();
                _allAssemblies.Remove(null);
            }

            protected override bool IsAssemblyAllowed(Assembly assembly)
            {
                try
                {
                    assembly.GetTypes().Where(t => t.IsPublic).Select(typeof(Autofac.Module).IsAssignableFrom).ToList();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        [Fact]
        public void CoreModulesOfTheBuildOutputAreFoundOnceAndBuildTheContainer()
        {
            FieldInfo shared = typeof(ModuleSearcher).GetField("_allAssemblies", BindingFlags.NonPublic | BindingFlags.Static);
            shared.SetValue(null, new LoadableObberaAssemblies());
            try
            {
                IConfigurationSearcher searcher = new ModuleSearcher().ScanAssembliesForCoreModules();
                var modules = searcher.Configurations.ToList();

                Type[] types = modules.Select(m => m.GetType()).ToArray();
                Assert.Contains(typeof(CoreApplicationModule), types);
                Assert.Contains(typeof(CoreApplicationConfigDefaultModule), types);

                Assert.Contains(typeof(CorePersistencyManagerDefaultModule), types);
                // The drivers' modules (here the demo instrument's) sit in ElnoRex*.dll.
                Assert.Contains(typeof(ElnoRex.Obsator.Module.CoreObsatorModule), types);
                Assert.Equal(types.Length, types.Distinct().Count());
                // The product profiles lie in modules<exe name> and are loaded for their product only.
                Assert.DoesNotContain(types, t => t.Name.Contains("Easy"));

                // CoreApplicationModule registers the WPF windows, which Mono cannot load.
                var builder = new ContainerBuilder();
                modules.Where(m => !(m is CoreApplicationModule)).ToList().ForEach(m => builder.RegisterModule(m));
                using (IContainer container = builder.Build())
                {
                    Assert.IsType<Obbera.Framework.Archive.DA.OleDb.PersistencyManager>(container.Resolve<IPersistencyManager>());
                }
            }
            finally
            {
                shared.SetValue(null, null);
            }
        }
    }
}
