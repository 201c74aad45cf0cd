/*
 * Writes one list implementation file per type into each namespace's Implementation folder,
 * rendering the BOListImplementation template with the type descriptor. The two private overloads
 * share a name and are told apart by their parameter types.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NHibernate.BusinessObjects.Structure;

namespace NHibernate.BusinessObjects.CodeGenerator
{
    internal class BOListImplementationGenerator : BOGenerator
    {
        public static void Run(StructureDescriptor structureDescriptors, string targetPath)
        {
            foreach (string @namespace in structureDescriptors.Namespaces)
                CreateBOListImplementation(@namespace, 
                    structureDescriptors.GetTypeDescriptorsFromNamespace(@namespace), 
                    targetPath);
        }

        private static void CreateBOListImplementation(string @namespace, 
            IEnumerable<TypeDescriptor> typeDescriptors, string targetPath)
        {
            // A namespace with no type descriptors gets no folder and no console line.
            if (typeDescriptors.Count() == 0)
                return;

            System.Console.WriteLine(string.Format("Generating list implementation files for namespace '{0}'...", 
                @namespace));
            string folderPath = CreateDirectory(targetPath, @namespace, "Implementation");
            
            foreach (TypeDescriptor typeDescriptor in typeDescriptors)
                CreateBOListImplementation(folderPath, typeDescriptor);
        }
        
        private static void CreateBOListImplementation(string path, 
            TypeDescriptor typeDescriptor)
        {
            // Example: a type named Order gives OrderList.cs.
            string boListImplementationPath = Path.Combine(path, 
                string.Format("{0}List.cs", typeDescriptor.Name));

            Generate("BOListImplementation", boListImplementationPath, typeDescriptor);
        }
    }
}
