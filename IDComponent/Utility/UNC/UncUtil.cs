using NetworkResourceEnumerator;

namespace IDComponent.Utility.UNC
{
    /// <summary>Turns mapped drive letters into the UNC paths behind them.</summary>
    public class UncUtil
    {
        private readonly Util m_Util;

        public UncUtil(string sAppPath, string sExePath)
        {
            m_Util = new Util(sAppPath, sExePath);
        }

        /// <summary>The UNC path a drive ("X:") is mapped to; the drive itself when it is not mapped.</summary>
        public string GetUNCPath(string sDrive)
        {
            string unc = NetResourceEnum.GetNetworkSharePathofDrive(sDrive);
            if (string.IsNullOrEmpty(unc))
            {
                m_Util.Write_Trace("UncUtil.GetUNCPath: " + sDrive + " is not a mapped drive");
                return sDrive;
            }
            return unc;
        }
    }
}
