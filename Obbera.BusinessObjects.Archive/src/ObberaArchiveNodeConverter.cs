/*
 * Copies parameter values from one archive node to another when the two nodes are described by
 * different Obbera node descriptions. A converter pairs a source description with a target
 * description, and on construction it hands itself to the target's framework node description.
 * CopyValues walks each typed parameter collection of the source: string, bool, DateTime, integer,
 * float and long. For every id that the same-kind collection of the target also has, it reads the
 * value from the source node and writes it to the target node. A string parameter whose id equals
 * the Guid attribute type name receives a freshly generated Guid instead of the source value.
 */
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using StructureDescription = Obbera.Base.StructureDescription;

namespace Obbera.BusinessObjects.Archive
{
    public class ObberaArchiveNodeConverter : IArchiveNodeConverter
    {
        /// <summary>
        /// Either description may be null. SourceDescription then yields null, or CopyValues does
        /// nothing.
        /// </summary>
        private readonly IObberaArchiveNodeDescription m_sourceNodeDescr;
        private readonly IObberaArchiveNodeDescription m_targetNodeDescr;

        public ObberaArchiveNodeConverter(
            IObberaArchiveNodeDescription sourceNodeDescr,
            IObberaArchiveNodeDescription targetNodeDescr)
        {
            m_sourceNodeDescr = sourceNodeDescr;
            m_targetNodeDescr = targetNodeDescr;
            // Registration happens only when there is a target. With a null target the converter
            // is built but passed nowhere.
            if (m_targetNodeDescr != null)
            {
                // ReSharper disable DoNotCallOverridableMethodsInConstructor
                m_targetNodeDescr.FrameworkNodeDescription.Add(this);
                // ReSharper restore DoNotCallOverridableMethodsInConstructor
            }
        }

        public IArchiveNodeDescription SourceDescription
        {
            get
            {
                // Null when no source description was given, otherwise the source's framework node
                // description.
                return m_sourceNodeDescr != null ? m_sourceNodeDescr.FrameworkNodeDescription : null;
            }
        }

        /// <summary>
        /// Returns silently without copying when either description or either node is null; no
        /// exception is raised in these cases.
        /// </summary>
        public void CopyValues(IArchiveNode sourceNode, IArchiveNode targetNode)
        {
            if (m_sourceNodeDescr != null &&
                m_targetNodeDescr != null &&
                sourceNode != null &&
                targetNode != null)
            {
                CopyParameters(sourceNode, targetNode);
            }
        }

        private void CopyParameters(IArchiveNode sourceNode, IArchiveNode targetNode)
        {
            // The string id that gets special treatment, obtained from the structure description's
            // type-to-string conversion of the Guid attribute type and compared against each
            // string id below.
            string guidParameterName =
                StructureDescription.Converter.TypeToString(
                    StructureDescription.StringAttributeType.Guid);

            // Ids present only in the source are skipped, and ids present only in the target keep
            // whatever value the target node already had. For example, source ids {A, B, Guid} and
            // target ids {B, Guid} copy B's value, give Guid a new value and ignore A.
            foreach (
                string availableParameterId in m_sourceNodeDescr.StringParameters.ParameterDescriptionIds)
            {
                if (m_targetNodeDescr.StringParameters.ParameterDescriptionIds.Contains(
                        availableParameterId))
                {
                    string parameterValue = m_sourceNodeDescr.StringParameters.GetValue(
                        sourceNode,
                        availableParameterId);
                    if (availableParameterId == guidParameterName)
                    {
                        // The target gets a newly generated Guid in string form rather than the
                        // source's value, so the copy does not carry the source node's identifier.
                        parameterValue = System.Convert.ToString(System.Guid.NewGuid());
                    }
                    m_targetNodeDescr.StringParameters.SetValue(
                        targetNode,
                        availableParameterId,
                        parameterValue);
                }
            }

            // The remaining kinds follow the same pattern. An id is matched only against the
            // target collection of the same kind, so an id that is an integer in the source and a
            // long in the target is not copied.
            foreach (string availableParameterId in m_sourceNodeDescr.BoolParameters.ParameterDescriptionIds)
            {
                if (m_targetNodeDescr.BoolParameters.ParameterDescriptionIds.Contains(availableParameterId))
                {
                    bool parameterValue = m_sourceNodeDescr.BoolParameters.GetValue(
                        sourceNode,
                        availableParameterId);
                    m_targetNodeDescr.BoolParameters.SetValue(
                        targetNode,
                        availableParameterId,
                        parameterValue);
                }
            }

            foreach (
                string availableParameterId in m_sourceNodeDescr.DateTimeParameters.ParameterDescriptionIds)
            {
                if (
                    m_targetNodeDescr.DateTimeParameters.ParameterDescriptionIds.Contains(
                        availableParameterId))
                {
                    System.DateTime parameterValue = m_sourceNodeDescr.DateTimeParameters.GetValue(
                        sourceNode,
                        availableParameterId);
                    m_targetNodeDescr.DateTimeParameters.SetValue(
                        targetNode,
                        availableParameterId,
                        parameterValue);
                }
            }

            foreach (string availableParameterId in m_sourceNodeDescr.IntegerParameters.ParameterDescriptionIds)
            {
                if (m_targetNodeDescr.IntegerParameters.ParameterDescriptionIds.Contains(availableParameterId))
                {
                    // Nullable int and float values pass through as they are, so a null in the
                    // source becomes a null in the target.
                    int? parameterValue = m_sourceNodeDescr.IntegerParameters.GetValue(sourceNode, availableParameterId);
                    m_targetNodeDescr.IntegerParameters.SetValue(
                        targetNode,
                        availableParameterId,
                        parameterValue);
                }
            }

            foreach (string availableParameterId in m_sourceNodeDescr.FloatParameters.ParameterDescriptionIds)
            {
                if (m_targetNodeDescr.FloatParameters.ParameterDescriptionIds.Contains(availableParameterId))
                {
                    float? parameterValue = m_sourceNodeDescr.FloatParameters.GetValue(sourceNode, availableParameterId);
                    m_targetNodeDescr.FloatParameters.SetValue(
                        targetNode,
                        availableParameterId,
                        parameterValue);
                }
            }

            foreach (string availableParameterId in m_sourceNodeDescr.LongParameters.ParameterDescriptionIds)
            {
                if (m_targetNodeDescr.LongParameters.ParameterDescriptionIds.Contains(availableParameterId))
                {
                    long parameterValue = m_sourceNodeDescr.LongParameters.GetValue(
                        sourceNode,
                        availableParameterId);
                    m_targetNodeDescr.LongParameters.SetValue(
                        targetNode,
                        availableParameterId,
                        parameterValue);
                }
            }
        }
    }
}
