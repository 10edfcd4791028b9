/*
 * Enumerates disk image operations: backup, two restore kinds, or none.
 */
namespace Backup.Controls
{
    public enum DiskImageOpType
    {
        Backup = 0,
        Restore = 1,
        RestoreHDD = 2,
        None = 3
    }
}
