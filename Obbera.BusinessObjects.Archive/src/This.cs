/*
 * Exposes the assembly that contains this code.
 */
using System.Reflection;

namespace Obbera.BusinessObjects.Archive
{
    public static class This
    {
        public static Assembly Assembly { get { return typeof (This).Assembly; } }
    }
}
