/*
 * Shared base for the generators: it creates output folders under targetPath\namespace\folder and
 * renders a named template to a file through one static GenerationHost. The host is created on
 * first use, kept for the whole run and released only by Dispose.
 */
using System.IO;
using System.Reflection;
using NHibernate.BusinessObjects.Structure;
using NHibernate.BusinessObjects.TextTemplating.Extensions;
using NHibernate.BusinessObjects.TextTemplating.Syntax;
using NHibernate.BusinessObjects.TextTemplating.Templated;

namespace NHibernate.BusinessObjects.CodeGenerator
{
    internal class BOGenerator
    {
        /// <summary>
        /// Held across all generator calls so that every template renders through one initialized
        /// host.
        /// </summary>
        private static GenerationHost s_generationHost;

        /// <summary>
        /// After Dispose, the next Generate call creates and initializes a fresh host.
        /// </summary>
        internal static void Dispose()
        {
            if (s_generationHost != null)
            {
                s_generationHost.Dispose();
                s_generationHost = null;
            }
        }

        private static GenerationHost GenerationHost
        {
            get
            {
                if (s_generationHost == null)
                {
                    s_generationHost = new GenerationHost();
                    KeyValueCollection parameters = new KeyValueCollection();
                    // The reference path is the directory of the entry assembly, while templates
                    // are looked up beside the executing assembly.
                    parameters.Add("referencepath", 
                        new FileInfo(Assembly.GetEntryAssembly().Location).Directory.FullName);
                    parameters.Add("generatorsetup", T4.GenerationSetupTypeName);
                    s_generationHost.Initialize(parameters);
                }

                return s_generationHost;
            }
        }

        /// <summary>
        /// Returns the combined folder path whether or not it already existed.
        /// </summary>
        protected static string CreateDirectory(string targetPath, string @namespace, string folder)
        {
            string folderPath = Path.Combine(targetPath, @namespace);
            folderPath = Path.Combine(folderPath, folder);
            if (!Directory.Exists(folderPath))
                Directory.CreateDirectory(folderPath);

            return folderPath;
        }

        protected static void Generate(string template, string output, params object[] parameters)
        {
            GenerationHost.CallTemplateToFile(GetTemplateFileName(template), output, 
                parameters);
        }

        /// <summary>
        /// Example: name BOListInterface gives &lt;directory of executing
        /// assembly&gt;\Templates\BOListInterface.tt.
        /// </summary>
        private static string GetTemplateFileName(string name)
        {
            string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            return Path.Combine(Path.Combine(assemblyPath, "Templates"), name + ".tt");
        }      
    }
}
