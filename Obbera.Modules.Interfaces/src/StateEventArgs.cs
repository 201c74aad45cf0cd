/*
 * Event data carrying a single enabled flag for a module state change. Unlike LinkModulEventArgs,
 * the flag stays writable, so handlers can change it.
 */
namespace Obbera.Modules.Interfaces
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// Description of StateEventArgs.
    /// </summary>
    public class StateEventArgs : EventArgs
    {
        bool m_bEnabledState;

        /// <summary>
        /// Defaults to disabled when no flag is given.
        /// </summary>
        public StateEventArgs ()
        {
            m_bEnabledState = false;
        }

        public StateEventArgs (bool bEnabled)
        {
            m_bEnabledState = bEnabled;
        }

        public bool Enabled
        {
            get { return m_bEnabledState; }

            set { m_bEnabledState = value; }
        }
    }
}
