/*
 * Appends one timestamped line per call to Remote_Trace.txt, picking the folder from the OS major
 * version, and catches every exception, so a failed write never reaches the caller; RemoteUtil
 * calls it to record caught errors.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using IDComponent;
using IDComponent.AppResource;

namespace RemoteManagement.RemoteManageUtil
{
    /// <summary>
    /// Remote Management class for maintaining trace
    /// </summary>
    public class RemoteLog
    {
        /// <summary>
        /// Updates the log based on the message
        /// </summary>
        /// <param name="message">string message</param>
        public static void Write_Trace(string message)
        {
            StreamWriter sw = null;
            string logPath = string.Empty;

            try
            {
                // Major versions above 5 use the common application data folder plus a
                // resource-named subfolder; others use the startup folder; both end in IBCOMMON.
                if (Environment.OSVersion.Version.Major > 5)
                {
                    logPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\" + ResourceDictionary.Resources.GetResource("ELMERAIDRIVE") + "\\IBCOMMON\\";
                }
                else
                {
                    logPath = System.Windows.Forms.Application.StartupPath + "\\IBCOMMON\\";
                }

                using (sw = new StreamWriter(new FileStream(logPath + "Remote_Trace.txt", FileMode.Append, FileAccess.Write, FileShare.Write), Encoding.Unicode))
                {
                    sw.WriteLine(String.Format("[{0}] - {1}", DateTime.Now.ToString("MM/dd/yyyy H:mm:ss"), message));
                    sw.Close();
                    sw.Dispose();
                    // Clearing sw lets finally skip a second close; if WriteLine throws first, sw
                    // stays set and finally closes it.
                    sw = null;
                }
            }
            catch (Exception e)
            {

            }
            finally
            {
                if (sw != null)
                {
                    sw.Close();
                    sw.Dispose();
                }
            }
        }
    }
}
