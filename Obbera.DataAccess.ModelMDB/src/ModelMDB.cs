/*
 * Finds a JET database file and opens a connection to it, using either a path passed in or the
 * Database value stored in a per-program registry key. Each OpenDatabase overload stores the
 * chosen path in a shared field. OpenDatabasePath then checks that file exists and is writable
 * before connecting, and DatabaseFile reports the same path afterwards. GetRegistryKey builds two
 * key paths for each program type and searches the current user and then the local machine.
 * DBGetDirectoryName reuses that search to return only the database folder, without opening
 * anything.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Obbera.Base;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;

namespace Obbera.DataAccess.ModelMDB
{
    public class ModelMDB
    {
        private readonly ProgramType _programType;
        /// <summary>
        /// Assigned before any checks run, so it keeps the last path tried even when opening then
        /// throws.
        /// </summary>
        private string _databaseFile;

        public ModelMDB(ProgramType programType)
        {
            _programType = programType;
        }

        public Database OpenDatabase()
        {
            RegistryKey rkInfo =GetRegistryKey(_programType);

            if (rkInfo == null)
            {
                throw new Exception("ProgramRegistryKeyNotFound: " + _programType);
            }

            // A missing Database value gives null here, and File.Exists rejects null below, so the
            // failure surfaces as DatabaseNotFound rather than as a null error.
            _databaseFile = (string) rkInfo.GetValue("Database");
            rkInfo.Close();
            return OpenDatabasePath();
        }

        public Database OpenDatabase(string strPath)
        {
            _databaseFile = strPath;
            return OpenDatabasePath();
        }

        private Database OpenDatabasePath()
        {        
            if (!File.Exists(_databaseFile))
            {
                throw new Exception("DatabaseNotFound " + LocalizedFilename.Get(_databaseFile));
            }

            // Runs only after the existence check, since GetAttributes throws on a missing file;
            // the ReadOnly flag is masked out of the combined attribute bits.
            if ((File.GetAttributes(_databaseFile) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                throw new Exception("DatabaseReadOnly " + _databaseFile);
            }
            var mdb = new Database();
            // Any result other than NoError becomes a generic exception, and the specific error
            // code is dropped.
            if (mdb.connectJET(_databaseFile) != DatabaseError.NoError)
            {
                throw new Exception("OpenDatabase");
            }
            return mdb;
        }


        public string DatabaseFile
        {
            get { return _databaseFile; }
        }


        /// <summary>
        /// Tries four locations in order: current user native view, current user Wow6432Node view,
        /// local machine native view, local machine Wow6432Node view. It returns the first key that
        /// opens, which the caller must close, or null when none of them exist.
        /// </summary>
        public static RegistryKey GetRegistryKey(ProgramType programType)
        {
            string regEasy4U, regEasy4UTestWindows64;
            regEasy4U = regEasy4UTestWindows64 = string.Empty;

            // Program types without a case here leave both paths as empty strings.
            switch (programType)
            {
                case ProgramType.EasyEmission:
                    regEasy4U = @"Software\Obbera\easyEmission";
                    regEasy4UTestWindows64 = @"Software\Wow6432Node\Obbera\easyEmission";
                    break;
                case ProgramType.EasyHeat:
                    regEasy4U = @"Software\Obbera\easyheat";
                    regEasy4UTestWindows64 = @"Software\Wow6432Node\Obbera\easyheat";
                    break;
                case ProgramType.EasyKool:
                    regEasy4U = @"Software\Obbera\easyKool";
                    regEasy4UTestWindows64 = @"Software\Wow6432Node\Obbera\easyKool";
                    break;
                case ProgramType.EnergyMonitor:
                    regEasy4U = @"Software\Obbera\EnergyMonitor";
                    regEasy4UTestWindows64 = @"Software\Wow6432Node\Obbera\EnergyMonitor";
                    break;
                case ProgramType.EasyClimate:
                    regEasy4U = @"Software\Obbera\EasyClimate";
                    regEasy4UTestWindows64 = @"Software\Wow6432Node\Obbera\EasyClimate";
                    break;
            }
            
            RegistryKey rk;

            rk = Registry.CurrentUser.OpenSubKey(regEasy4U);

            if (rk != null)
            {
                return rk;
            }

            rk = Registry.CurrentUser.OpenSubKey(regEasy4UTestWindows64);

            if (rk != null)
            {
                return rk;
            }

            rk = Registry.LocalMachine.OpenSubKey(regEasy4U);

            if (rk != null)
            {
                return rk;
            }

            rk = Registry.LocalMachine.OpenSubKey(regEasy4UTestWindows64);

            if (rk != null)
            {
                return rk;
            }


            return null;
        }

        /// <summary>
        /// Returns null when no key is found, and also when the Database value is missing, because
        /// Path.GetDirectoryName returns null for a null path.
        /// </summary>
        public static string DBGetDirectoryName(ProgramType programType)
        {
            RegistryKey rkInfo = GetRegistryKey(programType);

            if (rkInfo == null)
            {
                return null;
            }

            var pathDatabaseFile = (string)rkInfo.GetValue("Database");
            rkInfo.Close();

            return Path.GetDirectoryName(pathDatabaseFile);
        }
    }
}
