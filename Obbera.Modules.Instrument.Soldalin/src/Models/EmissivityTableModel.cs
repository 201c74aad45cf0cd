/*
 * Builds a new collection of two fixed rows on each call, with values 0.1 and 0.2.
 */
namespace Obbera.Modules.Instrument.Soldalin.Models
{
    internal sealed class EmissivityTableModel
    {
        public EmissivityObservableCollection FetchEmissivities()
        {
            var emissivities = new EmissivityObservableCollection
            {
                new Emissivity { MaterialName = @"Mat 01", EmissivityValue = 0.1f },
                new Emissivity { MaterialName = @"Mat 02", EmissivityValue = 0.2f }
            };

            return emissivities;
        }
    }
}
