/*
 * Saves an archive node tree to one file with BinaryFormatter and reads it back.
 * CreateRootNodeData or Load sets the root node kept in m_rootNodeData, and Store writes whatever
 * root was set last. Load reads through ArchiveTypesBinder, so a file naming a type outside its
 * fixed list is refused. After reading, Load walks the tree and swaps each node's description for
 * the one of the same name in the tree description given to the constructor, dropping children
 * marked Deleted on the way.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Obbera.Framework.Archive.DA.Description;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA.Serialization
{
    public class PersistencyManager : IPersistencyManager
    {

        /// <summary>
        /// Only the path and the description are kept, and neither is checked. The file is opened
        /// first in Store or Load.
        /// </summary>
        public PersistencyManager(string strFilePath, IArchiveTreeDescriptionData treeDescriptionData)
        {
            m_strFilePath = strFilePath;
            m_treeDescriptionData = treeDescriptionData;
        }


        public bool StoredDataExists
        {
            get
            {
                // Only checks that the file exists at this moment and reads none of it, so a
                // corrupt file still returns true.
                return File.Exists(m_strFilePath);
            }
        }

        public IArchiveNodeData CreateRootNodeData(string strName, IArchiveNodeDescriptionData descriptionData)
        {
            // A later call or a Load replaces this root as the one Store writes.
            m_rootNodeData = new ArchiveNodeData(strName, descriptionData);
            return m_rootNodeData;
        }

        public IArchiveNodeData CreateNodeData(string strName, IArchiveNodeDescriptionData descriptionData)
        {
            // Unlike CreateRootNodeData, this does not keep the node.
            return new ArchiveNodeData(strName, descriptionData);
        }


        public void Store()
        {
            // FileMode.Create truncates an existing file before anything is written. If Serialize
            // throws, the earlier file is lost and only a partial one is left.
            Stream fileDataStream = File.Open(m_strFilePath, FileMode.Create);
            try
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(fileDataStream, m_rootNodeData);
            }
            finally
            {
                // Runs even when Serialize throws, so the file handle is not left open.
                fileDataStream.Close();
            }
        }

        public IArchiveNodeData Load()
        {
            // FileMode.Open throws if the file is missing, so callers can check StoredDataExists
            // first.
            Stream fileDataStream = File.Open(m_strFilePath, FileMode.Open);
            try
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                // The binder checks each type name in the file before that type is used, so a
                // disallowed type stops the read with a SerializationException.
                binaryFormatter.Binder = new ArchiveTypesBinder();

                // A file whose top object is another allowed type, such as ParameterGroupData,
                // fails here with an InvalidCastException.
                m_rootNodeData = (ArchiveNodeData)binaryFormatter.Deserialize(fileDataStream);
            }
            finally
            {
                fileDataStream.Close();
            }

            // Runs after the stream is closed. It links the loaded nodes to the live description
            // instances, not the copies read from the file.
            ReplaceDescriptionInstances(m_rootNodeData, m_treeDescriptionData);

            return m_rootNodeData;
        }

        /// <summary>
        /// Works depth first and expects every node to have a Description whose Name the tree
        /// description knows.
        /// </summary>
        public void ReplaceDescriptionInstances(IArchiveNodeData nodeData, IArchiveTreeDescriptionData treeDescriptionData)
        {
            nodeData.Description = treeDescriptionData.GetNodeDescription(nodeData.Description.Name);
            // nodes removed before the store that wrote the file are written with it; they are not loaded
            nodeData.Children.RemoveAll(child => child.Modification == ModificationData.Deleted);

            // Children are removed before the loop, so the subtree of a deleted child is never
            // visited.
            foreach (IArchiveNodeData childNode in nodeData.Children)
            {
                ReplaceDescriptionInstances(childNode, treeDescriptionData);
            }
        }
        private string m_strFilePath;
        private IArchiveTreeDescriptionData m_treeDescriptionData;
        /// <summary>
        /// Stays null until CreateRootNodeData or Load sets it.
        /// </summary>
        private ArchiveNodeData m_rootNodeData;

        /// <summary>
        /// Reads only the types that Store writes: the nodes with their parameter groups and parameter data,
        /// the node descriptions with their groups and parameter descriptions, the lists and arrays of these
        /// and their enum and nullable values. A file holding any other type is refused.
        /// </summary>
        private sealed class ArchiveTypesBinder : SerializationBinder
        {
            /// <summary>
            /// Holds both the classes and their interfaces. Arrays and List&lt;T&gt; are not
            /// listed, because BindToType checks them by element type.
            /// </summary>
            private static readonly HashSet<Type> s_archiveTypes = new HashSet<Type>
            {
                typeof(ArchiveNodeData), typeof(IArchiveNodeData), typeof(ParameterGroupData), typeof(IParameterGroupData),
                typeof(BoolData), typeof(IBoolData), typeof(DateTimeData), typeof(IDateTimeData),
                typeof(EnumData), typeof(IEnumData), typeof(FloatData), typeof(IFloatData),
                typeof(IntData), typeof(IIntData), typeof(LongData), typeof(ILongData),
                typeof(StringData), typeof(IStringData), typeof(StringListData), typeof(IStringListData),
                typeof(UlongData), typeof(IUlongData),
                typeof(ArchiveNodeDescriptionData), typeof(IArchiveNodeDescriptionData),
                typeof(ParameterGroupDescriptionData), typeof(IParameterGroupDescriptionData),
                typeof(BoolParameterDescriptionData), typeof(IBoolParameterDescriptionData),
                typeof(DateTimeParameterDescriptionData), typeof(IDateTimeParameterDescriptionData),
                typeof(EnumParameterDescriptionData), typeof(IEnumParameterDescriptionData),
                typeof(FloatParameterDescriptionData), typeof(IFloatParameterDescriptionData),
                typeof(IntParameterDescriptionData), typeof(IIntParameterDescriptionData),
                typeof(LongParameterDescriptionData), typeof(ILongParameterDescriptionData),
                typeof(StringParameterDescriptionData), typeof(IStringParameterDescriptionData),
                typeof(StringListParameterDescriptionData), typeof(IStringListParameterDescriptionData),
                typeof(UlongParameterDescriptionData), typeof(IUlongParameterDescriptionData),
                typeof(ModificationData), typeof(VisibilityDescriptionData), typeof(int?), typeof(float?)
            };

            /// <summary>
            /// For example, List&lt;ArchiveNodeData&gt; passes because ArchiveNodeData is in the
            /// set. A Dictionary is refused because it is generic but not List&lt;&gt;. A name that
            /// Type.GetType cannot resolve gives null and is refused too.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                Type elementType = type;
                if (type != null && type.IsArray)
                {
                    elementType = type.GetElementType();
                }
                else if (type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    elementType = type.GetGenericArguments()[0];
                }
                if (elementType == null || !s_archiveTypes.Contains(elementType))
                {
                    throw new SerializationException("The archive file holds a type that the archive does not store: " + typeName);
                }
                // Returns the resolved array or list type itself, not the element type that was
                // checked.
                return type;
            }
        }
    }
}
