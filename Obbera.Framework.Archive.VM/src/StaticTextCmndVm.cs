/*
 * Command view-model whose caption, tooltip and image all come from the wrapped business command,
 * which supplies them as keys. The caption and tooltip keys are translated on every read. The
 * image is resolved through the resource resolver or the localization dispatcher, depending on the
 * command's image resource type. Enabling and running are passed on unchanged to the business
 * command.
 */
using System.Text;
using System.Windows.Media;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Framework.Archive.VM
{
    public class StaticTextCmndVm : CmndVm
    {
        /// <summary>
        /// Protected so subclasses can reach it; subclasses also keep the same object under a
        /// narrower type.
        /// </summary>
        protected IStaticTextCmnd m_businessCmnd;

        #region construction
        public StaticTextCmndVm(IStaticTextCmnd businessCmnd, ILocalizationDispatcher localizationDispatcher)
            :base(localizationDispatcher)
        {
            m_businessCmnd = businessCmnd;
        }
        #endregion construction
        
        
        #region ICmndVm Members

        public override bool CanExecute(object parameter)
        {
            return m_businessCmnd.CanExecute(parameter);
        }

        public override void Execute(object parameter)
        {
            m_businessCmnd.Execute(parameter);
        }

        public override string Text
        {
            // The business Text is a localization key, translated on each read.
            get { return LocalizationDispatcher.GetString(m_businessCmnd.Text); }
        }

        public override string ToolTip
        {
            get { return LocalizationDispatcher.GetString(m_businessCmnd.ToolTip); }
        }

        public ImageSource Image
        {
            get 
            {
                // Images from this assembly come from the resource resolver as drawings, others
                // through localization; unlike ParameterVm there is no null check on the image.
                ImageSource imageSource;
                if (m_businessCmnd.ImageResourceType == ResourceType.Drawing)
                {
                    imageSource = m_resourceResolver.GetDrawingImage(m_businessCmnd.Image);
                }
                else
                {
                    imageSource = LocalizationDispatcher.GetImage(m_businessCmnd.Image);
                }
                return imageSource; 
            }
        }

        #endregion
    }
}
