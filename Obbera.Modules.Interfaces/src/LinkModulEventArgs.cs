/*
 * Event data for a request to switch to another module: the target module index plus an optional
 * argument. Neither value can be changed after construction.
 */
namespace Obbera.Modules.Interfaces
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// Description of LinkModulEventArgs.
    /// </summary>
    public class LinkModulEventArgs : EventArgs
    {
        private readonly int _modulIndex;

        /// <summary>
        /// The target index defaults to 0, the value of ModulIndex.None.
        /// </summary>
        public LinkModulEventArgs ()
        {
            _modulIndex = 0;
        }

        public LinkModulEventArgs (int newModulIndex)
        {
            _modulIndex = newModulIndex;
        }

        public LinkModulEventArgs (int newModulIndex, object argument)
        {
            _modulIndex = newModulIndex;
            ModuleArgument = argument;
        }

        public int ModulIndex
        {
            get { return _modulIndex; }
        }

        /// <summary>
        /// Stays null unless the two-argument constructor set it.
        /// </summary>
        public object ModuleArgument { get; private set; }
    }
}
