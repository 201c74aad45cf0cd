/*
 * Exposes a read-only database field name for a view model.
 */
#region

using Obbera.DataAccess.Interfaces;

#endregion

namespace Obbera.Modules.Instrument.Interfaces
{
  public interface IDatabaseFieldViewModel
  {
    string Fieldname { get; }
  }
}
