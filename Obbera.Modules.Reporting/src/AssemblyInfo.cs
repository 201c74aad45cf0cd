using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Resources;

[assembly: AssemblyTitle("Obbera.Modules.Reporting")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("Obbera.AG")]
[assembly: AssemblyProduct("Obbera.Modules.Reporting")]
[assembly: AssemblyCopyright("Copyright ©  2013")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: ComVisible(false)]
[assembly: Guid("c1d638dc-bbf9-4705-aedd-320a403ce081")]
[assembly: AssemblyVersion("3.19.10017.34601")]
[assembly: AssemblyFileVersion("3.19.10017.34601")]
[assembly: NeutralResourcesLanguageAttribute("de-CH")]
