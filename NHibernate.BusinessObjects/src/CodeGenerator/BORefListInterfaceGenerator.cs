/*
 * Writes one reference list interface file per type into each namespace's Interfaces folder, the
 * same folder that holds the list interfaces, rendering the BORefListInterface template with the
 * type descriptor as its parameter.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NHibernate.BusinessObjects.Structure;

namespace NHibernate.BusinessObjects.CodeGenerator
{
    internal class BORefListInterfaceGenerator : BOGenerator
    {
        public static void Run(StructureDescriptor structureDescriptors, string targetPath)
        {
            foreach (string @namespace in structureDescriptors.Namespaces)
                CreateBORefListInterfaces(@namespace, 
                    structureDescriptors.GetTypeDescriptorsFromNamespace(@namespace), 
                    targetPath);
        }

        private static void CreateBORefListInterfaces(string @namespace, 
            IEnumerable<TypeDescriptor> typeDescriptors, string targetPath)
        {
            // A namespace with no type descriptors gets no folder and no console line.
            if (typeDescriptors.Count() == 0)
                return;

            System.Console.WriteLine(string.Format("Generating reference list interface files for namespace '{0}'...", 
                @namespace));
            string folderPath = CreateDirectory(targetPath, @namespace, "Interfaces");
            
            foreach (TypeDescriptor typeDescriptor in typeDescriptors)
                CreateBORefListInterface(folderPath, typeDescriptor);
        }
        
        private static void CreateBORefListInterface(string path, 
            TypeDescriptor typeDescriptor)
        {
            // Example: a type named Order gives IOrderRefList.cs, which sits next to
            // IOrderList.cs.
            string boListInterfacePath = Path.Combine(path, 
                string.Format("I{0}RefList.cs", typeDescriptor.Name));

            Generate("BORefListInterface", boListInterfacePath, typeDescriptor);
        }
    }
}
