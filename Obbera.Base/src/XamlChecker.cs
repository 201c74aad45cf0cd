/*
 * Serves as a smoke test. It opens each Obbera*.dll in one folder, lists the compiled BAML pages
 * in its WPF resources and loads every one, collecting the failures so that a single run reports
 * all broken pages before it throws.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows;
using Common.Logging;

namespace Obbera.Base
{
    /// <summary>
    /// Smoke test: loads every compiled XAML (BAML) of the Obbera assemblies in a folder.
    /// </summary>
    public class XamlChecker
    {
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();
        private readonly string _directory;

        public XamlChecker(string directory)
        {
            _directory = directory;
        }

        /// <summary>
        /// Loads each BAML resource; throws when one of them fails to load.
        /// </summary>
        public void Scan()
        {
            int failures = 0;
            foreach (string file in Directory.GetFiles(_directory, "Obbera*.dll"))
            {
                Assembly assembly = Assembly.LoadFrom(file);
                string name = assembly.GetName().Name;
                // WPF stores compiled pages under the resource name <assembly>.g.resources. An
                // assembly without that resource has no XAML and is skipped.
                Stream stream = assembly.GetManifestResourceStream(name + ".g.resources");
                if (stream == null) continue;
                using (var reader = new ResourceReader(stream))
                {
                    foreach (DictionaryEntry entry in reader)
                    {
                        string key = (string)entry.Key;
                        if (!key.EndsWith(".baml")) continue;
                        // Turns the resource key back into a component path by cutting the five
                        // characters of .baml. For example, views/main.baml becomes
                        // views/main.xaml and is loaded as /<name>;component/views/main.xaml.
                        string xaml = key.Substring(0, key.Length - 5) + ".xaml";
                        try
                        {
                            System.Windows.Application.LoadComponent(new Uri("/" + name + ";component/" + xaml, UriKind.Relative));
                        }
                        catch (Exception ex)
                        {
                            // Failures are counted and logged, not rethrown, so the scan goes on
                            // through every page of every file.
                            failures++;
                            Log.Error(m => m("XAML {0} in {1} failed: {2}", xaml, name, ex.Message));
                        }
                    }
                }
            }
            // A single exception at the end carries the number of pages that failed.
            if (failures > 0) throw new ApplicationException(failures + " XAML files failed to load");
        }
    }
}
