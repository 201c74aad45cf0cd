/*
 * Builds the search view model for one node from its business filter. It wraps the node's name
 * filter and each parameter group filter, sorts the groups and exposes them through a
 * CollectionView with the first group current. DescriptionName is localized, and HasParameters is
 * read from the business filter on every access.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obbera.Framework.Archive.BL.Description;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.VM.Interfaces.Search;


namespace Obbera.Framework.Archive.VM.Search
{
    public class NodeFilterVm : INodeFilterVm
    {
        private ILocalizationDispatcher m_localizationDispatcher;
        private INodeNameFilterVm m_name;
        private List<IParameterGroupFilterVm> m_parameterGroups;
        private System.Windows.Data.CollectionView m_parameterGroupsView;
        private INodeFilter m_businessFilter;


        public NodeFilterVm(INodeFilter businessFilter, ILocalizationDispatcher localizationDispatcher)
        {
            m_businessFilter = businessFilter;
            m_localizationDispatcher = localizationDispatcher;
            m_name = new NodeNameFilterVm(businessFilter.Name, localizationDispatcher);
            m_parameterGroups = new List<IParameterGroupFilterVm>();

            foreach (var entry in businessFilter.ParameterGroups)
            {
                m_parameterGroups.Add(new ParameterGroupFilterVm(entry, localizationDispatcher));
            }
            // Uses the default comparison of the group view models;
            // ParameterGroupFilterVm.CompareTo orders by ascending Order, so a group with Order 1
            // comes before one with Order 4.
            m_parameterGroups.Sort();
            m_parameterGroupsView = new System.Windows.Data.CollectionView(m_parameterGroups);
            // Makes the first group current for bound selectors; with no groups, nothing becomes
            // current.
            m_parameterGroupsView.MoveCurrentToFirst();
        }


        public string DescriptionName 
        {
            get { return m_localizationDispatcher.GetString(m_businessFilter.DescriptionName); }
        }


        public INodeNameFilterVm Name
        {
            get { return m_name; }
        }


        public bool HasParameters
        {
            get { return m_businessFilter.HasParameters; }
        }


        public System.Windows.Data.CollectionView ParameterGroups
        {
            get { return m_parameterGroupsView; }
        }
    }
}
