/*
 * Finds the nodes of an archive tree whose name or visible parameter values contain a fixed
 * substring. Execute walks the tree depth-first from the root and adds each node before its
 * children, so results come in pre-order. The name is checked first, then the parameter groups.
 * String parameters are always searched, while integer and floating values are searched only with
 * bDigitSearch, and date-time values only with bDateTimeSearch. Each check stops at the first hit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;

namespace Obbera.Framework.Archive.BL.Search
{
	public class SimpleStringSearchQuery : ISearchQuery
	{
		private string m_strSearchExpression;
		private bool m_bDigitSearch;
		private bool m_bDateTimeSearch;
		private bool m_bCaseSensitiv;

		public SimpleStringSearchQuery(string strSearchExpression, bool bCaseSensitiv = true, bool bDigitSearch = false, bool bDateTimeSearch = false)
		{
			m_strSearchExpression = strSearchExpression;
			m_bCaseSensitiv = bCaseSensitiv;
			m_bDigitSearch = bDigitSearch;
			m_bDateTimeSearch = bDateTimeSearch;
		}

		#region ISearchQuery Members

		public List<IArchiveNode> Execute(IArchiveTree tree)
		{
			List<IArchiveNode> resultList = new List<IArchiveNode>();

			// The root itself is tested too, and a deleted root yields an empty list.
			AddResults(tree.RootNode, resultList);

			return resultList;
		}

		private void AddResults(IArchiveNode node, List<IArchiveNode> resultList)
		{
			// A deleted node ends the walk here, so its whole subtree is left out, even children
			// that are not deleted.
			if (node.ModificationState == Modification.Deleted)
			{
				return;
			}

			if (NodeContainsSearchExpression(node))
			{
				resultList.Add(node);
			}

			foreach (var childNode in node.Children)
			{
				AddResults(childNode, resultList);
			}
		}

		private bool NodeContainsSearchExpression(IArchiveNode node)
		{
			// The name check runs first, and the loop then tries groups only until one of them
			// matches.
			bool bContainsSearchExpression = ContainsSearchExpression(node.Name, m_bCaseSensitiv);

			foreach (var parameterGroup in node.ParameterGroups)
			{
				if (bContainsSearchExpression)
				{
					break;
				}

				bContainsSearchExpression = ParameterGroupContainsSearchExpression(parameterGroup);
			}

			return bContainsSearchExpression;
		}

		private bool ParameterGroupContainsSearchExpression(IParameterGroup parameterGroup)
		{
			if (StringParameterContainsSearchExpression(parameterGroup))
			{
				return true;
			}

			// Numeric types are tried in the order long, ulong, float, int, and any hit returns at
			// once.
			if (m_bDigitSearch && LongParameterContainsSearchExpression(parameterGroup))
			{
				return true;
			}

			if (m_bDigitSearch && ULongParameterContainsSearchExpression(parameterGroup))
			{
				return true;
			}

			if (m_bDigitSearch && FloatParameterContainsSearchExpression(parameterGroup))
			{
				return true;
			}

			if (m_bDigitSearch && IntParameterContainsSearchExpression(parameterGroup))
			{
				return true;
			}

			if (m_bDateTimeSearch && DateTimeParameterContainsSearchExpression(parameterGroup))
			{
				return true;
			}


			return false;
		}

		private bool StringParameterContainsSearchExpression(IParameterGroup parameterGroup)
		{
			foreach (StringParameter parameter in parameterGroup.StringParameters)
			{
				string strValue = parameter.Value;

				//Versteckte Parameter auslassen
				if (parameter.IsVisible && ContainsSearchExpression(strValue, m_bCaseSensitiv))
				{
					return true;
				}
			}

			return false;
		}

		private bool LongParameterContainsSearchExpression(IParameterGroup parameterGroup)
		{
			foreach (LongParameter parameter in parameterGroup.LongParameters)
			{
				// The converted UserValue is formatted by ToString and always compared
				// case-sensitively, so an expression "12" matches a value of 3120.
				string strValue = parameter.UserValue.ToString();

				//Versteckte Parameter auslassen
				if (parameter.IsVisible && ContainsSearchExpression(strValue, true))
				{
					return true;
				}
			}

			return false;
		}


		private bool ULongParameterContainsSearchExpression(IParameterGroup parameterGroup)
		{
			foreach (UlongParameter parameter in parameterGroup.UlongParameters)
			{
				string strValue = parameter.UserValue.ToString();

				//Versteckte Parameter auslassen
				if (parameter.IsVisible && ContainsSearchExpression(strValue, true))
				{
					return true;
				}
			}

			return false;
		}


		private bool FloatParameterContainsSearchExpression(IParameterGroup parameterGroup)
		{
			foreach (FloatParameter parameter in parameterGroup.FloatParameters)
			{
				string strValue = parameter.UserValue.ToString();

				//Versteckte Parameter auslassen
				if (parameter.IsVisible && ContainsSearchExpression(strValue, true))
				{
					return true;
				}
			}

			return false;
		}



		private bool IntParameterContainsSearchExpression(IParameterGroup parameterGroup)
		{
			foreach (IntParameter parameter in parameterGroup.IntParameters)
			{
				string strValue = parameter.UserValue.ToString();

				//Versteckte Parameter auslassen
				if (parameter.IsVisible && ContainsSearchExpression(strValue, true))
				{
					return true;
				}
			}

			return false;
		}

		private bool DateTimeParameterContainsSearchExpression(IParameterGroup parameterGroup)
		{
			foreach (DateTimeParameter parameter in parameterGroup.DateTimeParameters)
			{
				// Unlike the numeric checks, this one formats Value rather than UserValue and
				// follows the query's case setting.
				string strValue = parameter.Value.ToString();

				//Versteckte Parameter auslassen
				if (parameter.IsVisible && ContainsSearchExpression(strValue, m_bCaseSensitiv))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Returns false for a null value, and the expression itself must not be null. Without case
		/// sensitivity both sides are lowered with ToLower. For example, the expression "ab"
		/// against "LAB-1" compares "ab" with "lab-1" and matches. An empty expression matches
		/// every non-null value.
		/// </summary>
		private bool ContainsSearchExpression(string strValue, bool bCaseSensitiv)
		{
			if (null != strValue)
			{
				if (bCaseSensitiv)
				{
					return strValue.Contains(m_strSearchExpression);
				}
				else
				{
					return strValue.ToLower().Contains(m_strSearchExpression.ToLower());
				}
			}
			return false;
		}

		#endregion
	}
}
