// Stands in for the ADODB COM interop enumerations that CDOEXM's DataSource.Open takes: only the
// values the callers pass.
namespace ADODB
{
    /// <summary>
    /// How a data source is opened.
    /// </summary>
    public enum ConnectModeEnum
    {
        adModeReadWrite = 3
    }

    /// <summary>
    /// What Open does when the item does not exist.
    /// </summary>
    public enum RecordCreateOptionsEnum
    {
        adOpenIfExists = 33554432
    }

    /// <summary>
    /// Which part of the item Open binds to.
    /// </summary>
    public enum RecordOpenOptionsEnum
    {
        adOpenSource = 8388608
    }
}
