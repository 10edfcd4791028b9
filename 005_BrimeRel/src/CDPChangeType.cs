/*
 * Defines numeric codes that classify a change reported for a named item.
 */
namespace BrimeRel
{
    public enum CDPChangeType
    {
        Unknown = 0x00,
        Added = 0x01,
        Removed = 0x02,
        Modified = 0x03,
        OldName = 0x04,
        NewName = 0x05,
    }
}
