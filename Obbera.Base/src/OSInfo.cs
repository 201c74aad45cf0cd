using System;

namespace Obbera.Base
{
    /// <summary>
    /// Version of the running operating system.
    /// </summary>
    public class OSInfo
    {
        public string MajorVersion
        {
            get { return Environment.OSVersion.Version.Major.ToString(); }
        }
    }
}
