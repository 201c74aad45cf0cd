/*
 * Named collection type for grid rows, adding nothing to ObservableCollection.
 */
namespace Obbera.Modules.Instrument.Soldalin.Models
{
    using System.Collections.ObjectModel;

    public sealed class EmissivityObservableCollection : ObservableCollection<Emissivity>
    {
    }
}
