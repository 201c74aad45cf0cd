/*
 * Toolbar command that copies the measurement files of the marked archive nodes into a folder the
 * user picks. CanExecute enables it when any marked node's MeasurementFile attribute names an
 * existing file; a relative name stands in DataFolder, as the viewer and the remove handler read
 * it. ExecuteExport asks for a folder, derives a free target name from each node's name,
 * and copies each file. Missing source files
 * are logged and skipped. A failed copy shows error 30003 and the loop moves on to the next node.
 */
using System;
using System.IO;
using System.Linq;
using System.Resources;
using System.Reflection;

using Common.Logging;

using Obbera.Base;
using Obbera.BusinessObjects.Archive;
using Obbera.Base.StructureDescription;
using Obbera.Framework.Archive.BL.Interfaces;
using Obbera.Framework.Archive.BL.Interfaces.Description;
using Obbera.Modules.Interfaces;


namespace Obbera.Modules
{
    public class CommandDescriptionExportMeasurements : ICustomTreeCommandDescription
    {

        private readonly IExplorer _iExlorer;
        private readonly ILog _log;

        private string DataFolder { get; set; }


        public CommandDescriptionExportMeasurements(IExplorer explorer, string dataFolder, ProgramType programType)
        {

            _iExlorer = explorer;
            _log = LogManager.GetCurrentClassLogger();

            DataFolder = dataFolder;


        }

        public bool CanExecute(IArchiveTree tree)
        {
            bool returnValue = false;
            // The loop stops at the first marked node with an existing export file. With no marked
            // nodes, the result stays false.
            foreach (IArchiveNode frameworkNode in tree.MarkedNodes)
            {
                var measurementFile = _iExlorer.ExplorerDescription.GetStringValue(frameworkNode.Data, StringAttributeType.MeasurementFile);
                if (!string.IsNullOrEmpty(measurementFile) && File.Exists(InDataFolder(measurementFile)))
                {
                    returnValue = true;
                    break;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// A relative file name, e.g. "m17.dat", is taken to be relative to the data folder; a
        /// rooted path is kept unchanged.
        /// </summary>
        private string InDataFolder(string fileName)
        {
            return Path.IsPathRooted(fileName) ? fileName : Path.Combine(DataFolder, fileName);
        }

        private string GetNewFilename(string filename, string selectedPath)
        {
            string name = Path.GetFileName(filename);
            string nameWithoutextension = Path.GetFileNameWithoutExtension(filename);
            // The first candidate keeps the original name and extension. Each later attempt adds a
            // counter: if "Run.XML" and "Run(1).xml" exist, the result is "Run(2).xml". The
            // suffixed names always end in ".xml".
            string newFileName = selectedPath + @"\" + name;

            int i = 0;
            while (File.Exists(newFileName))
            {
                i++;
                newFileName = selectedPath + @"\" + nameWithoutextension + "(" + i + ").xml";
            }
            return newFileName;
        }

        public void Execute(IArchiveTree tree)
        {
            ExecuteExport(tree);
        }



        void ExecuteExport(IArchiveTree tree)
        {
            ResourceManager _rm = new ResourceManager("Obbera.Modules.Obbera.Modules", GetType().Assembly);

            System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.ShowNewFolderButton = true;


            var result = dialog.ShowDialog();

            // Cancelling the folder dialog ends the export before any file is touched.
            if (result != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            if (tree.MarkedNodes.Count() != 0)
            {
                try
                {
                    foreach (var node in tree.MarkedNodes)
                    {
                        var measurementFile = _iExlorer.ExplorerDescription.GetStringValue(node.Data, StringAttributeType.MeasurementFile);
                        if (!string.IsNullOrEmpty(measurementFile))
                        {
                            // The target name is chosen before the source is checked, so that the
                            // skip message can name both paths.
                            string uniqueFileName = GetUniqueFileName(dialog.SelectedPath, measurementFile, node);

                            measurementFile = InDataFolder(measurementFile);

                            if (!File.Exists(measurementFile))
                            {
                                _log.ErrorFormat(@"can't copy {0} to {1}, {0} doesn't exist!", measurementFile, uniqueFileName);
                                continue; // to next measurement
                            }

                            try
                            {
                                // File.Copy is called without overwrite. GetNewFilename already
                                // picked a name that did not exist when it was checked.
                                File.Copy(measurementFile, uniqueFileName);
                                _log.InfoFormat("successfully copied {0} to {1}.", measurementFile, uniqueFileName);
                            }
                            catch (Exception ex)
                            {
                                // A per-file copy failure is reported and logged, and the loop
                                // then continues with the next node.
                                ErrorBox.ShowError(_rm, 30003);
                                _log.ErrorFormat("ExecuteExport: can't copy {0} to {1}, reason: {2}", measurementFile, uniqueFileName, ex);
                            }
                        }
                    }

                }
                catch (Exception ex)
                {

                    // The outer handler catches failures outside a single copy. It ends the whole
                    // export with the same error 30003.
                    _log.Error("ExecuteExport: file can not be saved. Reason " + Format.Exception(ex));

                    ErrorBox.ShowError(_rm, 30003);
                }
            }
        }

        private string GetUniqueFileName(string selectedPath, string paramValMeasurementFile, IArchiveNode frameworkNode)
        {
            // An empty or blank node name falls back to "export" followed by the current local
            // time text.
            string baseFileName = frameworkNode.Name;
            if (string.IsNullOrWhiteSpace(baseFileName))
            {
                baseFileName = "export" + DateTime.Now.ToString();
            }
            // Every character invalid in a file name is replaced with '_'. For example, a node
            // named "A/B" with source "M00000007.XML" becomes "A_B.XML" in the selected folder.
            string sanitisedNewFileName = System.IO.Path.GetInvalidFileNameChars().Aggregate(baseFileName, (current, c) => current.Replace(c, '_'));
            string str8 = Path.GetExtension(paramValMeasurementFile);
            string newFileName = GetNewFilename(sanitisedNewFileName + str8, selectedPath);
            return newFileName;
        }

        public string Image
        {
            get
            {
                return "SymbolBarExportMessung";
            }
        }

        public ResourceType ImageResourceType
        {
            get { return ResourceType.Theme; }
        }

        public string Text
        {
            get { return "Button.Explorer.ExportMeasurements"; }
        }

        public string ToolTip
        {
            get { return "Button.Explorer.ExportMeasurements"; }
        }
    }
}
