using System;
using System.Resources;

namespace ElnoRex.Alneza
{
    /// <summary>
    /// Memory item info.
    /// </summary>
    class MemoryItem
    {
        //total unique guid
        public Guid ID;

        //guid of parent node
        public Guid ParentID;

        //instrument internal Folderindex (could theoretically be the same in both dirs. thus we use the RAM only within one folder and get rid of it when
        //the folder id changes!

        public uint dwFolder;

        //instrument internal Measplaceindex
        public uint dwMeasPlace;

        //instrument internal Installationindex
        public uint dwInstallation;

        //instrument internal Componentindex
        public uint dwComponent;

        public uint dwProtocol;

        //Last szFolder name
        public string szFolder;

        //Last sz Measplace
        public string szMeasPlace;

        //Last sz Installation
        public string szInstallation;

        //Last sz Component
        public string szComponent;

        //Scanned?  
        //just used within folder. if new is selected we don't need the info
        public bool bSubDirScanned;


        public string Refrigerant;
        public int PressureMode;
        public float Weight;
        public UIMode Mode;
        public DateTime StartTime;
        public DateTime EndTime;

        public string SerialNumber;
        public int NumberOfMeasureValues;

        /// <summary>
        /// Each new item gets fresh random IDs, including ParentID. A caller has to set ParentID to
        /// link the item into the tree.
        /// </summary>
        public MemoryItem()
        {
            ID = Guid.NewGuid();
            ParentID = Guid.NewGuid();
            // 0xffff is the same value as Const570.NoFolder and marks an index as not set yet.
            dwFolder = 0xffff;
            dwMeasPlace = 0xffff;
            dwInstallation = 0xffff;
            dwComponent = 0xffff;
            dwProtocol = 0xffff;
            szFolder = String.Empty;
            szMeasPlace = String.Empty;
            szInstallation = String.Empty;
            szComponent = String.Empty;
            bSubDirScanned = false;
            Refrigerant = String.Empty;
            PressureMode = 0;
            Weight = 0;
            Mode = UIMode.PressureTemperature;
            StartTime = DateTime.MinValue;
            SerialNumber = string.Empty;
            NumberOfMeasureValues = 0;
        }
    }

    class Node570Descr
    {
        //guid of parent
        public Guid ParentID;

        //instrument internal numbers
        public uint dwFolderNr;
        public uint dwMeasPlaceNr;
        public uint dwComponentNr;
        public uint dwInstallationNr;

        public string Folder;
        public string MeasPlace;
        public string Component;
        public string Installation;
        public string Measurement;
        public string DevicePath;

        public DateTime StartTime;
        public DateTime EndTime;

        public string Refrigerant;
        public float Weight;
        public UIMode Mode;

        public string SerialNumber;
        public int NumberOfMeasureValues;
        public int PressureMode;

        public Node570Descr()
        {
            // Unlike MemoryItem, ParentID starts as the empty Guid here. EndTime and the index
            // numbers keep their default values.
            ParentID = new Guid();
            StartTime = DateTime.MinValue;
            Refrigerant = String.Empty;
            Weight = 0;
            SerialNumber = String.Empty;
            NumberOfMeasureValues = 0;
            PressureMode = 0;
        }
    }

    /// <summary>
    /// Node information.
    /// </summary>
    struct NodeInformation
    {
        public Obbera.Base.StructureDescription.NodeType NodeType;
        
        public Obbera.Base.StructureDescription.NodeData NodeData;

        public NodeInformation(Obbera.Base.StructureDescription.NodeType nodeType, Obbera.Base.StructureDescription.NodeData nodeData)
        {
            this.NodeType = nodeType;
            this.NodeData = nodeData;
        }
    }
}
