/*
 * Gathers all filters for one archive node: a name filter plus one ParameterGroupFilter for each
 * parameter group in the node description. These are built once in the constructor and keyed by
 * group description. The case-sensitivity flag is handed to the name filter and to every group
 * filter. The typed GetFilter overloads find a parameter's filter by asking each group whether it
 * holds that parameter description. The node counts as do-not-care only when its name filter and
 * all of its group filters do.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.DA.Interfaces.Search;
using Obbera.Framework.Archive.DA.Search;
namespace Obbera.Framework.Archive.BL.Search {
	public class NodeFilter : INodeFilter {
		/// <summary>
		/// Keyed by the group description objects from the node description, compared with the
		/// equality of their type.
		/// </summary>
		private Dictionary<IParameterGroupDescription, IParameterGroupFilter> m_parameterGroups;
		private IArchiveNodeDescription m_description;
		private INodeNameFilter m_name;
		private INodeFilterData m_data;
		public NodeFilter(IArchiveNodeDescription description, bool bCaseSensitive) {
			m_description = description;
			m_data = new NodeFilterData();
			m_name = new NodeNameFilter(bCaseSensitive);
			m_parameterGroups = new Dictionary<IParameterGroupDescription, IParameterGroupFilter>();
			// Dictionary.Add throws on a repeated group description, so a node description that
			// lists the same group twice fails here.
			foreach (IParameterGroupDescription group in description.ParameterGroups) {
				m_parameterGroups.Add(group, new ParameterGroupFilter(group, bCaseSensitive));
			}
		}
		public IArchiveNodeDescription Description
		{
			get { return m_description; }
		}
		public string DescriptionName
		{
			get { return m_description.Name; }
		}
		public INodeNameFilter Name
		{
			get { return m_name; }
		}
		public bool IsDoNotCare
		{
			get {
                if (m_name.IsDoNotCare)
                {
                    // All returns true on an empty collection. So a node with no parameter groups
                    // and an empty name search counts as do-not-care.
                    return m_parameterGroups.Values.All((group) =>
                    {
                        return group.IsDoNotCare;
                    });
                }
                return false;
			}
		}
		public bool HasParameters
		{
			get { return m_description.HasParameters; }
		}
		public IEnumerable<IParameterGroupFilter> ParameterGroups
		{
			// Returns the dictionary's live value collection. Its order is whatever the dictionary
			// yields, which Dictionary does not promise.
			get { return m_parameterGroups.Values; }
		}
		public IParameterGroupFilter GetParameterGroup( IParameterGroupDescription description )
		{
			// The indexer throws KeyNotFoundException for a group description that is not one of
			// this node's groups.
			return m_parameterGroups[description];
		}
		public IBoolFilter GetFilter(IBoolParameterDescription description)
		{
			// Single throws when no group holds the description, or when more than one does. The
			// parameter must therefore belong to exactly one of this node's groups. The other
			// overloads below follow the same rule.
			var parameterGroup = (from filterGroup in m_parameterGroups.Values
									 where filterGroup.ContainsFilter(description)
									 select filterGroup.GetFilter(description)).Single();
			return parameterGroup;
		}
		public IDateTimeFilter GetFilter(IDateTimeParameterDescription description)
		{
			var parameterGroup = (from filterGroup in m_parameterGroups.Values
									 where filterGroup.ContainsFilter(description)
									 select filterGroup.GetFilter(description)).Single();
			return parameterGroup;
		}
		public IEnumFilter GetFilter(IEnumParameterDescription description)
		{
			var parameterGroup = (from filterGroup in m_parameterGroups.Values
									 where filterGroup.ContainsFilter(description)
									 select filterGroup.GetFilter(description)).Single();
			return parameterGroup;
		}
		public IFloatFilter GetFilter(IFloatParameterDescription description)
		{
			var parameterGroup = (from filterGroup in m_parameterGroups.Values
									 where filterGroup.ContainsFilter(description)
									 select filterGroup.GetFilter(description)).Single();
			return parameterGroup;
		}
		public IIntFilter GetFilter(IIntParameterDescription description)
		{
			var parameterGroup = (from filterGroup in m_parameterGroups.Values
									 where filterGroup.ContainsFilter(description)
									 select filterGroup.GetFilter(description)).Single();
			return parameterGroup;
		}
		public ILongFilter GetFilter(ILongParameterDescription description)
		{
			var parameterGroup = (from filterGroup in m_parameterGroups.Values
									 where filterGroup.ContainsFilter(description)
									 select filterGroup.GetFilter(description)).Single();
			return parameterGroup;
		}
		public IStringFilter GetFilter(IStringParameterDescription description)
		{
			var parameterGroup = (from filterGroup in m_parameterGroups.Values
									 where filterGroup.ContainsFilter(description)
									 select filterGroup.GetFilter(description)).Single();
			return parameterGroup;
		}
		public IUlongFilter GetFilter(IUlongParameterDescription description)
		{
			var parameterGroup = (from filterGroup in m_parameterGroups.Values
									 where filterGroup.ContainsFilter(description)
									 select filterGroup.GetFilter(description)).Single();
			return parameterGroup;
		}
	}
}
