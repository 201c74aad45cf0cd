/*
 * Converts the structure-description enums to dotted strings and back, and maps node types to
 * image name strings. Each TypeToString puts a fixed prefix for that enum before the member name.
 * Each StringTo method ignores the prefix, parses only the text after the last dot, and falls back
 * to Unknown. The image lookups are layered: a new node uses the changed-node image, and for types
 * it does not list, the changed-node lookup falls back to the unchanged-node image.
 */
using System;
using System.Linq;
using System.Resources;

namespace Obbera.Base.StructureDescription
{
    public class Converter
    {

        /// <summary>
        /// Example: BoolAttributeType.TgoLogTriggerActiveFlag becomes
        /// "Enum.Archive.BoolAttribute.TgoLogTriggerActiveFlag".
        /// </summary>
        public static string TypeToString(BoolAttributeType typeValue)
        {
            return "Enum.Archive.BoolAttribute." + typeValue.ToString();
        }

        public static BoolAttributeType StringToBoolAttributeType(string strValue)
        {
            // A string without a dot stays Unknown, so a bare member name such as
            // "MaintenanceStatusFlag" is not recognised.
            BoolAttributeType type = BoolAttributeType.Unknown;

            try
            {
                if( strValue.Contains( "." ) )
                {
                    // Only the last token counts and the prefix is not checked, so
                    // "Anything.MaintenanceStatusFlag" parses as well.
                    string[] tokens = strValue.Split( '.' );
                    // Enum.Parse here is case-sensitive and also accepts digits. "x.1" gives the
                    // member with value 1, while "x.maintenancestatusflag" or "x." throws
                    // ArgumentException.
                    type = (BoolAttributeType)Enum.Parse( typeof( BoolAttributeType ), tokens[tokens.Length - 1] );
                }
            }
            catch( ArgumentException )
            {
                // A parse failure becomes Unknown instead of reaching the caller.
                type = BoolAttributeType.Unknown;
            }

            return type;
        }

        /// <summary>
        /// Same scheme as the BoolAttributeType pair, with the prefix
        /// "Enum.Archive.DateTimeAttribute.".
        /// </summary>
        public static string TypeToString(DateTimeAttributeType typeValue)
        {
            return "Enum.Archive.DateTimeAttribute." + typeValue.ToString();
        }

        /// <summary>
        /// Example: "Enum.Archive.DateTimeAttribute.TigoLastMaintenancePrompt" returns
        /// TigoLastMaintenancePrompt. "TigoLastMaintenancePrompt" alone returns Unknown because it
        /// has no dot.
        /// </summary>
        public static DateTimeAttributeType StringToDateTimeAttributeType(string strValue)
        {
            DateTimeAttributeType type = DateTimeAttributeType.Unknown;

            try
            {
                if( strValue.Contains( "." ) )
                {
                    string[] tokens = strValue.Split( '.' );
                    type = (DateTimeAttributeType)Enum.Parse( typeof( DateTimeAttributeType ), tokens[tokens.Length - 1] );
                }
            }
            catch( ArgumentException )
            {
                type = DateTimeAttributeType.Unknown;
            }

            return type;
        }

        /// <summary>
        /// Prefix "Enum.Archive.EnumAttribute.". Parsing follows the same last-token rule.
        /// </summary>
        public static string TypeToString(EnumAttributeType typeValue)
        {
            return "Enum.Archive.EnumAttribute." + typeValue.ToString();
        }

        /// <summary>
        /// Example: "Enum.Archive.EnumAttribute.AlarmLevel" returns AlarmLevel, while
        /// "Enum.Archive.EnumAttribute.alarmlevel" returns Unknown because matching is
        /// case-sensitive.
        /// </summary>
        public static EnumAttributeType StringToEnumAttributeType(string strValue)
        {
            EnumAttributeType type = EnumAttributeType.Unknown;

            try
            {
                if( strValue.Contains( "." ) )
                {
                    string[] tokens = strValue.Split( '.' );
                    type = (EnumAttributeType)Enum.Parse( typeof( EnumAttributeType ), tokens[tokens.Length - 1] );
                }
            }
            catch( ArgumentException )
            {
                type = EnumAttributeType.Unknown;
            }

            return type;
        }

        /// <summary>
        /// Prefix "Enum.Archive.FloatAttribute.".
        /// </summary>
        public static string TypeToString(FloatAttributeType typeValue)
        {
            return "Enum.Archive.FloatAttribute." + typeValue.ToString();
        }

        /// <summary>
        /// Example: "a.b.LeftSdevCo2" returns LeftSdevCo2, since only the text after the final dot
        /// is parsed.
        /// </summary>
        public static FloatAttributeType StringToFloatAttributeType(string strValue)
        {
            FloatAttributeType type = FloatAttributeType.Unknown;

            try
            {
                if( strValue.Contains( "." ) )
                {
                    string[] tokens = strValue.Split( '.' );
                    type = (FloatAttributeType)Enum.Parse( typeof( FloatAttributeType ), tokens[tokens.Length - 1] );
                }
            }
            catch( ArgumentException )
            {
                type = FloatAttributeType.Unknown;
            }

            return type;
        }

        /// <summary>
        /// Prefix "Enum.Archive.IntegerAttribute.".
        /// </summary>
        public static string TypeToString(IntegerAttributeType typeValue)
        {
            return "Enum.Archive.IntegerAttribute." + typeValue.ToString();
        }

        /// <summary>
        /// Example: "Enum.Archive.IntegerAttribute.9" returns HistoryPeekLevel, whose numeric value
        /// is 9.
        /// </summary>
        public static IntegerAttributeType StringToIntegerAttributeType(string strValue)
        {
            IntegerAttributeType type = IntegerAttributeType.Unknown;

            try
            {
                if( strValue.Contains( "." ) )
                {
                    string[] tokens = strValue.Split( '.' );
                    type = (IntegerAttributeType)Enum.Parse( typeof( IntegerAttributeType ), tokens[tokens.Length - 1] );
                }
            }
            catch( ArgumentException )
            {
                type = IntegerAttributeType.Unknown;
            }

            return type;
        }

        /// <summary>
        /// Prefix "Enum.Archive.LongAttribute.".
        /// </summary>
        public static string TypeToString(LongAttributeType typeValue)
        {
            return "Enum.Archive.LongAttribute." + typeValue.ToString();
        }

        /// <summary>
        /// Example: "Enum.Archive.LongAttribute." has an empty last token, so Enum.Parse throws and
        /// Unknown is returned.
        /// </summary>
        public static LongAttributeType StringToLongAttributeType(string strValue)
        {
            LongAttributeType type = LongAttributeType.Unknown;

            try
            {
                if( strValue.Contains( "." ) )
                {
                    string[] tokens = strValue.Split( '.' );
                    type = (LongAttributeType)Enum.Parse( typeof( LongAttributeType ), tokens[tokens.Length - 1] );
                }
            }
            catch( ArgumentException )
            {
                type = LongAttributeType.Unknown;
            }

            return type;
        }

        /// <summary>
        /// Prefix "Enum.Archive.StringAttribute.".
        /// </summary>
        public static string TypeToString(StringAttributeType typeValue)
        {
            return "Enum.Archive.StringAttribute." + typeValue.ToString();
        }

        /// <summary>
        /// Example: "Enum.Archive.StringAttribute.NodeName" returns NodeName.
        /// </summary>
        public static StringAttributeType StringToStringAttributeType(string strValue)
        {
            StringAttributeType type = StringAttributeType.Unknown;

            try
            {
                if( strValue.Contains( "." ) )
                {
                    string[] tokens = strValue.Split( '.' );
                    type = (StringAttributeType)Enum.Parse( typeof( StringAttributeType ), tokens[tokens.Length - 1] );
                }
            }
            catch( ArgumentException )
            {
                type = StringAttributeType.Unknown;
            }

            return type;
        }

        /// <summary>
        /// The prefix "Enum.Archive.AttributeGroup." differs from the enum's name
        /// AttributeGroupType, but parsing never looks at the prefix.
        /// </summary>
        public static string TypeToString(AttributeGroupType typeValue)
        {
            return "Enum.Archive.AttributeGroup." + typeValue.ToString();
        }

        /// <summary>
        /// Example: "Enum.Archive.AttributeGroup.HistoryGroup" returns HistoryGroup.
        /// </summary>
        public static AttributeGroupType StringToAttributeGroupType(string strValue)
        {
            AttributeGroupType type = AttributeGroupType.Unknown;

            try
            {
                if( strValue.Contains( "." ) )
                {
                    string[] tokens = strValue.Split( '.' );
                    type = (AttributeGroupType)Enum.Parse( typeof( AttributeGroupType ), tokens[tokens.Length - 1] );
                }
            }
            catch( ArgumentException )
            {
                type = AttributeGroupType.Unknown;
            }

            return type;
        }

        /// <summary>
        /// New nodes use exactly the image names of changed nodes.
        /// </summary>
        public static string TypeToNewNodeImage( NodeType typeValue  )
        {
            return TypeToChangedNodeImage( typeValue );
        }

        /// <summary>
        /// Four node types have an image of their own for the changed state. Every other type,
        /// Measurement included, gets its unchanged image through the default branch, so the
        /// initial value here is always overwritten.
        /// </summary>
        public static string TypeToChangedNodeImage( NodeType typeValue )
        {
            string typeString = "ExplorerTreeViewOrdner";

            switch( typeValue )
            {
                case NodeType.Customer:
                    typeString = "ExplorerTreeViewKundeChanged";
                    break;
                case NodeType.MeasureSite:
                    typeString = "ExplorerTreeViewMessortChanged";
                    break;
                case NodeType.Installation:
                    typeString = "ExplorerTreeViewKlimaanlageChanged";
                    break;
                case NodeType.Component:
                    typeString = "ExplorerTreeViewKomponenteChanged";
                    break;
                default:
                    typeString = TypeToUnchangedNodeImage( typeValue );
                    break;
            }
            return typeString;
        }

        /// <summary>
        /// Seven node types have an image of their own. The rest, such as Subfolder, the group
        /// types, ArchiveDevicePrototype and Unknown, keep "ExplorerTreeViewOrdner".
        /// </summary>
        public static string TypeToUnchangedNodeImage( NodeType typeValue )
        {
            string typeString = "ExplorerTreeViewOrdner";

            switch( typeValue )
            {
                case NodeType.Customer:
                    typeString = "ExplorerTreeViewKunde";
                    break;
                case NodeType.MeasureSite:
                    typeString = "ExplorerTreeViewMeasuresite";
                    break;
                case NodeType.Measurement:
                    typeString = "ExplorerTreeViewMessung";
                    break;
                case NodeType.Installation:
                    typeString = "ExplorerTreeViewKlimaanlage";
                    break;
                case NodeType.Component:
                    typeString = "ExplorerTreeViewKomponente";
                    break;
                case NodeType.ArchiveDevice:
                    typeString = "ExplorerTreeViewMessgeraet";
                    break;
                case NodeType.ArchivePc:
                    typeString = "ExplorerTreeViewComputer";
                    break;

            }

            return typeString;
        }

        /// <summary>
        /// Five node types have an add-symbol name. Other types, including ArchiveDevice and
        /// ArchivePc, fall back to "ExplorerTreeViewOrdner".
        /// </summary>
        public static string TypeToAddNodeImage(NodeType typeValue)
        {
            string typeString = "ExplorerTreeViewOrdner";

            switch( typeValue )
            {
                case NodeType.Customer:
                    typeString = "SymbolBarAddKunde";
                    break;
                case NodeType.MeasureSite:
                    typeString = "SymbolBarAddMessort";
                    break;
                case NodeType.Measurement:
                    typeString = "SymbolBarAddMessung";
                    break;
                case NodeType.Installation:
                    typeString = "SymbolBarAddKlimaAnlage";
                    break;
                case NodeType.Component:
                    typeString = "SymbolBarAddKomponente";
                    break;
            }

            return typeString;
        }

        public static string TypeToString( NodeType typeValue )
        {
            // Example: NodeType.Customer becomes "Enum.Archive.Node.Customer".
            return "Enum.Archive.Node." + typeValue.ToString();
        }

        /// <summary>
        /// Example: "Enum.Archive.Node.8" returns Measurement by its numeric value, and
        /// "Node.Customer" returns Customer.
        /// </summary>
        public static NodeType StringToNodeType( string strValue )
        {
            NodeType type = NodeType.Unknown;

            try
            {
                if( strValue.Contains( "." ) )
                {
                    string[] tokens = strValue.Split( '.' );
                    type = (NodeType)Enum.Parse( typeof( NodeType ), tokens[tokens.Length - 1] );
                }
            }
            catch( ArgumentException )
            {
                type = NodeType.Unknown;
            }

            return type;
        }
    }


}
