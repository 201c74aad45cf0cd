/*
 * Builds the description of the explorer tree: it creates one node description per level (root,
 * customer, measurement site, installation, component, measurement), states which node may hold
 * which children, and attaches each node's parameter groups and attributes. The constructor runs
 * CreateTreeDescription, so a new instance is complete as soon as it exists. Calling that method
 * again replaces the root and every node description with fresh objects. The parameter methods
 * only fill nodes, so they need the node objects to be created first. Both capability flags are
 * fixed to false.
 */
using System;
using Obbera.Base.StructureDescription;

namespace Obbera.Modules
{
    /// <summary>
    /// The tree described here runs Root → Customer → MeasureSite → Installation → Component →
    /// Measurement. Measurements are also allowed directly under a customer, a measurement site and
    /// an installation.
    /// </summary>
    public class EasyKoolExplorerDescription:IStructureDescription
    {
        /// <summary>
        /// Der Root Knoten bestehend aus einem Parameternode
        /// </summary>
        private StructureRoot _root;

        /// <summary>
        /// Kept apart from _root. _root is the StructureRoot that every node is built against,
        /// while this is the root-level Node whose only allowed child is the customer node.
        /// </summary>
        private Node _rootNodeDescription;

        #region TreenodeDesciption

        /// <summary>
        /// Filled only by CreateTreeDescription. The parameter methods reach them through the
        /// private properties below.
        /// </summary>
        private Node _customerNodeDescription;
        private Node _measureSiteNodeDescription;
        private Node _measurementNodeDescription;
        private Node _installationNodeDescription;
        private Node _componentNodeDescription;

        #endregion //TreenodeDesciption

        /// <summary>
        /// Konstruktor
        /// </summary>
        public EasyKoolExplorerDescription()
        {
            // Länge + Tiefe des Baumes
            CreateTreeDescription();
        }

        #region Properties

        /// <summary>
        /// Fixed to false; nothing in this class changes it.
        /// </summary>
        public bool AutomaticSave
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Likewise fixed to false, independent of the tree built below.
        /// </summary>
        public bool AllowsToCopyProtocolsToDevice
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The setter is public, but CreateTreeDescription assigns a new StructureRoot on every
        /// call and overwrites anything set from outside.
        /// </summary>
        public StructureRoot RootDescription
        {
            get { return _root; }
            set { _root = value; }
        }

        /// <summary>
        /// Der Root Node
        /// </summary>
        public Node RootNodeDescription
        {
            get { return _rootNodeDescription; }
            set { _rootNodeDescription = value; }
        }

        /// <summary>
        /// Eigenschaften der Kunden-Knoten
        /// </summary>
        private Node CustomerNodeDescription
        {
            get { return _customerNodeDescription; }
            set { _customerNodeDescription = value; }
        }

        /// <summary>
        /// Eigenschaften der Messstellen-Knoten
        /// </summary> 
        private Node MeasureSiteNodeDescription
        {
            get { return _measureSiteNodeDescription; }
            set { _measureSiteNodeDescription = value; }
        }

        /// <summary>
        /// Eigenschaften der Messungen-Knoten
        /// </summary> 
        public Node MeasurementNodeDescription
        {
            // Unlike the other level descriptions this one is public. It is also the node type
            // that the most other nodes list as an allowed child: four of them.
            get { return _measurementNodeDescription; }
            set { _measurementNodeDescription = value; }
        }

        /// <summary>
        /// Eigenschaften der Anlagen-Knoten
        /// </summary> 
        private Node InstallationNodeDescription
        {
            get { return _installationNodeDescription; }
            set { _installationNodeDescription = value; }
        }

        /// <summary>
        /// Eigenschaften der Komponenten-Knoten
        /// </summary> 
        private Node ComponentNodeDescription
        {
            get { return _componentNodeDescription; }
            set { _componentNodeDescription = value; }
        }

        #endregion Properties

        #region Methods

        #region public

        /// <summary>
        /// Builds the tree in three steps whose order matters. First it creates all node
        /// descriptions. Then it links allowed children, which needs both ends to exist already.
        /// Last it adds parameters. It returns the same object it stores in RootDescription.
        /// </summary>
        public StructureRoot CreateTreeDescription()
        {
            // Created first because every Node constructor below receives it.
            RootDescription = new StructureRoot(6, NodeType.Root);

            MeasureSiteNodeDescription = new Node(RootDescription, NodeType.MeasurementSite);
            MeasurementNodeDescription = new Node(RootDescription, NodeType.Measurement); 
            ComponentNodeDescription = new Node(RootDescription, NodeType.Component);
            InstallationNodeDescription = new Node(RootDescription, NodeType.Installation);
            CustomerNodeDescription = new Node(RootDescription, NodeType.Customer);
            // The root-level node takes its type from RootDescription.RootNodeType instead of a
            // fixed NodeType. It is the only node built with the extra false argument.
            RootNodeDescription = new Node(RootDescription, RootDescription.RootNodeType, false);


            // Zuordnung der erlaubten Unterknoten
            // Erlaubte Blätter für Komponentenknoten
            ComponentNodeDescription.AddAllowedChild(MeasurementNodeDescription);
            
            // Erlaubte Blätter für Anlagenknoten
            InstallationNodeDescription.AddAllowedChild(ComponentNodeDescription);
            // A measurement may hang under an installation directly as well as under one of its
            // components, so the component level is optional.
            InstallationNodeDescription.AddAllowedChild(MeasurementNodeDescription); 

            // Erlaubte Blätter für Messort-Knoten
            MeasureSiteNodeDescription.AddAllowedChild(InstallationNodeDescription);
            // Same pattern one level up: a measurement site accepts either installations or
            // measurements directly.
            MeasureSiteNodeDescription.AddAllowedChild(MeasurementNodeDescription);

            // Erlaubte Blätter für Kunden-Knoten
            CustomerNodeDescription.AddAllowedChild(MeasureSiteNodeDescription);
            // With these links a path such as Root → Customer → Measurement is valid, while the
            // root itself accepts only customers. The measurement node gets no allowed child here,
            // so it is a leaf.
            CustomerNodeDescription.AddAllowedChild(MeasurementNodeDescription);
 
            // Erlaubte Blätter für Root-Knoten
            RootNodeDescription.AddAllowedChild(CustomerNodeDescription);

            // Erzeugung der Paramateter Gruppen diese Gruppen  ergeben Tabs im Parameter Dialog
            CustomerParameterDescription();
            // Each call fills its own node and needs that node object from the creation step
            // above.
            MeasureSiteParameterDescription();
            InstallationParameterDescription();
            ComponentParameterDescription();
            MeasuremenParameterDescription();
            return RootDescription;
        }

        #endregion //public

        #region private

        /// <summary>
        /// Parameter der Messungen
        /// </summary>
        private void MeasuremenParameterDescription()
        {
            //Gruppe erzeugen und dem Knoten hinzufügen
            int group = MeasurementNodeDescription.CreateParameterGroupDescription(AttributeGroupType.Group6);

            // Attribute erzeugen und der Gruppe zuordnen
            StringAttribute measurementNumber = MeasurementNodeDescription.AddStringAttribute(group, 10, StringAttributeType.Number, 40,"",false);
            // Every measurement attribute goes into this one Group6 group, and the second argument
            // mostly steps by 10 from one attribute to the next.
            StringAttribute instrumentSerialNumber = MeasurementNodeDescription.AddStringAttribute(group, 20, StringAttributeType.InstrumentSerialNumber, 40,"",false);
            // DateTime.Now is evaluated here, so the value passed for both date and time is the
            // moment CreateTreeDescription ran, not the moment a measurement is taken.
            DateTimeAttribute measurementDate = MeasurementNodeDescription.AddDateTimeAttribute(group, 30, DateTimeAttributeType.Date, DateTime.Now);
            DateTimeAttribute measurementTime = MeasurementNodeDescription.AddDateTimeAttribute(group, 40, DateTimeAttributeType.Time, DateTime.Now);
            StringAttribute measurementMedia = MeasurementNodeDescription.AddStringAttribute(group, 50, StringAttributeType.Medium, 40,"",false);
            StringAttribute measurementMode = MeasurementNodeDescription.AddStringAttribute(group, 60, StringAttributeType.MeasurementMode, 40, "", false );
            StringAttribute measurementRefrigerant = MeasurementNodeDescription.AddStringAttribute(group, 70, StringAttributeType.Refrigerant, 40, "", false);
            StringAttribute measurementSafety = MeasurementNodeDescription.AddStringAttribute(group, 80, StringAttributeType.MeasurementSafety, 40,"",false);
            StringAttribute measurementRemark = MeasurementNodeDescription.AddStringAttribute(group, 90, StringAttributeType.MeasurementRemark, 255, "", false);
            // RefrigerantId is added the same way on customer, measurement site, installation,
            // component and measurement, and is hidden on every one. It is the only attribute in
            // this class built with the "00000" default and a true last argument.
            StringAttribute measurementRefrigerantId = MeasurementNodeDescription.AddStringAttribute(group, 100, StringAttributeType.RefrigerantId, 40, "00000", true);

            StringAttribute measurementSafetyOld = MeasurementNodeDescription.AddStringAttribute(group, 100, StringAttributeType.MeasurementSafetyOld, 500, "", false); // Achtung wichtig wegen der Sortierungsmechanismus der Teil der DataLink

            #region HISTORY

            FloatAttribute evaporationTemperature = MeasurementNodeDescription.AddFloatAttribute(group, 110, FloatAttributeType.EvaporationTemperature, 0, -10000, 10000,2);

            StringAttribute measuringSiteType = MeasurementNodeDescription.AddStringAttribute(group, 120, StringAttributeType.MeasuringSiteType, 40, String.Empty, false);

            #endregion //HISTORY

            // Attribut nicht sichtbar machen
            measurementRemark.IsVisible = false;
            measurementRefrigerantId.IsVisible = false;
            measurementSafetyOld.IsVisible = false;

            // Both history attributes are read-only, but only measuringSiteType stays visible;
            // evaporationTemperature is hidden as well.
            evaporationTemperature.IsReadOnly = true;
            evaporationTemperature.IsVisible = false;
            measuringSiteType.IsReadOnly = true;
            measuringSiteType.IsVisible = true;

            // With these lines every measurement attribute that stays visible is read-only. Only
            // the three hidden ones (remark, refrigerant id, old safety) are left without the
            // read-only flag.
            measurementNumber.IsReadOnly = true;
            instrumentSerialNumber.IsReadOnly = true;
            measurementDate.IsReadOnly = true;
            measurementTime.IsReadOnly = true;
            measurementMedia.IsReadOnly = true;
            measurementMode.IsReadOnly = true;
            measurementRefrigerant.IsReadOnly = true;
            measurementSafety.IsReadOnly = true; 
        }

        /// <summary>
        /// Parameter der Anlage
        /// </summary>
        private void InstallationParameterDescription()
        {
            //Gruppe erzeugen und dem Knoten hinzufügen
            int group = InstallationNodeDescription.CreateParameterGroupDescription(AttributeGroupType.Group4);
            
            // Attribute erzeugen und der Gruppe zuordnen
            InstallationNodeDescription.AddStringAttribute(group, 20,StringAttributeType.Description, 255, "", false);
            // Description is added before Refrigerant even though it gets the larger second
            // argument (20 vs 10). Refrigerant here takes 10 as its fourth argument, where every
            // other text attribute in this class takes 40 or more.
            InstallationNodeDescription.AddStringAttribute(group, 10,StringAttributeType.Refrigerant, 10 , "", false);
            
            StringAttribute installationRefrigerantId = InstallationNodeDescription.AddStringAttribute(group, 30, StringAttributeType.RefrigerantId, 40, "00000", true);
            
            // Attribut nicht sichtbar machen
            installationRefrigerantId.IsVisible = false; 
        }

        /// <summary>
        /// Parameter der Komponenten
        /// </summary>
        private void ComponentParameterDescription()
        {
            // Gruppe erzeugen und dem Knoten hinzufügen
            int group = ComponentNodeDescription.CreateParameterGroupDescription(AttributeGroupType.Group5);
            
            // Attribute erzeugen und der Gruppe zuordnen
            ComponentNodeDescription.AddStringAttribute(group,10, StringAttributeType.Description, 255, "",false );

            // On the component node only the description stays visible; this refrigerant id is
            // hidden right after creation.
            StringAttribute componentRefrigerantId = ComponentNodeDescription.AddStringAttribute(group, 20, StringAttributeType.RefrigerantId, 40, "00000", true);
            
            // Attribut nicht sichtbar machen
            componentRefrigerantId.IsVisible = false;
         }

        /// <summary>
        /// Parameter des Messorts
        /// </summary>
        private void MeasureSiteParameterDescription()
        {
            // Einteilen der Parametergrupen nach wichtigkeit mit dem ersten 
            int group = MeasureSiteNodeDescription.CreateParameterGroupDescription(AttributeGroupType.Group3);

            // Group3 gets place and area first. Description and refrigerant id are appended to it
            // further down through the same group variable.
            MeasureSiteNodeDescription.AddStringAttribute(group, 10, StringAttributeType.MeasuringSitePlace, 40, "",false);
            MeasureSiteNodeDescription.AddStringAttribute(group, 20, StringAttributeType.MeasuringSiteArea, 40, "", false);

            
            // A second group is opened before the first is finished. Each attribute goes to the
            // group id passed to it, so the calls can interleave.
            int group2 = MeasureSiteNodeDescription.CreateParameterGroupDescription(AttributeGroupType.Group2);

            // The only bool attribute in this class, added with true.
            MeasureSiteNodeDescription.AddBoolAttribute(group2, 10, BoolAttributeType.IsInMonitoringSystem, true);
            MeasureSiteNodeDescription.AddStringAttribute(group2, 20, StringAttributeType.MeasuringSiteSystem, 40, "",false);
            MeasureSiteNodeDescription.AddStringAttribute(group2, 30, StringAttributeType.MeasuringSiteDepartment, 40, "", false );
            MeasureSiteNodeDescription.AddStringAttribute(group2, 40, StringAttributeType.MeasuringSiteCounter,40, "",false);
            MeasureSiteNodeDescription.AddStringAttribute(group2, 50, StringAttributeType.MeasuringSiteChannel, 40, "", false);
            MeasureSiteNodeDescription.AddStringAttribute(group2, 60, StringAttributeType.MeasuringSiteMeteringDevice,  40, "", false);
            MeasureSiteNodeDescription.AddStringAttribute(group2, 70, StringAttributeType.MeasuringSiteMeteringUnit, 40, "", false); 
            MeasureSiteNodeDescription.AddStringAttribute(group2, 80, StringAttributeType.Priority , 40, "", false);
            MeasureSiteNodeDescription.AddStringAttribute(group2, 90, StringAttributeType.MeasuringSiteRemark,40,"",false);

            // These two lines must stay before group is reassigned below. Moved after it, they
            // would land in the Group1 group instead of Group3.
            MeasureSiteNodeDescription.AddStringAttribute(group, 30, StringAttributeType.Description, 255, "", false);
            StringAttribute measuringSiteRefrigerantId = MeasureSiteNodeDescription.AddStringAttribute(group, 40, StringAttributeType.RefrigerantId, 40, "00000", true);
            
            // Attribut nicht sichtbar machen
            measuringSiteRefrigerantId.IsVisible = false;

            // From here on group holds the Group1 handle and no longer refers to Group3.
            group = MeasureSiteNodeDescription.CreateParameterGroupDescription(AttributeGroupType.Group1);

             MeasureSiteNodeDescription.AddStringAttribute(group, 10, StringAttributeType.CoolingAgent, 40,"",false );
             MeasureSiteNodeDescription.AddStringAttribute(group, 20, StringAttributeType.LLV, 40,"",false);
             // The year is read once while the description is built and passed twice, along with
             // 1900. An instance that is kept past New Year still uses the year it was created in.
             var currentYear = DateTime.Now.Year;
             MeasureSiteNodeDescription.AddIntegerAttribute(group, 30, IntegerAttributeType.Year, currentYear,1900,currentYear);
             MeasureSiteNodeDescription.AddStringAttribute(group, 40, StringAttributeType.Refrigerant, 40, "", false);
             MeasureSiteNodeDescription.AddStringAttribute(group, 50, StringAttributeType.ClimateZone, 40, "", false);
             MeasureSiteNodeDescription.AddStringAttribute(group, 60, StringAttributeType.Radiation, 40, "", false);
             MeasureSiteNodeDescription.AddStringAttribute(group, 70, StringAttributeType.Insulation, 40, "",false);
             MeasureSiteNodeDescription.AddStringAttribute(group, 80, StringAttributeType.Location, 40, "", false);
             MeasureSiteNodeDescription.AddFloatAttribute(group, 90,FloatAttributeType.DimensionsBoundaries, 0 ,-500 , 5000, 0); 
        }

        /// <summary>
        /// Parameter der Kunden
        /// </summary>
        private void CustomerParameterDescription()
        {
            // Einteilen der Parametergrupen nach wichtigkeit mit dem ersten 
            int group = CustomerNodeDescription.CreateParameterGroupDescription(AttributeGroupType.Group0);
            // Both groups are created before any attribute, and group keeps its Group0 handle
            // throughout. So the remark and refrigerant id added after the Group2 attributes still
            // go to Group0.
            int group2 = CustomerNodeDescription.CreateParameterGroupDescription(AttributeGroupType.Group2);
          
            // Group0 gets company, department and both names. Group2 gets occupants, substitutes,
            // address and contact data, each with 40 as the fourth argument.
            CustomerNodeDescription.AddStringAttribute(group, 10, StringAttributeType.Company, 40, "", false);
            CustomerNodeDescription.AddStringAttribute(group, 20, StringAttributeType.Department, 40, "", false);
            CustomerNodeDescription.AddStringAttribute(group, 30, StringAttributeType.Name1, 40, "", false);
            CustomerNodeDescription.AddStringAttribute(group, 40, StringAttributeType.Name2, 40, "", false);

            CustomerNodeDescription.AddStringAttribute(group2, 10, StringAttributeType.Occupant1, 40, "", false);
            CustomerNodeDescription.AddStringAttribute(group2, 20, StringAttributeType.Occupant2, 40, "", false);
            CustomerNodeDescription.AddStringAttribute(group2, 30, StringAttributeType.Substitute1, 40, "", false);
            CustomerNodeDescription.AddStringAttribute(group2, 40, StringAttributeType.Substitute2, 40, "", false);
            CustomerNodeDescription.AddStringAttribute(group2, 50, StringAttributeType.Street, 40, "", false);
            CustomerNodeDescription.AddStringAttribute(group2, 60, StringAttributeType.Zip, 40, "", false);
            CustomerNodeDescription.AddStringAttribute(group2, 70, StringAttributeType.City, 40, "", false);
            CustomerNodeDescription.AddStringAttribute(group2, 80, StringAttributeType.Country, 40, "", false);
            CustomerNodeDescription.AddStringAttribute(group2, 90, StringAttributeType.Phone, 40, "", false);
            CustomerNodeDescription.AddStringAttribute(group2, 100, StringAttributeType.Fax, 40, "", false);
            CustomerNodeDescription.AddStringAttribute(group2, 110, StringAttributeType.Email, 40, "", false);

            CustomerNodeDescription.AddStringAttribute(group, 50, StringAttributeType.CustomerRemark, 255, "", false);

            StringAttribute customerRefrigerantId = CustomerNodeDescription.AddStringAttribute(group, 60, StringAttributeType.RefrigerantId, 40, "00000", true);

            // Attribut nicht sichtbar machen
            customerRefrigerantId.IsVisible = false;
        }
        #endregion //private

        #endregion //Methods
    }
}
