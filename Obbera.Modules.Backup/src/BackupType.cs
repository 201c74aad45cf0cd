/*
 * Result of BackupChecker's schedule check, where None means no backup dialog.
 */
namespace Obbera.Modules.Backup
{
    internal enum BackupType
    {
        Full,
        Incremental,
        None,
    }
}
