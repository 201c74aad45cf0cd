// The version of the program's assemblies, set here once for the whole build (069 declares its own).
// The file version is the program version that the update check compares and the database upgrade
// stores (major.minor.build.revision); the product version is the build's date and number
// (year.month.day.build), which the About page shows.
using System.Reflection;

[assembly: AssemblyVersion("3.19.10017.34601")]
[assembly: AssemblyFileVersion("3.19.10017.34601")]
[assembly: AssemblyInformationalVersion("2026.8.1.34601")]
