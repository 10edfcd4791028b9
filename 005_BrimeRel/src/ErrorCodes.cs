namespace BrimeRel
{
    /// <summary>
    /// Outcome of the preparation steps of a disk image backup.
    /// </summary>
    enum ErrorCodes
    {
        NoError,
        MappedDriveConnectionError
    }
}
