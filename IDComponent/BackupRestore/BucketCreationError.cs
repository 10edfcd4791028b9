/*
 * Lists the outcomes a bucket request can report. BucketManagement returns Success on a SUCCESS
 * reply, NetworkFailed on an empty reply, InternalError when the request throws, and for a failure
 * reply one of eight values picked from the reply's reason text.
 */
namespace IDComponent.BackupRestore
{
    /// <summary>
    /// Outcome of a bucket (backup location) request: creating, adopting or renaming a device.
    /// </summary>
    public enum BucketCreationError
    {
        Default,
        None,
        NoError,
        Success,
        Error,
        Failed,
        Unknown,
        InternalError,
        UnableToCreateBucket,
        BucketNameExists,
        BucketNameAlreadyExists,
        NickNameExist,
        DeviceIdNotFound,
        DeviceAlreadyAdopted,
        ReplacementFailed,
        AuthenticationNotSuccess,
        NotAuthorized,
        NetworkFailed,
        NetworkUnavailable,
        NetworkUnreachable,
        EncPvtKeyFailure,
        EncryptionKeyVerificationFailed,
        KeyVerificationFailed,
        PrivateKeyVerificationFailed,
        Verificationfailed
    }
}
