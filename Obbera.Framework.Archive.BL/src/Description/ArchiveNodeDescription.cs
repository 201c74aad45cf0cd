/*
 * Describes one kind of archive node: its naming rules, supported operations, parameter groups,
 * allowed child kinds, converters, validators and custom commands. Scalar settings live in a
 * DA-level data object built in the constructor. Parameter groups and allowed children are added
 * both to this object's lists and to that data object, so the two stay in step. The
 * allowed-children lists form a graph between descriptions, which IsAncestorOf and
 * AddAncestorNodes walk depth-first with a visited set so that cycles end. At most one converter
 * is kept per source description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Obbera.Framework.Archive.BL;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Validators;
using Obbera.Framework.Archive.BL.Validators;

using Obbera.Framework.Archive.DA.Description;
using Obbera.Framework.Archive.DA.Interfaces.Description;


namespace Obbera.Framework.Archive.BL.Description
{

  /// <summary>
  /// See <see cref="IArchiveNodeDescription"/>
  /// </summary>
  internal class ArchiveNodeDescription :
    IArchiveNodeDescription
  {
    private ISortMode m_sortNode;
    private IArchiveNodeImageSet m_imageSet;

    private List<IParameterGroupDescription> m_parameterGroups;
    private List<IArchiveNodeDescription> m_allowedChildren;
    private List<IArchiveNodeConverter> m_converters;
    private List<ICustomNodeCommandDescription> m_customCommands;
    private List<IArchiveNodeValidator> m_validators;

    /// <summary>
    /// Held only by this object and not passed to the data object.
    /// </summary>
    private char[] m_invalidNameChars;

    private IArchiveNodeDescriptionData m_data;

    /// <summary>
    /// Next id handed out by CreateParameterGroup; it starts at zero, so groups get ids 0, 1, 2 in
    /// creation order, whatever their order values are.
    /// </summary>
    private int m_iNextParameterGroupId;


    public ArchiveNodeDescription(int iId, string strName, string strNodeDefaultName, int iMaxLengthName, IArchiveNodeImageSet imageSet, int iMaxChildren, bool bCanBeAdded, bool bCanBeCut, bool bCanBeCopied, bool bCanBeRemoved, bool bUsedInSearch, int iMaxNesting, ISortMode sortMode, char[] invalidNameChars)
    {
      m_imageSet = imageSet;
      m_sortNode = sortMode;

      m_parameterGroups = new List<IParameterGroupDescription>();
      m_allowedChildren = new List<IArchiveNodeDescription>();
      m_converters = new List<IArchiveNodeConverter>();
      m_customCommands = new List<ICustomNodeCommandDescription>();

      m_invalidNameChars = invalidNameChars;

      // Only the scalar settings go into the data object; image set, sort mode and invalid
      // characters stay in this object.
      m_data = new ArchiveNodeDescriptionData(iId, strName, strNodeDefaultName, iMaxLengthName, iMaxChildren, bCanBeAdded, bCanBeCut, bCanBeCopied, bCanBeRemoved, bUsedInSearch, iMaxNesting);

      // Every description starts with a UniqueChildNamesValidator, so Validators is never empty,
      // and validators added later come after it.
      m_validators = new List<IArchiveNodeValidator>();
      m_validators.Add(new UniqueChildNamesValidator());

    }

        #region IArchiveNodeDescription Members

    /// <summary>
    /// See <see cref="IArchiveNodeDescription.Id"/>
    /// </summary>
    public int Id
    {
      get
      {
        return m_data.Id;
      }
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.Name"/>
    /// </summary>
    public string Name
    {
      get
      {
        return m_data.Name;
      }
    }


    public string NodeDefaultName
    {
      get
      {
        return m_data.NodeDefaultName;
      }
    }
        

    /// <summary>
    /// See <see cref="IArchiveNodeDescription.MaxLengthName"/>
    /// </summary>
    public int MaxLengthName
    {
      get
      {
        return m_data.MaxLengthName;
      }
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.InvalidNameChars"/>
    /// </summary>
    public char[] InvalidNameChars
    {
      get
      {
        return m_invalidNameChars;
      }
    }

        
    /// <summary>
    /// See <see cref="IArchiveNodeDescription.ImageSet"/>
    /// </summary>
    public IArchiveNodeImageSet ImageSet
    {
      get
      {
        return m_imageSet;
      }
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.MaxChildren"/>
    /// </summary>
    public int MaxChildren
    {
      get
      {
        return m_data.MaxChildren;
      }
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.SortMode"/>
    /// </summary>
    public ISortMode SortMode
    {
      get
      {
        return m_sortNode;
      }
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.IsAddSupported"/>
    /// </summary>
    public bool IsAddSupported
    {
      get
      {
        return m_data.IsAddSupported;
      }
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.IsCutSupported"/>
    /// </summary>
    public bool IsCutSupported
    {
      get
      {
        return m_data.IsCutSupported;
      }
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.IsCopySupported"/>
    /// </summary>
    public bool IsCopySupported
    {
      get
      {
        return m_data.IsCopySupported;
      }
    }

    /// <summary>
    /// See <see cref="IArchiveNodeDescription.IsRemoveSupported"/>
    /// </summary>
    public bool IsRemoveSupported
    {
      get
      {
        return m_data.IsRemoveSupported;
      }
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.IsUsedInSearch"/>
    /// </summary>
    public bool IsUsedInSearch
    {
      get
      {
        return m_data.IsUsedInSearch;
      }
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.MaxNesting"/>
    /// </summary>
    public int MaxNesting
    {
      get
      {
        return m_data.MaxNesting;
      }
    }

    /// <summary>
    /// See <see cref="IArchiveNodeDescription.HasParameters"/>
    /// </summary>
    public bool HasParameters
    {
      get
      {
        // True as soon as any group reports parameters; false when no groups exist.
        return m_parameterGroups.Any(g => g.HasParameters);
      }
    }


        #region Parameter groups
    /// <summary>
    /// See <see cref="IArchiveNodeDescription.CreateParameterGroup"/>
    /// </summary>
    public IParameterGroupDescription CreateParameterGroup(int iOrder, string strName)
    {
      // Order values must be unique within one description; ids come from the counter, so they are
      // unique separately from this check.
      if (OrderIdExists(iOrder))
        throw new ArgumentException("A group description with the order ID " + iOrder.ToString() + " already exists in this archive node description.", "iOrder");

      // The post-increment hands out the current counter value and then advances it. The group's
      // data is also added to the node data so that both hold the same groups.
      IParameterGroupDescription newParamGroup = new ParameterGroupDescription(m_iNextParameterGroupId++, iOrder, strName);
      m_parameterGroups.Add(newParamGroup);
      m_data.Add(newParamGroup.Data);

      return newParamGroup;
    }


    bool OrderIdExists(int iOrder)
    {
      return m_parameterGroups.Where(parameterGroup => parameterGroup.Order == iOrder).Count() > 0;
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.ParameterGroups"/>
    /// </summary>
    public IEnumerable<IParameterGroupDescription> ParameterGroups
    {
      get
      {
        return m_parameterGroups;
      }
    }


    public IParameterGroupDescription GetParameterGroup(int iId)
    {
      // Single throws InvalidOperationException when no group has this id; groups made through
      // CreateParameterGroup never share an id.
      return m_parameterGroups.Where(parameterGroup => parameterGroup.Id == iId).Single();
    }

        #endregion

    /// <summary>
    /// See <see cref="IArchiveNodeDescription.Add(IArchiveNodeConverter)"/>
    /// </summary>
    public void Add(IArchiveNodeConverter archiveNodeConverter)
    {
      // Source descriptions are compared by reference; rejecting duplicates keeps
      // GetConverterFrom's Single lookup to at most one match.
      if (HasConverterFrom(archiveNodeConverter.SourceDescription))
        throw new ArgumentException("Duplicate converter for one source description (" + archiveNodeConverter.SourceDescription.Name +
          "). Only one converter per source description may be added to each ArchiveNodeDescription.");

      m_converters.Add(archiveNodeConverter);
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.Add(IArchiveNodeValidator)"/>
    /// </summary>
    public void Add(IArchiveNodeValidator validator)
    {
      // Appended after the built-in unique-name validator, with no duplicate check.
      m_validators.Add(validator);
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.Add(ICustomNodeCommandDescription)"/>
    /// </summary>
    public void Add(ICustomNodeCommandDescription customCommand)
    {
      m_customCommands.Add(customCommand);
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.AddAllowedChild"/>
    /// </summary>
    public void AddAllowedChild(IArchiveNodeDescription allowedChild)
    {
      // Registers the child both here, for the graph walks, and in the data object through its
      // Data.
      m_allowedChildren.Add(allowedChild);
      m_data.AddAllowedChild(allowedChild.Data);
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.GetConverterFrom"/>
    /// </summary>
    public IArchiveNodeConverter GetConverterFrom(IArchiveNodeDescription source)
    {
      // Throws InvalidOperationException when no converter has this source, so callers check
      // HasConverterFrom first.
      return m_converters.Where(converter => converter.SourceDescription == source).Single();
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.HasConverterFrom"/>
    /// </summary>
    public bool HasConverterFrom(IArchiveNodeDescription source)
    {
      return m_converters.Where(converter => converter.SourceDescription == source).Count() > 0;
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.GetAllowedChildThatHasConverterFrom"/>
    /// </summary>
    public IArchiveNodeDescription GetAllowedChildThatHasConverterFrom(IArchiveNodeDescription toBeConverted)
    {
      // Scans every direct allowed child without stopping early, so when several match, the last
      // in insertion order is returned; null when none match.
      IArchiveNodeDescription holdingDescription = null;

      foreach (IArchiveNodeDescription allowedChildDescription in m_allowedChildren)
      {
        if (allowedChildDescription.HasConverterFrom(toBeConverted))
        {
          holdingDescription = allowedChildDescription;
        }
      }
      return holdingDescription;
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.Validators"/>
    /// </summary>
    public IEnumerable<IArchiveNodeValidator> Validators
    {
      get
      {
        return m_validators;
      }
    }


    /// <summary>
    /// See <see cref="IArchiveNodeDescription.CustomCommands"/>
    /// </summary>
    public IEnumerable<ICustomNodeCommandDescription> CustomCommands
    {
      get
      {
        return m_customCommands; 
      }
    }

    /// <summary>
    /// See <see cref="IArchiveNodeDescription.AllowedChildren"/>
    /// </summary>
    public IEnumerable<IArchiveNodeDescription> AllowedChildren
    {
      get
      {
        return m_allowedChildren;
      }
    }

    /// <summary>
    /// See <see cref="IArchiveNodeDescription.HasData"/>
    /// </summary>
    public bool HasData(IArchiveNodeDescriptionData toCheck)
    {
      // Descriptions are matched to data by name alone; ids and other settings are not compared.
      return m_data.Name == toCheck.Name;
    }

    /// <summary>
    /// See <see cref="IArchiveNodeDescription.Data"/>
    /// </summary>
    public IArchiveNodeDescriptionData Data
    {
      get 
      {
        return m_data;
      }
    }

        /// <summary>
        /// See <see cref="IArchiveNodeDescription.IsMeasurement"/>
        /// </summary>
        public bool IsMeasurement
        {
          get
          {
            // A description with no allowed children counts as a measurement.
            return m_allowedChildren.Count == 0;
          }
        }

    /// <summary>
    /// See <see cref="IArchiveNodeDescription.AddAncestorNodes"/>
    /// </summary>
    public void AddAncestorNodes(IArchiveNodeDescription descendant, List<IArchiveNodeDescription> ancestors)
    {
      // Depth-first walk over every description reachable from this one, this one included; the
      // visited set means each is handled once even when children are shared or the graph has
      // cycles.
      HashSet<IArchiveNodeDescription> visited = new HashSet<IArchiveNodeDescription>();
      Stack<IArchiveNodeDescription> pending = new Stack<IArchiveNodeDescription>();
      pending.Push(this);

      while (pending.Count > 0)
      {
        IArchiveNodeDescription current = pending.Pop();
        if (visited.Add(current))
        {
          // Adds each reachable description that can contain the descendant at some depth,
          // skipping any already in the caller's list, so repeated calls add to the list without
          // duplicates.
          if (!ancestors.Contains(current) &&
            current.IsAncestorOf(descendant))
          {
            ancestors.Add(current);
          }

          // Children are pushed in reverse so the stack pops them in declared order. Example:
          // children [B, C] push C, then B, so B is visited first.
          foreach (IArchiveNodeDescription archiveDescription in current.AllowedChildren.Reverse())
          {
            pending.Push(archiveDescription);
          }
        }
      }
    }

    /// <summary>
    /// See <see cref="IArchiveNodeDescription.IsAncestorOf"/>
    /// </summary>
    public bool IsAncestorOf(IArchiveNodeDescription descendant)
    {
      // Direct children are checked first; the walk below runs only when that check fails.
      bool bIsAncestor = m_allowedChildren.Contains(descendant);
      HashSet<IArchiveNodeDescription> visited = new HashSet<IArchiveNodeDescription>();
      // Marking this one as visited stops the walk from expanding the start again when a cycle
      // leads back to it.
      visited.Add(this);
      Stack<IArchiveNodeDescription> pending = new Stack<IArchiveNodeDescription>(m_allowedChildren);

      // Stops at the first description whose allowed children contain the descendant. Example: A
      // allows B and B allows C; A.IsAncestorOf(C) does not find C in A's list, pops B, finds C
      // among B's children and returns true.
      while (!bIsAncestor && pending.Count > 0)
      {
        IArchiveNodeDescription current = pending.Pop();
        if (visited.Add(current))
        {
          bIsAncestor = current.AllowedChildren.Contains(descendant);
          foreach (IArchiveNodeDescription child in current.AllowedChildren)
          {
            pending.Push(child);
          }
        }
      }

      return bIsAncestor;
    }

    #endregion

        /// <summary>
        /// Uses the configured default node name as a resource key when there is one; otherwise it
        /// localizes the description name and passes that as the argument to the shared
        /// new-node-name resource string.
        /// </summary>
        public string GetNewNodeName(ILocalizationDispatcher localizationDispatcher)
        {
            string newNodeName = null;
            if (m_data.NodeDefaultName != null)
            {
                newNodeName = localizationDispatcher.GetString(m_data.NodeDefaultName);
            }
            else
            {
                newNodeName = localizationDispatcher.GetString(m_data.Name);
                newNodeName = localizationDispatcher.GetString("FW.ARCHIVE.Default.NewArchiveNodeName", newNodeName);
            }

            return newNodeName;
        }

  }
}
