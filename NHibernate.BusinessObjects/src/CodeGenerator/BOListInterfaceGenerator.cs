/*
 * Writes one list interface file per type into each namespace's Interfaces folder, rendering the
 * BOListInterface template with the type descriptor as its only parameter. Namespaces are taken
 * from the StructureDescriptor, and each one is handled on its own.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NHibernate.BusinessObjects.Structure;

namespace NHibernate.BusinessObjects.CodeGenerator
{
    internal class BOListInterfaceGenerator : BOGenerator
    {
        public static void Run(StructureDescriptor structureDescriptors, string targetPath)
        {
            foreach (string @namespace in structureDescriptors.Namespaces)
                CreateBOListInterfaces(@namespace, 
                    structureDescriptors.GetTypeDescriptorsFromNamespace(@namespace), 
                    targetPath);
        }

        private static void CreateBOListInterfaces(string @namespace, 
            IEnumerable<TypeDescriptor> typeDescriptors, string targetPath)
        {
            // A namespace with no type descriptors gets no folder and no console line; Count()
            // enumerates the sequence once more before the loop.
            if (typeDescriptors.Count() == 0)
                return;

            System.Console.WriteLine(string.Format("Generating list interface files for namespace '{0}'...", 
                @namespace));
            string folderPath = CreateDirectory(targetPath, @namespace, "Interfaces");
            
            foreach (TypeDescriptor typeDescriptor in typeDescriptors)
                CreateBOListInterface(folderPath, typeDescriptor);
        }
        
        private static void CreateBOListInterface(string path, 
            TypeDescriptor typeDescriptor)
        {
            // Example: a type named Order gives IOrderList.cs.
            string boListInterfacePath = Path.Combine(path, 
                string.Format("I{0}List.cs", typeDescriptor.Name));

            Generate("BOListInterface", boListInterfacePath, typeDescriptor);
        }
    }
}
