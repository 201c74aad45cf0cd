/*
 * Toolbar command that imports one or more measurement files under the selected archive node. The
 * file dialog's filter comes from IMeasurementImport, and the dialog starts in the database
 * directory. All chosen files are passed to the import in one call, and the PC explorer is
 * auto-saved afterwards. Any exception from the import or the save is logged and shown as error
 * 30001.
 */
using System;
using System.Resources;

using Common.Logging;

using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Microsoft.Win32;
using System.IO;

using Obbera.DB;
using Obbera.Base;
using Obbera.Base.StructureDescription;
using Autofac;
using Obbera.DataAccess.Interfaces;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules
{
    public class CommandDescriptionImportMeasurement : ICustomNodeCommandDescription
    {
        private ArchiveExplorer _explorer;
        private ILog _log;
        private IDatabase _database;
        private ResourceManager _rm;
        private readonly IMeasurementImport _measurementImport;

        public CommandDescriptionImportMeasurement(IArchiveExplorer explorer, IDatabase database, ResourceManager rm, IMeasurementImport measurementImport)
        {
            // The injected explorer is kept as the concrete ArchiveExplorer type.
            _explorer = (ArchiveExplorer)explorer;
            _log = LogManager.GetCurrentClassLogger();
            _database = database;
            _rm = rm;
            _measurementImport = measurementImport;
        }

        public bool CanExecute(IArchiveNode node)
        {
            // The command is always enabled, whatever node is selected.
            return true;
        }

        public void Execute(IArchiveNode node)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = _measurementImport.ImportFilter;
            dlg.Multiselect = true;
            dlg.InitialDirectory = _database.Directory;
            // Cancelling the dialog returns without importing or saving anything.
            if (dlg.ShowDialog() == false)
            {
                return;
            }
            try
            {
                // All selected files go to the import at once, under the node the command was
                // invoked on.
                _measurementImport.Import(node, dlg.FileNames);

                // The auto-save runs only after the import returns without an exception.
                _explorer.PcExplorer.AutoSave();
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, not the full exception.
                _log.Error("Error reading protocol from file. Reason " + ex.Message);
                ErrorBox.ShowError(_rm, 30001);
            }
        }

        public string Image
        {
            get
            {
                return "SymbolBarImportMessung";
            }
        }

        public ResourceType ImageResourceType
        {
            get { return ResourceType.Theme; }
        }

        public string Text
        {
            get { return "Button.Explorer.ImportMeasurements"; }
        }

        public string ToolTip
        {
            get { return "Button.Explorer.ImportMeasurements"; }
        }
    }
}
