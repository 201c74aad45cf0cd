/*
 * Wraps a business remove command for the view and adds a confirmation step. Enabling follows the
 * business command, while executing first asks the user with a Yes/No message box and only then
 * forwards to the business command.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using System.Windows.Media;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using System.Windows;

namespace Obbera.Framework.Archive.VM
{
	/// <summary>
	/// Represents the view model for the Remove command
	/// </summary>
	public class RemoveCmndVm : CmndVm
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
		public RemoveCmndVm( IArchiveCmnd businessCmnd, ILocalizationDispatcher localizationDispatcher )
			: base( localizationDispatcher )
		{
			// The business command is supplied by the caller, not taken from a node.
			m_businessCmnd = businessCmnd;
		}

		#endregion

		#region CmndVm Members

		/// <summary>
		/// Checks whether the command can be executed
		/// </summary>
		/// <param name="parameter"></param>
		/// <returns></returns>
		public override bool CanExecute( object parameter )
		{
			// Enabling is taken from the business command for the same parameter that Execute
			// later passes on.
			return m_businessCmnd.CanExecute( parameter );
		}

		/// <summary>
		/// Executes the command taking into account the specified parameter
		/// </summary>
		/// <param name="parameter"></param>
		public override void Execute( object parameter )
		{
			// The confirmation is modal and blocks until answered, and its caption is the
			// localized command text from Text.
			MessageBoxResult result = MessageBox.Show( LocalizationDispatcher.GetString( "FW.ARCHIVE.Command.Remove.MessageBox" ),
													   Text,
													   MessageBoxButton.YesNo, MessageBoxImage.Question );

			// Only an explicit Yes forwards the parameter to the business command; any other
			// result makes this call do nothing.
			if ( result == MessageBoxResult.Yes )
			{
				m_businessCmnd.Execute(parameter);
			}
		}

		/// <summary>
		/// Returns the command text
		/// </summary>
		public override string Text
		{
			get
			{
				return LocalizationDispatcher.GetString( "FW.ARCHIVE.Command.Remove" );
			}
		}

		/// <summary>
		/// Returns the command tool tip
		/// </summary>
		public override string ToolTip
		{
			get
			{
				return LocalizationDispatcher.GetString( "FW.ARCHIVE.Command.Remove.ToolTip" );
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
				// The icon is resolved through the base class's resolver on each read.
				return m_resourceResolver.GetDrawingImage("FW.ARCHIVE.Command.Remove.Icon");
			}
		}

		#endregion
	}
}
