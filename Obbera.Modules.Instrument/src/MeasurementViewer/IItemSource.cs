/*
 * Declares a pool contract for items of type T: an item is leased out and marked unavailable, then
 * returned and marked available again.
 */
namespace Obbera.Modules.Instrument.MeasurementViewer
{
    public interface IItemSource<T>
    {
        /// <summary>
        /// Takes the first available element in the source with removing it from the source.
        /// </summary>
        /// <returns>Available element.</returns>
        T Lease();

        /// <summary>
        /// Take an existing element to lease out of the 
        /// item source and mark it as unavailable.
        /// </summary>
        /// <param name="item">Item to lease.</param>
        void Lease(T item);

        /// <summary>
        /// Takes a given item like Lease(T item), but reports the outcome through a bool result
        /// instead of returning void.
        /// </summary>
        bool TryLease(T item);

        /// <summary>
        /// Return the leased element back to the source and mark it as available.
        /// </summary>
        /// <param name="item">Leased item to return to source.</param>
        void ReturnLease(T item);
    }
}
