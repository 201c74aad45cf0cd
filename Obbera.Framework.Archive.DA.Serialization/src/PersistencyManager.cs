using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Obbera.Framework.Archive.DA.Interfaces;
using Obbera.Framework.Archive.DA.Interfaces.Description;

namespace Obbera.Framework.Archive.DA.Serialization
{
    public class PersistencyManager : IPersistencyManager
    {

        public PersistencyManager(string strFilePath, IArchiveTreeDescriptionData treeDescriptionData)
        {
            m_strFilePath = strFilePath;
            m_treeDescriptionData = treeDescriptionData;
        }


        public bool StoredDataExists
        {
            get
            {
                return File.Exists(m_strFilePath);
            }
        }

        public IArchiveNodeData CreateRootNodeData(string strName, IArchiveNodeDescriptionData descriptionData)
        {
            m_rootNodeData = new ArchiveNodeData(strName, descriptionData);
            return m_rootNodeData;
        }

        public IArchiveNodeData CreateNodeData(string strName, IArchiveNodeDescriptionData descriptionData)
        {
            return new ArchiveNodeData(strName, descriptionData);
        }


        public void Store()
        {
            Stream fileDataStream = File.Open(m_strFilePath, FileMode.Create);
            try
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(fileDataStream, m_rootNodeData);
            }
            finally
            {
                fileDataStream.Close();
            }
        }

        public IArchiveNodeData Load()
        {
            Stream fileDataStream = File.Open(m_strFilePath, FileMode.Open);
            try
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();

                m_rootNodeData = (ArchiveNodeData)binaryFormatter.Deserialize(fileDataStream);
            }
            finally
            {
                fileDataStream.Close();
            }

            ReplaceDescriptionInstances(m_rootNodeData, m_treeDescriptionData);

            return m_rootNodeData;
        }

        public void ReplaceDescriptionInstances(IArchiveNodeData nodeData, IArchiveTreeDescriptionData treeDescriptionData)
        {
            nodeData.Description = treeDescriptionData.GetNodeDescription(nodeData.Description.Name);
            // nodes removed before the store that wrote the file are written with it; they are not loaded
            nodeData.Children.RemoveAll(child => child.Modification == ModificationData.Deleted);

            foreach (IArchiveNodeData childNode in nodeData.Children)
            {
                ReplaceDescriptionInstances(childNode, treeDescriptionData);
            }
        }
        private string m_strFilePath;
        private IArchiveTreeDescriptionData m_treeDescriptionData;
        private ArchiveNodeData m_rootNodeData;
    }
}
