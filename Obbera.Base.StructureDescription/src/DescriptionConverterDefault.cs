/*
 * Maps node types to image resource names, and to and from prefixed strings. Image lookups cover
 * the new, changed and unchanged node states plus an add-button image. A type without its own
 * entry falls back to the folder image "ExplorerTreeViewOrdner". TypeToString and StringToNodeType
 * form a round trip through the "Enum.Archive.Node." prefix.
 */
using System;
using System.Linq;

namespace Obbera.Base.StructureDescription
{
    public class DescriptionConverterDefault : IDescriptionConverter
    {
        /// <summary>
        /// A new node uses the changed-node image, including that method's fallback to the
        /// unchanged image.
        /// </summary>
        public string TypeToNewNodeImage(NodeType typeValue)
        {
            return (TypeToChangedNodeImage(typeValue));
        }

        /// <summary>
        /// Only Customer, MeasureSite, Installation and Component have a changed variant. Every
        /// other type is passed on to TypeToUnchangedNodeImage, so Measurement yields
        /// "ExplorerTreeViewMessung" and an unlisted type yields the folder image.
        /// </summary>
        public string TypeToChangedNodeImage(NodeType typeValue)    
        {
            string strImage = "ExplorerTreeViewOrdner";

            switch (typeValue)
            {
                case NodeType.Customer:
                    strImage = "ExplorerTreeViewKundeChanged";
                    break;
                case NodeType.MeasureSite:
                    strImage = "ExplorerTreeViewMessortChanged";
                    break;
                case NodeType.Installation:
                    strImage = "ExplorerTreeViewKlimaanlageChanged";
                    break;
                case NodeType.Component:
                    strImage = "ExplorerTreeViewKomponenteChanged";
                    break;
                default:
                    strImage = TypeToUnchangedNodeImage(typeValue);
                    break;
            }
            return (strImage);
        }

        /// <summary>
        /// Types not listed in the switch, such as Unknown, keep the folder image assigned before
        /// it.
        /// </summary>
        public string TypeToUnchangedNodeImage(NodeType typeValue)  
        {
            string strImage = "ExplorerTreeViewOrdner";

            switch (typeValue)
            {
                case NodeType.Customer:
                    strImage = "ExplorerTreeViewKunde";
                    break;
                case NodeType.MeasureSite:
                    strImage = "ExplorerTreeViewMeasuresite";
                    break;
                case NodeType.Measurement:
                    strImage = "ExplorerTreeViewMessung";
                    break;
                case NodeType.Installation:
                    strImage = "ExplorerTreeViewKlimaanlage";
                    break;
                case NodeType.Component:
                    strImage = "ExplorerTreeViewKomponente";
                    break;
                case NodeType.ArchiveDevice:
                    strImage = "ExplorerTreeViewMessgeraet";
                    break;
                case NodeType.ArchivePc:
                    strImage = "ExplorerTreeViewComputer";
                    break;
            }
            return (strImage);
        }

        /// <summary>
        /// Only five types get an add image. ArchiveDevice, ArchivePc and any other type get the
        /// folder image.
        /// </summary>
        public string TypeToAddNodeImage(NodeType typeValue)    
        {
            string strImage = "ExplorerTreeViewOrdner";

            switch (typeValue)
            {
                case NodeType.Customer:
                    strImage = "SymbolBarAddKunde";
                    break;
                case NodeType.MeasureSite:
                    strImage = "SymbolBarAddMessort";
                    break;
                case NodeType.Measurement:
                    strImage = "SymbolBarAddMessung";
                    break;
                case NodeType.Installation:
                    strImage = "SymbolBarAddKlimaAnlage";
                    break;
                case NodeType.Component:
                    strImage = "SymbolBarAddKomponente";
                    break;
            }
            return (strImage);
        }

        /// <summary>
        /// Appends the enum member name, so Customer gives "Enum.Archive.Node.Customer". A value
        /// with no named member contributes its number instead.
        /// </summary>
        public string TypeToString(NodeType typeValue)
        {
            return ("Enum.Archive.Node." + typeValue.ToString());
        }

        /// <summary>
        /// Matches the start of every string that TypeToString produces.
        /// </summary>
        public string StringPrefix
        {
            get { return ("Enum.Archive."); }
        }

        /// <summary>
        /// Only the part after the last dot is parsed, and case-sensitively.
        /// "Enum.Archive.Node.Customer" and "x.Customer" both give Customer, while "Customer" with
        /// no dot gives Unknown. An unknown name or an empty last part (as in "a.") makes
        /// Enum.Parse throw ArgumentException, which is caught and gives Unknown. A null string
        /// throws in Contains, outside that catch. Enum.Parse also accepts a numeric part, so "x.3"
        /// yields 3 cast to NodeType.
        /// </summary>
        public NodeType StringToNodeType(string strValue)
        {
            NodeType res = NodeType.Unknown;
            try
            {
                if (strValue.Contains("."))
                {
                    string[] parts = strValue.Split('.');
                    res = (NodeType)(Enum.Parse(typeof(NodeType), parts[parts.Length - 1]));
                }
            }
            catch (ArgumentException)
            {
                res = NodeType.Unknown;
            }
            return res;
        }

        /// <summary>
        /// Returns null for every type, so no default name is supplied.
        /// </summary>
        public string TypeToDefaultName(NodeType typeValue)
        {
            return null;
        }
    }
}
