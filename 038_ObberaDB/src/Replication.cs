using System;

namespace Obbera.DB
{
    /// <summary>
    /// Replication ids that mark each record across synchronized databases.
    /// </summary>
    public static class Replication
    {
        public static string NextReplikID()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
