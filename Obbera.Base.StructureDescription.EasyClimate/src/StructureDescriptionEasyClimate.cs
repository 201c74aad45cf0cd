/*
 * Builds, once at construction, a fixed description of which node types may appear in a
 * measurement tree and under which parent each may sit. CreateTreeDescription makes the root, the
 * two measuring point kinds, the measure site, folder and report nodes, then hands them to
 * CreateTreeDescription480 and CreateTreeDescription835, which hang the device-specific program
 * and measurement nodes beneath them. Along the way those two helpers append to
 * MeasurementNodeTypes, so the list is filled as a side effect of building the tree. Several
 * helpers receive the same Node instances, so a child added in one place is visible everywhere
 * that node is reused.
 */
using System.Collections.Generic;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;

namespace Obbera.Base.StructureDescription.EasyClimate {

  public sealed class StructureDescriptionEasyClimate : IStructureDescription {

    /// <summary>
    /// The order matters: _config and the empty MeasurementNodeTypes list must exist before
    /// CreateTreeDescription runs, because the builders read the config and add to the list.
    /// </summary>
    public StructureDescriptionEasyClimate (IDatabase db) {
      _config = new Config (db);
      MeasurementNodeTypes = new List<NodeType> ();
      RootDescription = CreateTreeDescription ();
    }

    /// <summary>
    /// Assigned to the folder node's MaxAllowedNesting, so folders may contain folders up to this
    /// limit.
    /// </summary>
    private const int FolderMaxAllowedNesting = 9;
    /// <summary>
    /// Applied as MaxLength to every node description built here except the root node.
    /// </summary>
    private const int NodeMaxLength = 16;
    /// <summary>
    /// Passed to the StructureRoot constructor as the depth limit of the whole tree.
    /// </summary>
    private const int TreeMaxDepth = 15;

    /// <summary>
    /// Built from the database in the constructor and passed on to the measuring point, turbulence
    /// intensity and T835 parameter descriptions.
    /// </summary>
    private readonly Config _config;

    public bool AutomaticSave {
      get { return false; }
    }

    public bool AllowsToCopyProtocolsToDevice {
      get { return true; }
    }

    /// <summary>
    /// Filled by the tree builders in call order: T480, TurbulenceAverage, T480Mv, then T835.
    /// </summary>
    public List<NodeType> MeasurementNodeTypes { get; private set; }

    public StructureRoot RootDescription { get; set; }

    public Node RootNodeDescription { get; set; }
    public Node MeasurementNodeDescription { get; set; }

    /// <summary>
    /// Creates each shared node once and wires the top levels: root → measuring point, measure site
    /// and folder. Folders accept measure sites and folders. The 480 and 835 builders then extend
    /// these same objects.
    /// </summary>
    private StructureRoot CreateTreeDescription () {
      var measurementRootDescription = new StructureRoot (TreeMaxDepth, NodeType.ArchivePc);
      // The root node uses the root type that the StructureRoot was created with (ArchivePc); its
      // third argument is false, unlike every other node here.
      var rootNodeDescription = new Node (measurementRootDescription, measurementRootDescription.RootNodeType, false);
      ParameterDescriptionHelper.CreateStandardGroup (rootNodeDescription, AttributeGroupType.Main);


      // Both nodes are allowed straight under the root; the measuring point here is the default
      // kind, distinct from the site-based kind made in CreateTreeDescription480.
      var measureSiteNodeDescription = new Node (measurementRootDescription, NodeType.MeasureSite) {
        MaxLength = NodeMaxLength
      };
      var measuringPointNodeDescription = new Node (measurementRootDescription, NodeType.MeasuringPoint) {
        MaxLength = NodeMaxLength
      };
      rootNodeDescription.AddAllowedChild (measuringPointNodeDescription);
      rootNodeDescription.AddAllowedChild (measureSiteNodeDescription);

      var folderDescription = new Node (measurementRootDescription, NodeType.Folder) {
        MaxAllowedNesting = FolderMaxAllowedNesting,
        MaxLength = NodeMaxLength
      };
      ParameterDescription.Folder (folderDescription);
      // Allowing the folder as its own child is what makes folders nestable; MaxAllowedNesting
      // above bounds that recursion.
      folderDescription.AddAllowedChild (measureSiteNodeDescription);
      folderDescription.AddAllowedChild (folderDescription);
      rootNodeDescription.AddAllowedChild (folderDescription);

      // The report is never an allowed child; it is only registered as pasteable under the
      // site-based measuring point in CreateTreeDescription480.
      var reportNodeDescription = new Node (measurementRootDescription, NodeType.Report) {
        MaxLength = NodeMaxLength
      };
      ParameterDescription.Report (reportNodeDescription);
      // The default measuring point gets the config-dependent parameter set; the site-based one
      // receives the same call later.
      ParameterDescription.MeasuringPoint (_config, measuringPointNodeDescription);
      ParameterDescription.MeasureSite (measureSiteNodeDescription);

      // Both builders return the root they receive, so these reassignments keep the same
      // StructureRoot instance.
      measurementRootDescription = CreateTreeDescription480 (measurementRootDescription,
                                                             measureSiteNodeDescription,
                                                             measuringPointNodeDescription,
                                                             reportNodeDescription,
                                                             folderDescription);
      measurementRootDescription = CreateTreeDescription835 (measurementRootDescription,
                                                             rootNodeDescription,
                                                             folderDescription);
      return measurementRootDescription;
    }

    /// <summary>
    /// Adds the T480 family. A site-based measuring point goes under the measure site, and each
    /// program group is allowed under both the default and the site-based measuring point. For
    /// example, a T480 measurement can be reached as root → measuring point → program → T480, or as
    /// root → measure site → site-based measuring point → program → T480.
    /// </summary>
    private StructureRoot CreateTreeDescription480 (
      StructureRoot root,
      Node measureSiteNodeDescription,
      Node defaultMeasuringPointNodeDescription,
      Node reportNodeDescription,
      Node folderDescription) {
      // These types match the leaf nodes created below: T480 for programs and WBGT,
      // TurbulenceAverage under turbulence, T480Mv under Rlt.
      MeasurementNodeTypes.Add (NodeType.T480);
      MeasurementNodeTypes.Add (NodeType.TurbulenceAverage);
      MeasurementNodeTypes.Add (NodeType.T480Mv);

      var measuringPointNodeDescription = new Node (root, NodeType.MeasuringPointBasedOnSite) {
        MaxLength = NodeMaxLength
      };
      // Reports can be pasted into a site-based measuring point but are not listed as allowed
      // children.
      measuringPointNodeDescription.AddPasteableChild (reportNodeDescription);
      measureSiteNodeDescription.AddAllowedChild (measuringPointNodeDescription);

      ParameterDescription.MeasuringPoint (_config, measuringPointNodeDescription);
      // Created without MaxLength; CreateMeasurementAndParentFolder sets it and their parameters,
      // and must run before CreateWBGTMeasurementAndFolder, which reuses these same two objects.
      var measurementNodeDescription = new Node (root, NodeType.T480);
      var meanMeasurementNodeDescription = new Node (root, NodeType.T480Mean);

      CreateMeasurementAndParentFolder (root,
                                        measurementNodeDescription,
                                        meanMeasurementNodeDescription,
                                        defaultMeasuringPointNodeDescription,
                                        measuringPointNodeDescription,
                                        folderDescription);
      CreateTurbulenceIntensityMeasurementAndFolder (root,
                                                     defaultMeasuringPointNodeDescription,
                                                     measuringPointNodeDescription);
      CreateRltMeasurementAndFolder (root, defaultMeasuringPointNodeDescription, measuringPointNodeDescription);
      // WBGT groups hold the very same T480 and T480Mean nodes as program groups, so changes to
      // those nodes affect both parents.
      CreateWBGTMeasurementAndFolder (root,
                                      measurementNodeDescription,
                                      meanMeasurementNodeDescription,
                                      defaultMeasuringPointNodeDescription,
                                      measuringPointNodeDescription);
      CreatePMVMeasurementAndFolder (root, defaultMeasuringPointNodeDescription, measuringPointNodeDescription);
      CreateNetMeasurementAndFolder (root, defaultMeasuringPointNodeDescription, measuringPointNodeDescription);
      return root;
    }

    /// <summary>
    /// Adds T835 measurements, which are allowed only inside folders (at any folder nesting level),
    /// not under measuring points. rootNodeDescription is received but not read here.
    /// </summary>
    private StructureRoot CreateTreeDescription835 (StructureRoot root,
                                                    Node rootNodeDescription,
                                                    Node folderNodeDescription) {
      StructureRoot measurementRootDescription = root;
      MeasurementNodeTypes.Add (NodeType.T835);

      var measurementNodeDescription = new Node (measurementRootDescription, NodeType.T835) {
        MaxLength = NodeMaxLength
      };
      MeasurementParameterDescription.T835 (_config, measurementNodeDescription);
      // The folder node is shared, so every nested folder level accepts T835 measurements too.
      folderNodeDescription.AddAllowedChild (measurementNodeDescription);
      return measurementRootDescription;
    }

    /// <summary>
    /// Builds an Rlt group holding a measurement and a mean measurement, then allows the group
    /// under both measuring point kinds.
    /// </summary>
    private void CreateRltMeasurementAndFolder (StructureRoot rootDescription,
                                                Node defaultMeasuringPointNodeDescription,
                                                Node measuringPointNodeDescription) {
      // The Rlt measurement uses the T480Mv node type, the third entry added to
      // MeasurementNodeTypes.
      var rltMeasurementNodeDescription = new Node (rootDescription, NodeType.T480Mv) {
        MaxLength = NodeMaxLength
      };
      var rltMeanMeasurementNodeDescription = new Node (rootDescription, NodeType.RltMean) {
        MaxLength = NodeMaxLength
      };
      var rltNodeDescription = new Node (rootDescription, NodeType.Rlt) {
        MaxLength = NodeMaxLength
      };
      rltNodeDescription.AddAllowedChild (rltMeasurementNodeDescription);
      rltNodeDescription.AddAllowedChild (rltMeanMeasurementNodeDescription);
      ProgramParameterDescription.Rlt (rltNodeDescription);
      MeasurementParameterDescription.Rlt (rltMeasurementNodeDescription);
      MeasurementParameterDescription.Rlt (rltMeanMeasurementNodeDescription);
      defaultMeasuringPointNodeDescription.AddAllowedChild (rltNodeDescription);
      measuringPointNodeDescription.AddAllowedChild (rltNodeDescription);
    }

    /// <summary>
    /// Unlike the other group builders, this one creates only the group node; its children and
    /// their parameters come from CreateMeasurementAndParentFolder.
    /// </summary>
    private void CreateWBGTMeasurementAndFolder (StructureRoot rootDescription,
                                                 Node measurementNodeDescription,
                                                 Node meanMeasurementNodeDescription,
                                                 Node defaultMeasuringPointNodeDescription,
                                                 Node measuringPointNodeDescription) {
      var wbgtNodeDescription = new Node (rootDescription, NodeType.WBGT) {
        MaxLength = NodeMaxLength
      };
      wbgtNodeDescription.AddAllowedChild (measurementNodeDescription);
      wbgtNodeDescription.AddAllowedChild (meanMeasurementNodeDescription);
      ProgramParameterDescription.Wbgt (wbgtNodeDescription);
      defaultMeasuringPointNodeDescription.AddAllowedChild (wbgtNodeDescription);
      measuringPointNodeDescription.AddAllowedChild (wbgtNodeDescription);
    }

    /// <summary>
    /// Same pattern as Rlt: PMV group with measurement and mean children, each given PMV
    /// parameters, allowed under both measuring point kinds.
    /// </summary>
    private void CreatePMVMeasurementAndFolder (StructureRoot rootDescription,
                                                Node defaultMeasuringPointNodeDescription,
                                                Node measuringPointNodeDescription) {
      var pmvMeasurementNodeDescription = new Node (rootDescription, NodeType.PmvMeasurement) {
        MaxLength = NodeMaxLength
      };
      var pmvMeanMeasurementNodeDescription = new Node (rootDescription, NodeType.PmvMean) {
        MaxLength = NodeMaxLength
      };
      var pmvNodeDescription = new Node (rootDescription, NodeType.Pmv) {
        MaxLength = NodeMaxLength
      };
      pmvNodeDescription.AddAllowedChild (pmvMeanMeasurementNodeDescription);
      pmvNodeDescription.AddAllowedChild (pmvMeasurementNodeDescription);
      ProgramParameterDescription.Pmv (pmvNodeDescription);
      MeasurementParameterDescription.Pmv (pmvMeasurementNodeDescription);
      MeasurementParameterDescription.Pmv (pmvMeanMeasurementNodeDescription);
      defaultMeasuringPointNodeDescription.AddAllowedChild (pmvNodeDescription);
      measuringPointNodeDescription.AddAllowedChild (pmvNodeDescription);
    }

    /// <summary>
    /// Same pattern for the TRltDefault group, whose program and measurement parameters come from
    /// the Net descriptions.
    /// </summary>
    private void CreateNetMeasurementAndFolder (StructureRoot rootDescription,
                                                Node defaultMeasuringPointNodeDescription,
                                                Node measuringPointNodeDescription) {
      var defaultMeasurementNodeDescription = new Node (rootDescription, NodeType.TRltDefaultMeasurement) {
        MaxLength = NodeMaxLength
      };
      var defaultMeanMeasurementNodeDescription = new Node (rootDescription, NodeType.TRltDefaultMean) {
        MaxLength = NodeMaxLength
      };
      var tRltDefaultNodeDescription = new Node (rootDescription, NodeType.TRltDefault) {
        MaxLength = NodeMaxLength
      };
      tRltDefaultNodeDescription.AddAllowedChild (defaultMeasurementNodeDescription);
      tRltDefaultNodeDescription.AddAllowedChild (defaultMeanMeasurementNodeDescription);
      ProgramParameterDescription.Net (tRltDefaultNodeDescription);
      MeasurementParameterDescription.Net (defaultMeasurementNodeDescription);
      MeasurementParameterDescription.Net (defaultMeanMeasurementNodeDescription);
      defaultMeasuringPointNodeDescription.AddAllowedChild (tRltDefaultNodeDescription);
      measuringPointNodeDescription.AddAllowedChild (tRltDefaultNodeDescription);
    }

    /// <summary>
    /// Turbulence groups hold only one child type, the TurbulenceAverage node, whose parameters
    /// depend on the config.
    /// </summary>
    private void CreateTurbulenceIntensityMeasurementAndFolder (StructureRoot rootDescription,
                                                                Node defaultMeasuringPointNodeDescription,
                                                                Node measuringPointNodeDescription) {
      var turbulenceNodeDescription = new Node (rootDescription, NodeType.Turbulence) {
        MaxLength = NodeMaxLength
      };
      var turbulenceIntensityNodeDescription = new Node (rootDescription, NodeType.TurbulenceAverage) {
        MaxLength = NodeMaxLength
      };
      turbulenceNodeDescription.AddAllowedChild (turbulenceIntensityNodeDescription);
      MeasurementParameterDescription.TurbulenceIntensity (_config, turbulenceIntensityNodeDescription);
      defaultMeasuringPointNodeDescription.AddAllowedChild (turbulenceNodeDescription);
      ProgramParameterDescription.Turbulence (turbulenceNodeDescription);
      measuringPointNodeDescription.AddAllowedChild (turbulenceNodeDescription);
    }

    /// <summary>
    /// Creates the program group for T480 measurements, sets the shared measurement nodes' limits
    /// and parameters, and also lets folders hold T480 measurements directly.
    /// </summary>
    private void CreateMeasurementAndParentFolder (StructureRoot rootDescription,
                                                   Node measurementNodeDescription,
                                                   Node meanMeasurementNodeDescription,
                                                   Node defaultMeasuringPointNodeDescription,
                                                   Node measuringPointNodeDescription,
                                                   Node folderDescription) {
      var programNodeDescription = new Node (rootDescription, NodeType.Program);

      // These two nodes were created without an initializer in CreateTreeDescription480, so their
      // MaxLength is set here.
      measurementNodeDescription.MaxLength = NodeMaxLength;
      meanMeasurementNodeDescription.MaxLength = NodeMaxLength;
      programNodeDescription.MaxLength = NodeMaxLength;
      programNodeDescription.AddAllowedChild (measurementNodeDescription);
      programNodeDescription.AddAllowedChild (meanMeasurementNodeDescription);
      defaultMeasuringPointNodeDescription.AddAllowedChild (programNodeDescription);
      measuringPointNodeDescription.AddAllowedChild (programNodeDescription);
      ProgramParameterDescription.MeasuringProgram (programNodeDescription);
      MeasurementParameterDescription.T480 (measurementNodeDescription);
      MeasurementParameterDescription.T480 (meanMeasurementNodeDescription);
      // Adding them to the shared folder node makes T480 and T480Mean measurements placeable in
      // folders at every nesting level, next to T835.
      folderDescription.AddAllowedChild (measurementNodeDescription);
      folderDescription.AddAllowedChild (meanMeasurementNodeDescription);
    }
  }
}
