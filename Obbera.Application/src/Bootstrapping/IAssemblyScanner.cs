using System.Collections.Generic;
using System.Reflection;

namespace Obbera.Application.Bootstrapping
{
  /// <summary>
  /// The assemblies the container's modules and registrations are taken from; enumerating the
  /// scanner itself yields those already loaded through AssembliesToScan.
  /// </summary>
  public interface IAssemblyScanner : IEnumerable<Assembly>
  {
    IEnumerable<Assembly> AssembliesToScan { get; }
  }
}
