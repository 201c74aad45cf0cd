using System.Collections.Generic;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Search;

namespace Obbera.Framework.Archive.BL.Search
{
	public class ExtendedSearchQuery : IExtendedSearchQuery
	{
		#region Fields

		Dictionary<IArchiveNodeDescription, INodeFilter> m_filters;
		IArchiveNodeDescription m_resultDescription;

		#endregion

		#region Constructor

		public ExtendedSearchQuery(IArchiveTreeDescription treeDescription)
		{
			m_filters = new Dictionary<IArchiveNodeDescription, INodeFilter>();
		}
		#endregion

		public IArchiveNodeDescription ResultDescription
		{
			get
			{
				return m_resultDescription;
			}
			set
			{
				m_resultDescription = value;
			}
		}

		public INodeFilter GetFilter( IArchiveNodeDescription nodeDescription)
		{
			return m_filters[nodeDescription];
		}

		public void SetFilter(IArchiveNodeDescription nodeDescription, INodeFilter filter)
		{
			m_filters[nodeDescription] = filter;
		}

		#region ISearchQuery Members

		public List<IArchiveNode> Execute(IArchiveTree tree)
		{
			//init match list
			IMatchingResult result = InitSearchResult();

			//loop through archive to filter out node instances
			//don't filter out root node
			foreach (IArchiveNode child in tree.RootNode.Children)
			{
				//copy match list and call recursive search method (See below)
				Search(child, result.GetCopy());
			}

			return result.ResultList;
		}

		#endregion
		/// <summary>
		/// Creates a MatchList object and initializes the match states based on the filters
		/// that were set for this query
		/// </summary>
		IMatchingResult InitSearchResult()
		{
			IMatchingResult list = new MatchingResult();
			foreach(IArchiveNodeDescription nodeDescription in m_filters.Keys)
			{
				list.SetMatch(nodeDescription, false);
			}
			return list;
		}

		/// <summary>
		/// Recursive algorithm that loops through the whole archive tree, while an individual tree branch represents a 
		/// specific filter tree instance.
		/// Example search expression:
		/// 
		///  Zone1("North")/MachineTowerM1/*ParameterGroup1[DateTimeParameter < 19900101 00:00:00]/MachineTowerM2/*ParameterGroup2[StringParameter1 == "Hallo"]
		///  
		/// 1. Archive zones always match as there are no filters set for archive zones specific zone names!
		/// 2. Machine tower M1 always matches, because there is filter set for machine tower M1 
		/// 3. For machine tower M1, ParameterGroup1 matches only, if it fulfills the filter conditions.
		///		This requirement has to be met until a ParameterGroup2 can be found besides ParameterGroup2 in a
		///		machine tower M2.
		///		This means: The filter states which represent the search expression can only be checked, if
		///		the search expression is complete. As soon as the desired machine tower M2 node with the corresponding
		///		ParameterGroup2 is found, all match states can be analyzed.
		///		
		///	As a result it has to be ensured that the individual tree branches can be handled in a way that separated 
		///	branches do not influence each other. This is the task of the copy method of the search states. For 
		///	each tree branch a new state instance is created. If a ParameterGroup1 node does not fulfill the filter
		///	conditions the branch ends in this node and the search state object becomes garbage collected because nobody
		///	is referring to this instance.
		///	Otherwise the searching continues and after the desired machine tower M2 node with the corresponding
		///	ParameterGroup2 is found, all match states can be analyzed.
		/// </summary>
		/// <param name="node">The current node instance in archive tree which is checked whether it matches the search requirements</param>
		/// <param name="searchResult">The list which contains all needed memory for matching lines and the resulting node list</param>
		void Search(IArchiveNode node , IMatchingResult searchResult)
		{
			if(m_filters.ContainsKey(node.Description))
			{
				INodeFilter nodeFilter = m_filters[node.Description];
				SetMatchResult(node, nodeFilter, searchResult);
			}
			if(node.Description == m_resultDescription	&& searchResult.IsAllFiltersMatch)
			{
				searchResult.ResultList.Add(node);
			}
			foreach(IArchiveNode child in node.Children)
			{
				Search(child, searchResult.GetCopy());
			}
		}

		/// <summary>
		/// Evaluates the match with the corresponding node filter and sets matching result to node instances
		/// </summary>
		/// <param name="node">Node instance of arhive</param>
		/// <param name="filter">Node filter to check node for matcing requirements</param>
		/// <param name="searchResult">Object to save search results in</param>
		void SetMatchResult(IArchiveNode node, INodeFilter filter, IMatchingResult searchResult)
		{
			if(NodeMatches(node, filter)) //if node matches filter
			{
				searchResult.SetMatch(node.Description , true);
			}
		}

		/// <summary>
		/// Checks if a NodeFilter matches to a node. Deleted nodes never match.
		/// </summary>
		/// <param name="node">Archive or modification node that should be checked if the filter matches</param>
		/// <param name="nodeFilter">Filter to check the node against</param>
		/// <returns>True or false</returns>
		bool NodeMatches(IArchiveNode node, INodeFilter nodeFilter)
		{
            bool bNodeMatches = node.ModificationState != Modification.Deleted;

			if (bNodeMatches) //Check the node name only, if the node is not deleted
			{
				bNodeMatches = nodeFilter.Name.IsMatch(node.Name);
			}
			
			//Checks each parameter group instance of the archive node, if it matches to the corresponding 
			//parameter group filter(there is always just one parameter group filter for every parameter group instance of a 
			//parameter archive node)
			IEnumerator<IParameterGroup> paramGroupEnum = node.ParameterGroups.GetEnumerator();
			while (bNodeMatches && paramGroupEnum.MoveNext()) //while all parameters match and more parameters exist
			{
				IParameterGroup paramGroup = paramGroupEnum.Current;
				bNodeMatches = GroupMatches(paramGroup, nodeFilter.GetParameterGroup(paramGroup.Description));
			}
			return bNodeMatches;
		}

		/// <summary>
		/// Checks if a parameter group filter matches a parameter group
		/// </summary>
		/// <param name="group">Parameter Group (e.g. an instance of ParameterGroup1 [is <group>1] ) which get checked</param>
		/// <param name="groupFilter">Buffer of filters for parameters in a parameter group instance</param>
		/// <returns>True/False depends on whether filters match or not</returns>
		bool GroupMatches(IParameterGroup group, IParameterGroupFilter groupFilter)
		{

			return  BoolParametersMatch(group, groupFilter) &&
					DateTimeParametersMatch(group, groupFilter) &&
					EnumParametersMatch(group, groupFilter) &&
					FloatParametersMatch(group, groupFilter) &&
					IntParametersMatch(group, groupFilter) &&
					LongParametersMatch(group, groupFilter) &&
					StringParametersMatch(group, groupFilter) &&
					StringListParametersMatch(group, groupFilter) &&
					UlongParametersMatch(group, groupFilter);

		}

		#region Check parameter value filters (description <-> filter)
		bool BoolParametersMatch(IParameterGroup group, IParameterGroupFilter groupFilter)
		{
			
			IBoolParameter parameter;
			IBoolFilter filter;

			bool bParametersMatch = true;
			foreach (IBoolParameter parameterInstance
				in group.BoolParameters)
			{
				parameter = parameterInstance;
				filter = groupFilter.GetFilter(parameter.Description);
				if (!filter.IsMatch(parameter.Value))
				{
					bParametersMatch = false;
				}
			}
			return bParametersMatch;
		}

		bool DateTimeParametersMatch(IParameterGroup group, IParameterGroupFilter groupFilter)
		{
			IDateTimeParameter parameter;
			IDateTimeFilter filter;

			bool bParametersMatch = true;
			foreach (IDateTimeParameter parameterInstance
				in group.DateTimeParameters)
			{
				parameter = parameterInstance;
				filter = groupFilter.GetFilter(parameter.Description);
				if (!filter.IsMatch(parameter.Value))
				{
					bParametersMatch = false;
				}
			}
			return bParametersMatch;
		}

		bool EnumParametersMatch(IParameterGroup group, IParameterGroupFilter groupFilter)
		{
			IEnumParameter parameter;
			IEnumFilter filter;

			bool bParametersMatch = true;
			foreach (IEnumParameter parameterInstance
				in group.EnumParameters)
			{
				parameter = parameterInstance;
				filter = groupFilter.GetFilter(parameter.Description);
				if (!filter.IsMatch(parameter.Value))
				{
					bParametersMatch = false;
				}
			}
			return bParametersMatch;
		}

		bool FloatParametersMatch(IParameterGroup group, IParameterGroupFilter groupFilter)
		{
			IFloatParameter parameter;
			IFloatFilter filter;

			bool bParametersMatch = true;
			foreach (IFloatParameter parameterInstance
				in group.FloatParameters)
			{
				parameter = parameterInstance;
				filter = groupFilter.GetFilter(parameter.Description);
				if (!filter.IsMatch(parameter.Value))
				{
					bParametersMatch = false;
				}
			}
			return bParametersMatch;
		}

		bool IntParametersMatch(IParameterGroup group, IParameterGroupFilter groupFilter)
		{
			IIntParameter parameter;
			IIntFilter filter;

			bool bParametersMatch = true;
			foreach (IIntParameter parameterInstance
				in group.IntParameters)
			{
				parameter = parameterInstance;
				filter = groupFilter.GetFilter(parameter.Description);

				if (!parameter.Value.HasValue)
				{
					// an unset value matches only a filter without a condition (do-not-care)
					if (!filter.IsDoNotCare)
					{
						bParametersMatch = false;
					}
				}
				else if (!filter.IsMatch(parameter.Value.Value))
				{
					bParametersMatch = false;
				}
			}
			return bParametersMatch;
		}

		bool LongParametersMatch(IParameterGroup group, IParameterGroupFilter groupFilter)
		{
			ILongParameter parameter;
			ILongFilter filter;

			bool bParametersMatch = true;
			foreach (ILongParameter parameterInstance
				in group.LongParameters)
			{
				parameter = parameterInstance;
				filter = groupFilter.GetFilter(parameter.Description);
				if (!filter.IsMatch(parameter.Value))
				{
					bParametersMatch = false;
				}
			}
			return bParametersMatch;
		}

		bool StringParametersMatch(IParameterGroup group, IParameterGroupFilter groupFilter)
		{
			IStringParameter parameter;
			IStringFilter filter;

			bool bParametersMatch = true;
			foreach (IStringParameter parameterInstance
				in group.StringParameters)
			{
				parameter = parameterInstance;
				filter = groupFilter.GetFilter(parameter.Description);
				if (!filter.IsMatch(parameter.Value))
				{
					bParametersMatch = false;
				}
			}
			return bParametersMatch;
		}

		bool StringListParametersMatch(IParameterGroup group, IParameterGroupFilter groupFilter)
		{
			IStringListParameter parameter;
			IStringListFilter filter;

			bool bParametersMatch = true;
			foreach (IStringListParameter parameterInstance
				in group.StringListParameters)
			{
				parameter = parameterInstance;
				filter = groupFilter.GetFilter(parameter.Description);
				if (!filter.IsMatch(parameter.Value))
				{
					bParametersMatch = false;
				}
			}
			return bParametersMatch;
		}

		bool UlongParametersMatch(IParameterGroup group, IParameterGroupFilter groupFilter)
		{
			IUlongParameter parameter;
			IUlongFilter filter;

			bool bParametersMatch = true;
			foreach (IUlongParameter parameterInstance
				in group.UlongParameters)
			{
				parameter = parameterInstance;
				filter = groupFilter.GetFilter(parameter.Description);
				if (!filter.IsMatch(parameter.Value))
				{
					bParametersMatch = false;
				}
			}
			return bParametersMatch;
		}
		#endregion

	}

	class MatchingResult : IMatchingResult
	{
		#region Members

		Dictionary<IArchiveNodeDescription, bool> m_matchList; // description as key because we need to identify the current match state
		List<IArchiveNode> m_resultList;

		#endregion

		public MatchingResult()
		{
			m_resultList = new List<IArchiveNode>();
			m_matchList = new Dictionary<IArchiveNodeDescription, bool>();
		}

		private MatchingResult(MatchingResult original)
		{
			m_resultList = original.ResultList;
			m_matchList = new Dictionary<IArchiveNodeDescription, bool>();

			foreach (IArchiveNodeDescription nodeDescription in original.m_matchList.Keys)
			{
				m_matchList[nodeDescription] = original.m_matchList[nodeDescription];
			}
		}


		public void SetMatch(IArchiveNodeDescription nodeDescription, bool bMatch)
		{
			m_matchList[nodeDescription] = bMatch;
		}

		public bool IsAllFiltersMatch
		{
			get
			{
				bool bAllMatchesTrue = true;
				foreach (bool matchState in m_matchList.Values)
				{
					if(!matchState)
					{
						bAllMatchesTrue = false;
					}
				}
				return bAllMatchesTrue;

			}
		}

		public List<IArchiveNode> ResultList
		{
			get
			{
				return m_resultList;
			}
		}

		public IMatchingResult GetCopy()
		{
			return new MatchingResult(this);
		}
	}
}
