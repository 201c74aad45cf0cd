/*
 * Copy command shown in the UI. Running and enabling are passed to the business command, while the
 * caption, tooltip and icon come from fixed localization and resource keys rather than from the
 * business command.
 */
using System.Text;
using System.Windows;
using System.Windows.Media;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;

namespace Obbera.Framework.Archive.VM
{
    public class CopyCmndVm : CmndVm
    {
        #region assignments
        private IArchiveCmnd m_businessCmnd;
        #endregion assignments

        #region construction
        public CopyCmndVm(IArchiveCmnd businessCmnd,  ILocalizationDispatcher localizationDispatcher)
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
            // Fixed key, so the caption is the same whatever business command is wrapped.
            get { return LocalizationDispatcher.GetString("FW.ARCHIVE.Command.Copy"); }
        }

        public override string ToolTip
        {
            get { return LocalizationDispatcher.GetString("FW.ARCHIVE.Command.Copy.ToolTip"); }
        }

        public ImageSource Image
        {
            get 
            { 
                // The icon always comes through the resource resolver as a drawing, never through
                // localization.
                return m_resourceResolver.GetDrawingImage("FW.ARCHIVE.Command.Copy.Icon"); 
            }
        }

        #endregion
    }
}
