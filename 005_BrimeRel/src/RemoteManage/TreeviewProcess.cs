/*
 * Builds the text a remote tree view shows when a node is expanded: one <item type=... name=.../>
 * element per entry for drives, mapped shares, folders and files. GetChildrens is the entry point.
 * Inside the impersonation scope for the given profile, it lists drives for "root" or "lroot" and
 * otherwise treats the parent as a path. In the "lroot" case, removable and network drives go to
 * FillNetworkDriveList, which labels, drops or disconnects them according to the connected Wi-Fi
 * details. GetLocalFolderContents walks one directory with the Win32 find functions. Errors are
 * swallowed, and each helper returns an empty string on failure.
 */
using IDComponent.Impersonation;
using IDComponent.Utility;
using IDComponent.Wifi;
using NetworkResourceEnumerator;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;

namespace BrimeRel.RemoteManage
{
    class TreeviewProcess
    {
        /// <summary>
        /// Returns item elements with no enclosing root element; the type attribute is "drive",
        /// "w", "n", "d" or "f" depending on which branch produced the item.
        /// </summary>
        public static string GetChildrens(string parent, string profileName)
        {
            Util objUtil = new Util(string.Empty, string.Empty);
            string serverResponse = string.Empty;
            try
            {
                // All enumeration below happens inside the scope returned for profileName, so the
                // drives and shares seen are those visible to that profile.
                using (ImpersonationUtil.ImpersonateAsUser(profileName))
                {
                    if (parent == "root")
                    {

                        // Lists only fixed drives that Util.IsRemovableDrive does not flag; names
                        // keep their trailing separator, for example "C:\".
                        List<string> folders = DriveInfo.GetDrives().Where(x => x.DriveType == DriveType.Fixed && !objUtil.IsRemovableDrive(x.Name)).Select(k => k.Name).ToList();
                        foreach (string folder in folders)
                        {
                            string xml = string.Format("<item type=\"drive\" name=\"{0}\"/>", folder);
                            serverResponse = serverResponse + xml + Environment.NewLine;
                        }
                    }
                    else if (parent == "lroot")
                    {
                        List<string> networkList = new List<string>();
                        foreach (string str in Environment.GetLogicalDrives())
                        {
                            DriveInfo inf = new DriveInfo(str);
                            // Removable and network drives are deferred to FillNetworkDriveList so
                            // they can be checked against the Wi-Fi state; every other logical
                            // drive is emitted here directly.
                            if (objUtil.IsRemovableDrive(str) || inf.DriveType == DriveType.Network)
                            {
                                networkList.Add(str);
                            }
                            else
                            {
                                string xml = string.Format("<item type=\"drive\" name=\"{0}\"/>", str);
                                serverResponse = serverResponse + xml + Environment.NewLine;
                            }
                        }
                        serverResponse += FillNetworkDriveList(networkList);
                    }
                    else
                    {
                        // Any other parent value is taken as a drive letter or a folder path.
                        serverResponse = GetLocalFolderContents(parent);
				    }
				}
            }
			catch (Exception ) {
                
            }
            // After an exception, whatever was gathered before it is kept; when nothing was
            // gathered, a single item with an empty type and name is returned, so the caller never
            // receives an empty string.
            if (string.IsNullOrEmpty(serverResponse))
            {
                serverResponse = "<item type=\"\" name=\"\"/>";
            }
            return serverResponse.ToString();
        }

        /// <summary>
        /// Without a connected SSID, every drive is emitted as type "n", named by its drive string.
        /// With an SSID, shares listed in SharedFolders are kept only when WifiDetails.txt exists,
        /// and shares hosted on the gateway IP are disconnected and omitted.
        /// </summary>
        private static string FillNetworkDriveList(List<string> ntwklist)
        {
            string serverResponse = string.Empty;
            WifiDetails wifiDetails = null;
            try
            {
                wifiDetails = WifiManager.Instance.GetConnectedWifiDetails();
                foreach (string driveletter in ntwklist)
                {
                    try
                    {
                    string folderDescription = string.Empty, type = string.Empty;
                    // Drops the last two characters of the logical drive string, so "Z:\" becomes
                    // "Z"; this short form is used for DriveInfo, for disconnection and for the
                    // "[Z]" label.
                    string driveName = driveletter.Substring(0, driveletter.Length - 2);
                    DriveInfo inf = new DriveInfo(driveName);
                    if(wifiDetails != null && !string.IsNullOrEmpty(wifiDetails.SSID))
                    {
                       string sharePath = NetResourceEnum.GetNetworkSharePathofDrive(driveletter);
                        // Matches when any shared folder equals the share path after trimming
                        // backslashes from both ends, ignoring case; for example, "\\host\data"
                        // matches "host\data".
                        if(!string.IsNullOrEmpty(wifiDetails.SharedFolders.Cast<string>().
                        Where(strshare => sharePath.Trim('\\').Equals(strshare.Trim('\\'), StringComparison.InvariantCultureIgnoreCase))
                        .Select(strshare => driveletter).FirstOrDefault()))
                        {
                            // The share stays listed, labeled with the SSID, only when this file
                            // exists under the local IBCOMMON folder; otherwise the drive mapping
                            // and the share connection are closed, and the drive is skipped.
                            if (File.Exists(Util.GetLocalPath() + "\\IBCOMMON\\WifiDetails.txt"))
                            {
                                folderDescription = wifiDetails.SSID;
                            }
                            else
                            {
                                NetResourceEnum netResource = new NetResourceEnum();
                                netResource.DisconnectMappedDrive(driveName);
                                netResource.CloseSharedPathConnection(sharePath);
                                continue;
                            }
                        }
                        else
                        {
                            string[] gatewaysplit = sharePath.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                            if(gatewaysplit.Length > 0 && wifiDetails.GatewayIP == gatewaysplit[0])
                            {
                                NetResourceEnum netResource = new NetResourceEnum();
                                netResource.DisconnectMappedDrive(inf.Name);
                                netResource.CloseSharedPathConnection(sharePath);
                                continue;
                            }
                        }
                    }
                   
                    if (!string.IsNullOrEmpty(folderDescription))
                    {
                        // Wi-Fi shares read like "MySSID [Z]" with type "w"; other drives use the
                        // raw drive string with type "n".
                        folderDescription = string.Format("{0} [{1}]", folderDescription, driveName);
                        type = "w";
                    }
                    else
                    {
                        folderDescription = driveletter;
                        type = "n";
                    }
                    // Names are XML-escaped, and items here are concatenated without line breaks
                    // between them.
                    serverResponse += string.Format("<item type=\"" + type + "\" name=\"{0}\"/>", System.Security.SecurityElement.Escape(folderDescription));
                    }
                    catch (Exception)
                    {
                        // A failure on one drive skips only that drive.
                        continue;
                    }
                }
                return serverResponse;
            }catch(Exception)
            {
                // A failure outside the per-drive loop, such as while reading the Wi-Fi details,
                // drops the whole network list.
                return string.Empty;
            }
        }

        /// <summary>
        /// Lists the entries of one directory as "d" or "f" items, one per line, in the order
        /// FindFirstFile and FindNextFile return them.
        /// </summary>
        private static string GetLocalFolderContents(string parentpath)
        {
            IntPtr searchHandle = new IntPtr(-1);
            string directory = "";
            UtilDeclare.WIN32_FIND_DATA findData = new UtilDeclare.WIN32_FIND_DATA();
            bool retVal = false;
            string virtualname;
            string fullpath;
            string searchTerm = @"\\?\";
            StringBuilder builder = new StringBuilder();
            int displaycount = 0;
            try
            {
                string tempparentpath = parentpath;
                // A single character is treated as a drive letter, so "C" becomes "C:\"; any path
                // then gets a trailing separator, so "C:\Users" becomes "C:\Users\".
                if (tempparentpath.Length == 1)
                    tempparentpath += @":\";
                if (!tempparentpath.EndsWith(@"\"))
                    tempparentpath += @"\";
                fullpath = tempparentpath + "*.*\0";
                // Search strings longer than 240 characters get the \\?\ prefix, which lets Win32
                // file functions accept paths beyond the usual MAX_PATH length.
                if (fullpath.Length > 240)
                {
                    searchHandle = UtilDeclare.FindFirstFile(searchTerm + fullpath, ref findData);

                }
                else
                {
                    searchHandle = UtilDeclare.FindFirstFile(fullpath, ref findData);
                }
                if (searchHandle != UtilDeclare.INVALID_HANDLE_VALUE)
                {
                    do
                    {
                        directory = findData.cFileName.Trim();
                        // Skips the entries for the current and parent directory.
                        if (directory != "." && directory != "..")
                        {
                            findData.cFileName = findData.cFileName.Trim();
                            if (!string.IsNullOrEmpty(findData.cFileName))
                            {
                                virtualname = findData.cFileName;
                                fullpath = tempparentpath + virtualname;
                                uint nret = UtilDeclare.GetFileAttributes(fullpath);
                                // Entries whose GetFileAttributes result equals this value are
                                // left out; all others are listed.
                                if (nret != 0x00000016)
                                {
                                    // The directory bit in the find data decides between a folder
                                    // item and a file item; names are XML-escaped.
                                    if ((findData.dwFileAttributes & FileAttributes.Directory) != 0)
                                    {
                                        string folderwithnode = string.Format("<item type=\"d\" name=\"{0}\"/>", System.Security.SecurityElement.Escape(findData.cFileName));
                                        builder.AppendLine(folderwithnode);
                                        displaycount = displaycount + 1;
                                    }
                                    else
                                    {
                                        string filenamewithnode = string.Format("<item type=\"f\" name=\"{0}\"/>", System.Security.SecurityElement.Escape(findData.cFileName));
                                        builder.AppendLine(filenamewithnode);
                                        displaycount = displaycount + 1;
                                    }
                                }
                            }
                        }
                        // The loop ends when FindNextFile reports no more entries or once 4000
                        // items have been emitted, which bounds the response for very large
                        // folders.
                        retVal = UtilDeclare.FindNextFile(searchHandle, ref findData);
                    } while (retVal && displaycount < 4000);
                }
                // The search handle is closed only when FindFirstFile returned a valid one.
                if (searchHandle != UtilDeclare.INVALID_HANDLE_VALUE)
                    UtilDeclare.FindClose(searchHandle);
                return builder.ToString();
            }
            catch (Exception)
            {
                // Any exception yields an empty string, which GetChildrens replaces with its
                // placeholder item.
                return string.Empty;
            }

        }
    }
}
