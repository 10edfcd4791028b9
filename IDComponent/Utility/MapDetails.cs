using System;

namespace IDComponent.Utility
{
    /// <summary>
    /// A mapped drive or Wi-Fi device with its credentials. The lower-case names are the same
    /// values under the names the settings views use.
    /// </summary>
    public class MapDetails
    {
        /// <summary>The drive letter, e.g. "X:".</summary>
        public string LocalPath { get; set; } = string.Empty;

        /// <summary>The share, e.g. "\\server\share".</summary>
        public string RemotePath { get; set; } = string.Empty;

        public string UserName { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        /// <summary>1 when the share needs the credentials.</summary>
        public int Autenticate { get; set; }

        public string driveletter
        {
            get { return LocalPath; }
            set { LocalPath = value ?? string.Empty; }
        }

        public string sharepath
        {
            get { return RemotePath; }
            set { RemotePath = value ?? string.Empty; }
        }

        public string username
        {
            get { return UserName; }
            set { UserName = value ?? string.Empty; }
        }

        public int authenticate
        {
            get { return Autenticate; }
            set { Autenticate = value; }
        }
    }

    /// <summary>The share and credentials remembered for a drive letter.</summary>
    public class MapDriveUNCInfo
    {
        public string DriveLetter { get; set; } = string.Empty;

        public string UNCPath { get; set; } = string.Empty;

        public string UserName { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;
    }

    /// <summary>A backup destination drive: its display name, path and how it is reached.</summary>
    public class DriveDetails
    {
        public DriveDetails(string displayName, string path, DriveConnectionType connectionType)
        {
            DisplayName = displayName;
            Path = path;
            DriveConnectionType = connectionType;
        }

        public string DisplayName { get; set; }

        public string Path { get; set; }

        public DriveConnectionType DriveConnectionType { get; set; }

        /// <summary>
        /// The drive stored in the machine INI: "PortableDrive" holds the path and
        /// "PortableNameAndType" the display name and type joined by "\b".
        /// </summary>
        public static DriveDetails ParseDriveString(string strPath, string strNameAndType)
        {
            string[] parts = (strNameAndType ?? string.Empty).Split('\b');
            DriveConnectionType type = DriveConnectionType.Drive;
            if (parts.Length > 1)
            {
                Enum.TryParse(parts[1].Trim(), true, out type);
            }
            string name = parts[0].Length > 0 ? parts[0] : strPath;
            return new DriveDetails(name ?? string.Empty, strPath ?? string.Empty, type);
        }
    }

    /// <summary>A computer (device) of the account as the device list shows it.</summary>
    public class ComboBoxItemDeviceID
    {
        public string NickName { get; set; }

        public string DeviceID { get; set; }

        public string ServerRoot { get; set; }

        public string OperatingSystem { get; set; }

        public string Location { get; set; }

        public string IpAddress { get; set; }

        public string BucketCreationTime { get; set; }

        public string UID { get; set; }

        public bool IsDesktopBucket { get; set; }

        public override string ToString()
        {
            return NickName ?? string.Empty;
        }
    }
}
