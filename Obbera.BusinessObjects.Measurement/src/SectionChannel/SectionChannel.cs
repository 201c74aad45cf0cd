/*
 * An empty Channel subtype whose exact type marks section and point channels.
 */
using Obbera.BusinessObjects.Measurement.Interfaces.SectionChannel;

namespace Obbera.BusinessObjects.Measurement.SectionChannel
{
    public sealed class SectionChannel : Channel, ISectionChannel
    {
    }
}
