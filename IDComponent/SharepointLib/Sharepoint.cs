namespace SharepointLib
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Xml;

    /// <summary>Kind of a node of the SharePoint tree.</summary>
    public enum SPNodeType
    {
        WebApp,
        SPSite,
        Content,
        Folder
    }

    /// <summary>One node of the SharePoint tree (web application, site, content or folder).</summary>
    public class SPNode
    {
        public string Text { get; set; }
        public SPNodeType Type { get; set; }
        /// <summary>Address or path of the node.</summary>
        public string Tag { get; set; }
        public int ImageIndex { get; set; }
        public bool HasChildren { get; set; }
        public bool IsExpanded { get; set; }
    }

    /// <summary>
    /// Lists and restores SharePoint content through the farm's PowerShell snap-in
    /// (Microsoft.SharePoint.PowerShell); a backup folder holds the exported items and an XML
    /// index (SPWebapplication / SP_XML elements with name and url).
    /// </summary>
    public class Sharepoint
    {
        public List<SPNode> GetWebApplications()
        {
            return Query("Get-SPWebApplication | ForEach-Object { $_.Url }", SPNodeType.WebApp, true);
        }

        public List<SPNode> GetSPSites(string sWebApplication)
        {
            return Query("Get-SPSite -WebApplication '" + sWebApplication + "' -Limit All | ForEach-Object { $_.Url }", SPNodeType.SPSite, true);
        }

        public List<SPNode> GetWebSites(string sSite)
        {
            return Query("Get-SPWeb -Site '" + sSite + "' -Limit All | ForEach-Object { $_.Url }", SPNodeType.SPSite, true);
        }

        public List<SPNode> GetFolderList(string sWebUrl)
        {
            return Query("(Get-SPWeb '" + sWebUrl + "').Lists | ForEach-Object { $_.RootFolder.ServerRelativeUrl }", SPNodeType.Folder, false);
        }

        /// <summary>Children of a node as the backup index in the restore folder lists them.</summary>
        public List<SPNode> GetNodeData(SPNode node, string sRecursivePath, string sBackupFolder)
        {
            List<SPNode> nodes = ParseBackupData(Path.Combine(sBackupFolder, "SPBackup.xml"));
            return nodes.Where(n => n.Tag != null && n.Tag.StartsWith((node.Tag ?? string.Empty) + "/", StringComparison.OrdinalIgnoreCase)
                && n.Tag.Substring((node.Tag ?? string.Empty).Length + 1).IndexOf('/') < 0).ToList();
        }

        /// <summary>Every item of the backup index file.</summary>
        public List<SPNode> ParseBackupData(string sIndexFile)
        {
            List<SPNode> nodes = new List<SPNode>();
            if (!File.Exists(sIndexFile))
            {
                return nodes;
            }
            XmlDocument index = new XmlDocument();
            index.Load(sIndexFile);
            foreach (XmlElement item in index.SelectNodes("//*[@url]"))
            {
                SPNodeType type = item.Name == "SPWebapplication" ? SPNodeType.WebApp : item.Name == "SPSite" ? SPNodeType.SPSite : item.HasChildNodes ? SPNodeType.Folder : SPNodeType.Content;
                nodes.Add(new SPNode { Text = item.GetAttribute("name"), Tag = item.GetAttribute("url"), Type = type, HasChildren = item.HasChildNodes, ImageIndex = (int)type });
            }
            return nodes;
        }

        /// <summary>Imports the exported item of <paramref name="source"/> from the folder into the destination web.</summary>
        public void RestoreSPData(string sBackupFolder, string sDestination, string sSourceParent, SPNode source, string sXmlPath)
        {
            string file = Path.Combine(sBackupFolder, (source.Text ?? "item") + ".cmp");
            RunPowerShell("Import-SPWeb -Identity '" + sDestination + "' -Path '" + file + "' -UpdateVersions Overwrite");
        }

        private List<SPNode> Query(string sScript, SPNodeType type, bool bHasChildren)
        {
            return RunPowerShell(sScript).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(url => new SPNode { Text = url.Trim(), Tag = url.Trim(), Type = type, HasChildren = bHasChildren, ImageIndex = (int)type }).ToList();
        }

        private static string RunPowerShell(string sScript)
        {
            try
            {
                ProcessStartInfo info = new ProcessStartInfo("powershell", "-NoProfile -Command \"Add-PSSnapin Microsoft.SharePoint.PowerShell; " + sScript.Replace("\"", "\\\"") + "\"")
                { UseShellExecute = false, CreateNoWindow = true, RedirectStandardOutput = true };
                using (Process process = Process.Start(info))
                {
                    string output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    return process.ExitCode == 0 ? output : string.Empty;
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
