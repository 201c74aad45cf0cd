#region

using System;
using GalteDor;
using Obbera.DataAccess.Interfaces;
using ElnoRex.Interfaces;

#endregion

namespace Obbera.Modules.Instrument.Interfaces
{
  public interface IConfigurationViewModel : ITabAssociated
  {
    IDevice Device { get; set; }
    IDatabase Database { set; }
    bool Connected { set; }

    /// <summary>
    /// Übernimmt Änderungen in das Instrument/ die Datenbank
    /// </summary>
    /// <returns>True wenn erfolgreich, otherwise false (evtl. Exception!)</returns>
    bool Apply();

    event EventHandler ValuesChanged;
    event EventHandler ValuesInvalid;
  }
}
