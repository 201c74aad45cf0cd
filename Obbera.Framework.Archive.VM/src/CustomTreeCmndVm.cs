/*
 * Command for the whole tree that reuses the caption, tooltip, image and execution handling of
 * StaticTextCmndVm, and adds the business command's tree command description for consumers of
 * ICustomTreeCmndVm.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Framework.Archive.VM
{
    public class CustomTreeCmndVm : StaticTextCmndVm, ICustomTreeCmndVm
    {
        #region assignments
        /// <summary>
        /// Same object as the base command, held under its narrower type to reach Description; this
        /// field hides the base's protected field.
        /// </summary>
        private ICustomTreeCmnd m_businessCmnd;
        #endregion assignments

        #region construction
        public CustomTreeCmndVm(ICustomTreeCmnd businessCmnd, ILocalizationDispatcher localizationDispatcher)
            :base(businessCmnd, localizationDispatcher)
        {
            m_businessCmnd = businessCmnd;
        }
        #endregion construction

        #region ICustomTreeCmndVm Member
        public ICustomTreeCommandDescription CommandDescription
        {
            // Read directly from the business command on every access; nothing is cached.
            get { return m_businessCmnd.Description; }
        }
        #endregion
    }
}
