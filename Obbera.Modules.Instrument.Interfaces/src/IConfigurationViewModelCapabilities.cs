/*
 * Describes a configuration view model by an identifier and the interface types it requires.
 */
#region

using System;

#endregion

namespace Obbera.Modules.Instrument.Interfaces
{
  public interface IConfigurationViewModelCapabilities
  {
    string ID { get; }
    Type[] RequiredInterfaces { get; }
  }
}
