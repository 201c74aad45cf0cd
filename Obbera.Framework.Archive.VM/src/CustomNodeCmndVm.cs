/*
 * Command for a single node that reuses the caption, tooltip, image and execution handling of
 * StaticTextCmndVm, and adds the business command's node command description for consumers of
 * ICustomNodeCmndVm.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Framework.Archive.VM
{
    public class CustomNodeCmndVm : StaticTextCmndVm,  ICustomNodeCmndVm
    {
        #region assignments
        /// <summary>
        /// Same object as the base command, held under its narrower type to reach Description; this
        /// field hides the base's protected field.
        /// </summary>
        private ICustomNodeCmnd m_businessCmnd;
        #endregion assignments

        #region construction
        public CustomNodeCmndVm(ICustomNodeCmnd businessCmnd, ILocalizationDispatcher localizationDispatcher)
            :base(businessCmnd, localizationDispatcher)
        {
            m_businessCmnd = businessCmnd;
        }
        #endregion construction

        #region ICustomNodeCmndVm Member
        public ICustomNodeCommandDescription CommandDescription
        {
            // Read directly from the business command on every access; nothing is cached.
            get { return m_businessCmnd.Description; }
        }
        #endregion
    }
}
