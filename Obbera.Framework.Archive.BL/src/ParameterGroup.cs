/*
 * Turns a group's stored data and its description into live parameter objects of nine types and
 * ties them to the owning node. The constructor walks each typed description list, fetches the
 * stored value for each description through the group data, and wraps the pair in a parameter.
 * Every parameter passes its value changes and active-state changes on to the node. Lookups by
 * description then search these fixed lists by reference.
 */
using System.Collections.Generic;
using System.Linq;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.BL.Interfaces.Description.Parameters;
using Obbera.Framework.Archive.DA.Interfaces;

namespace Obbera.Framework.Archive.BL
{
    /// <summary>
    /// The parameters of one group of a node: built from the group's data and description, value and
    /// active changes are passed on to the node.
    /// </summary>
    public class ParameterGroup : IParameterGroup
    {
        private IParameterGroupDescription m_description;
        /// <summary>
        /// Node that receives the value and active-state change events of every parameter in this
        /// group.
        /// </summary>
        private IArchiveNode m_node;
        /// <summary>
        /// One list per parameter type; each is filled once in the constructor and not changed
        /// afterwards by this class.
        /// </summary>
        private List<IBoolParameter> m_boolParameters;
        private List<IDateTimeParameter> m_dateTimeParameters;
        private List<IEnumParameter> m_enumParameters;
        private List<IFloatParameter> m_floatParameters;
        private List<IIntParameter> m_intParameters;
        private List<ILongParameter> m_longParameters;
        private List<IStringParameter> m_stringParameters;
        private List<IStringListParameter> m_stringListParameters;
        private List<IUlongParameter> m_ulongParameters;

        public ParameterGroup(IParameterGroupData data, IParameterGroupDescription description, IArchiveNode node)
        {
            m_description = description;
            m_node = node;
            // The cast makes each lambda return the interface type, so Create infers TParameter as
            // that interface and its list matches the field. The stored data is found by passing
            // the description's data part to the group data.
            m_boolParameters = Create(description.BoolParameters, d => (IBoolParameter)new BoolParameter(data.GetParameter(d.Data), d));
            m_dateTimeParameters = Create(description.DateTimeParameters, d => (IDateTimeParameter)new DateTimeParameter(data.GetParameter(d.Data), d));
            m_enumParameters = Create(description.EnumParameters, d => (IEnumParameter)new EnumParameter(data.GetParameter(d.Data), d));
            m_floatParameters = Create(description.FloatParameters, d => (IFloatParameter)new FloatParameter(data.GetParameter(d.Data), d));
            m_intParameters = Create(description.IntParameters, d => (IIntParameter)new IntParameter(data.GetParameter(d.Data), d));
            m_longParameters = Create(description.LongParameters, d => (ILongParameter)new LongParameter(data.GetParameter(d.Data), d));
            m_stringParameters = Create(description.StringParameters, d => (IStringParameter)new StringParameter(data.GetParameter(d.Data), d));
            m_stringListParameters = Create(description.StringListParameters, d => (IStringListParameter)new StringListParameter(data.GetParameter(d.Data), d));
            m_ulongParameters = Create(description.UlongParameters, d => (IUlongParameter)new UlongParameter(data.GetParameter(d.Data), d));
        }

        /// <summary>
        /// Builds the parameters of one type in description order and subscribes the node to each
        /// of them.
        /// </summary>
        private List<TParameter> Create<TDescription, TParameter>(IEnumerable<TDescription> descriptions, System.Func<TDescription, TParameter> create)
            where TParameter : IParameter
        {
            // ToList runs the lazy Select exactly once, so the objects that get the handlers are
            // the same ones stored and returned.
            var parameters = descriptions.Select(create).ToList();
            foreach (var parameter in parameters)
            {
                // The handlers read m_node when an event fires and are never removed, so each
                // parameter keeps this group reachable for as long as the parameter lives.
                parameter.ValueChanged += p => m_node.ParameterValueChanged(p);
                parameter.IsActiveChanged += p => m_node.ParameterIsActiveChanged(p);
            }
            return parameters;
        }

        public int Id { get { return m_description.Id; } }
        public int Order { get { return m_description.Order; } }
        public string Name { get { return m_description.Name; } }
        public IParameterGroupDescription Description { get { return m_description; } }

        public IEnumerable<IBoolParameter> BoolParameters { get { return m_boolParameters; } }
        public IEnumerable<IDateTimeParameter> DateTimeParameters { get { return m_dateTimeParameters; } }
        public IEnumerable<IEnumParameter> EnumParameters { get { return m_enumParameters; } }
        public IEnumerable<IFloatParameter> FloatParameters { get { return m_floatParameters; } }
        public IEnumerable<IIntParameter> IntParameters { get { return m_intParameters; } }
        public IEnumerable<ILongParameter> LongParameters { get { return m_longParameters; } }
        public IEnumerable<IStringParameter> StringParameters { get { return m_stringParameters; } }
        public IEnumerable<IStringListParameter> StringListParameters { get { return m_stringListParameters; } }
        public IEnumerable<IUlongParameter> UlongParameters { get { return m_ulongParameters; } }

        /// <summary>
        /// Matching uses reference equality, as == on interface types does, so only the exact
        /// description object used in the constructor matches; on an empty list the result is
        /// false.
        /// </summary>
        public bool ContainsParameter(IBoolParameterDescription description) { return m_boolParameters.Any(p => p.Description == description); }
        public bool ContainsParameter(IDateTimeParameterDescription description) { return m_dateTimeParameters.Any(p => p.Description == description); }
        public bool ContainsParameter(IEnumParameterDescription description) { return m_enumParameters.Any(p => p.Description == description); }
        public bool ContainsParameter(IFloatParameterDescription description) { return m_floatParameters.Any(p => p.Description == description); }
        public bool ContainsParameter(IIntParameterDescription description) { return m_intParameters.Any(p => p.Description == description); }
        public bool ContainsParameter(ILongParameterDescription description) { return m_longParameters.Any(p => p.Description == description); }
        public bool ContainsParameter(IStringParameterDescription description) { return m_stringParameters.Any(p => p.Description == description); }
        public bool ContainsParameter(IStringListParameterDescription description) { return m_stringListParameters.Any(p => p.Description == description); }
        public bool ContainsParameter(IUlongParameterDescription description) { return m_ulongParameters.Any(p => p.Description == description); }

        /// <summary>
        /// Single throws InvalidOperationException when no parameter, or more than one, has this
        /// description; call ContainsParameter first when the description may belong to another
        /// group.
        /// </summary>
        public IBoolParameter GetParameter(IBoolParameterDescription description) { return m_boolParameters.Single(p => p.Description == description); }
        public IDateTimeParameter GetParameter(IDateTimeParameterDescription description) { return m_dateTimeParameters.Single(p => p.Description == description); }
        public IEnumParameter GetParameter(IEnumParameterDescription description) { return m_enumParameters.Single(p => p.Description == description); }
        public IFloatParameter GetParameter(IFloatParameterDescription description) { return m_floatParameters.Single(p => p.Description == description); }
        public IIntParameter GetParameter(IIntParameterDescription description) { return m_intParameters.Single(p => p.Description == description); }
        public ILongParameter GetParameter(ILongParameterDescription description) { return m_longParameters.Single(p => p.Description == description); }
        public IStringParameter GetParameter(IStringParameterDescription description) { return m_stringParameters.Single(p => p.Description == description); }
        public IStringListParameter GetParameter(IStringListParameterDescription description) { return m_stringListParameters.Single(p => p.Description == description); }
        public IUlongParameter GetParameter(IUlongParameterDescription description) { return m_ulongParameters.Single(p => p.Description == description); }
    }
}
