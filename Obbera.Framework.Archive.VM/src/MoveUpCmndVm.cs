/*
 * Wraps one archive node's business move-up command for the view and supplies its localized text,
 * tool tip and icon; execution forwards to that business command.
 */
using Obbera.Framework.Archive.BL.Interfaces;
using System.Windows.Media;
using Obbera.Framework.Archive.BL.Interfaces.Commands;
using Obbera.Framework.Archive.VM.Interfaces;

namespace Obbera.Framework.Archive.VM 
{
	/// <summary>
	/// Represents the view model for a command that moves a selected node up
	/// </summary>
	public class MoveUpCmndVm : CmndVm,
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
		public MoveUpCmndVm( IArchiveNodeVm node, ILocalizationDispatcher localizationDispatcher )
			: base( localizationDispatcher )
		{
			m_node = node;
			// The business command is taken from the node once at construction, and later
			// executions reuse this instance.
			m_businessCmnd = node.ArchiveNode.MoveUpCommand;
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
			// This always returns true, so the command is never disabled in the view; no check for
			// a first position is made here.
			return true;
		}

		/// <summary>
		/// Executes the command taking into account the specified parameter
		/// </summary>
		/// <param name="parameter"></param>
		public override void Execute( object parameter )
		{
			// The parameter is passed unchanged to the business command.
			m_businessCmnd.Execute( parameter );
		}

		/// <summary>
		/// Returns the command text
		/// </summary>
		public override string Text
		{
			get
			{
				// This is looked up on each read, so a change of language shows the next time the
				// view reads it.
				return LocalizationDispatcher.GetString( "FW.ARCHIVE.Command.MoveUp" );
			}
		}

		/// <summary>
		/// Returns the command tool tip
		/// </summary>
		public override string ToolTip
		{
			get
			{
				return LocalizationDispatcher.GetString( "FW.ARCHIVE.Command.MoveUp.ToolTip" );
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
                // The icon comes from the base class's resource resolver, and a new lookup is made
                // on every read.
                return m_resourceResolver.GetDrawingImage("FW.ARCHIVE.Command.MoveUp.Icon");
			}
		}

		#endregion
	}
}
