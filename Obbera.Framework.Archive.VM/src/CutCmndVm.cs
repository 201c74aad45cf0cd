/*
 * Cut command shown in the UI. CanExecute and Execute pass through to the wrapped business command
 * unchanged, while the caption, tooltip and icon are looked up by fixed keys that do not depend on
 * which business command is wrapped.
 */
using System.Text;
using System.Windows.Media;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;

namespace Obbera.Framework.Archive.VM
{
    public class CutCmndVm : CmndVm
    {
        #region assignments
        private IArchiveCmnd m_businessCmnd;
        #endregion assignments

        #region construction
        public CutCmndVm(IArchiveCmnd businessCmnd, ILocalizationDispatcher localizationDispatcher)
            :base(localizationDispatcher)
        {
            m_businessCmnd = businessCmnd;
        }
        #endregion construction


        #region ICmndVm Members

        public override bool CanExecute(object parameter)
        {
            // Enabled state is decided entirely by the business command.
            return m_businessCmnd.CanExecute(parameter);
        }

        public override void Execute(object parameter)
        {
            m_businessCmnd.Execute(parameter);
        }

        public override string Text
        {
            // Resolved again on every read, so it follows the current localization.
            get { return LocalizationDispatcher.GetString("FW.ARCHIVE.Command.Cut"); }
        }

        public override string ToolTip
        {
            get { return LocalizationDispatcher.GetString("FW.ARCHIVE.Command.Cut.ToolTip"); }
        }

        public ImageSource Image
        {
            get
            {
                // The icon always comes through the resource resolver as a drawing, never through
                // localization.
                return m_resourceResolver.GetDrawingImage("FW.ARCHIVE.Command.Cut.Icon");
            }
        }

        #endregion
    }
}
