/*
 * Wraps one archive node's business move-down command for the view and supplies its localized
 * text, tool tip and icon; execution forwards to that business command.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using System.Windows.Media;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Framework.Archive.VM
{
	/// <summary>
	/// Represents the view model for a command that moves a selected node down
	/// </summary>
	internal class MoveDownCmndVm : CmndVm,
									ICmndVm
	{
		#region Fields

		/// <summary>
		/// Corresponding view model for the node that is supposed to be moved up/down
		/// </summary>
		private IArchiveNodeVm m_node;

		/// <summary>
		/// Corresponding business command
		/// </summary>
		private IArchiveCmnd m_businessCmnd;

		#endregion

		#region Constructor

		/// <summary>
		/// Creates a new instance
		/// </summary>
		/// <param name="node"></param>
		/// <param name="localizationDispatcher"></param>
		public MoveDownCmndVm( IArchiveNodeVm node,
												 ILocalizationDispatcher localizationDispatcher )
			: base( localizationDispatcher )
		{
			m_node = node;
			// The business command is read once from the node here and the same instance is used
			// for every later execution.
			m_businessCmnd = node.ArchiveNode.MoveDownCommand;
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
			// This always returns true, so the view never disables the command; whether the node
			// can actually move down is not checked here.
			return true;
		}

		/// <summary>
		/// Executes the command taking into account the specified parameter
		/// </summary>
		/// <param name="parameter"></param>
		public override void Execute( object parameter )
		{
			// The command parameter is forwarded unchanged to the business command.
			m_businessCmnd.Execute( parameter );
		}

		/// <summary>
		/// Returns the command text
		/// </summary>
		public override string Text
		{
			get
			{
				// The text and the tool tip are looked up by key on every read, so they follow the
				// current localization.
				return LocalizationDispatcher.GetString( "FW.ARCHIVE.Command.MoveDown" );
			}
		}

		/// <summary>
		/// Returns the command tool tip
		/// </summary>
		public override string ToolTip
		{
			get
			{
				return LocalizationDispatcher.GetString( "FW.ARCHIVE.Command.MoveDown.ToolTip" );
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
				// The resource resolver field comes from the base class, and the icon is resolved
				// by key on every read.
				return m_resourceResolver.GetDrawingImage("FW.ARCHIVE.Command.MoveDown.Icon");
			}
		}

		#endregion
	}
}
