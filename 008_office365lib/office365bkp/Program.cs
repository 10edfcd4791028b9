using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using IDComponent.Utility;
using Ionic.Zip;
using Microsoft.Exchange.WebServices.Data;

namespace office365lib
{
    static class Program
    {
        /// <summary>
        /// Started by office365lib as office365bkp.exe "&lt;dir&gt;\officecred.txt" "backup"|"restore".
        /// Backup: the file holds administrator, token, mailbox and .ofl set; restore: administrator,
        /// mailbox, token and .ofl set. A failure leaves "3" and its reason in IBCOMMON\office365Error.txt; a backup
        /// counts its run in backup.ini beside the set.
        /// </summary>
        static void Main(string[] args)
        {
            office365bkp.filepath_trace = office365bkp.get_iblocalpath();
            string error = "";
            try
            {
                string[] cred = File.ReadAllLines(args[0]);
                bool restore = args[1] == "restore";
                // Restored folders and items go to the root of the signed-in mailbox, so a restore signs in as the mailbox.
                string user = restore ? cred[1] : cred[0];
                string mailbox = restore ? cred[1] : cred[2];
                string destination = cred[3];
                string username = "";
                ExchangeService service = null;
                Mailbox gpmailbox = null;
                FolderId folderId = null;
                if (!office365bkp.login365(ref user, ref username, restore ? cred[2] : cred[1], ref service, ref gpmailbox, ref folderId, ref error, args[0]))
                {
                    error = "Unable to sign in to " + user + ". " + error;
                }
                else if (!restore)
                {
                    office365bkp.destination_temp = destination;
                    office365bkp.backupmailbox(ref service, ref folderId, ref gpmailbox, mailbox, destination);
                    // backup.ini beside the set counts its runs: the service's monitor adds to the set while Count
                    // stays under 15 and starts a new set (deleting this folder) otherwise.
                    string folder = destination.Substring(0, destination.LastIndexOf("\\") + 1), count = "";
                    Util util = new Util();
                    util.ReadUserProfile(folder, "backup.ini", "Backup", "Count", ref count);
                    int runs;
                    util.WriteUserProfile(folder, "backup.ini", "Backup", "Count", ((int.TryParse(count, out runs) ? runs : 0) + 1).ToString());
                }
                else
                {
                    string metadata = destination.Substring(0, destination.LastIndexOf("\\") + 1) + "Metadata.txt";
                    if (File.Exists(metadata))
                    {
                        using (FileStream stream = File.OpenRead(metadata))
                        {
                            office365bkp.Guid_restore = (Hashtable)new BinaryFormatter().Deserialize(stream);
                        }
                    }
                    string extracted = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                    try
                    {
                        using (ZipFile zip = ZipFile.Read(destination))
                        {
                            zip.ExtractAll(extracted);
                            foreach (ZipEntry entry in zip.Entries.Where(e => new[] { ".eml", ".vcf", ".ics", ".task" }.Contains(Path.GetExtension(e.FileName))))
                            {
                                // Each item goes into the folder its path names, found or made from the folder's fldcls.txt,
                                // with the properties (.taskprop) or attendees (.attendee) written beside it.
                                string folderPath = entry.FileName.Substring(0, entry.FileName.LastIndexOf('/'));
                                Folder folder = null;
                                office365bkp.Getfolderid(Path.Combine(extracted, folderPath, "fldcls.txt"), folderPath.Replace('/', '\\'), ref service, ref folder);
                                string properties = Path.Combine(extracted, Path.ChangeExtension(entry.FileName, entry.FileName.EndsWith(".task") ? ".taskprop" : ".attendee"));
                                office365bkp.uploadmailitems(ref service, ref folder, Path.Combine(extracted, entry.FileName), entry.FileName, File.Exists(properties) ? File.ReadAllText(properties) : "");
                            }
                        }
                    }
                    finally
                    {
                        if (Directory.Exists(extracted))
                        {
                            Directory.Delete(extracted, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
            }
            try
            {
                Directory.CreateDirectory(office365bkp.filepath_trace + "\\IBCOMMON");
                File.WriteAllText(office365bkp.filepath_trace + "\\IBCOMMON\\office365Error.txt", error.Length > 0 ? "3" + Environment.NewLine + error : "");
            }
            catch (Exception ex)
            {
                office365bkp.Write_trace("Error in writing office365Error.txt " + ex.ToString());
            }
        }
    }
}
