/*
 * Imports archive nodes from Excel workbooks into the node the command is run on. Execute opens a
 * multi-select file dialog in the database directory and hands the node and all chosen paths to
 * IArchiveNodeImport. Afterwards it auto-saves the PC explorer. An exception from the import or
 * the save is logged with its message and shown to the user as resource error 30001, so it does
 * not propagate. The remaining properties supply resource keys for the button.
 */
using System;
using System.Resources;
using Common.Logging;
using Microsoft.Win32;
using Obbera.DataAccess.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules
{
    /// <summary>
    /// Node command that imports archive nodes from Excel sheets under the selected node, then
    /// auto-saves the PC explorer; errors are logged and shown as error 30001.
    /// </summary>
    public class CommandDescriptionImportArchiveNode : ICustomNodeCommandDescription
    {
        private readonly IArchiveExplorer _explorer;
        private readonly ILog _log;
        private readonly IDatabase _database;
        private readonly ResourceManager _rm;
        private readonly IArchiveNodeImport _archiveNodeImport;

        public CommandDescriptionImportArchiveNode(IArchiveExplorer explorer, IDatabase database, ResourceManager rm, IArchiveNodeImport archiveNodeImport)
        {
            _explorer = explorer;
            _log = LogManager.GetCurrentClassLogger();
            _database = database;
            _rm = rm;
            _archiveNodeImport = archiveNodeImport;
        }

        public bool CanExecute(IArchiveNode node)
        {
            // The command is offered for every node, with no state check.
            return true;
        }

        public void Execute(IArchiveNode node)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Excel (*.xlsx;*.xls)|*.xlsx;*.xls";
            dlg.Multiselect = true;
            dlg.InitialDirectory = _database.Directory;
            // ShowDialog returns a nullable bool; cancelling yields false, so nothing is imported.
            if (dlg.ShowDialog() != true)
            {
                return;
            }
            try
            {
                _archiveNodeImport.Import(node, dlg.FileNames);
                // AutoSave runs only when Import returns without throwing.
                _explorer.PcExplorer.AutoSave();
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not its type or stack trace.
                _log.Error("Error importing archive nodes from file. Reason " + ex.Message);
                ErrorBox.ShowError(_rm, 30001);
            }
        }

        public string Image
        {
            get { return "SymbolBarImportMessung"; }
        }

        public ResourceType ImageResourceType
        {
            get { return ResourceType.Theme; }
        }

        public string Text
        {
            // Text and ToolTip use the same resource key.
            get { return "Button.Explorer.ImportArchiveNodes"; }
        }

        public string ToolTip
        {
            get { return "Button.Explorer.ImportArchiveNodes"; }
        }
    }
}
