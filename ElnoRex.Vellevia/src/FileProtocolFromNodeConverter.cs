/*
 * Builds and updates instrument archive files through the wrapmmgr WMmgr library, driven by nodes
 * of an archive tree. CreateWMmFileFromArchiveNodeData resolves the node's stored path and does
 * one of two things: it returns an existing non-.ARG path unchanged, or it creates or copies a
 * library file whose class fits the node type and returns that file's path. ModifyWMmFile opens an
 * existing file and rewrites its long name and typed header data. Both routes end in the
 * SetFileInfoIn* writers, which read each field from the tree description and keep the file's
 * current value when the attribute is missing or out of range. Callers receive only paths or
 * flags, so the library file objects do not leave this class.
 */
using System;
using System.IO;
using NValidate.Framework;
using Obbera.Base.StructureDescription;
using Obbera.BusinessObjects.Archive;
using Obbera.BusinessObjects.Archive.Interfaces;
using Obbera.Framework.Archive.DA;
using Obbera.Library.Measurement;
using wrapmmgr;

namespace ElnoRex.Vellevia
{
    public static class FileProtocolFromNodeConverter
    {
        /// <summary>
        /// Tree description read by every SetFileInfoFromArchiveNodeParam overload. It is not
        /// passed as a parameter, so CreateWMmFileFromArchiveNodeData or ModifyWMmFileInfo must
        /// assign it before any SetFileInfoIn* writer runs. It keeps the value from the most recent
        /// such call.
        /// </summary>
        private static IObberaArchiveTreeDescription _treeDescription = null;

        private static readonly Common.Logging.ILog Log =
        Common.Logging.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Chooses between the Rlt2 and Rlt1 measurement-program formats. It is used both when a
        /// ProgMeas file is created and when IsUseableWMmFile decides whether an existing file may
        /// serve a ProgMeas node, so the two decisions always agree. It starts as true.
        /// </summary>
        private static bool _isFWV2013OrNewer = true;

        #region public api

        /// <summary>
        /// Modifys the WMm file file header
        /// </summary>
        /// <param name="treeDescription">The tree description</param>
        /// <param name="archiveNodeData">The archive node data.</param>
        /// <param name="parentNodeData">The parent node data</param>
        /// <param name="currentPath">The current path.</param>
        /// <returns></returns>
        public static bool ModifyWMmFile(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData archiveNodeData, ArchiveNodeData parentNodeData, string currentPath)
        {
            // Stays true unless ModifyWMmFileInfo reports a type mismatch. A null node, or a path
            // that WMmgr.Open does not open with code 0, therefore yields true. Only a blank or
            // whitespace path returns false.
            bool ret = true;
            if (string.IsNullOrWhiteSpace(currentPath))
            {
                return false;
            }

            WMmFile wmmFile;
            // The file is changed only when the node exists, Open returns 0 and an object comes
            // back. Because the null-node test comes first, Open is never called for a null node.
            if (archiveNodeData != null && WMmgr.Open(out wmmFile, currentPath) == 0 && wmmFile != null)
            {
                // The try/finally makes sure the opened file is closed and disposed even when a
                // writer throws; the exception still reaches the caller.
                try
                {
                    ret = ModifyWMmFileInfo(treeDescription, archiveNodeData, parentNodeData, wmmFile, currentPath);
                }
                finally
                {
                    wmmFile.Close();
                    wmmFile.Dispose();
                    wmmFile = null;
                }
            }

            return ret;
        }

        /// <summary>
        /// Creates the WMm file for the archive node below the current path.
        /// The path of the resulting file is returned.
        /// </summary>
        /// <param name="treeDescription">The tree description.</param>
        /// <param name="archiveNodeData">The archive node data.</param>
        /// <param name="parentNodeData">The parent node data</param>
        /// <param name="currentPath">The temp path</param>
        /// <returns></returns>
        public static string CreateWMmFileFromArchiveNodeData(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData archiveNodeData, ArchiveNodeData parentNodeData, string currentPath)
        {
            // Stored first, because the path lookups just below and every attribute writer reached
            // from the switch read this static field rather than a parameter.
            _treeDescription = treeDescription;

            // The node type comes from the name of the node's description. It drives both the type
            // check of the stored file and the switch below.
            NodeType nodetype = Converter.StringToNodeType(archiveNodeData.Description.Name);

            string metakNodePath = _treeDescription.GetValue(archiveNodeData, nodetype, StringAttributeType.Path);
            // The Path attribute is tried first. If it is blank, or no file exists there, the
            // SOHTPath attribute replaces it. That fallback value is logged but not checked for
            // existence before the next test.
            if (string.IsNullOrWhiteSpace(metakNodePath) || !System.IO.File.Exists(metakNodePath))
            {
                string fallback = metakNodePath;
                metakNodePath = _treeDescription.GetValue(archiveNodeData, nodetype, StringAttributeType.SOHTPath);
                Log.Info("Node path " + fallback + " not found or empty. Trying at " + metakNodePath);
            }

            // A non-blank path whose extension is anything other than .ARG is returned as is, and
            // no file is created or copied. The comparison is case-insensitive through
            // ToUpperInvariant, so ".arg" counts as .ARG. For example, a stored D:\arch\p1.wmm
            // goes straight back to the caller, while D:\arch\ROOT.arg continues below.
            if (!string.IsNullOrWhiteSpace(metakNodePath) && Path.GetExtension(metakNodePath).ToUpperInvariant() != ".ARG")
            {
                return metakNodePath;
            }

            // now at this point metakNodePath might be null, but that is OK (e.g. if the user wants to create a new measurement), or we might have a
            // FILE instead of a FOLDER here (just to stay backwards compatible to older GS Data) - but this ends here - don't use this node then.
            var name = archiveNodeData.Name;
            // From here on the stored path is blank or ends in .ARG. Node types without a case,
            // DataLogger and failed creations all leave this empty string as the result.
            string resultNodePath = ""; // avoid returning an uninitialized wrapmmstream

            // The stored path is kept as a source only if it opens as a library file whose class
            // fits the node type. Otherwise it is cleared, and the Add* and copy calls below
            // receive an empty source path.
            if (!IsUseableFolderNodePath(nodetype, metakNodePath))
            {
                metakNodePath = string.Empty;
            }

            switch (nodetype)
            {
                case NodeType.MeasDataBase:
                    {
                        WMmFolder newNodeWmmFile = null;
                        // The folder is added below currentPath under the node name, with the
                        // validated or cleared stored path as its first argument.
                        WMmgr.AddFolder(metakNodePath, currentPath, name, ref newNodeWmmFile);
                        // GetPathFromFileInfo reads the created object's path and already closes
                        // and disposes it. If AddFolder returned null, the empty result is kept.
                        resultNodePath = GetPathFromFileInfo(resultNodePath, newNodeWmmFile);
                        if (newNodeWmmFile != null)
                        {
                            newNodeWmmFile.Dispose();
                        }

                        break;
                    }

                case NodeType.SyncRoot:
                    {
                        // leeres ROOT-File erzeugen wenn der Pfad noch nicht existiert.
                        resultNodePath = Path.Combine(currentPath, "ROOT.ARG");
                        // The ROOT.ARG path is returned whether or not CreateSyncOrRoot succeeds.
                        // An existing ROOT.ARG is left untouched.
                        CreateSyncOrRoot(resultNodePath);
                        break;
                    }

                // These node types are handled as protocol files. The stored file is copied into
                // currentPath instead of being built from node attributes, and no attribute values
                // are written. IsUseableWMmFile has no class rule for most of them, so any file
                // that Open accepts is kept as the source.
                case NodeType.Atmosphere:
                case NodeType.Clathrane:
                case NodeType.Delphin:
                case NodeType.ExpertModel:
                case NodeType.Laplace:
                case NodeType.Oxygen:
                case NodeType.ProtocolConfig:
                case NodeType.SigmaL:
                case NodeType.UserDefinedBoolProperty:
                    {
                        // metakNodePath can also be empty because the stored file failed
                        // IsUseableFolderNodePath just above. In every empty case, currentPath
                        // itself becomes the result and nothing is copied.
                        if (string.IsNullOrEmpty(metakNodePath))
                        {
                            // metakNodePath kann ein leerer String sein wenn das Kommando = Uploadlog im Playbackmode vom ObberaArchiveTree angestoßen wurde.
                            resultNodePath = currentPath;
                            break;
                        }

                        // tempPath enthält den Pfad AUF DAS GERÄT. (nodepath wird vom Aufrufer aus IStorageTreeDescription.NodeToStorageTreePath berechnet)
                        WMmFileProtocolBase wmmFile = null;
                        WMmFileInfoEntry wmmNewFileInfo = null;
                        // A nonzero return code or a null object is only logged. The method goes
                        // on and still uses the copied object if one came back, even with a
                        // nonzero code.
                        int ret = WMmgr.CopyProtocol(metakNodePath, currentPath, ref wmmFile);
                        if (ret != 0 || wmmFile == null)
                        {
                            Log.ErrorFormat("FileProtocolFromNodeConverter.CreateWMmFileFromArchiveNodeData: Error in copy {0} to {1}, HRESULT {2}", metakNodePath, currentPath, ret);
                        }

                        if (wmmFile != null)
                        {
                            // The result is the path that the copied file reports in its info
                            // entry, not currentPath.
                            wmmFile.GetFileInfo(out wmmNewFileInfo);
                            resultNodePath = wmmNewFileInfo.Filepath;
                            var g = new ProtocolColonHack();
                            // The node name passes through ProtocolColonHack.RemoveFakedColon
                            // before it becomes the long name. The unmodified name is not used
                            // after this point.
                            name = g.RemoveFakedColon(name);
                            // Passing the already-open copy makes SetLongNameInWmmFile write to it
                            // without closing it. This method therefore remains responsible for
                            // the Close and Dispose that follow.
                            SetLongNameInWmmFile(name, resultNodePath, wmmFile);
                            Log.InfoFormat("FileProtocolFromNodeConverter.CreateWMmFileFromArchiveNodeData: file {0} copied to {1}, new Path {2}", metakNodePath, currentPath, resultNodePath);
                            wmmFile.Close(); // ohne dieses Close schlägt der DownloadFile in FileSystem.UploadFile der LoggingSensors fehl weil die datei noch offen ist (wird im XTracert einige zeilen darunter geschlossen)
                            wmmFile.Dispose();
                            wmmFile = null;
                        }
                        else
                        {
                            // When the copy produced no object, resultNodePath keeps its value,
                            // which is the empty string here, and that is returned.
                            Log.ErrorFormat("Error in CreateWMmFileFromArchiveNodeData: file {0} can not be copied to {1}!", metakNodePath, currentPath);
                        }

                        break;
                    }

                // here we know, that the archive node has already a already content assigned (e.g measurement folder in case of open measurement:
                // if no content (archiveNodeData.Content == null), that would be create the measurement, which was not implemented until now)
                case NodeType.MeasDataFolder:
                    {
                        WMmFolder wmmFileFolder = null;

                        // Unlike the protocol types, a measurement data folder gets no attribute
                        // data; only the path of the new folder is taken.
                        WMmgr.AddFolder(metakNodePath, currentPath, name, ref wmmFileFolder);
                        resultNodePath = GetPathFromFileInfo(resultNodePath, wmmFileFolder);
                        if (wmmFileFolder != null)
                        {
                            wmmFileFolder.Close();
                            wmmFileFolder.Dispose();
                            wmmFileFolder = null;
                        }

                        break;
                    }

                case NodeType.Location:
                    {
                        WMmLocation wmmFileLocation = null;
                        // The location is created first, then its address attributes are written
                        // while the object is still open, and only then is the path read. This
                        // order matters because GetPathFromFileInfo closes the file.
                        WMmgr.AddLocation(metakNodePath, currentPath, name, ref wmmFileLocation);

                        if (wmmFileLocation != null)
                        {
                            SetFileInfoInWMmLocation(archiveNodeData, nodetype, wmmFileLocation);
                        }

                        resultNodePath = GetPathFromFileInfo(resultNodePath, wmmFileLocation);
                        if (wmmFileLocation != null)
                        {
                            wmmFileLocation.Close();
                            wmmFileLocation.Dispose();
                            wmmFileLocation = null;
                        }

                        break;
                    }

                case NodeType.MeasPoint:
                    {
                        WMmPoint wmmFilePoint = null;

                        // File.Exists returns false for an empty string. A cleared or missing
                        // stored path therefore selects the overload without a source, and an
                        // existing stored file is passed as the source of the new point.
                        if (!File.Exists(metakNodePath))
                        {
                            WMmgr.AddPoint(currentPath, name, ref wmmFilePoint);
                        }
                        else
                        {
                            WMmgr.AddPoint(metakNodePath, currentPath, name, ref wmmFilePoint);
                        }

                        if (wmmFilePoint != null)
                        {
                            // Point attributes, including geometry, dimensions and power, must be
                            // written before GetPathFromFileInfo closes the object.
                            SetFileInfoInWMmPoint(archiveNodeData, nodetype, wmmFilePoint);
                        }

                        resultNodePath = GetPathFromFileInfo(resultNodePath, wmmFilePoint);
                        if (wmmFilePoint != null)
                        {
                            wmmFilePoint.Close();
                            wmmFilePoint.Dispose();
                            wmmFilePoint = null;
                        }

                        break;
                    }

                case NodeType.Prog:
                    {
                        WMmProg wmmFileProg = null;
                        WMmgr.AddProg(metakNodePath, currentPath, name, ref wmmFileProg);

                        if (wmmFileProg != null)
                        {
                            // Program data from the node is written into the new WMmProg before
                            // its path is read and the object closed.
                            SetFileInfoInWMmProg(archiveNodeData, nodetype, wmmFileProg);
                        }

                        resultNodePath = GetPathFromFileInfo(resultNodePath, wmmFileProg);
                        if (wmmFileProg != null)
                        {
                            wmmFileProg.Close();
                            wmmFileProg.Dispose();
                            wmmFileProg = null;
                        }

                        break;
                    }

                case NodeType.ProgPmv:
                    {
                        WMmProgPmv wmmFilePmvProg = null;
                        WMmgr.AddProgPmv(metakNodePath, currentPath, name, ref wmmFilePmvProg);

                        if (wmmFilePmvProg != null)
                        {
                            // The PMV writer fills units, clothing and activity values and the
                            // shared program data before the path is read.
                            SetFileInfoInWMmProgPmv(archiveNodeData, nodetype, wmmFilePmvProg);
                        }

                        resultNodePath = GetPathFromFileInfo(resultNodePath, wmmFilePmvProg);
                        if (wmmFilePmvProg != null)
                        {
                            wmmFilePmvProg.Close();
                            wmmFilePmvProg.Dispose();
                            wmmFilePmvProg = null;
                        }

                        break;
                    }

                case NodeType.ProgNet:
                    {
                        WMmProgNET wmmFileProgNET = null;
                        WMmgr.AddProgNet(metakNodePath, currentPath, name, ref wmmFileProgNET);

                        if (wmmFileProgNET != null)
                        {
                            // WMmProgNET objects get the shared program data through their NetData
                            // block.
                            SetFileInfoInWMmProgNET(archiveNodeData, nodetype, wmmFileProgNET);
                        }

                        resultNodePath = GetPathFromFileInfo(resultNodePath, wmmFileProgNET);
                        if (wmmFileProgNET != null)
                        {
                            wmmFileProgNET.Close();
                            wmmFileProgNET.Dispose();
                            wmmFileProgNET = null;
                        }

                        break;
                    }

                case NodeType.ProgWbgt:
                    {
                        WMmProgWbgt wmmFileWbgtProg = null;
                        WMmgr.AddProgWbgt(metakNodePath, currentPath, name, ref wmmFileWbgtProg);

                        if (wmmFileWbgtProg != null)
                        {
                            // WBGT programs likewise receive only the shared program data block.
                            SetFileInfoInWMmProgWbgt(archiveNodeData, nodetype, wmmFileWbgtProg);
                        }

                        resultNodePath = GetPathFromFileInfo(resultNodePath, wmmFileWbgtProg);
                        if (wmmFileWbgtProg != null)
                        {
                            wmmFileWbgtProg.Close();
                            wmmFileWbgtProg.Dispose();
                            wmmFileWbgtProg = null;
                        }

                        break;
                    }

                case NodeType.ProgTurb:
                    {
                        WMmProgTurb wmmFileTurbProg = null;
                        // Turbulence programs get no attribute writer here; only the path of the
                        // created object is returned.
                        WMmgr.AddProgTurb(metakNodePath, currentPath, name, ref wmmFileTurbProg);

                        resultNodePath = GetPathFromFileInfo(resultNodePath, wmmFileTurbProg);
                        if (wmmFileTurbProg != null)
                        {
                            wmmFileTurbProg.Close();
                            wmmFileTurbProg.Dispose();
                            wmmFileTurbProg = null;
                        }

                        break;
                    }

                case NodeType.ProgMeas:
                    {
                        // Rlt2 is created when the flag is set, Rlt1 otherwise. The stored path
                        // reaching these helpers has already passed IsUseableWMmFile under the
                        // same flag, so a kept source always matches the chosen format.
                        if (_isFWV2013OrNewer)
                        {
                            resultNodePath = CreateRlt2MeasurementFolder(archiveNodeData, parentNodeData, currentPath, metakNodePath);
                        }
                        else
                        {
                            resultNodePath = CreateRlt1MeasurementFolder(archiveNodeData, parentNodeData, currentPath, metakNodePath);
                        }

                        break;
                    }

                // DataLogger nodes create nothing, and the empty string is returned.
                case NodeType.DataLogger:
                    break;
            }

            return resultNodePath;
        }

        /// <summary>
        /// The file is removed through WMmgr only if File.Exists finds it. A missing path, or a
        /// directory, is ignored without logging.
        /// </summary>
        public static void DeleteWMmFile(string path)
        {
            if (File.Exists(path))
            {
                Log.Info("Vellevia.FileProtocolFromNodeConverter: deleting file " + path);
                WMmgr.Delete(path);
            }
        }

        #endregion

        #region implementation specialties

        /// <summary>
        /// Returns false only when the opened file's class does not fit the node type. Every other
        /// route, including node types without a case and objects whose class fails the inner
        /// checks, returns true.
        /// </summary>
        private static bool ModifyWMmFileInfo(IObberaArchiveTreeDescription treeDescription, ArchiveNodeData archiveNodeData, ArchiveNodeData parentNodeData, WMmFile wmmFile, string currentPath)
        {
            bool ret = true;
            NodeType nodetype = Converter.StringToNodeType(archiveNodeData.Description.Name);
            string name = archiveNodeData.Name;
            if (!IsUseableWMmFile(nodetype, wmmFile))
            {
                return false;
            }

            // A null or empty name leaves the existing long name. Unlike SetLongNameInWmmFile, a
            // whitespace-only name is written here, and a failure to set it is not caught.
            if (!string.IsNullOrEmpty(name))
            {
                wmmFile.LongName = name;
            }

            // Assigned only after the type check, so a mismatching file returns false without
            // touching the static description. It must come before the switch because every writer
            // reads it.
            _treeDescription = treeDescription;
            switch (nodetype)
            {
                case NodeType.Location:
                    if (wmmFile is WMmLocation)
                    {
                        SetFileInfoInWMmLocation(archiveNodeData, nodetype, wmmFile as WMmLocation);
                    }

                    break;
                case NodeType.MeasPoint:
                    if (wmmFile is WMmPoint)
                    {
                        SetFileInfoInWMmPoint(archiveNodeData, nodetype, wmmFile as WMmPoint);
                    }

                    break;
                // ProgNet nodes go through the plain WMmProg writer and are changed only when the
                // opened object is a WMmProg. IsUseableWMmFile has no rule for ProgNet, so objects
                // of other classes pass the check and are left unchanged.
                case NodeType.Prog:
                case NodeType.ProgNet:
                    if (wmmFile is WMmProg)
                    {
                        SetFileInfoInWMmProg(archiveNodeData, nodetype, wmmFile as WMmProg);
                    }

                    break;
                case NodeType.ProgMeas:
                    // Both formats are tested, Rlt first. IsUseableWMmFile has already admitted
                    // only the one that matches _isFWV2013OrNewer.
                    if (wmmFile is WMmProgRlt)
                    {
                        SetFileInfoInWMmProgRlt(parentNodeData, archiveNodeData, nodetype, wmmFile as WMmProgRlt);
                    }
                    else if (wmmFile is WMmProgRlt2)
                    {
                        SetFileInfoInWMmProgRlt2(parentNodeData, archiveNodeData, nodetype, wmmFile as WMmProgRlt2);
                    }

                    break;
                case NodeType.ProgPmv:
                    if (wmmFile is WMmProgPmv)
                    {
                        SetFileInfoInWMmProgPmv(archiveNodeData, nodetype, wmmFile as WMmProgPmv);
                    }

                    break;
                case NodeType.ProgWbgt:
                    if (wmmFile is WMmProgWbgt)
                    {
                        SetFileInfoInWMmProgWbgt(archiveNodeData, nodetype, wmmFile as WMmProgWbgt);
                    }

                    break;
                case NodeType.DataLogger:
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Makes sure a root file exists at the given path. If it is missing, the method asks WMmgr
        /// to create a folder in the same directory and renames what it produced. The result is
        /// true when the target file exists afterward.
        /// </summary>
        public static bool CreateSyncOrRoot(string fullArgFilePath)
        {
            // Nothing is created or renamed when the target already exists.
            if (File.Exists(fullArgFilePath))
            {
                return true;
            }

            WMmFolder newNodeWmmFolder = null;
            string folder = Path.GetDirectoryName(fullArgFilePath);
            var fileNameWithOutExtenstion = Path.GetFileNameWithoutExtension(fullArgFilePath);
            // For C:\t\ROOT.ARG this gives folder C:\t, base name ROOT and target directory
            // C:\t\ROOT.
            var fullPathFolderWithoutExt = Path.Combine(folder, fileNameWithOutExtenstion);
            WMmgr.AddFolder(folder, fileNameWithOutExtenstion, ref newNodeWmmFolder);
            string resultNodePath = string.Empty;
            // This is the path reported by the created folder, which GetPathFromFileInfo also
            // closes. If AddFolder returned null, the path stays empty and File.Move below rejects
            // it with an exception.
            resultNodePath = GetPathFromFileInfo(resultNodePath, newNodeWmmFolder);
            if (newNodeWmmFolder != null)
            {
                newNodeWmmFolder.Dispose();
            }

            // The created file is renamed to the requested name. The directory beside it, with the
            // same name minus extension, is then renamed to match. For example, a created
            // C:\t\F.ARG with directory C:\t\F becomes C:\t\ROOT.ARG and C:\t\ROOT. Directory.Move
            // throws if that directory does not exist.
            File.Move(resultNodePath, fullArgFilePath);
            Directory.Move(Path.Combine(Path.GetDirectoryName(resultNodePath), Path.GetFileNameWithoutExtension(resultNodePath)), fullPathFolderWithoutExt);

            if (File.Exists(fullArgFilePath))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rlt1 format: creates a WMmProgRlt below currentPath, using tempNodePath as source, and
        /// writes its network data from the node and parent. It returns the new path, or an empty
        /// string when no object came back.
        /// </summary>
        private static string CreateRlt1MeasurementFolder(ArchiveNodeData archiveNodeData, ArchiveNodeData parentNodeData, string currentPath, string tempNodePath)
        {
            var name = archiveNodeData.Name;
            string resultNodePath = string.Empty;
            WMmProgRlt wmmFileRltProg = null;

            WMmgr.AddProgRlt(tempNodePath, currentPath, name, ref wmmFileRltProg);
            if (wmmFileRltProg != null)
            {
                SetFileInfoInWMmProgRlt(parentNodeData, archiveNodeData, NodeType.ProgMeas, wmmFileRltProg);
            }
            resultNodePath = GetPathFromFileInfo(resultNodePath, wmmFileRltProg);
            if (wmmFileRltProg != null)
            {
                wmmFileRltProg.Dispose();
            }

            return resultNodePath;
        }

        /// <summary>
        /// Rlt2 format: the same steps with WMmProgRlt2, whose data block also holds program data
        /// and a target flow rate.
        /// </summary>
        private static string CreateRlt2MeasurementFolder(ArchiveNodeData archiveNodeData, ArchiveNodeData parentNodeData, string currentPath, string tempNodePath)
        {
            var name = archiveNodeData.Name;
            string resultNodePath = string.Empty;
            WMmProgRlt2 wmmFileRlt2Prog = null;

            WMmgr.AddProgRlt2(tempNodePath, currentPath, name, ref wmmFileRlt2Prog);
            if (wmmFileRlt2Prog != null)
            {
                SetFileInfoInWMmProgRlt2(parentNodeData, archiveNodeData, NodeType.ProgMeas, wmmFileRlt2Prog);
            }
            resultNodePath = GetPathFromFileInfo(resultNodePath, wmmFileRlt2Prog);
            if (wmmFileRlt2Prog != null)
            {
                wmmFileRlt2Prog.Dispose();
            }

            return resultNodePath;
        }

        /// <summary>
        /// Decides whether a stored path may serve as the source for a new node file. A blank path
        /// fails; otherwise the file is opened and its runtime class is checked against the node
        /// type.
        /// </summary>
        private static bool IsUseableFolderNodePath(NodeType nodetype, string tempNodePath)
        {
            bool r = true;
            if (string.IsNullOrWhiteSpace(tempNodePath))
            {
                return false;
            }

            WMmFile wmmFile = null;
            try
            {
                // The return code of Open is not checked. If wmmFile stays null, the "is" tests
                // fail for node types that have a rule, while node types without a rule still
                // return true.
                WMmgr.Open(out wmmFile, tempNodePath);
                r = IsUseableWMmFile(nodetype, wmmFile);
            }
            catch
            {
                // Any exception while opening or checking counts as unusable, so the caller clears
                // the path instead of failing.
                r = false;
            }
            finally
            {
                // Only an object that was actually opened is closed and disposed; the boolean
                // result does not depend on this.
                if (wmmFile != null)
                {
                    wmmFile.Close();
                    wmmFile.Dispose();
                }
            }

            return r;
        }

        /// <summary>
        /// Maps each node type to the library class its file must have. MeasDataBase, ProgNet and
        /// node types without a case, as well as the explicit ProgExternal, ProgExternal2 and
        /// Clathrane cases, accept any object, including null.
        /// </summary>
        private static bool IsUseableWMmFile(NodeType nodetype, WMmFile file)
        {
            bool r = true;
            switch (nodetype)
            {
                case NodeType.MeasDataFolder:
                    if (!(file is WMmFolder))
                    {
                        r = false;
                    }

                    break;
                case NodeType.Location:
                    if (!(file is WMmLocation))
                    {
                        r = false;
                    }

                    break;
                case NodeType.MeasPoint:
                    if (!(file is WMmPoint))
                    {
                        r = false;
                    }

                    break;
                case NodeType.Prog:
                    if (!(file is WMmProg))
                    {
                        r = false;
                    }

                    break;
                case NodeType.ProgPmv:
                    if (!(file is WMmProgPmv))
                    {
                        r = false;
                    }

                    break;
                case NodeType.ProgMeas:
                    // ProgMeas accepts only the format chosen by _isFWV2013OrNewer. With the flag
                    // set, a WMmProgRlt2 passes and a WMmProgRlt fails; with it cleared, the
                    // reverse holds.
                    if ((file is WMmProgRlt2) && _isFWV2013OrNewer)
                    {
                        r = true;
                    }
                    else if ((file is WMmProgRlt) && !_isFWV2013OrNewer)
                    {
                        r = true;
                    }
                    else
                    {
                        r = false;
                    }

                    break;
                case NodeType.ProgTurb:
                    if (!(file is WMmProgTurb))
                    {
                        r = false;
                    }

                    break;
                case NodeType.ProgWbgt:
                    if (!(file is WMmProgWbgt))
                    {
                        r = false;
                    }

                    break;
                case NodeType.ProgExternal:
                    break;
                case NodeType.ProgExternal2:
                    break;
                case NodeType.Clathrane:
                    break;
            }

            return r;
        }

        /// <summary>
        /// Returns newPath unchanged when the object is null. Otherwise it returns the object's
        /// reported file path and closes and disposes the object. All writes must therefore happen
        /// before this call, and the object must not be used afterward.
        /// </summary>
        private static string GetPathFromFileInfo(string newPath, WMmFile wmmFile)
        {
            if (wmmFile != null)
            {
                WMmFileInfoEntry wmmFileInfo = null;
                wmmFile.GetFileInfo(out wmmFileInfo);
                newPath = wmmFileInfo.Filepath; // hier wird der Pfad gewinnen werden der gebraucht wird um im m-mannagerdie datei hochzuladen.
                wmmFile.Close();
                wmmFile.Dispose();
            }

            return newPath;
        }

        /// <summary>
        /// Sets the long name in wmm file.
        /// Be, carefull, don't use Info stuff with the # :-).
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="newPath">The new path.</param>
        /// <param name="optionalFile">The optional file.</param>
        private static void SetLongNameInWmmFile(string name, string newPath, WMmFile optionalFile)
        {
            WMmFile wmmFile;

            // Ownership rule: a file passed in belongs to the caller and stays open. A file opened
            // here by path is closed and disposed in the finally block.
            if (optionalFile != null)
            {
                wmmFile = optionalFile;
            }
            else
            {
                WMmgr.Open(out wmmFile, newPath);
            }

            try
            {
                // Null or whitespace names are skipped. Any exception from setting the name is
                // logged and swallowed, so a rejected name does not stop file creation.
                if (wmmFile != null && !string.IsNullOrWhiteSpace(name))
                {
                    wmmFile.LongName = name; // werfen wenn name aus lauter # besteht.
                }
            }
            catch
            {
                Log.ErrorFormat("Set name failed {0}", name);
            }
            finally
            {
                if (optionalFile == null && wmmFile != null)
                {
                    wmmFile.Close();
                    wmmFile.Dispose();
                    wmmFile = null;
                }
            }
        }

        #endregion

        #region file params

        #region Location

        /// <summary>
        /// Copies five address strings from the node into the location data. A field keeps its
        /// current value only when the attribute lookup returns null; an empty string does
        /// overwrite it.
        /// </summary>
        private static void SetFileInfoInWMmLocation(ArchiveNodeData nodeData, NodeType nodetype, WMmLocation file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();
            // The data object is read from the file, changed, and assigned back through
            // file.LocationData before the using block disposes it. The assignment is what hands
            // the changes to the file.
            using (_WMEASLOCATIONDATA locationdata = file.LocationData)
            {
                locationdata.ucszStreet = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, StringAttributeType.Street, locationdata.ucszStreet);
                locationdata.ucszPostalCode = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, StringAttributeType.PostalCode, locationdata.ucszPostalCode);
                locationdata.ucszCity = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, StringAttributeType.City, locationdata.ucszCity);
                locationdata.ucszContact = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, StringAttributeType.ContactSource, locationdata.ucszContact);
                locationdata.ucszOrderNumber = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, StringAttributeType.OrderNumber, locationdata.ucszOrderNumber);

                file.LocationData = locationdata;
            }
        }

        #endregion

        #region Point

        private static void SetFileInfoInWMmPoint(ArchiveNodeData nodeData, NodeType nodetype, WMmPoint file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();

            using (_WMEASPOINTDATA pointdata = file.PointData)
            {
                // The three measured-quantity flags are stored as bytes, 1 for true and 0 for
                // false. A missing attribute keeps the stored byte.
                pointdata.bTemperatureMeasured = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, BoolAttributeType.TemperatureMeasured, pointdata.bTemperatureMeasured);
                pointdata.bHumidityMeasured = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, BoolAttributeType.HumidityMeasured, pointdata.bHumidityMeasured);
                pointdata.bPressureMeasured = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, BoolAttributeType.PressureMeasured, pointdata.bPressureMeasured);

                pointdata.fTemperatureValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.TemperatureValue, pointdata.fTemperatureValue);
                pointdata.fHumidityValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.HumidityValue, pointdata.fHumidityValue);
                pointdata.fPressureValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.PressureValue, pointdata.fPressureValue);

                pointdata.fFlowRateCorrectionFactorValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.FlowRateCorrectionFactor, pointdata.fFlowRateCorrectionFactorValue);

                pointdata.fPitotFactorValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.PitotFactor, pointdata.fPitotFactorValue);

                pointdata.fGeometryDiameterValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.GeometryDiameter, pointdata.fGeometryDiameterValue);
                // This ISO unit field receives the same fixed code on every write, whatever the
                // archive holds.
                pointdata.wkFactorISOUnit = (ushort)33;
                pointdata.fKFactorValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.KFactor, pointdata.fKFactorValue);
                pointdata.wkFactorUnit = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, IntegerAttributeType.KFactorUnit, pointdata.wkFactorUnit);

                pointdata.fGeometryRectangleAValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.GeometryRectangleA, pointdata.fGeometryRectangleAValue);
                pointdata.fGeometryRectangleBValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.GeometryRectangleB, pointdata.fGeometryRectangleBValue);

                // The archive power is treated as a value in Unit.PowerW and converted with
                // UnitConversion.UserToISO before it is stored. Both power unit fields are then
                // set to one fixed code.
                float archivePowerValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.MaxOutputPower, pointdata.fPowerValue);
                pointdata.fPowerValue = UnitConversion.UserToISO(archivePowerValue, Unit.PowerW);
                pointdata.wPowerISOUnit = (ushort)117;
                pointdata.wPowerUnit = (ushort)117;

                // Geometry is read after all dimension values, so the switch can zero the
                // dimensions that do not belong to it, overriding archive values. For example, a
                // circle keeps its diameter, zeroes rectangle A, B and the K-factor, and takes its
                // diameter unit from GeometryUnit.
                pointdata.eGeometry = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, IntegerAttributeType.Geometry, pointdata.eGeometry);
                switch ((_WE_GEOMETRY)pointdata.eGeometry)
                {
                    case _WE_GEOMETRY.WE_GEOMETRY_RECTANGLE:
                        pointdata.fGeometryDiameterValue = 0f;
                        pointdata.fKFactorValue = 0f;
                        pointdata.wGeometryRectangleUnit = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, IntegerAttributeType.GeometryUnit, pointdata.wGeometryRectangleUnit);
                        break;
                    case _WE_GEOMETRY.WE_GEOMETRY_CIRCLE:
                        pointdata.fGeometryRectangleAValue = 0f;
                        pointdata.fGeometryRectangleBValue = 0f;
                        pointdata.fKFactorValue = 0f;
                        pointdata.wGeometryDiameterUnit = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, IntegerAttributeType.GeometryUnit, pointdata.wGeometryDiameterUnit);
                        break;
                    // K-factor geometry keeps only the K-factor value and unit. Any geometry value
                    // outside the three named cases zeroes all four dimension values.
                    case _WE_GEOMETRY.WE_GEOMETRY_KFAKTOR:
                        pointdata.fGeometryDiameterValue = 0f;
                        pointdata.fGeometryRectangleAValue = 0f;
                        pointdata.fGeometryRectangleBValue = 0f;
                        break;
                    default:
                        pointdata.fGeometryDiameterValue = 0f;
                        pointdata.fGeometryRectangleAValue = 0f;
                        pointdata.fGeometryRectangleBValue = 0f;
                        pointdata.fKFactorValue = 0f;
                        break;
                }

                file.PointData = pointdata;
            }
        }

        #endregion

        #region Prog

        /// <summary>
        /// Fills the three nested parts of Rlt2 data: program data, target flow rate and network
        /// data. Each inner object is assigned back to its parent before the parent is assigned to
        /// file.RltData.
        /// </summary>
        private static void SetFileInfoInWMmProgRlt2(ArchiveNodeData parentData, ArchiveNodeData nodeData, NodeType nodetype, WMmProgRlt2 file)
        {
            using (_WMEASRLTDATA rltdata = file.RltData)
            {
                using (_WMEASPROGDATA progdata = rltdata.tMeasProgData)
                {
                    SetMEASPROGDATA(nodeData, nodetype, progdata);
                    rltdata.tMeasProgData = progdata;
                }

                using (_WTARGETVALUEFLOWRATE targetvalueFlowrateData = rltdata.tTargetValueFlowRate)
                {
                    using (_WTMEASVALUE tFlowData = targetvalueFlowrateData.tValueFlowRate)
                    {
                        // Only the flow-rate value is taken from the node; the other members of
                        // the measured-value block keep their stored contents.
                        tFlowData.fValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.TargetValueFlowRate, tFlowData.fValue);
                        targetvalueFlowrateData.tValueFlowRate = tFlowData;
                    }

                    rltdata.tTargetValueFlowRate = targetvalueFlowrateData;
                }

                using (_WMEASNETWORKDATA rltnetworkdata = rltdata.tMeasNetworkData)
                {
                    // The parent node is passed along because the hole-position choice depends on
                    // the parent measurement point's geometry.
                    SetMEASNETWORKDATA(parentData, nodeData, nodetype, rltnetworkdata);
                    rltdata.tMeasNetworkData = rltnetworkdata;
                }

                file.RltData = rltdata;
            }
        }

        private static void SetFileInfoInWMmProgRlt(ArchiveNodeData parentData, ArchiveNodeData nodeData, NodeType nodetype, WMmProgRlt file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();
            // In the Rlt1 format the whole data block is the network data, so it is filled
            // directly and written back.
            using (_WMEASNETWORKDATA rltdata = file.RltData)
            {
                // Hole-Position muss vom Parent-Node geholt werden
                SetMEASNETWORKDATA(parentData, nodeData, nodetype, rltdata);
                file.RltData = rltdata;
            }
        }

        /// <summary>
        /// Writes uncertainty and edge-spacing values from the node, then the hole position and its
        /// layout. The caller must assign the passed object back to its container.
        /// </summary>
        private static void SetMEASNETWORKDATA(ArchiveNodeData parentData, ArchiveNodeData nodeData, NodeType nodetype, _WMEASNETWORKDATA rltdata)
        {
            rltdata.fUncertaintyChannelValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.UncertaintyChannel, rltdata.fUncertaintyChannelValue);
            rltdata.fUncertaintyDensityValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.UncertaintyDensity, rltdata.fUncertaintyDensityValue);

            rltdata.fEdgeSpacingHorizontalValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.EdgeSpacingHorizontalValue, rltdata.fEdgeSpacingHorizontalValue);
            rltdata.fEdgeSpacingVerticalValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.EdgeSpacingVerticalValue, rltdata.fEdgeSpacingVerticalValue);
            rltdata.fEdgeSpacingCircleValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.EdgeSpacingCircleValue, rltdata.fEdgeSpacingCircleValue);
            rltdata.fEdgeSpacingSquareValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.EdgeSpacingSquareValue, rltdata.fEdgeSpacingSquareValue);

            using (_WHOLEPOSITIONDATA holepositiondata = rltdata.tHolePositionData)
            {
                // geometry starts at 0, and that 0 is also the fallback, so a parent without a
                // Geometry attribute is treated as geometry 0. The parent is queried as a
                // MeasPoint node.
                uint geometry = 0;
                geometry = SetFileInfoFromArchiveNodeParam(parentData, NodeType.MeasPoint, IntegerAttributeType.Geometry, geometry);
                // Geometry 0 takes the HolePositionQuadratic attribute and geometry 2 takes
                // HolePositionCircle. Any other value leaves eHolePosition as stored.
                if (geometry == 0)
                {
                    holepositiondata.eHolePosition = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, LongAttributeType.HolePositionQuadratic, holepositiondata.eHolePosition);
                }
                else if (geometry == 2)
                {
                    holepositiondata.eHolePosition = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, LongAttributeType.HolePositionCircle, holepositiondata.eHolePosition);
                }

                using (_WLAYOUTDATA layoutdata = holepositiondata.tLayout)
                {
                    // Layout counts come from LongAttributeType lookups. The overload chosen by
                    // each field's type does the range check, and out-of-range or missing values
                    // keep the stored count.
                    layoutdata.wPointsHorizontal = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, LongAttributeType.HolePosition_PointsHorizontal, layoutdata.wPointsHorizontal);
                    layoutdata.wPointsVertical = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, LongAttributeType.HolePosition_PointsVertical, layoutdata.wPointsVertical);
                    layoutdata.wPointsSemiAxis = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, LongAttributeType.HolePosition_PointsSemiAxis, layoutdata.wPointsSemiAxis);
                    layoutdata.wAxis = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, LongAttributeType.HolePosition_PointsAxis, layoutdata.wAxis);
                    holepositiondata.tLayout = layoutdata;
                }

                rltdata.tHolePositionData = holepositiondata;
            }
        }

        /// <summary>
        /// Declared with extension syntax but private. It writes only the shared program data block
        /// and then assigns it back to the file.
        /// </summary>
        private static void SetFileInfoInWMmProg(this ArchiveNodeData nodeData, NodeType nodetype, WMmProg file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();
            using (_WMEASPROGDATA progdata = file.ProgData)
            {
                SetMEASPROGDATA(nodeData, nodetype, progdata);
                file.ProgData = progdata;
            }
        }

        /// <summary>
        /// Shared by the Prog, ProgNET, PMV, WBGT and Rlt2 writers. It sets program type, start and
        /// end criteria, rate, start and end time, record count and duration, all from the node.
        /// </summary>
        private static void SetMEASPROGDATA(ArchiveNodeData nodeData, NodeType nodetype, _WMEASPROGDATA progdata)
        {
            progdata.eMeasProgType = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, IntegerAttributeType.MeasProgType, progdata.eMeasProgType);
            progdata.eMeasStartCriteria = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, IntegerAttributeType.StartCondition, progdata.eMeasStartCriteria);
            progdata.eMeasEndCriteria = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, IntegerAttributeType.EndCondition, progdata.eMeasEndCriteria);

            progdata.dwMeasRate = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, LongAttributeType.MeasurementRate, progdata.dwMeasRate);

            #region Measurement Start and End Time is DATE

            DateTime verifier = SetFileInfoFromArchiveNodeParam(
                nodeData,
                nodetype,
                DateTimeAttributeType.MeasStopTime,
                progdata.tEndTime);
            // Dates whose year is below 1601 are discarded, and the stored time is kept. This also
            // applies to the stored value returned as fallback. For example, DateTime.MinValue,
            // year 1, never reaches tEndTime.
            if (verifier.Year >= 1601)
            {
                progdata.tEndTime = verifier;
            }

            verifier = SetFileInfoFromArchiveNodeParam(
                nodeData,
                nodetype,
                DateTimeAttributeType.MeasStartTime,
                progdata.tStartTime);
            if (verifier.Year >= 1601)
            {
                progdata.tStartTime = verifier;
            }

            #endregion

            // The record count and total seconds go through the LongAttributeType range checks, so
            // negative or too large archive values keep the stored numbers.
            progdata.dwNumRecords = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, LongAttributeType.MeasTotalNbOfRecords, progdata.dwNumRecords);

            progdata.dwDuration = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, LongAttributeType.MeasTotalNbOfSeconds, progdata.dwDuration);
        }

        #endregion

        #region ProgNET

        private static void SetFileInfoInWMmProgNET(this ArchiveNodeData nodeData, NodeType nodetype, WMmProgNET file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();
            // Only the program-data part of the NET block is changed; its other contents are
            // written back as read.
            using (_WMEASNETDATA netdata = file.NetData)
            {
                using (_WMEASPROGDATA progdata = netdata.tMeasProgData)
                {
                    SetMEASPROGDATA(nodeData, nodetype, progdata);
                    netdata.tMeasProgData = progdata;
                }

                file.NetData = netdata;
            }
        }

        #endregion

        #region ProgPMV

        private static void SetFileInfoInWMmProgPmv(this ArchiveNodeData nodeData, NodeType nodetype, WMmProgPmv file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();
            using (_WMEASPMVDATA pmvdata = file.PmvData)
            {
                // Both unit fields are filled from IntegerAttributeType lookups, so negative or
                // too large codes keep the stored unit.
                pmvdata.wUnitActivity = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, IntegerAttributeType.ActivityUnit, pmvdata.wUnitActivity);

                pmvdata.wUnitClothIsolation = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, IntegerAttributeType.ClothIsolationUnit, pmvdata.wUnitClothIsolation);
                using (_WTMEASVALUE isolationData = pmvdata.tClothIsolation)
                {
                    isolationData.fValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.ClothIsolationValue, isolationData.fValue);
                    pmvdata.tClothIsolation = isolationData;
                }

                using (_WTMEASVALUE activityData = pmvdata.tActivity)
                {
                    activityData.fValue = SetFileInfoFromArchiveNodeParam(nodeData, nodetype, FloatAttributeType.ActivityValue, activityData.fValue);
                    pmvdata.tActivity = activityData;
                }

                using (_WMEASPROGDATA progdata = pmvdata.tMeasProgData)
                {
                    SetMEASPROGDATA(nodeData, nodetype, progdata);
                    pmvdata.tMeasProgData = progdata;
                }

                file.PmvData = pmvdata;
            }
        }

        #endregion

        #region WBGT Prog

        private static void SetFileInfoInWMmProgWbgt(this ArchiveNodeData nodeData, NodeType nodetype, WMmProgWbgt file)
        {
            Demand.That(nodeData, "nodeData").IsNotNull();
            // Like the NET writer, only the embedded program data of the WBGT block is replaced.
            using (_WMEASWBGTDATA wbgtdata = file.WbgtData)
            {
                using (_WMEASPROGDATA progdata = wbgtdata.tMeasProgData)
                {
                    SetMEASPROGDATA(nodeData, nodetype, progdata);
                    wbgtdata.tMeasProgData = progdata;
                }

                file.WbgtData = wbgtdata;
            }
        }

        #endregion

        #endregion

        #region magic settings var > setting var

        /// <summary>
        /// Accepts archive values from 0 to 4294967295. For example, -1 or 5000000000 keeps val,
        /// and 300 returns 300. A missing value also keeps val.
        /// </summary>
        private static uint SetFileInfoFromArchiveNodeParam(ArchiveNodeData nodeData, NodeType nodetype, LongAttributeType attributeType, uint val)
        {
            long? archiveValue = _treeDescription.GetValue(nodeData, nodetype, attributeType);
            if (archiveValue.HasValue && archiveValue >= 0 && archiveValue <= uint.MaxValue)
            {
                return Convert.ToUInt32(archiveValue.Value);
            }

            InvalidValue();
            return val;
        }

        private static ushort SetFileInfoFromArchiveNodeParam(ArchiveNodeData nodeData, NodeType nodetype, IntegerAttributeType attributeType, ushort val)
        {
            // The lookup is converted to long? so it can be compared with the ushort range. 65535
            // is accepted, while 70000 or -1 keeps val.
            var archiveValue = (long?)_treeDescription.GetValue(nodeData, nodetype, attributeType);
            if (archiveValue.HasValue && archiveValue >= 0 && archiveValue <= ushort.MaxValue)
            {
                return Convert.ToUInt16(archiveValue.Value);
            }

            InvalidValue();
            return val;
        }

        private static ushort SetFileInfoFromArchiveNodeParam(ArchiveNodeData nodeData, NodeType nodetype, LongAttributeType attributeType, ushort val)
        {
            // Same 0 to 65535 window as the integer variant, but fed by a LongAttributeType
            // lookup.
            var archiveValue = _treeDescription.GetValue(nodeData, nodetype, attributeType);
            if (archiveValue.HasValue && archiveValue >= 0 && archiveValue <= ushort.MaxValue)
            {
                return Convert.ToUInt16(archiveValue.Value);
            }

            InvalidValue();
            return val;
        }

        private static uint SetFileInfoFromArchiveNodeParam(ArchiveNodeData nodeData, NodeType nodetype, IntegerAttributeType attributeType, uint val)
        {
            // An integer attribute stored into a uint field; only negative values or a missing
            // value keep val.
            var archiveValue = (long?)_treeDescription.GetValue(nodeData, nodetype, attributeType);
            if (archiveValue.HasValue && archiveValue >= 0 && archiveValue <= uint.MaxValue)
            {
                return Convert.ToUInt32(archiveValue.Value);
            }

            InvalidValue();
            return val;
        }

        private static string SetFileInfoFromArchiveNodeParam(ArchiveNodeData nodeData, NodeType nodetype, StringAttributeType attributeType, string val)
        {
            string archiveValue = _treeDescription.GetValue(nodeData, nodetype, attributeType);
            // Only null counts as missing. An empty or whitespace string is returned and
            // overwrites the field.
            if (archiveValue != null)
            {
                return archiveValue;
            }

            InvalidValue();
            return val;
        }

        private static DateTime SetFileInfoFromArchiveNodeParam(ArchiveNodeData nodeData, NodeType nodetype, DateTimeAttributeType attributeType, DateTime val)
        {
            var archiveValue = _treeDescription.GetValue(nodeData, nodetype, attributeType);
            // Any present date is returned unchanged. The year check lives in SetMEASPROGDATA, not
            // here.
            if (archiveValue.HasValue)
            {
                return archiveValue.Value;
            }

            InvalidValue();
            return val;
        }

        private static float SetFileInfoFromArchiveNodeParam(ArchiveNodeData nodeData, NodeType nodetype, FloatAttributeType attributeType, float val)
        {
            var archiveValue = _treeDescription.GetValue(nodeData, nodetype, attributeType);
            // No range check: any present float, zero or negative, replaces val.
            if (archiveValue.HasValue)
            {
                return archiveValue.Value;
            }

            InvalidValue();
            return val;
        }

        private static byte SetFileInfoFromArchiveNodeParam(ArchiveNodeData nodeData, NodeType nodetype, BoolAttributeType attributeType, byte val)
        {
            // Three states: a missing value keeps the stored byte, true gives 1 and false gives 0.
            bool? archiveValue = _treeDescription.GetValue(nodeData, nodetype, attributeType);
            if (!archiveValue.HasValue)
            {
                InvalidValue();
                return val;
            }

            if (archiveValue.Value)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Called on every fallback. It does nothing, so a rejected or missing attribute only
        /// results in the stored value being kept, with no log entry.
        /// </summary>
        private static void InvalidValue()
        {
        }

        #endregion
    }
}
