using System.Collections.Generic;
using IDComponent.Utility;

namespace IDComponent.TCP
{
    /// <summary>The service's answer to a request of the advanced-backup screens.</summary>
    public class AdvanceBackupResponse : TCPMessage
    {
        /// <summary>The request this answers.</summary>
        public AdvanceCommands CommandType { get; set; }

        public bool IsSuccess { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>The result; its type depends on the request.</summary>
        public object Response { get; set; }

        /// <summary>The databases of a SQL Server instance.</summary>
        public List<string> SimpleDBList { get; set; }

        /// <summary>The version of the VMware server.</summary>
        public string VMVersion { get; set; }
    }

    /// <summary>A request of the advanced-backup screens: the service alone answers it, with an <see cref="AdvanceBackupResponse"/>.</summary>
    public abstract class AdvanceBackupRequest : TCPMessage
    {
    }

    /// <summary>Asks for the SQL Server instances of this machine.</summary>
    public class SQLInstanceList : AdvanceBackupRequest
    {
    }

    /// <summary>Checks a SQL Server login.</summary>
    public class SQLLoginCommand : AdvanceBackupRequest
    {
        public SQLLoginCommand(string userName, string password, string serverName)
        {
            UserName = userName;
            Password = password;
            ServerName = serverName;
        }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string ServerName { get; set; }
    }

    /// <summary>Reads the database and log names out of a SQL Server dump.</summary>
    public class SQLParseDMP : AdvanceBackupRequest
    {
        public SQLParseDMP(string userName, string password, string serverName, string dumpFile, string originalUncPath)
        {
            UserName = userName;
            Password = password;
            ServerName = serverName;
            DumpFile = dumpFile;
            OriginalUncPath = originalUncPath;
        }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string ServerName { get; set; }

        public string DumpFile { get; set; }

        public string OriginalUncPath { get; set; }
    }

    /// <summary>Restores a SQL Server dump; Contents carry the fields separated by '\u0008'.</summary>
    public class SQLRestore : AdvanceBackupRequest
    {
        public SQLRestore(string dumpName, string contents, string originalUncPath)
        {
            DumpName = dumpName;
            Contents = contents;
            OriginalUncPath = originalUncPath;
        }

        public string DumpName { get; set; }

        public string OriginalUncPath { get; set; }
    }

    /// <summary>Asks for the Hyper-V machines of this host.</summary>
    public class HyperVList : AdvanceBackupRequest
    {
    }

    /// <summary>Restores Hyper-V machines; Contents carry the command line.</summary>
    public class HyperVRestoreCommand : AdvanceBackupRequest
    {
        public HyperVRestoreCommand(string contents)
        {
            Contents = contents;
        }
    }

    /// <summary>Connects a network share, optionally to a drive letter.</summary>
    public class NetUseCommand : AdvanceBackupRequest
    {
        public NetUseCommand(string driveLetter, string uncPath, string userName, string password)
        {
            DriveLetter = driveLetter;
            UncPath = uncPath;
            UserName = userName;
            Password = password;
        }

        public string DriveLetter { get; set; }

        public string UncPath { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }

    /// <summary>Signs in to Microsoft 365.</summary>
    public class Office365LoginCommand : AdvanceBackupRequest
    {
        public Office365LoginCommand(string userName, string password, string contents)
        {
            UserName = userName;
            Password = password;
            Contents = contents;
        }

        public string UserName { get; set; }

        public string Password { get; set; }
    }

    /// <summary>Restores Microsoft 365 items.</summary>
    public class Office365Restore : AdvanceBackupRequest
    {
        public Office365Restore(List<string> restoreParameters, string userName, string password)
        {
            RestoreParameters = restoreParameters;
            UserName = userName;
            Password = password;
        }

        public List<string> RestoreParameters { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }

    /// <summary>Downloads the VMware disk library for a server version.</summary>
    public class VDDKDownloadCommand : AdvanceBackupRequest
    {
        public VDDKDownloadCommand(string version)
        {
            Contents = version;
        }
    }

    /// <summary>Signs in to a VMware server.</summary>
    public class VMwareLoginCommand : AdvanceBackupRequest
    {
        public VMwareLoginCommand(string ipAddress, string port, string userName, string password, Util.VMwareHostType hostType)
        {
            IPAddress = ipAddress;
            Port = port;
            UserName = userName;
            Password = password;
            HostType = hostType;
        }

        public string IPAddress { get; set; }

        public string Port { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public Util.VMwareHostType HostType { get; set; }
    }
}
