using System;
using System.IO;

namespace Client.Utility
{
    /// <summary>
    /// Turns a path on a mapped network drive into the share path it stands for.
    /// </summary>
    public class MappedDriveResolver
    {
        /// <summary>
        /// "Z:\folder" on a drive mapped to \\server\share gives "\\server\share\folder". A path
        /// on any other drive comes back unchanged.
        /// </summary>
        public string ResolveToUNC(string sPath)
        {
            if (string.IsNullOrEmpty(sPath) || sPath.Length < 2 || sPath[1] != ':')
            {
                return sPath;
            }
            try
            {
                string drive = sPath.Substring(0, 2);
                if (new DriveInfo(drive).DriveType != DriveType.Network)
                {
                    return sPath;
                }
                string share = NetworkResourceEnumerator.NetResourceEnum.GetNetworkSharePathofDrive(drive);
                if (string.IsNullOrEmpty(share))
                {
                    return sPath;
                }
                return share.TrimEnd('\\') + sPath.Substring(2);
            }
            catch (Exception)
            {
                return sPath;
            }
        }
    }
}
