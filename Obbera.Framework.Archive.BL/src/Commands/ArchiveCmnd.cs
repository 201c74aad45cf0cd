/*
 * Gives every archive command the archive it acts on and a shortcut to that archive's localization
 * dispatcher.
 */
using Obbera.Framework.Archive.BL.Interfaces;

namespace Obbera.Framework.Archive.BL.Commands
{
	/// <summary>
	/// Basisimplementierung fuer alle Archive-Kommandos.
	/// </summary>
	public abstract class ArchiveCmnd
    {
        //---------------------------------------------------------------------
        #region Konstructoren
        //---------------------------------------------------------------------
        public ArchiveCmnd(IArchive archive)
		{
            // Protected and mutable, so derived commands work on this same archive instance, for
            // example on its paste list.
            m_archive = archive;
		}
        #endregion
        //---------------------------------------------------------------------

        #region zur internen Verwendung
        //---------------------------------------------------------------------
        protected IArchive m_archive;
        protected ILocalizationDispatcher LocalizationDispatcher
        {
            get
            {
                // Read from the archive on every access rather than cached, so commands use
                // whatever dispatcher the archive holds at call time.
                return m_archive.LocalizationDispatcher;
            }
        }
        #endregion
        //---------------------------------------------------------------------
    }
}
