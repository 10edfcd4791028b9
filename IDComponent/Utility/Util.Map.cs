using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IDComponent.Utility
{
    /// <summary>
    /// Mapped drives and Wi-Fi devices remembered with their credentials, one
    /// &lt;item drive=".." unc=".." authunticate=".." machine=".." username=".." password=".."/&gt;
    /// line each in IBCOMMON\IDMappedDrives.txt (IBCOMMON\IDWifiDrives.txt for Wi-Fi devices),
    /// UTF-16, the password encoded with EncryptPwd.
    /// </summary>
    public partial class Util
    {
        private const string MappedDrivesFile = "IDMappedDrives.txt";
        private const string WifiDrivesFile = "IDWifiDrives.txt";

        /// <summary>All remembered mapped drives.</summary>
        public List<MapDetails> GetMapDriveDetails()
        {
            return ReadMapFile(MappedDrivesFile);
        }

        /// <summary>Remembers a mapped drive, replacing the entry of the same drive letter.</summary>
        public void SaveMapDriveDetails(MapDetails objDetails)
        {
            SaveMapEntry(MappedDrivesFile, objDetails);
        }

        /// <summary>The remembered Wi-Fi device (the first entry), or an empty one.</summary>
        public MapDetails GetWifiDetails()
        {
            return ReadMapFile(WifiDrivesFile).FirstOrDefault() ?? new MapDetails();
        }

        /// <summary>Remembers the Wi-Fi device, replacing the entry of the same drive letter.</summary>
        public void SaveWifiDetails(MapDetails objDetails)
        {
            SaveMapEntry(WifiDrivesFile, objDetails);
        }

        /// <summary>
        /// The remembered drive that matches a drive letter ("X" or "X:") or, when the letter is
        /// empty, a UNC path; an empty record when none matches.
        /// </summary>
        public MapDriveUNCInfo ReadMapInformation(string strDriveLetter, string strUNCPath)
        {
            string letter = (strDriveLetter ?? string.Empty).Trim().TrimEnd('\\').TrimEnd(':');
            string unc = (strUNCPath ?? string.Empty).Trim().TrimEnd('\\');
            foreach (MapDetails details in GetMapDriveDetails())
            {
                bool letterMatch = letter.Length > 0 && string.Equals(details.driveletter.TrimEnd(':'), letter, StringComparison.OrdinalIgnoreCase);
                bool uncMatch = letter.Length == 0 && unc.Length > 0 && string.Equals(details.sharepath.TrimEnd('\\'), unc, StringComparison.OrdinalIgnoreCase);
                if (letterMatch || uncMatch)
                {
                    return new MapDriveUNCInfo
                    {
                        DriveLetter = details.driveletter,
                        UNCPath = details.sharepath,
                        UserName = details.username,
                        Password = details.Password
                    };
                }
            }
            return new MapDriveUNCInfo();
        }

        private List<MapDetails> ReadMapFile(string fileName)
        {
            List<MapDetails> list = new List<MapDetails>();
            string text = string.Empty;
            if (!Read_File(CommonFolder, fileName, ref text))
            {
                return list;
            }
            foreach (string line in text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!line.TrimStart().StartsWith("<item"))
                {
                    continue;
                }
                MapDetails details = new MapDetails();
                details.driveletter = GetAttributeValue("drive=\"", line);
                details.sharepath = GetAttributeValue("unc=\"", line);
                int authenticate;
                int.TryParse(GetAttributeValue("authunticate=\"", line), out authenticate);
                details.authenticate = authenticate;
                details.username = GetAttributeValue("username=\"", line);
                details.Password = DecryptPwd(GetAttributeValue("password=\"", line));
                list.Add(details);
            }
            return list;
        }

        private void SaveMapEntry(string fileName, MapDetails objDetails)
        {
            if (objDetails == null || string.IsNullOrEmpty(objDetails.driveletter))
            {
                return;
            }
            List<MapDetails> list = ReadMapFile(fileName);
            string letter = objDetails.driveletter.Substring(0, 1);
            list.RemoveAll(d => d.driveletter.StartsWith(letter, StringComparison.OrdinalIgnoreCase));
            list.Add(objDetails);
            StringBuilder text = new StringBuilder();
            foreach (MapDetails details in list)
            {
                text.Append("<item drive=\"").Append(details.driveletter.Substring(0, 1)).Append(":\" unc=\"").Append(xmlCharConversion(details.sharepath))
                    .Append("\" authunticate=\"").Append(details.authenticate).Append("\" machine=\"").Append(xmlCharConversion(Environment.MachineName))
                    .Append("\" username=\"").Append(xmlCharConversion(details.username)).Append("\" password=\"").Append(EncryptPwd(details.Password)).Append("\"/>")
                    .Append(Environment.NewLine);
            }
            WriteFile(CommonFolder, fileName, text.ToString(), Encoding.Unicode);
        }
    }
}
