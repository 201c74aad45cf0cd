/*
 * Fills the system information page with the operating system string and one row for each assembly
 * file loaded in the current application domain. ActivateWPF rebuilds the rows on every activation
 * before navigating, so assemblies loaded since the last visit show up. Deactivate always lets the
 * user leave.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using Obbera.DataAccess.Interfaces;
using Obbera.Modules.Interfaces;

namespace Obbera.Modules.ProgramSettings
{
    /// <summary>
    /// System information page: the operating system and one row per loaded program assembly.
    /// </summary>
    public class InformationViewModel : ObberaPage
    {
        public InformationViewModel() : base(ResourceHandler.GetResourceManager())
        {
            Assemblies = new ObservableCollection<AssemblyInfo>();
            Page = new Information();
            Page.DataContext = this;
        }

        public ObservableCollection<AssemblyInfo> Assemblies { get; private set; }

        public string OperatingSystem
        {
            // Appends " (64 bit)" only on a 64-bit operating system; otherwise it is just the
            // version string.
            get { return Environment.OSVersion.VersionString + (Environment.Is64BitOperatingSystem ? " (64 bit)" : string.Empty); }
        }

        public override void ActivateWPF(Frame frame, IDatabase database, object parameter = null)
        {
            Assemblies.Clear();
            // Dynamic assemblies are filtered out before Location is read, as they have no file;
            // the rest are sorted by simple name.
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).OrderBy(a => a.GetName().Name))
            {
                string location = assembly.Location;
                // Assemblies without a file path and those from the global assembly cache get no
                // row.
                if (string.IsNullOrEmpty(location) || assembly.GlobalAssemblyCache)
                {
                    continue;
                }
                // Uses the file version when the file has one, otherwise the assembly version; the
                // date is the file's last write time as local text.
                Assemblies.Add(new AssemblyInfo(assembly.GetName().Name,
                                                FileVersionInfo.GetVersionInfo(location).FileVersion ?? assembly.GetName().Version.ToString(),
                                                File.GetLastWriteTime(location).ToString(),
                                                location));
            }
            frame.Navigate(Page);
        }

        public override string GetCategory()
        {
            return localize["CategoryInfo"];
        }

        public override string GetName()
        {
            return localize["Name.Information.Text"];
        }

        public override int GetIndex()
        {
            return 9300;
        }

        public override ImageSource GetImageSource()
        {
            return GetImageSource("NavigationIconSystemInformation");
        }

        public override bool Deactivate()
        {
            return true;
        }
    }
}
