/*
 * Writes one reference list implementation file per type into each namespace's Implementation
 * folder, the same folder that holds the list implementations, rendering the
 * BORefListImplementation template with the type descriptor as its parameter.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NHibernate.BusinessObjects.Structure;

namespace NHibernate.BusinessObjects.CodeGenerator
{
    internal class BORefListImplementationGenerator : BOGenerator
    {
        public static void Run(StructureDescriptor structureDescriptors, string targetPath)
        {
            foreach (string @namespace in structureDescriptors.Namespaces)
                CreateBORefListImplementation(@namespace, 
                    structureDescriptors.GetTypeDescriptorsFromNamespace(@namespace), 
                    targetPath);
        }

        private static void CreateBORefListImplementation(string @namespace, 
            IEnumerable<TypeDescriptor> typeDescriptors, string targetPath)
        {
            // A namespace with no type descriptors gets no folder and no console line.
            if (typeDescriptors.Count() == 0)
                return;

            System.Console.WriteLine(string.Format("Generating reference list implementation files for namespace '{0}'...", 
                @namespace));
            string folderPath = CreateDirectory(targetPath, @namespace, "Implementation");
            
            foreach (TypeDescriptor typeDescriptor in typeDescriptors)
                CreateBORefListImplementation(folderPath, typeDescriptor);
        }
        
        private static void CreateBORefListImplementation(string path, 
            TypeDescriptor typeDescriptor)
        {
            // Example: a type named Order gives OrderRefList.cs, which sits next to OrderList.cs.
            string boListImplementationPath = Path.Combine(path, 
                string.Format("{0}RefList.cs", typeDescriptor.Name));

            Generate("BORefListImplementation", boListImplementationPath, typeDescriptor);
        }
    }
}
