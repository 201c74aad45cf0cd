using System;
using System.Windows;
using System.Windows.Controls;
using NValidate;
using GalteDor;
using GalteDor.Transitions;
using Obbera.Base;
using Obbera.Base.Mapi;
using Obbera.Modules.Interfaces;
using Obbera.DataAccess.Interfaces;
using Obbera.DB;
using Obbera.Modules.ProgramSettings.TabItemsProgramConfig;
using Obbera.Application.Interfaces;
using ElnoRex.Interfaces;

namespace Obbera.Modules.ProgramSettings
{
    public class AssemblyInfo
    {
        public AssemblyInfo(string moduleName, string version, string dt, string fileName)
        {
            this.ModuleName = moduleName;
            this.Version = version;
            this.DateTime = dt;
            this.FileName = fileName;
        }

        public string this[int index]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return this.ModuleName;
                    case 1:
                        return this.Version;
                    case 2:
                        return this.DateTime;
                    case 3:
                        return this.FileName;
                    default:
                        return string.Empty;
                }
            }
        }

        public string ModuleName { get; private set; }

        public string Version { get; private set; }

        public string DateTime { get; private set; }

        public string FileName { get; private set; }
    }
}
