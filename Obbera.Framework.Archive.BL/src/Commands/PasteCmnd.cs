/*
 * Pastes the archive's paste list under the clicked node: each node is copied with its marked
 * descendants (after a cut, with all its descendants, since the sources are removed), each copy
 * takes new values for the unique parameters (the node's GUID), a before-paste handler may cancel
 * it, and pasted nodes raise the tree's after-paste event.
 */
using System;
using System.Linq;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;

namespace Obbera.Framework.Archive.BL.Commands
{
	public class PasteCmnd : ArchiveCmnd, IArchiveCmnd
	{
		public PasteCmnd(IArchive archive, IArchiveTree tree, IArchiveNode targetNode)
			: base(archive)
		{
			m_targetNode = targetNode;
			m_tree = tree;
		}

		public bool CanExecute(object parameter)
		{
			// every node must be addable here (allowed child, depth, nesting and children limits)
			// and must not be pasted into itself or below itself
			return m_archive.NodesToPaste.Count > 0 && m_archive.NodesToPaste.All(node =>
				m_targetNode.HasAddCommand(node.Description) &&
				m_targetNode.GetAddCommand(node.Description).CanExecute(null) &&
				node != m_targetNode && !m_targetNode.IsDescendantOf(node));
		}

		public void Execute(object parameter)
		{
			foreach (IArchiveNode source in m_archive.NodesToPaste.ToList())
			{
				if (PasteSubTree(m_targetNode, source) && m_archive.NodesToPasteAreCut)
				{
					source.ModificationState = Modification.Deleted;
				}
			}
			if (m_archive.NodesToPasteAreCut)
			{
				m_archive.NodesToPaste.Clear();
			}
		}

		private bool PasteSubTree(IArchiveNode parent, IArchiveNode source)
		{
			var copy = new ArchiveNode(m_archive, m_tree, parent, Modification.New, source.Data.CreateCopy(m_tree.PersistencyManager));
			foreach (IStringParameter parameter in copy.ParameterGroups.SelectMany(group => group.StringParameters).Where(p => p.Description.IsUnique))
			{
				parameter.Value = Convert.ToString(Guid.NewGuid());
			}
			if (m_tree.Description.IsManualSort)
			{
				copy.ManualSortIndex = parent.GetNextManualSortIndex();
			}
			var e = new BeforePasteEventArgs(copy, parent);
			m_tree.RaiseBeforePaste(e);
			if (e.Cancel)
			{
				return false;
			}
			parent.AddChild(copy);
			m_tree.RaiseAfterPaste(copy);
			foreach (IArchiveNode child in source.ChildrenWithoutDeletedOnes.ToList())
			{
				if (child.IsMarked || m_archive.NodesToPasteAreCut)
				{
					PasteSubTree(copy, child);
				}
			}
			return true;
		}

		private IArchiveNode m_targetNode;
		private IArchiveTree m_tree;
	}
}
