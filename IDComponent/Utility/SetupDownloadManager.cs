using System;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace IDComponent.Utility
{
    /// <summary>
    /// Downloads the product's set-up from the address in the resource data ("DownloadLink") and
    /// starts it with the given arguments, for an update asked through remote management.
    /// </summary>
    public class SetupDownloadManager
    {
        /// <summary>The arguments of the set-up, e.g. "/silent /remote".</summary>
        public string CommandlineAgs { get; set; }

        /// <summary>Downloads and starts the set-up; the outcome goes to the trace.</summary>
        public void DownloadAndInsatll()
        {
            Util util = new Util(Util.GetLocalPath(), AppDomain.CurrentDomain.BaseDirectory);
            try
            {
                string link = AppResource.ResourceDictionary.Resources.GetResource("DownloadLink");
                if (string.IsNullOrEmpty(link))
                {
                    util.Write_Trace("SetupDownloadManager: no download address in the resource data");
                    return;
                }
                string fileName = Path.GetFileName(new Uri(link).LocalPath);
                string target = Path.Combine(Path.GetTempPath(), string.IsNullOrEmpty(fileName) ? "setup.exe" : fileName);
                using (WebClient client = new WebClient())
                {
                    client.DownloadFile(link, target);
                }
                util.Write_Trace("SetupDownloadManager: downloaded " + link + " to " + target);
                Process.Start(new ProcessStartInfo(target, CommandlineAgs ?? string.Empty) { UseShellExecute = false });
            }
            catch (Exception ex)
            {
                util.Write_Trace("SetupDownloadManager: " + ex.Message);
            }
        }
    }
}
