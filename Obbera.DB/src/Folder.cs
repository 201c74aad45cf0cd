/*
 * Copies directory trees and tidies a database's data folder against the file paths recorded in
 * the database. Copy mirrors a source tree into a destination, skipping subdirectories whose name
 * contains "Backup". CleanArgFiles collects paths and names from every table prefixed "A_",
 * matches them against the .arg files on disk, and deletes the unreferenced ones, but only when at
 * least half of the recorded paths lie under the data folder. It then prunes the DATA subtree,
 * which relies on the upper-cased DATA path that CleanArgFiles stores beforehand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Linq;
using Obbera.DataAccess.Interfaces;
using System.Data.Common;

namespace Obbera.DB
{
    public class Folder
    {
        public static void Copy(string destinationDir, string source)
        {

            DirectoryInfo directory = new DirectoryInfo(source);
            if (!Directory.Exists(destinationDir))
            {
                Directory.CreateDirectory(destinationDir);
            }

            foreach (DirectoryInfo dir in directory.GetDirectories())
            {
                if (!dir.Name.Contains("Backup"))
                {
                    // Recurses depth-first, building each child destination with a backslash
                    // separator, so the destination tree matches the source minus the skipped
                    // subtrees.
                    Copy(destinationDir + @"\" + dir.Name, dir.FullName);
                }
            }

            foreach (FileInfo file in directory.GetFiles())
            {             
                // Passing true overwrites files that already exist at the destination instead of
                // throwing.
                file.CopyTo(destinationDir + @"\" + file.Name, true);
            }
        }

        /// <summary>
        /// Set by CleanArgFiles before pruning starts, so that DeleteEmptyDirectories can recognise
        /// the DATA root and never delete it.
        /// </summary>
        private string _dataDirectoryToUpper;
        
        public void CleanArgFiles(IDatabase db)
        {
            _dataDirectoryToUpper = Path.Combine(db.DataFolder, "DATA").ToUpperInvariant();
            Dictionary<string,string> usedFiles = GetUsedFileNames(db);
            string[] allArgFiles = Directory.GetFiles(db.DataFolder, "*.arg", SearchOption.AllDirectories);
            // The deletion guard: if the database paths do not point into this folder, every file
            // would look unused, so only empty-folder pruning runs.
            bool canModifyFiles = CheckDataBasePaths(usedFiles,db.DataFolder);
            if (canModifyFiles)
            {
                List<string> unusedFiles = new List<string>();
                // Lower-cased to match the lower-cased file path, so .arg files under the backup
                // folder are neither deleted nor counted as found.
                string backupPathInLower = (@"EasyClimate\Backup\").ToLower();
                foreach (string arg in allArgFiles)
                {
                    if (arg.ToLower().Contains(backupPathInLower))
                    {
                        continue;
                    }
                    // Dictionary keys are lower-cased in GetUsedFileNames, so the lookup ignores
                    // case.
                    if (!usedFiles.Keys.Contains(arg.ToLower()))
                    {
                        unusedFiles.Add(arg);
                        continue;
                    }
                    long size = new FileInfo(arg).Length;
                    Console.WriteLine(arg + " => " + usedFiles[arg.ToLower()]+" ("+size+" bytes)");
                    // Removing each matched entry leaves only the records that have no file on
                    // disk, which are reported as missing below.
                    usedFiles.Remove(arg.ToLower());
                }
                // Deletion waits until the scan is finished; a failed delete is logged and the
                // loop moves on to the next file.
                foreach (string arg in unusedFiles)
                {
                    try
                    {
                        Console.WriteLine("trying to delete " + arg);
                        File.Delete(arg);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("failure: " + ex.Message);
                    }
                }
                foreach (string key in usedFiles.Keys)
                {
                    Console.WriteLine("missing: " + key.ToUpperInvariant());
                }
            }
            else
            {
                Console.WriteLine("database paths don't match directory structure, only processing empty folder");
            }
            // Runs whether or not the paths matched.
            DeleteEmptyDirectories(db.DataFolder + System.IO.Path.DirectorySeparatorChar + "DATA");
        }

        private bool CheckDataBasePaths(Dictionary<string, string> filesInDb, string directoryPath)
        {
            int hits = 0;
            foreach (string record in filesInDb.Keys)
            {
                if (record.ToLower().Contains(directoryPath.ToLower()))
                {
                    hits++;
                }
            }
            // For example, 3 of 4 records under the folder gives 75, which passes. An empty
            // dictionary gives 0/0 = NaN, and NaN >= 50 is false.
            float hitPercent = (float) hits / (float) filesInDb.Count * 100;

            return hitPercent >= 50;
        }

        private Dictionary<string, string> GetUsedFileNames(IDatabase db)
        {
            Dictionary<string, string> returnValue = new Dictionary<string, string>();
            using (DbCommand command = db.Connection.CreateCommand())
            {
                if (command.Connection == null)
                {
                    throw new ApplicationException("not connected to database");
                }
                // The fourth restriction filters on the table type "Table"; column 2 of each
                // schema row holds the table name.
                DataTable dataTable = command.Connection.GetSchema("Tables", new[] { null, null, null, "Table" });
                List<string> tables = new List<string>();
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    string tableName = dataTable.Rows[i][2].ToString();
                    if (tableName.StartsWith("A_"))
                    {
                        tables.Add(tableName);
                    }
                }
                foreach (string table in tables)
                {
                    command.CommandText = "SELECT A_NodePersistencyPath, name FROM " + table;
                    // A table that lacks either column makes ExecuteReader throw, and that table
                    // is skipped silently.
                    try
                    {
                        using (IDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // Rows where either value is not a string, such as DBNull, are
                                // skipped. If a path appears more than once, the last name read
                                // wins.
                                if (reader[0] is string && reader[1] is string)
                                {
                                    returnValue[
                                        (reader[0] as string).ToLower()] = reader[1] as string;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                return returnValue;
            }
        }

        void DeleteEmptyDirectories(string strDirName)
        {
            DeleteEmptyDirectories(strDirName, strDirName);
        }
        void DeleteEmptyDirectories(string strDirName, string strStartingDir)
        {
            // A directory whose path contains "\backup" in any case is left alone together with
            // its whole subtree.
            if (!Directory.Exists(strDirName) || strDirName.ToLower().Contains("\\backup"))
            {
                return;
            }

            // Children are processed first, so a parent emptied by deleting its children can be
            // removed in the same pass.
            foreach (string d in Directory.GetDirectories(strDirName))
            {
                DeleteEmptyDirectories(d, strStartingDir);
            }

            try
            {
                // A directory with a sibling file of the same name plus ".arg" is kept untouched.
                if (!File.Exists(strDirName + ".arg"))
                {
                    string[] files = Directory.GetFiles(strDirName, "*", SearchOption.AllDirectories);

                    string[] ending = { ".comment", ".computedchannels" };
          
                    foreach (string s in files)
                    {
                        foreach (string e in ending)
                        {
                            if (s.ToLower().EndsWith(e.ToLower()))
                            {
                                // Removing the ending gives the path of the associated file; for
                                // example, "c:\d\x.arg.comment" yields "c:\d\x.arg".
                                string argFile = s.ToLower().Replace(e.ToLower(), "");
                                
                                if(!File.Exists(argFile))
                                {
                                    Console.WriteLine("trying to delete " + s.ToUpperInvariant());
                                    File.Delete(s);
                                }
                                else
                                {
                                    Console.WriteLine("sparing  " + s.ToUpperInvariant()+" because ARG file existed");
                                }
                            }
                        }
                    }

                    // The directory is listed again, so that the deletions just made are counted
                    // before testing for emptiness.
                    files = Directory.GetFiles(strDirName, "*", SearchOption.AllDirectories);
                    string dirName = strDirName.ToUpperInvariant();
                    if (files.Length==0 && dirName != _dataDirectoryToUpper)
                    {
                        
                        Console.WriteLine("trying to delete " + dirName);
                        Directory.Delete(strDirName, true);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("failure: " + ex.Message);
            }
        }
    }
}
