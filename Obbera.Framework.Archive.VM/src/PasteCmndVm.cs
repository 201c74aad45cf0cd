/*
 * Wraps a business paste command for the view: whether it can run and what it does both come
 * straight from the business command, while text, tool tip and icon are localized resources.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using System.Windows.Media;
using Obbera.Framework.Archive.BL.Interfaces.Commands;

namespace Obbera.Framework.Archive.VM
{
	/// <summary>
	/// Represents the view model for the Paste command
	/// </summary>
	public class PasteCmndVm : CmndVm
	{
		#region Fields

		/// <summary>
		/// Corresponding business command
		/// </summary>
		private IArchiveCmnd m_businessCmnd;

		#endregion

		#region Constructor

		/// <summary>
		/// Creates a new instance
		/// </summary>
		/// <param name="businessCmnd"></param>
		/// <param name="localizationDispatcher"></param>
		public PasteCmndVm(IArchiveCmnd businessCmnd, ILocalizationDispatcher localizationDispatcher)
			: base(localizationDispatcher)
		{
			// The business command is injected rather than taken from a node, so the caller
			// decides which paste operation this wraps.
			m_businessCmnd = businessCmnd;
		}

		#endregion

		#region CmndVm Members

		/// <summary>
		/// Checks whether the command can be executed
		/// </summary>
		/// <param name="parameter"></param>
		/// <returns></returns>
		public override bool CanExecute(object parameter)
		{
			// Enabling follows the business command for the given parameter, so the view disables
			// Paste whenever the business side reports it cannot run.
			return m_businessCmnd.CanExecute(parameter);
		}

		/// <summary>
		/// Executes the command taking into account the specified parameter
		/// </summary>
		/// <param name="parameter"></param>
		public override void Execute(object parameter)
		{
			// The parameter is forwarded unchanged.
			m_businessCmnd.Execute(parameter);
		}

		/// <summary>
		/// Returns the command text
		/// </summary>
		public override string Text
		{
			get
			{
				// The text is looked up by key on every read.
				return LocalizationDispatcher.GetString("FW.ARCHIVE.Command.Paste");
			}
		}

		/// <summary>
		/// Returns the command tool tip
		/// </summary>
		public override string ToolTip
		{
			get
			{
				return LocalizationDispatcher.GetString("FW.ARCHIVE.Command.Paste.ToolTip");
			}
		}

		#endregion

		#region ICmndVm Members

		/// <summary>
		/// All commands will have an Image assigned 
		/// </summary>
		public ImageSource Image
		{
			get
			{
                // The resolver comes from the base class, and the icon is resolved on each read.
                return m_resourceResolver.GetDrawingImage("FW.ARCHIVE.Command.Paste.Icon");
            }
		}

		#endregion
	}
}
