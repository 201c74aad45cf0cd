/*
 * Writes a Properties\AssemblyInfo.cs for every project in the solution descriptor by rendering
 * the BOAssemblyInfo template with the project descriptor.
 */
using System.IO;
using NHibernate.BusinessObjects.Structure;

namespace NHibernate.BusinessObjects.CodeGenerator
{
    internal class AssemblyInfoGenerator : BOGenerator
    {
        public static void Run(SolutionDescriptor solutionDescriptor, string targetPath)
        {
            foreach (ProjectDescriptor projectDescriptor in solutionDescriptor.ProjectDescriptors)
                CreateAssemblyInfo(projectDescriptor, targetPath);
        }

        private static void CreateAssemblyInfo(ProjectDescriptor projectDescriptor, string targetPath)
        {
            System.Console.WriteLine(string.Format("Generating assembly infos for namespace '{0}'...", 
                projectDescriptor.Name));

            // The folder is named after the project's Name, e.g. project Sales under target C:\Gen
            // gives C:\Gen\Sales\Properties\AssemblyInfo.cs.
            string path = Path.Combine(targetPath, projectDescriptor.Name);
            path = Path.Combine(path, "Properties");
            string assemblyInfoPath = Path.Combine(path, "AssemblyInfo.cs");

            Generate("BOAssemblyInfo", assemblyInfoPath, projectDescriptor);
        }
    }
}
