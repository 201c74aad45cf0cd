/*
 * Collects one parameter group's filters into a single list of view models. For each parameter
 * type the business group exposes, every parameter whose visibility is not StaticInvisible is
 * wrapped in the matching filter view model. The combined list is then sorted. The description
 * name is localized on each read, and CompareTo orders groups by their Order value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Search;
using Obbera.Framework.Archive.VM.Interfaces.Search;


namespace Obbera.Framework.Archive.VM.Search
{
    public class ParameterGroupFilterVm : IParameterGroupFilterVm
    {
        private ILocalizationDispatcher m_localizationDispatcher;
        /// <summary>
        /// Holds filters of every type together. It is filled only in the constructor and returned
        /// directly, so callers share this list.
        /// </summary>
        private List<IParameterFilterVm> m_allParameters;
        private IParameterGroupFilter m_businessFilter;


        public ParameterGroupFilterVm(IParameterGroupFilter businessFilter, ILocalizationDispatcher localizationDispatcher)
        {
            m_businessFilter = businessFilter;
            m_localizationDispatcher = localizationDispatcher;
            m_allParameters = new List<IParameterFilterVm>();

            // Each loop applies the same visibility rule, so StaticInvisible parameters get no
            // view model and never appear in AllParameters. Before sorting, the list holds bool,
            // date-time, enum, float, int, long, string, string-list and then ulong filters.
            foreach (var entry in businessFilter.BoolParameters)
            {
                if (entry.Description.Visibility != Obbera.Framework.Archive.BL.Description.VisibilityDescription.StaticInvisible)
                {
                    m_allParameters.Add(new BoolFilterVm(entry, localizationDispatcher));
                }
            }

            foreach (var entry in businessFilter.DateTimeParameters)
            {
                if (entry.Description.Visibility != Obbera.Framework.Archive.BL.Description.VisibilityDescription.StaticInvisible)
                {
                    m_allParameters.Add(new DateTimeFilterVm(entry, localizationDispatcher));
                }
            }

            foreach (var entry in businessFilter.EnumParameters)
            {
                if (entry.Description.Visibility != Obbera.Framework.Archive.BL.Description.VisibilityDescription.StaticInvisible)
                {
                    m_allParameters.Add(new EnumFilterVm(entry, localizationDispatcher));
                }
            }

            foreach (var entry in businessFilter.FloatParameters)
            {
                if (entry.Description.Visibility != Obbera.Framework.Archive.BL.Description.VisibilityDescription.StaticInvisible)
                {
                    m_allParameters.Add(new FloatFilterVm(entry, localizationDispatcher));
                }
            }

            foreach (var entry in businessFilter.IntParameters)
            {
                if (entry.Description.Visibility != Obbera.Framework.Archive.BL.Description.VisibilityDescription.StaticInvisible)
                {
                    m_allParameters.Add(new IntFilterVm(entry, localizationDispatcher));
                }
            }

            foreach (var entry in businessFilter.LongParameters)
            {
                if (entry.Description.Visibility != Obbera.Framework.Archive.BL.Description.VisibilityDescription.StaticInvisible)
                {
                    m_allParameters.Add(new LongFilterVm(entry, localizationDispatcher));
                }
            }

            foreach (var entry in businessFilter.StringParameters)
            {
                if (entry.Description.Visibility != Obbera.Framework.Archive.BL.Description.VisibilityDescription.StaticInvisible)
                {
                    m_allParameters.Add(new StringFilterVm(entry, localizationDispatcher));
                }
            }

            foreach (var entry in businessFilter.StringListParameters)
            {
                if (entry.Description.Visibility != Obbera.Framework.Archive.BL.Description.VisibilityDescription.StaticInvisible)
                {
                    m_allParameters.Add(new StringListFilterVm(entry, localizationDispatcher));
                }
            }

            foreach (var entry in businessFilter.UlongParameters)
            {
                if (entry.Description.Visibility != Obbera.Framework.Archive.BL.Description.VisibilityDescription.StaticInvisible)
                {
                    m_allParameters.Add(new UlongFilterVm(entry, localizationDispatcher));
                }
            }

            // List.Sort uses the default comparer of IParameterFilterVm, so the final order comes
            // from how the filter view models compare rather than from the loop order. If they are
            // not comparable, Sort throws InvalidOperationException.
            m_allParameters.Sort();
        }


        /// <summary>
        /// Localized on every read rather than cached.
        /// </summary>
        public string DescriptionName
        {
            get { return m_localizationDispatcher.GetString(m_businessFilter.DescriptionName); }
        }


        public int Order
        {
            get { return m_businessFilter.Order; }
        }


        public List<IParameterFilterVm> AllParameters
        {
            get { return m_allParameters; }
        }


        /// <summary>
        /// Subtracts the orders, so a negative result puts this group first: Order 2 against Order
        /// 5 gives -3, and equal orders give 0.
        /// </summary>
        public int CompareTo(IParameterGroupFilterVm other)
        {
            return this.Order - other.Order;
        }
    }
}
