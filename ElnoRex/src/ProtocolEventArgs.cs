using System;

namespace ElnoRex
{
    /// <summary>
    /// Arguments of a ProtocolEventHandler event.
    /// </summary>
    public class ProtocolEventArgs : EventArgs
    {
    }
}
