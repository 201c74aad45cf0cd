/*
 * Builds one fixed tree description when constructed and exposes it through IStructureDescription.
 * CreateTreeDescription makes a StructureRoot with ArchivePc as root type and depth 6, creates the
 * Customer, MeasureSite, Installation, Component and Measurement descriptions and then the root's,
 * wires which node types each may hold as children, and finally fills each non-root description
 * with attribute groups and attributes. Each Node registers itself with the StructureRoot passed
 * to it. The descriptions must exist before children are wired, and each group must exist before
 * attributes are added to it. AutomaticSave and AllowsToCopyProtocolsToDevice are fixed at false.
 */
using System;

namespace Obbera.Base.StructureDescription
{
    /// <summary>
    /// Keeps its own references to the six node descriptions it built. Assigning RootDescription
    /// afterwards swaps only the root, and these fields still point at the descriptions registered
    /// in the earlier root.
    /// </summary>
    public class StructureDescriptionDefault : IStructureDescription
    {
        #region Fields

        /// <summary>
        /// The description of the tree.
        /// </summary>
        private StructureRoot _root;

        /// <summary>
        /// Description of the root node.
        /// </summary>
        private Node _rootNodeDescription;

        /// <summary>
        /// Description of the customer node.
        /// </summary>
        private Node _customerNodeDescription;

        /// <summary>
        /// Description of the measure sites.
        /// </summary>
        private Node _measureSiteNodeDescription;

        /// <summary>
        /// Description of the measurement node.
        /// </summary>
        private Node _measurementNodeDescription;

        /// <summary>
        /// Description of the installation node.
        /// </summary>
        private Node _installationNodeDescription;

        /// <summary>
        /// Description of the component node.
        /// </summary>
        private Node _componentNodeDescription;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="StructureDescriptionDefault"/> class.
        /// </summary>
        public StructureDescriptionDefault()
        {
            // The returned root is discarded here because CreateTreeDescription has already stored
            // it in RootDescription. A later call builds a completely new root and new node
            // descriptions and replaces every field.
            CreateTreeDescription();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the structure should be saved automatically after a measurement.
        /// </summary>
        public bool AutomaticSave
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Like AutomaticSave, this is a constant false with no backing field.
        /// </summary>
        public Boolean AllowsToCopyProtocolsToDevice
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Gets or sets the description of the tree.
        /// </summary>
        public StructureRoot RootDescription
        {
            get
            {
                return _root;
            }
            set
            {
                _root = value;
            }
        }


        /// <summary>
        /// Gets or sets a description of the root node.
        /// </summary>
        public Node RootNodeDescription
        {
            get
            {
                return _rootNodeDescription;
            }
            set
            {
                _rootNodeDescription = value;
            }
        }


        /// <summary>
        /// Gets or sets a description of the customer node.
        /// </summary>
        private Node CustomerNodeDescription
        {
            get
            {
                return _customerNodeDescription;
            }
            set
            {
                _customerNodeDescription = value;
            }
        }


        /// <summary>
        /// Gets or sets a description of the measure sites.
        /// </summary>
        private Node MeasureSiteNodeDescription
        {
            get
            {
                return _measureSiteNodeDescription;
            }
            set
            {
                _measureSiteNodeDescription = value;
            }
        }


        /// <summary>
        /// Gets or sets a description of the measurement node.
        /// </summary>
        public Node MeasurementNodeDescription
        {
            get
            {
                return _measurementNodeDescription;
            }
            set
            {
                _measurementNodeDescription = value;
            }
        }


        /// <summary>
        /// Gets or sets a description of the installation node.
        /// </summary>
        private Node InstallationNodeDescription
        {
            get
            {
                return _installationNodeDescription;
            }
            set
            {
                _installationNodeDescription = value;
            }
        }


        /// <summary>
        /// Gets or sets a description of the component node.
        /// </summary>
        private Node ComponentNodeDescription
        {
            get
            {
                return _componentNodeDescription;
            }
            set
            {
                _componentNodeDescription = value;
            }
        }


        #endregion Properties

        #region Methods

        /// <summary>
        /// Creates the structure description.
        /// </summary>
        public StructureRoot CreateTreeDescription()
        {
            // create root (max depth of the tree) with root type and add all nodes
            RootDescription = new StructureRoot(6, NodeType.ArchivePc);

            // Node ArchivePc has the following node types as children:
            // * Customer
            // Note that these nodes have to be described first since they are added to the allowed child nodes lists.

            // create node description for all sorts of nodes that can occur in the tree
            // last insert is a value representing if the description could/should be removed or not
            MeasureSiteNodeDescription = new Node(RootDescription, NodeType.MeasureSite);
            MeasurementNodeDescription = new Node(RootDescription, NodeType.Measurement);
            ComponentNodeDescription = new Node(RootDescription, NodeType.Component);
            InstallationNodeDescription = new Node(RootDescription, NodeType.Installation);
            // Every Node constructor appends the new description to RootDescription.Nodes. After
            // this line that list holds MeasureSite, Measurement, Component, Installation and
            // Customer in that order, and the root description created next becomes its sixth
            // entry.
            CustomerNodeDescription = new Node(RootDescription, NodeType.Customer);

            // root can not be removed and have to be created last anyway
            RootNodeDescription = new Node(RootDescription, RootDescription.RootNodeType, false);

            // AddAllowedChild appends only the child's NodeType, to the insertable, pasteable and
            // importable lists at once, and each call appends again, so repeating a call would
            // list a type twice. The resulting rules are: ArchivePc holds Customer; Customer holds
            // MeasureSite and Measurement; MeasureSite holds Installation and Measurement;
            // Installation holds Component and Measurement; Component holds Measurement; nothing
            // sits below Measurement. The longest chain, ArchivePc, Customer, MeasureSite,
            // Installation, Component, Measurement, has six levels, the same number given as
            // maximum depth.
            ComponentNodeDescription.AddAllowedChild(MeasurementNodeDescription);

            InstallationNodeDescription.AddAllowedChild(ComponentNodeDescription);
            InstallationNodeDescription.AddAllowedChild(MeasurementNodeDescription);

            MeasureSiteNodeDescription.AddAllowedChild(InstallationNodeDescription);
            MeasureSiteNodeDescription.AddAllowedChild(MeasurementNodeDescription);

            CustomerNodeDescription.AddAllowedChild(MeasureSiteNodeDescription);
            CustomerNodeDescription.AddAllowedChild(MeasurementNodeDescription);

            // The root, built above with isRemoveable false, admits only Customer. Every other
            // description uses the two-argument constructor, which passes true.
            RootNodeDescription.AddAllowedChild(CustomerNodeDescription);

            // define parameter groups for node descriptions that allow attributes
            CustomerParameterDescription();
            // Each parameter method touches only its own description, and group ids count from 0
            // per description, so reordering these calls changes no ids. The root description gets
            // no attribute groups.
            MeasureSiteParameterDescription();
            InstallationParameterDescription();
            ComponentParameterDescription();
            MeasuremenParameterDescription();

            // This is the same object now held in RootDescription.
            return RootDescription;
        }

        /// <summary>
        /// Gives the measurement description one group of device and file attributes at rows 10 to
        /// 120. It then marks most of them read-only and hides the file, path, Guid and numeric
        /// refrigerant amount entries.
        /// </summary>
        private void MeasuremenParameterDescription()
        {
            // This is the first group on the measurement description, so the id is 0. The
            // Add*Attribute calls index this description's group list with it, so an id at or
            // beyond its group count fails with ArgumentOutOfRangeException.
            int iGroupID = MeasurementNodeDescription.CreateParameterGroupDescription(
                               AttributeGroupType.Measurement);

            #region measurement group

            // The arguments are row, attribute type, maximum length, default text and uniqueness.
            // Each result is kept in a local so the settings region can adjust its flags once
            // every row exists.
            StringAttribute pDeviceType = MeasurementNodeDescription.AddStringAttribute(
            iGroupID, 10, StringAttributeType.MeasurementDeviceType, 40, "", false);

            StringAttribute pDeviceSerialNumber = MeasurementNodeDescription.AddStringAttribute(
            iGroupID, 20, StringAttributeType.MeasurementSerialNumber, 40, "", false);

            // DateTime.Now is read once while the description is built, so this default is the
            // construction time, not the time an attribute is later filled. The start and end
            // defaults come from two separate reads.
            DateTimeAttribute pDeviceStart = MeasurementNodeDescription.AddDateTimeAttribute(
            iGroupID, 30, DateTimeAttributeType.MeasurementStart, DateTime.Now);

            DateTimeAttribute pDeviceEnd = MeasurementNodeDescription.AddDateTimeAttribute(
            iGroupID, 40, DateTimeAttributeType.MeasurementEnd, DateTime.Now);

            StringAttribute pDeviceMeasurementDuration = MeasurementNodeDescription.AddStringAttribute(
            iGroupID, 50, StringAttributeType.MeasurementDuration, 40, "", false);

            StringAttribute pDeviceMeasurementCount = MeasurementNodeDescription.AddStringAttribute(
            iGroupID, 60, StringAttributeType.MeasurementCount, 40, "", false);

            StringAttribute pDeviceRefrigerant = MeasurementNodeDescription.AddStringAttribute(
            iGroupID, 70, StringAttributeType.Refrigerant, 40, "", false);

            StringAttribute pDevicePressureMode = MeasurementNodeDescription.AddStringAttribute(
            iGroupID, 80, StringAttributeType.MeasurementPressureMode, 40, "", false);

            StringAttribute pDeviceFile = MeasurementNodeDescription.AddStringAttribute(
            iGroupID, 90, StringAttributeType.MeasurementFile, 255, "", false);

            // In every node's group, the Guid attribute is the only one built with isUnique true.
            // It starts with the shared placeholder from GuidDefaultValues and is hidden in the
            // settings below.
            StringAttribute pGUID = MeasurementNodeDescription.AddStringAttribute(
            iGroupID, 100, StringAttributeType.Guid, 40, GuidDefaultValues.GuidDefaultValue, true);

            StringAttribute pProjectFilePath = MeasurementNodeDescription.AddStringAttribute(
            iGroupID, 100, StringAttributeType.MeasurementDeviceFilePath, 500, "", false);

            // The float arguments are default, minimum, maximum and precision: 0 within -10000 to
            // 10000 with 2 decimals, where the int literals convert implicitly to float?. This
            // number is hidden and read-only, while the string RefrigerantAmountLocal at row 120
            // is the visible one.
            FloatAttribute pRefrigerantAmount = MeasurementNodeDescription.AddFloatAttribute(
            iGroupID, 110, FloatAttributeType.RefrigerantAmount, 0.0f, -10000, 10000, 2);

            StringAttribute pRefrigerantAmountLocal = MeasurementNodeDescription.AddStringAttribute(
            iGroupID, 120, StringAttributeType.RefrigerantAmountLocal, 40, string.Empty, false);
            #endregion measurement group

            #region settings

            // A StringAttribute starts editable and visible, so for string attributes only the
            // departures below change anything. Setting pRefrigerantAmountLocal visible keeps its
            // starting value.
            pProjectFilePath.IsVisible = false;
            pGUID.IsVisible = false;
            pDeviceFile.IsVisible = false;
            pRefrigerantAmount.IsReadOnly = true;
            pRefrigerantAmount.IsVisible = false;
            // can not be changed by user
            pRefrigerantAmountLocal.IsReadOnly = true;
            pRefrigerantAmountLocal.IsVisible = true;

            // can not be changed by user
            pDeviceType.IsReadOnly = true;

            // can not be changed by user
            pDeviceSerialNumber.IsReadOnly = true;

            // can not be changed by user
            pDeviceStart.IsReadOnly = true;

            // can not be changed by user
            pDeviceEnd.IsReadOnly = true;

            // can not be changed by user
            pDeviceMeasurementDuration.IsReadOnly = true;

            // can not be changed by user
            pDeviceMeasurementCount.IsReadOnly = true;

            // can not be changed by user
            pDeviceRefrigerant.IsReadOnly = true;

            // can not be changed by user
            pDevicePressureMode.IsReadOnly = true;

            #endregion settings
        }

        /// <summary>
        /// Installation gets a single group. Remark is added first at row 20 and Refrigerant second
        /// at row 10, so position lives in Row, independent of call order. Refrigerant is capped at
        /// 10 characters here, against 40 on the measure site and the measurement.
        /// </summary>
        private void InstallationParameterDescription()
        {
            #region Component parameter description
            int iGroupID = InstallationNodeDescription.CreateParameterGroupDescription(
                               AttributeGroupType.Installation);

            #region installation attributes

            InstallationNodeDescription.AddStringAttribute(
            iGroupID, 20, StringAttributeType.MeasureSitesRemark, 255, "", false);

            InstallationNodeDescription.AddStringAttribute(
                   iGroupID, 10, StringAttributeType.Refrigerant, 10, "", false);

            StringAttribute pGuid = InstallationNodeDescription.AddStringAttribute(
            iGroupID, 30, StringAttributeType.Guid, 40, GuidDefaultValues.GuidDefaultValue, true);
            #endregion installation attributes

            #region settings

            // can not be changed by user
            pGuid.IsVisible = false;
            #endregion settings
            #endregion
        }

        /// <summary>
        /// Component gets one group: a remark at row 10 and a hidden Guid at row 20.
        /// </summary>
        private void ComponentParameterDescription()
        {
            #region Component parameter description
            int iGroupID = ComponentNodeDescription.CreateParameterGroupDescription(
                               AttributeGroupType.Component);

            #region attributes
            ComponentNodeDescription.AddStringAttribute(
            iGroupID, 10, StringAttributeType.MeasureSitesRemark, 255, "", false);

            StringAttribute pGuid = ComponentNodeDescription.AddStringAttribute(
            iGroupID, 20, StringAttributeType.Guid, 40, GuidDefaultValues.GuidDefaultValue, true);

            #endregion attributes

            #region settings

            // can not be changed by user
            pGuid.IsVisible = false;
            #endregion settings
            #endregion
        }

        /// <summary>
        /// Builds three groups on the measure-site description, with ids 0 (MeasureSite), 1
        /// (address) and 2 (cooling device) in creation order. Attributes reach a group by id, so
        /// the remark and Guid are still added to group 0 after group 1 exists, at rows 30 and 40
        /// after the system id and description at 10 and 20.
        /// </summary>
        private void MeasureSiteParameterDescription()
        {
            int iGroupID = MeasureSiteNodeDescription.CreateParameterGroupDescription(
                               AttributeGroupType.MeasureSite);


            // Cooling Device
            #region Cooling Device
            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID, 10, StringAttributeType.MeasureSitesSystemIDShown, 40, "", false);

            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID, 20, StringAttributeType.MeasureSitesDescription, 40, "", false);
            #endregion Cooling Device

            // Address
            #region Address
            int iGroupID2 = MeasureSiteNodeDescription.CreateParameterGroupDescription(
                                AttributeGroupType.MeasureSitesAddress);

            // This owner-address flag is the only bool attribute in the default structure, and it
            // defaults to true.
            MeasureSiteNodeDescription.AddBoolAttribute(iGroupID2, 10,
            BoolAttributeType.MeasureSitesOwnerAddress, true);

            MeasureSiteNodeDescription.AddStringAttribute(
                iGroupID2, 20, StringAttributeType.MeasureSitesStreet, 40, "", false);

            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID2, 30, StringAttributeType.MeasureSitesZIPCode, 40, "", false);

            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID2, 40, StringAttributeType.MeasureSitesCity, 40, "", false);

            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID2, 50, StringAttributeType.MeasureSitesAddName, 40, "", false);

            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID2, 60, StringAttributeType.MeasureSitesPhone, 40, "", false);

            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID2, 70, StringAttributeType.MeasureSitesMobile, 40, "", false);

            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID2, 80, StringAttributeType.MeasureSitesFax, 40, "", false);

            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID2, 90, StringAttributeType.MeasureSitesEmail, 40, "", false);
            #endregion Address

            // Common information
            #region Common information
            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID, 30, StringAttributeType.MeasureSitesRemark, 255, "", false);


            StringAttribute pGuid = MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID, 40, StringAttributeType.Guid, 40, GuidDefaultValues.GuidDefaultValue, true);

            #region settings

            // can not be changed by user
            pGuid.IsVisible = false;
            #endregion
            #endregion Common infromation


            // Cooling Device
            #region Cooling Device
            int iGroupID3 = MeasureSiteNodeDescription.CreateParameterGroupDescription(
                                AttributeGroupType.MeasureSitesCoolingDevice);
            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID3, 10, StringAttributeType.MeasureSitesManufacturer, 40, "", false);

            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID3, 20, StringAttributeType.MeasureSitesType, 40, "", false);

            // The current year is read once and used as both the default and the maximum, with
            // 1900 as the minimum. Built in year Y, the range is 1900 to Y with default Y, and it
            // stays so for as long as this description lives.
            int iAktDate = DateTime.Now.Year;

            MeasureSiteNodeDescription.AddIntegerAttribute(
            iGroupID3, 30, IntegerAttributeType.MeasureSitesYearOfManufacture,
            iAktDate, 1900, iAktDate);

            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID3, 40, StringAttributeType.Refrigerant, 40, "", false);

            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID3, 50, StringAttributeType.FillupRefrigerant, 40, "", false);

            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID3, 60, StringAttributeType.MeasureSitesFillupOil, 40, "", false);

            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID3, 70, StringAttributeType.MeasureSitesSystemMaxPressHigh, 40, "", false);

            MeasureSiteNodeDescription.AddStringAttribute(
            iGroupID3, 80, StringAttributeType.MeasureSitesSystemMaxPressLow, 40, "", false);

            // Altitude is a float that defaults to 0, is limited to -500 to 5000, and has 0
            // decimals.
            MeasureSiteNodeDescription.AddFloatAttribute(
            iGroupID3, 90, FloatAttributeType.MeasureSitesAltitude, 0.0f, -500, 5000, 0);
            #endregion Cooling Device
        }

        /// <summary>
        /// Customer gets group 0 for identity fields and group 1 for address and contact fields.
        /// Group 1 reuses the MeasureSitesAddress group type that the measure site also uses.
        /// </summary>
        private void CustomerParameterDescription()
        {

            #region Customer personal attributes
            int iGroupID = CustomerNodeDescription.CreateParameterGroupDescription(
                               AttributeGroupType.Customer);


            CustomerNodeDescription.AddStringAttribute(
            iGroupID, 10, StringAttributeType.CustomerIDShown, 40, "", false);

            CustomerNodeDescription.AddStringAttribute(
            iGroupID, 20, StringAttributeType.CustomerTitle, 40, "", false);

            CustomerNodeDescription.AddStringAttribute(
            iGroupID, 30, StringAttributeType.CustomerLastName, 40, "", false);

            CustomerNodeDescription.AddStringAttribute(
            iGroupID, 40, StringAttributeType.CustomerAddName, 40, "", false);
            #endregion Customer personal attributes

            #region Customer address

            int iGroupID2 = CustomerNodeDescription.CreateParameterGroupDescription(
                                AttributeGroupType.MeasureSitesAddress);
            CustomerNodeDescription.AddStringAttribute(iGroupID2, 10,
            StringAttributeType.CustomerStreet, 40, "", false);

            CustomerNodeDescription.AddStringAttribute(
            iGroupID2, 20, StringAttributeType.CustomerZIPCode, 40, "", false);

            CustomerNodeDescription.AddStringAttribute(
            iGroupID2, 30, StringAttributeType.CustomerCity, 40, "", false);

            CustomerNodeDescription.AddStringAttribute(
            iGroupID2, 40, StringAttributeType.CustomerPOBox, 40, "", false);

            CustomerNodeDescription.AddStringAttribute(
            iGroupID2, 50, StringAttributeType.CustomerPBZIPCodeOnly, 40, "", false);

            CustomerNodeDescription.AddStringAttribute(
            iGroupID2, 60, StringAttributeType.CustomerPBCityOnly, 40, "", false);

            CustomerNodeDescription.AddStringAttribute(
            iGroupID2, 70, StringAttributeType.CustomerPhone, 40, "", false);

            CustomerNodeDescription.AddStringAttribute(
            iGroupID2, 80, StringAttributeType.CustomerPhone2, 40, "", false);

            CustomerNodeDescription.AddStringAttribute(
            iGroupID2, 90, StringAttributeType.CustomerMobile, 40, "", false);

            CustomerNodeDescription.AddStringAttribute(
            iGroupID2, 100, StringAttributeType.CustomerFax, 40, "", false);

            CustomerNodeDescription.AddStringAttribute(
            iGroupID2, 110, StringAttributeType.CustomerEmail, 40, "", false);

            // Although it sits among the address calls, this remark uses iGroupID, so it lands in
            // group 0 at row 50, directly after CustomerAddName at row 40. The Guid below follows
            // at row 60 in the same group.
            CustomerNodeDescription.AddStringAttribute(
            iGroupID, 50, StringAttributeType.CustomerRemark, 255, "", false);
            #endregion Customer address

            #region Item infos
            StringAttribute pGuid = CustomerNodeDescription.AddStringAttribute(
            iGroupID, 60, StringAttributeType.Guid, 40, GuidDefaultValues.GuidDefaultValue, true);
            #endregion Item infos

            #region settings

            // can not be changed by user
            pGuid.IsVisible = false;
            #endregion
        }

        #endregion Methods
    }
}
