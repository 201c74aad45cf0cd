/*
 * Declares an internal class that has no members, state or behaviour.
 */
using wrapmmgr;

namespace Obbera.BusinessObjects.Measurement.WBGT
{
    class WMmFileProtocolWBGT
    {
    }
}
