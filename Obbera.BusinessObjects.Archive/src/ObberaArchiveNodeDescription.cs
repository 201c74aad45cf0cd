/*
 * Builds the Obbera-side description of one archive node type together with the matching node
 * description in the framework tree, then fills typed parameter collections from the structure
 * description's attribute groups. A node description is created either from a
 * StructureDescription.Node or, through the single-argument constructor, as the root node. Both
 * paths create the framework node through the concrete ArchiveTreeDescription and then run
 * Initialize, which must come before any parameter-group work because it creates the group list
 * and the seven typed collections. ObberaArchiveParameterGroupDescription wraps one framework
 * parameter group. It creates one framework parameter per attribute at the next position within
 * that group and registers it by TypeAsString in the node's shared collection of that kind.
 */
using System;
using System.Collections.Generic;
using Common.Logging;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using NValidate.Framework;
using StructureDescription = Obbera.Base.StructureDescription;

namespace Obbera.BusinessObjects.Archive
{
    public class ObberaArchiveNodeDescription : IObberaArchiveNodeDescription
    {
        /// <summary>
        /// Shared logger for all instances, used for progress messages in the structure-based
        /// constructor.
        /// </summary>
        private static readonly ILog Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set only by the structure-based constructor; it stays null for a root node description.
        /// </summary>
        private readonly StructureDescription.Node _structureDescriptionNode;
        /// <summary>
        /// The groups in creation order. Its Count gives the index of the next framework parameter
        /// group.
        /// </summary>
        private List<ObberaArchiveParameterGroupDescription> _parameterGroups;

        /// <summary>
        /// One collection per value kind, shared by all groups of this node. Parameter ids of one
        /// kind must therefore be unique across the whole node, not only within a group.
        /// </summary>
        private ObberaArchiveStringParameterDescriptions _stringParameterDescriptions;
        private ObberaArchiveBoolParameterDescriptions _boolParameterDescriptions;
        private ObberaArchiveDateTimeParameterDescriptions _dateTimeParameterDescriptions;
        private ObberaArchiveFloatParameterDescriptions _floatParameterDescriptions;
        private ObberaArchiveLongParameterDescriptions _longParameterDescriptions;
        private ObberaArchiveIntegerParameterDescriptions _integerParameterDescriptions;
        private ObberaArchiveEnumParameterDescriptions _enumParameterDescriptions;

        /// <summary>
        /// Created in Initialize with this instance as its owner.
        /// </summary>
        private IObberaArchiveNodeCommandDescriptions _nodeCommandDescriptions;

        /// <summary>
        /// The framework-tree counterpart created by CreateNode. The public setter can replace it,
        /// which does not rebuild the typed collections or the groups already created on the
        /// previous one.
        /// </summary>
        private IArchiveNodeDescription _obberaFrameworkNodeDescription;

        public ObberaArchiveNodeDescription(IArchiveTreeDescription obberaFrameworkTreeDescription,
                                           StructureDescription.Node internalNode)
        {
            // Both arguments are checked for null through Demand before any framework object is
            // created.
            Demand.That(obberaFrameworkTreeDescription, "obberaFrameworkTreeDescription").IsNotNull();
            Demand.That(internalNode, "internalNode").IsNotNull();

			if (internalNode == null)
			{
				Log.Info("internalNode is null !!!!");
			}
			Log.Info("type as string "+internalNode.TypeAsString);

            // The as-cast means the tree description must be the concrete framework
            // ArchiveTreeDescription. For any other implementation obberaTreeDescr is null, and
            // the CreateNode call below fails with a NullReferenceException.
            var obberaTreeDescr = obberaFrameworkTreeDescription as Obbera.Framework.Archive.BL.Description.ArchiveTreeDescription;
            // The image set takes the structure node's four images for the add, new, unchanged and
            // changed states, loaded as application resources.
            Obbera.Framework.Archive.BL.Description.ArchiveNodeImageSet imageSet =
                new Obbera.Framework.Archive.BL.Description.ArchiveNodeImageSet(ResourceType.Application,
                                                                                internalNode.ImageAddNode,
                                                                                internalNode.ImageNewNode,
                                                                                internalNode.ImageUnchangedNode,
                                                                                internalNode.ImageChangedNode);

            _structureDescriptionNode = internalNode;
            // A null, empty or whitespace-only DefaultName selects the CreateNode overload without
            // a name; otherwise the default name is passed as the second argument. Both calls pass
            // the same length, child limit, removability and nesting depth from the structure
            // node.
            if (String.IsNullOrWhiteSpace(internalNode.DefaultName))
            {
                _obberaFrameworkNodeDescription = obberaTreeDescr.CreateNode(internalNode.TypeAsString,
                                                                           internalNode.MaxLength,
                                                                           imageSet,
                                                                           internalNode.MaxAllowedChildren,
                                                                           true,
                                                                           true,
                                                                           true,
                                                                           internalNode.IsRemoveable,
                                                                           true,
                                                                           internalNode.MaxAllowedNesting, null);
            }
            else
            {
                _obberaFrameworkNodeDescription = obberaTreeDescr.CreateNode(internalNode.TypeAsString,
                                                                           internalNode.DefaultName,
                                                                           internalNode.MaxLength,
                                                                           imageSet,
                                                                           internalNode.MaxAllowedChildren,
                                                                           true,
                                                                           true,
                                                                           true,
                                                                           internalNode.IsRemoveable,
                                                                           true,
                                                                           internalNode.MaxAllowedNesting, null);
            }

            // Must run after CreateNode and before the group loop. CreateParameterGroupDescription
            // uses the framework node description and the lists created in Initialize, and would
            // throw a NullReferenceException without them.
            Initialize(obberaFrameworkTreeDescription);

            // Groups are created in the order the structure node lists them, so the first
            // attribute group becomes framework group 0, the second becomes group 1, and so on.
            foreach(StructureDescription.AttributeGroup ag in internalNode.AttributeGroups)
            {
                CreateParameterGroupDescription(ag);
            }

			Log.Info("Done with ObberaArchiveNodeDescription");
        }

        /// <summary>
        /// Builds the root node description. No structure node is involved, so
        /// StructureDescriptionNode stays null and no parameter groups are created here.
        /// </summary>
        public ObberaArchiveNodeDescription(IArchiveTreeDescription obberaFrameworkTreeDescription)
        {
            Demand.That(obberaFrameworkTreeDescription, "obberaFrameworkTreeDescription").IsNotNull();

            // The type string is the literal prefix followed by the enum member's name as produced
            // by string concatenation.
            string rootNodeTypeAsString = "Enum.Archive.Node." + StructureDescription.NodeType.RootNode;
            Obbera.Framework.Archive.BL.Description.ArchiveTreeDescription obberaTreeDescr = 
                obberaFrameworkTreeDescription as Obbera.Framework.Archive.BL.Description.ArchiveTreeDescription;
            // An image set with only the resource type and no node images.
            Obbera.Framework.Archive.BL.Interfaces.Description.IArchiveNodeImageSet imageSet =
                new Obbera.Framework.Archive.BL.Description.ArchiveNodeImageSet(ResourceType.Application);
            // Int16.MaxValue (32767) goes where the other constructor passes MaxLength, 100 where
            // it passes MaxAllowedChildren, false where it passes IsRemoveable, and 9 where it
            // passes MaxAllowedNesting.
            _obberaFrameworkNodeDescription = obberaTreeDescr.CreateNode(rootNodeTypeAsString,
                                                                       Int16.MaxValue,
                                                                       imageSet,
                                                                       100,
                                                                       true,
                                                                       true,
                                                                       true,
                                                                       false,
                                                                       true,
                                                                       9, null);

            Initialize(obberaFrameworkTreeDescription);
        }

        /// <summary>
        /// Replaces every collection with a fresh empty instance, so calling it again would drop
        /// all parameter descriptions gathered so far.
        /// </summary>
        private void Initialize(IArchiveTreeDescription obberaFrameworkTreeDescription)
        {
            _nodeCommandDescriptions = new ObberaArchiveNodeCommandDescriptions(this);

            _parameterGroups = new List<ObberaArchiveParameterGroupDescription>();
            _stringParameterDescriptions = new ObberaArchiveStringParameterDescriptions();
            _boolParameterDescriptions = new ObberaArchiveBoolParameterDescriptions();
            _dateTimeParameterDescriptions = new ObberaArchiveDateTimeParameterDescriptions();
            _floatParameterDescriptions = new ObberaArchiveFloatParameterDescriptions();
            _integerParameterDescriptions = new ObberaArchiveIntegerParameterDescriptions();
            _longParameterDescriptions = new ObberaArchiveLongParameterDescriptions();
            _enumParameterDescriptions = new ObberaArchiveEnumParameterDescriptions();
        }

        public IArchiveNodeDescription FrameworkNodeDescription
        {
            get { return _obberaFrameworkNodeDescription; }
            set { _obberaFrameworkNodeDescription = value; }
        }

        /// <summary>
        /// The typed properties expose the concrete collections through their interfaces.
        /// ObberaArchiveNodeConverter reads them to match parameters between two node descriptions.
        /// </summary>
        public IObberaArchiveStringParameterDescriptions StringParameters
        {
            get { return _stringParameterDescriptions; }
        }

        public IObberaArchiveBoolParameterDescriptions BoolParameters
        {
            get { return _boolParameterDescriptions; }
        }

        public IObberaArchiveDateTimeParameterDescriptions DateTimeParameters
        {
            get { return _dateTimeParameterDescriptions; }
        }

        public IObberaArchiveFloatParameterDescriptions FloatParameters
        {
            get { return _floatParameterDescriptions; }
        }

        public IObberaArchiveIntegerParameterDescriptions IntegerParameters
        {
            get { return _integerParameterDescriptions; }
        }


        public IObberaArchiveLongParameterDescriptions LongParameters
        {
            get { return _longParameterDescriptions; }
        }

        public IObberaArchiveEnumParameterDescriptions EnumParameters
        {
            get { return _enumParameterDescriptions; }
        }

        public StructureDescription.Node StructureDescriptionNode
        {
            get { return _structureDescriptionNode; }
        }

        /// <summary>
        /// Creates one framework parameter group whose index is the current group count and whose
        /// name is the attribute group's TypeAsString, wraps it, and registers every attribute of
        /// the group into the node's shared typed collections. For example, with two groups already
        /// created, the new framework group gets index 2.
        /// </summary>
        public void CreateParameterGroupDescription(StructureDescription.AttributeGroup structurDescriptionGroup)
        {
            IParameterGroupDescription obberaFrameworkParameterGroup =
                _obberaFrameworkNodeDescription.CreateParameterGroup(_parameterGroups.Count,
                                                                    structurDescriptionGroup.TypeAsString);

            // ReSharper disable UseObjectOrCollectionInitializer
            var newGroup = new ObberaArchiveParameterGroupDescription(obberaFrameworkParameterGroup,
                                                                     structurDescriptionGroup.IsChoiceGroupDescription);
            // ReSharper restore UseObjectOrCollectionInitializer
            _parameterGroups.Add(newGroup);

            // Attributes are added kind by kind in the order bool, DateTime, string, float,
            // integer, long. The group's position counter runs across all kinds, so a group with
            // two bool attributes and one string attribute gives the bools positions 0 and 1 and
            // the string position 2.
            foreach (var boolAttribute in structurDescriptionGroup.BoolAttributes)
            {
                newGroup.AddBoolParameterDescription(_boolParameterDescriptions, boolAttribute);
            }

            foreach (var dateTimeAttribute in structurDescriptionGroup.DateTimeAttributes)
            {
                newGroup.AddDateTimeParameterDescription(_dateTimeParameterDescriptions, dateTimeAttribute);
            }

            foreach (var stringAttribute in structurDescriptionGroup.StringAttributes)
            {
                newGroup.AddStringParameterDescription(_stringParameterDescriptions, stringAttribute);
            }

            foreach (var floatAttribute in structurDescriptionGroup.FloatAttributes)
            {
                newGroup.AddFloatParameterDescription(_floatParameterDescriptions, floatAttribute);
            }

            foreach (var integerAttribute in structurDescriptionGroup.IntegerAttributes)
            {
                newGroup.AddIntegerParameterDescription(_integerParameterDescriptions, integerAttribute);
            }

            foreach (var longAttribute in structurDescriptionGroup.LongAttributes)
            {
                newGroup.AddLongParameterDescription(_longParameterDescriptions, longAttribute);
            }
        }

        /// <summary>
        /// Registers the child's framework node description as allowed under this node's framework
        /// node description.
        /// </summary>
        public void AddInsertableChild(IObberaArchiveNodeDescription node)
        {
            _obberaFrameworkNodeDescription.AddAllowedChild(node.FrameworkNodeDescription);
        }
        
        /// <summary>
        /// The command descriptions created in Initialize with this node as their owner.
        /// </summary>
        public IObberaArchiveNodeCommandDescriptions FrameworkCommandDescriptions
        {
            get { return _nodeCommandDescriptions; }
        }        
    }

    /// <summary>
    /// Wraps one framework parameter group and hands out consecutive positions to the parameters
    /// created in it. If the group is a choice group, every parameter created through it is
    /// attached to the same single choice group.
    /// </summary>
    public class ObberaArchiveParameterGroupDescription
    {
        private readonly IParameterGroupDescription _description;
        /// <summary>
        /// Position for the next parameter in this group. It starts at 0 and is incremented after
        /// each successful registration.
        /// </summary>
        private int _count;
        /// <summary>
        /// Null for ordinary groups. For choice groups it is created once in the constructor and
        /// passed to every parameter-creating call.
        /// </summary>
        private readonly Obbera.Framework.Archive.BL.Interfaces.Description.IChoiceGroupDescription _choiceGroup;

        public ObberaArchiveParameterGroupDescription(IParameterGroupDescription description, bool isChoiceGroupDescription)
        {
            _choiceGroup = null;
            _description = description;
            if(isChoiceGroupDescription)
            {
                // Created exactly once, so all parameters of this group share one choice group
                // rather than each getting its own.
                _choiceGroup = description.CreateChoiceGroup();
            }
        }

        /// <summary>
        /// The attribute's TypeAsString serves both as the framework parameter name and as the id
        /// in the node-wide string collection, so the converter can match parameters by it.
        /// </summary>
        public void AddStringParameterDescription(ObberaArchiveStringParameterDescriptions stringParameterDescriptions,
                                                  StructureDescription.StringAttribute stringAttribute)
        {
            // The icon comes from the attribute's ImageName, loaded as an application resource.
            Obbera.Framework.Archive.BL.Interfaces.Description.IImageDescription icon =
                new Obbera.Framework.Archive.BL.Description.ImageDescription(stringAttribute.ImageName,
                                                                             ResourceType.Application);

            Obbera.Framework.Archive.BL.Interfaces.Description.Parameters.IStringParameterDescription newParameter =
                _description.CreateStringParameter(_count, stringAttribute.TypeAsString,
                                                   stringAttribute.TrailingText,
                                                   icon,
                                                   stringAttribute.MaxLength,
                                                   stringAttribute.DefaultValue,
                                                   false,
                                                   GetVisibilityDescription(stringAttribute.IsVisible, false),
                                                   stringAttribute.IsReadOnly,
                                                   stringAttribute.IsUnique,
                                                   null,
                                                   _choiceGroup);
            // Registration happens after the framework parameter is created. If the id is already
            // in the collection, Dictionary.Add throws and _count is not advanced, although the
            // framework parameter already exists in the group.
            stringParameterDescriptions.AddDescription(stringAttribute.TypeAsString, newParameter);
            
            // Advancing after each parameter keeps positions within the group consecutive across
            // all parameter kinds.
            _count++;
        }

        /// <summary>
        /// Follows the same create, register, advance sequence as for strings, using the
        /// attribute's default bool value.
        /// </summary>
        public void AddBoolParameterDescription(ObberaArchiveBoolParameterDescriptions parameterDescriptions,
                                                StructureDescription.BoolAttribute boolAttribute)
        {
            var icon = new Obbera.Framework.Archive.BL.Description.ImageDescription(boolAttribute.ImageName,
                                                                                    ResourceType.Application);

            var newParameter = _description.CreateBoolParameter(_count,
                                                                boolAttribute.TypeAsString,
                                                                boolAttribute.TrailingText,
                                                                icon,
                                                                boolAttribute.DefaultValue,
                                                                GetVisibilityDescription(boolAttribute.IsVisible, false),
                                                                boolAttribute.IsReadOnly,
                                                                false,
                                                                _choiceGroup);

            parameterDescriptions.AddDescription(boolAttribute.TypeAsString, newParameter);

            _count++;
        }

        /// <summary>
        /// DateTime parameters are always created with display mode DateAndTime, whatever the
        /// attribute holds.
        /// </summary>
        public void AddDateTimeParameterDescription(ObberaArchiveDateTimeParameterDescriptions parameterDescriptions,
                                                    StructureDescription.DateTimeAttribute dateTimeAttribute)
        {
            var icon = new Obbera.Framework.Archive.BL.Description.ImageDescription(dateTimeAttribute.ImageName,
                                                                                    ResourceType.Application);

            var newParameter = _description.CreateDateTimeParameter(_count,
                                                                     dateTimeAttribute.TypeAsString,
                                                                     dateTimeAttribute.TrailingText,
                                                                     icon,
                                                                     dateTimeAttribute.DefaultValue,
                                                                     Obbera.Framework.Archive.BL.Interfaces.Description.
                                                                         Parameters.DateTimeDisplayMode.DateAndTime,
                                                                     GetVisibilityDescription(dateTimeAttribute.IsVisible, false),
                                                                     dateTimeAttribute.IsReadOnly,
                                                                     false,
                                                                     _choiceGroup);

            parameterDescriptions.AddDescription(dateTimeAttribute.TypeAsString, newParameter);
            _count++;
        }

        /// <summary>
        /// Passes the attribute's MinValue and MaxValue bounds and its default to the framework int
        /// parameter.
        /// </summary>
        public void AddIntegerParameterDescription(ObberaArchiveIntegerParameterDescriptions parameterDescriptions,
                                                   StructureDescription.IntegerAttribute integerAttribute)
        {
            var icon = new Obbera.Framework.Archive.BL.Description.ImageDescription(integerAttribute.ImageName,
                                                                                    ResourceType.Application);

            var newParameter = _description.CreateIntParameter(_count,
                                                               integerAttribute.TypeAsString,
                                                               integerAttribute.TrailingText,
                                                               icon,
                                                               integerAttribute.MinValue,
                                                               integerAttribute.MaxValue,
                                                               integerAttribute.DefaultValue,
                                                               GetVisibilityDescription(integerAttribute.IsVisible, false),
                                                               integerAttribute.IsReadOnly,
                                                               false,
                                                               _choiceGroup);
            parameterDescriptions.AddDescription(integerAttribute.TypeAsString, newParameter);

            _count++;
        }

        public void AddFloatParameterDescription(ObberaArchiveFloatParameterDescriptions parameterDescriptions,
                                                 StructureDescription.FloatAttribute floatAttribute)
        {
            var icon = new Obbera.Framework.Archive.BL.Description.ImageDescription(floatAttribute.ImageName,
                                                                                    ResourceType.Application);
            Obbera.Framework.Archive.BL.Interfaces.Description.Parameters.IFloatParameterDescription newParameter = null;
            // HasUnit decides whether the overload that takes the attribute's Unit is used. Both
            // calls otherwise pass the same bounds, precision, default, visibility and read-only
            // flag.
            if (floatAttribute.HasUnit)
            {
                newParameter =
                    _description.CreateFloatParameter(_count,
                                                      floatAttribute.TypeAsString,
                                                      floatAttribute.TrailingText,
                                                      icon,
                                                      floatAttribute.MinValue,
                                                      floatAttribute.MaxValue,
                                                      floatAttribute.Precision,
                                                      floatAttribute.DefaultValue,
                                                      floatAttribute.Unit,
                                                      GetVisibilityDescription(floatAttribute.IsVisible, false),
                                                      floatAttribute.IsReadOnly,
                                                      false,
                                                      _choiceGroup);
            }
            else
            {
                newParameter =
                    _description.CreateFloatParameter(_count,
                                                      floatAttribute.TypeAsString,
                                                      floatAttribute.TrailingText,
                                                      icon,
                                                      floatAttribute.MinValue,
                                                      floatAttribute.MaxValue,
                                                      floatAttribute.Precision,
                                                      floatAttribute.DefaultValue,
                                                      GetVisibilityDescription(floatAttribute.IsVisible, false),
                                                      floatAttribute.IsReadOnly,
                                                      false,
                                                      _choiceGroup);
            }
            parameterDescriptions.AddDescription(floatAttribute.TypeAsString, newParameter);

            _count++;
        }

        /// <summary>
        /// Mirrors the integer case, with long bounds and a long default.
        /// </summary>
        public void AddLongParameterDescription(ObberaArchiveLongParameterDescriptions parameterDescriptions,
                                                StructureDescription.LongAttribute longAttribute)
        {
            var icon = new Obbera.Framework.Archive.BL.Description.ImageDescription(longAttribute.ImageName,
                                                                                    ResourceType.Application);

            var newParameter = _description.CreateLongParameter(_count,
                                                      longAttribute.TypeAsString,
                                                      longAttribute.TrailingText,
                                                      icon,
                                                      longAttribute.MinValue,
                                                      longAttribute.MaxValue,
                                                      longAttribute.DefaultValue,
                                                      GetVisibilityDescription(longAttribute.IsVisible, false),
                                                      longAttribute.IsReadOnly,
                                                      false,
                                                      _choiceGroup);
            parameterDescriptions.AddDescription(longAttribute.TypeAsString, newParameter);

            _count++;
        }

        /// <summary>
        /// Enum parameters get a null icon and are created as an int-valued enum parameter with the
        /// attribute's default.
        /// </summary>
        public void AddEnumParameterDescription(ObberaArchiveEnumParameterDescriptions parameterDescriptions,
                                                StructureDescription.EnumAttribute enumAttribute)
        {
            var newParameter = _description.CreateEnumParameter<int>(_count,
                                                      enumAttribute.TypeAsString,
                                                      enumAttribute.TrailingText,
                                                      null,
                                                      enumAttribute.DefaultValue,
                                                      GetVisibilityDescription(enumAttribute.IsVisible, false),
                                                      enumAttribute.IsReadOnly,
                                                      false,
                                                      _choiceGroup);

            parameterDescriptions.AddDescription(enumAttribute.TypeAsString, newParameter);

            _count++;
        }

        /// <summary>
        /// Maps the two flags onto the framework's static visibility values: visible gives
        /// StaticVisible and not visible gives StaticInvisible. Every caller in this class passes
        /// false for isDynamic. With isDynamic true neither branch matches, and null is returned.
        /// </summary>
        private static Obbera.Framework.Archive.BL.Interfaces.Description.IVisibilityDescription GetVisibilityDescription(bool isVisible, bool isDynamic)
        {
            Obbera.Framework.Archive.BL.Interfaces.Description.IVisibilityDescription visibleDescription = null;
            if (isVisible && !isDynamic)
            {
                visibleDescription = Obbera.Framework.Archive.BL.Description.VisibilityDescription.StaticVisible;
            }
            else if (!isVisible && !isDynamic)
            {
                visibleDescription = Obbera.Framework.Archive.BL.Description.VisibilityDescription.StaticInvisible;
            }
            return visibleDescription;
        }
    }
}
