/*
 * Defines three sync conflict values: PDA, PC and Time.
 */
namespace Obbera.DB {
    public enum SyncConflict {
        PDA,
        PC,
        Time
    }
}
