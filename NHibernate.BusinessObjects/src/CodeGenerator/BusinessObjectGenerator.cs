/*
 * Drives a full code-generation run from a parameter dictionary: it resolves the folders, finds
 * the description files, builds a StructureDescriptor from them and calls each generator in a
 * fixed order, with directories first and project files last. Every generator writes under the
 * same output root and renders through the template host shared in BOGenerator, which Run disposes
 * once the run is over. Any exception in the generation steps is caught and printed, so a failure
 * stops the remaining steps but does not reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;

using NHibernate.BusinessObjects.Structure;

namespace NHibernate.BusinessObjects.CodeGenerator
{
    // update IT4/BOMetaManager.ProcessNamespaces sample code,
    // if changes to the path or runner code are necessary
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1404", 
        Justification="Just an executer..")]
    public class BusinessObjectGenerator
    {
        /// <summary>
        /// Reads the keys DescriptionFolder, TargetFolder, ReferenceFolder, VisualStudioVersion,
        /// BuildNotifications and Extension from parameters; all of them are looked up by indexer.
        /// </summary>
        public static void Run(IDictionary<string, string> parameters)
        {
            // target folder
            string targetFolder = BuildAbsolutePath(parameters["DescriptionFolder"]);
            Console.WriteLine(string.Format("Description folder: {0}", targetFolder));

            // descriptionFolder receives the absolute TargetFolder path and becomes the output
            // root passed on to every generator, while targetFolder above holds the
            // DescriptionFolder that is searched for descriptions; the reference folder is made
            // relative to this output root.
            string descriptionFolder = BuildAbsolutePath(parameters["TargetFolder"]);
            Console.WriteLine(string.Format("Target folder: {0}", descriptionFolder));

            // reference folder
            string referenceFolder = BuildRelativeReferencePath(parameters["ReferenceFolder"], 
                descriptionFolder);
            Console.WriteLine(string.Format("Reference folder: {0}", referenceFolder));

            // VS version
            string version = parameters["VisualStudioVersion"];
            Console.WriteLine(string.Format("Visual Studio version: {0}", version));

            // build notifications
            bool buildNotifications = (parameters["BuildNotifications"] == "yes") ? true : false;
            // Only the exact, case-sensitive string "yes" turns notifications on; any other value,
            // including "Yes" or an empty string, turns them off.
            Console.WriteLine(string.Format("Build notifications: {0}", parameters["BuildNotifications"]));

            // extension
            string extension = parameters["Extension"];

            // processing class descriptors
            string[] descriptions = Directory.GetFiles(targetFolder, extension, 
                SearchOption.AllDirectories);
            
            // Extension acts as the search pattern for Directory.GetFiles over all subdirectories
            // of the description folder; Dispose comes after a Run that catches its own
            // exceptions, so the host is released even after a failed run.
            Run(descriptions, descriptionFolder, referenceFolder, version, buildNotifications);
            BOGenerator.Dispose();
        }

        private static void Run(IEnumerable<string> descriptions, string targetPath, 
            string referencePath, string version, bool buildNotifications)
        {
            Console.WriteLine("Starting business object generator...");
            try
            {
                // Directories are created before any generator writes a file into them.
                StructureDescriptor structureDescriptor = new StructureDescriptor(descriptions);

                CreateDirectories(structureDescriptor, targetPath);
                CreateDataTypes(structureDescriptor, targetPath);
                CreateInterfaces(structureDescriptor, targetPath, buildNotifications);
                CreateImplementations(structureDescriptor, targetPath, buildNotifications);
                CreateMappingFiles(structureDescriptor, targetPath);
                CreateProjectFiles(structureDescriptor, targetPath, referencePath, version);
                
                Console.WriteLine("Business object generation has been finished.");
            }
            catch (Exception ex)
            {
                // Only the exception message is printed, and the steps after the failing one are
                // skipped.
                Console.WriteLine("Error in code generation. Business object generation has been aborted");
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Relative paths are resolved against the current directory, and Uri.LocalPath normalizes
        /// the result, e.g. "..\Out" with current directory C:\Work\Tool gives C:\Work\Out.
        /// </summary>
        private static string BuildAbsolutePath(string path)
        {
            if (Path.IsPathRooted(path))
                return new Uri(path).LocalPath;

            return new Uri(Path.Combine(Directory.GetCurrentDirectory(), path)).LocalPath; 
        }

        /// <summary>
        /// Turns a rooted reference path into one relative to the directory above targetPath; a
        /// relative reference path is returned unchanged.
        /// </summary>
        private static string BuildRelativeReferencePath(string referencePath, 
            string targetPath)
        {
            if (!Path.IsPathRooted(referencePath))
                return referencePath;

            // in order to get a relative path from the reference path to the target path we need
            // to compare them with each other. If they are following, they need to stepped back
            // in backslash manner (e.g. ..\\..\\Source). If the are segment-wise not equal, they
            // need to be added to the path (e.g. ReferencePath\Source3)
            string[] referenceSegments = referencePath.Split(Path.DirectorySeparatorChar);
            string[] targetSegments = targetPath.Split(Path.DirectorySeparatorChar);
            
            int i;
            // searching first not equal segment
            for (i = 0; i < referenceSegments.Length && i < targetSegments.Length; i++)
            {
                // Segments compare case-insensitively, so C:\Work and c:\work share a prefix.
                if (referenceSegments[i].Equals(targetSegments[i], 
                    StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                break;
            }

            // Example: reference C:\Libs\Bin and target C:\Work\Gen split into [C:, Libs, Bin] and
            // [C:, Work, Gen]; the first mismatch is at i = 1, two step-backs for Work and Gen
            // plus the extra one give ..\..\..\, and appending Libs\Bin\ then trimming returns
            // ..\..\..\Libs\Bin.
            string relativePath = string.Empty;

            // step backs in the backslashes
            for (int j = i; j < targetSegments.Length; j++)
                relativePath += ".." + Path.DirectorySeparatorChar;

            // allways step back one additional level in order to "leave" the TargetPath which
            // is the descriptor path and not the project path.
            relativePath += ".." + Path.DirectorySeparatorChar;

            // add segments
            for (int j = i; j < referenceSegments.Length; j++)
                relativePath += referenceSegments[j] + Path.DirectorySeparatorChar;
            
            // remove ending double backslash
            relativePath = relativePath.TrimEnd(Path.DirectorySeparatorChar);

            return relativePath;
        }

        /// <summary>
        /// Each Create method prints a heading and hands the whole StructureDescriptor to its
        /// generators, which loop over the namespaces themselves.
        /// </summary>
        private static void CreateDirectories(StructureDescriptor structureDescriptor, 
            string targetPath)
        {
            Console.WriteLine();
            Console.WriteLine("Creating directories...");
            DirectoryGenerator.Run(structureDescriptor, targetPath);
        }

        private static void CreateDataTypes(StructureDescriptor structureDescriptor, 
            string targetPath)
        {
            Console.WriteLine();
            Console.WriteLine("Creating data type files...");
            BOEnumGenerator.Run(structureDescriptor, targetPath);
        }

        /// <summary>
        /// All three interface generators write into each namespace's Interfaces folder, which
        /// CreateDirectory leaves in place when it already exists.
        /// </summary>
        private static void CreateInterfaces(StructureDescriptor structureDescriptor, 
            string targetPath, bool buildNotifications)
        {
            Console.WriteLine();
            Console.WriteLine("Creating interface files...");
            BOInterfaceGenerator.Run(structureDescriptor, targetPath, buildNotifications);
            BOListInterfaceGenerator.Run(structureDescriptor, targetPath);
            BORefListInterfaceGenerator.Run(structureDescriptor, targetPath);
        }

        private static void CreateImplementations(StructureDescriptor structureDescriptor,
            string targetPath, bool buildNotifications)
        {
            Console.WriteLine();
            Console.WriteLine("Creating implementation files...");
            BOImplementationGenerator.Run(structureDescriptor, targetPath, buildNotifications);
            BOListImplementationGenerator.Run(structureDescriptor, targetPath);
            BORefListImplementationGenerator.Run(structureDescriptor, targetPath);
        }

        private static void CreateMappingFiles(StructureDescriptor structureDescriptor, 
            string targetPath)
        {
            Console.WriteLine();
            Console.WriteLine("Creating hibernate mapping files...");
            MappingFileGenerator.Run(structureDescriptor, targetPath);
        }

        /// <summary>
        /// The SolutionDescriptor is built from the structure and the relative reference path, and
        /// the project files are written before the assembly info of each project.
        /// </summary>
        private static void CreateProjectFiles(StructureDescriptor structureDescriptor,
            string targetPath, string referencePath, string version)
        {
            Console.WriteLine();
            Console.WriteLine("Creating project files...");
            SolutionDescriptor solutionDescriptor = new SolutionDescriptor(structureDescriptor,
                referencePath);
            
            ProjectFileGenerator.Run(solutionDescriptor, targetPath, version);
            AssemblyInfoGenerator.Run(solutionDescriptor, targetPath);
        }        
    }
}
