/*
 * Builds and queries the backup exclusion lists of the main form, and also handles a few
 * search-list, progress-panel and tree events. RefreshExcludeList clears the Excludefolderfiles,
 * Excludepartialfile and Excludepartialfolder collections. It then fills them from text files
 * under the IBCOMMON folder of the application path, where each usable line ends in a '1' flag
 * character. Default folders chosen by profile flags are merged in, and any that exist as
 * directories but are not yet listed in ExcludeOption.txt are appended to it.
 * GetExcludepartialitem and IsExcludedInPartialPath test only the last segment of a path against
 * wildcard patterns, which WildcardToRegex turns into anchored case-insensitive regular
 * expressions.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Concurrent;
using System.Resources;
using System.Security.AccessControl;
using Client.TreeViews;
using Client.Utility;
using IDComponent;
using IDComponent.Utility;
using TreeView.Controls.Tree;
using Client.Forms;

namespace Client.Forms
{
    using IDComponent.Utility;
    using IDComponent;

    public partial class Main_UI : Form
    {
        /// <summary>
        /// Sets localized header text on the search list and lays it over the remote tree. The
        /// column index advances only for columns that are present, so the Version header is
        /// skipped for local backups and for rsync users. Size and Date Modified then shift left by
        /// one. Any exception, for example too few columns for the labels being set, is swallowed
        /// and leaves the remaining headers unchanged.
        /// </summary>
        private void listView_Search_Load(object sender, EventArgs e)
        {
            try
            {
                int iIndex = 0;
                //ci_Name
                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("SYNC_LV_COL_NAME");
                // A missing or empty resource string falls back to the English header so a column
                // is never left blank.
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Name" : strResourceValue;
                this.listView_Search.m_ListViewControl.Columns[iIndex].Text = strResourceValue;
                iIndex += 1;

                if (!this.bIsLocalBkp)
                {
                    if (!UserDetails.GetUserDetailsObj().bIsRsyncUser)
                    {
                        //ci_Version
                        strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MAINUI_BCKUPSET_HEADER_VERSION");
                        strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Version" : strResourceValue;
                        this.listView_Search.m_ListViewControl.Columns[iIndex].Text = strResourceValue;
                        iIndex += 1;
                    }
                }

                //ci_Size
                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MAINUI_BCKUPSET_HEADER_SIZE");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Size" : strResourceValue;
                this.listView_Search.m_ListViewControl.Columns[iIndex].Text = strResourceValue;
                iIndex += 1;
                //ci_Modified
                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MAINUI_BCKUPSET_HEADER_DATEMODIFIED");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Date Modified" : strResourceValue;
                this.listView_Search.m_ListViewControl.Columns[iIndex].Text = strResourceValue;
                this.listView_Search.chk_Selectall.Visible = true;
                // Taking the remote tree's bounds makes the search list occupy exactly the same
                // area, so it appears in place of the tree.
                this.listView_Search.Location = TreeView_Remote.Location;
                this.listView_Search.Size = TreeView_Remote.Size;
                // Column 0 gives up 20 pixels. With more than two columns, column 2 gains 50;
                // otherwise column 1 gains them. Which header that is depends on whether the
                // Version column was labelled above.
                this.listView_Search.m_ListViewControl.Columns[0].Width = this.listView_Search.m_ListViewControl.Columns[0].Width - 20;
                if (this.listView_Search.m_ListViewControl.Columns.Count > 2)
                {
                    this.listView_Search.m_ListViewControl.Columns[2].Width = this.listView_Search.m_ListViewControl.Columns[2].Width + 50;
                }
                else
                {
                    this.listView_Search.m_ListViewControl.Columns[1].Width = this.listView_Search.m_ListViewControl.Columns[1].Width + 50;
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Draws a one-pixel sunken border: dark grey on the top and left edges, a light colour on
        /// the bottom and right edges.
        /// </summary>
        private void panelBackupProg_Paint(object sender, PaintEventArgs e)
        {
            Rectangle area = panelBackupProg.ClientRectangle;
            using (Pen darkPen = new Pen(Color.FromArgb(255, 143, 143, 143)))
            using (Pen lightPen = new Pen(Color.FromArgb(255, 242, 240, 228)))
            {
                e.Graphics.DrawLine(darkPen, area.X, area.Y, area.Right, area.Y);
                e.Graphics.DrawLine(darkPen, area.X, area.Y, area.X, area.Bottom);
                // Right and Bottom lie one pixel outside the client area, so the light lines are
                // drawn at Bottom - 1 and Right - 1 to stay visible.
                e.Graphics.DrawLine(lightPen, area.Left, area.Bottom - 1, area.Right, area.Bottom - 1);
                e.Graphics.DrawLine(lightPen, area.Right - 1, area.Top, area.Right - 1, area.Bottom);
            }
        }
        /// <summary>
        /// Keeps the hide icon 5 pixels from the panel's right and top edges, and the resume/stop
        /// panel 50 pixels from the right at a fixed y of 85, whenever the panel is resized.
        /// </summary>
        private void panelBackupProg_Resize(object sender, EventArgs e)
        {
            pictBkpHide.Location = new Point(panelBackupProg.Width - pictBkpHide.Width - 5, 5);
            pnl_BkpPrgsResumeStop.Location = new Point(panelBackupProg.Width - pnl_BkpPrgsResumeStop.Width - 50, 85);
        }

        /// <summary>
        /// On the Enter key, builds a rename record from the selected remote node using
        /// forward-slash paths. For ItemPath "Docs\a.txt", parent "Docs" and textbox text " b.txt
        /// ", the old name becomes "/Docs/a.txt" and the new name "/Docs/b.txt".
        /// </summary>
        private void _treeView_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (((int)e.KeyChar) == ((int)((char)System.Windows.Forms.Keys.Return)))
                {
                    GlobalType.RenameDetail objRenamDet = new GlobalType.RenameDetail();
                    // A missing selection or a Tag that is not a BaseItem throws here and is only
                    // logged by the catch below.
                    Client.TreeViews.BaseItem node = (Client.TreeViews.BaseItem)this._treeView_Remote.SelectedNode.Tag;
                    if (node != null)
                    {
                        objRenamDet.sOldName = "/" + node.ItemPath.Replace('\\', '/');
                        // The rename text is trimmed so leading or trailing spaces typed by the
                        // user do not become part of the new name.
                        objRenamDet.sNewName = "/" + node.Parent.ToString().Replace('\\', '/') + "/" + this.mnu_RenameTextbox.Text.Trim();
                    }
                }
            }
            catch (Exception Ex)
            {
                Write_Trace("_treeView_KeyPress: " + Ex.Message);
            }
        }
        private void _treeView_MouseClick1(object sender, MouseEventArgs e)
        {
            HideEmptyBkpMsg();
        }

        /// <summary>
        /// Appends wildcard patterns from a flag-suffixed file to the given list. Only lines whose
        /// last character is '1' are taken, with that character removed: "*.tmp1" adds "*.tmp",
        /// while "*.bak0" or an empty line is ignored. A missing file leaves the list untouched.
        /// </summary>
        public void ExcludePartiallist(string path, ref List<string> ExcludeList)
        {
            try
            {
                if (!File.Exists(path))
                    return;
                string line;
                System.IO.StreamReader file = new System.IO.StreamReader(path);
                if (file != null)
                {
                    while ((line = file.ReadLine()) != null)
                    {
                        if (line.EndsWith("1"))
                        {
                            line = line.Remove(line.Length - 1, 1);

                            try
                            {
                                // The inner catch keeps one failed Add from ending the read loop,
                                // so later lines are still processed.
                                ExcludeList.Add(line);
                            }
                            catch (Exception)
                            {
                            }

                        }
                    }
                    file.Close();
                }
            }
            catch (Exception ex)
            {
                Write_Trace("ExcludepartialFileslist:  " + ex.Message);
            }
        }
        /// <summary>
        /// Loads full-path exclusions into Excludefolderfiles, using each path as both key and
        /// value, with the same '1' flag rule as ExcludePartiallist. For example, "C:\Data\Temp1"
        /// adds "C:\Data\Temp".
        /// </summary>
        public void ExcludeFileslist(string path)
        {
            try
            {
                if (!File.Exists(path))
                    return;
                string line;
                System.IO.StreamReader file = new System.IO.StreamReader(path);
                if (file != null)
                {
                    while ((line = file.ReadLine()) != null)
                    {
                        if (line.EndsWith("1"))
                        {
                            line = line.Remove(line.Length - 1, 1);

                            try
                            {
                                // If Add rejects a line, such as a repeated key in a keyed
                                // collection, the inner catch skips it and reading continues.
                                Excludefolderfiles.Add(line, line);
                            }
                            catch (Exception)
                            {
                            }

                        }
                    }
                    file.Close();
                }
            }
            catch (Exception ex)
            {
                Write_Trace("ExcludeFileslist:  " + ex.Message);
            }
        }
        /// <summary>
        /// Turns a wildcard pattern into an anchored regular expression. For "*.tmp", Regex.Escape
        /// gives "\*\.tmp". The escaped "\*" becomes ".*" and "\?" becomes ".", so the result is
        /// "^.*\.tmp$". The anchors force a match on the whole name rather than a substring.
        /// </summary>
        private string WildcardToRegex(string pattern)
        {
            string sRegPattern = string.Empty;
            try
            {
                return "^" + Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$";
            }
            catch (Exception Ex)
            {
                GlobalOperation objGlobalOperation = new GlobalOperation();
                Util objUtil = new Util(objGlobalOperation.sLogPath, objGlobalOperation.sEXEPath);
                objUtil.Write_Trace("IDCom - WildcardToRegex - " + Ex.ToString());
                // On failure the raw pattern is returned, so the caller then matches it as a
                // regular expression rather than as a wildcard.
                return pattern;
            }
        }
        /// <summary>
        /// Matching ignores case, so "*.TMP" matches "report.tmp".
        /// </summary>
        private bool IsItemMatchingWithRegEx(string strPartialItem, string path)
        {
            Regex regex = new Regex(WildcardToRegex(strPartialItem), RegexOptions.IgnoreCase);
            return regex.IsMatch(path);
        }
        /// <summary>
        /// Reports whether the last segment of strPath matches any partial folder pattern (bFolder
        /// true) or any partial file pattern (bFolder false). "C:\Data\report.tmp" is tested as
        /// "report.tmp". A path without a backslash is tested whole, because LastIndexOf returns -1
        /// and the substring then starts at 0.
        /// </summary>
        public bool GetExcludepartialitem(bool bFolder, string strPath)
        {
            try
            {
                strPath = strPath.Substring(strPath.LastIndexOf("\\") + 1);
                if (bFolder)
                {
                    foreach (string partialitem in Excludepartialfolder)
                    {
                        if (IsItemMatchingWithRegEx(partialitem, strPath))
                            return true;
                    }
                }
                else
                {
                    foreach (string partialitem in Excludepartialfile)
                    {
                        if (IsItemMatchingWithRegEx(partialitem, strPath))
                            return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                Write_Trace("Error in GetExcludepartialitem : " + ex.Message);
                // Any error, including a null path or a pattern that fails as a regular
                // expression, is treated as "not excluded".
                return false;
            }
        }
        public void UpdateBkpSetContentWaterMark()
        {
        }

        /// <summary>
        /// Rebuilds all three exclusion collections from the IBCOMMON files. The three steps must
        /// run in this order: full-path excludes first, then default folders with the
        /// ExcludeOption.txt sync, then wildcard files and folders. The sync compares against
        /// Excludefolderfiles as already filled by the first two steps. Each step has its own error
        /// handling, so a failure in the option sync does not stop the wildcard lists from loading.
        /// </summary>
        public void RefreshExcludeList()
        {
            GlobalOperation objGlobalOperation = new GlobalOperation();
            try
            {
                // Clearing first makes each refresh a full reload, not an accumulation over
                // earlier calls.
                Excludefolderfiles.Clear();
                Excludepartialfile.Clear();
                Excludepartialfolder.Clear();

                if (File.Exists(objGlobalOperation.sAppPath + "\\" + IBCOMMON + "\\ExcludeFileFullpath.txt"))
                    ExcludeFileslist(objGlobalOperation.sAppPath + "\\" + IBCOMMON + "\\ExcludeFileFullpath.txt");
                try
                {
                    Hashtable ht = new Hashtable();
                    // The option file path is built by formatting sAppPath, IBCOMMON and the file
                    // name, with a separator only in front of the file name.
                    string filePath = string.Format("{0}{1}{2}", objGlobalOperation.sAppPath, IBCOMMON, "\\ExcludeOption.txt");
                    // Adds the profile-driven default folders to Excludefolderfiles before they
                    // are compared with the option file.
                    GetDefaultExcludeFolders();
                    List<string> existingItems;
                    ReadExcludeFileData(filePath, out existingItems);
                    // When the option file already has entries, only paths it does not yet list
                    // are collected in ht, so existing lines are not written twice.
                    if (existingItems.Count > 0)
                    {
                        foreach (var item in Excludefolderfiles.Values)
                        {
                            if (!existingItems.Any(path => path == (string)item))
                            {
                                ht.Add(item, item);
                            }
                        }
                    }
                    string arrExcl1 = string.Empty;
                    if (existingItems.Count == 0)
                    {
                        var data = Excludefolderfiles.Values.Cast<string>()
                                            .Select(item => item)
                                            .Distinct()
                                            .ToArray();
                        // Joins the paths so that each ends with the '1' flag and a carriage
                        // return. For ["C:\A", "C:\B"] this gives "C:\A1\rC:\B1\r".
                        arrExcl1 = string.Join("1\r", data) + "1\r";
                    }
                    else
                    {
                        if (ht.Count > 0)
                        {
                            var data = ht.Values.Cast<string>()
                                            .Select(item => item)
                                            .Distinct()
                                            .ToArray();
                            arrExcl1 = string.Join("1\r", data) + "1\r";
                        }
                    }
                    if (!string.IsNullOrEmpty(arrExcl1))
                    {
                        Util objUtil = new Util(objGlobalOperation.sAppPath, objGlobalOperation.sEXEPath);
                        // Splitting on '\r' with empty entries removed turns "C:\A1\rC:\B1\r" back
                        // into ["C:\A1", "C:\B1"].
                        List<string> lstString = arrExcl1.Split(new char[] { '\r' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        List<string> lstPath = new List<string>();
                        foreach (var item in lstString)
                        {
                            // The trailing '1' is removed only for the existence check. Paths that
                            // are not existing directories, such as a missing My Music folder, are
                            // dropped before writing.
                            if (Directory.Exists(item.Substring(0, item.Length - 1)))
                            {
                                lstPath.Add(item);
                            }
                        }

                        // Rebuilds the text with '\r' only between entries, giving "C:\A1\rC:\B1".
                        // The appended Environment.NewLine then ends the block, so the next append
                        // starts on a new line.
                        arrExcl1 = string.Join("\r", lstPath.Select(item => item.Substring(0, item.Length - 1)).ToList().Select(item => item + "1").ToArray());
                        if (!string.IsNullOrEmpty(arrExcl1))
                        {
                            objUtil.WriteFile_Append(objGlobalOperation.sAppPath + IBCOMMON + "\\",
                       "ExcludeOption.txt", arrExcl1 + Environment.NewLine, Encoding.Unicode);
                        }
                    }
                }
                catch (Exception exOption)
                {
                    Write_Trace("RefreshExcludeList - ExcludeOption: " + exOption.Message);
                }

                if (File.Exists(objGlobalOperation.sAppPath + "\\" + IBCOMMON + "\\ExcludeWldFile.txt"))
                    ExcludePartiallist(objGlobalOperation.sAppPath + "\\" + IBCOMMON + "\\ExcludeWldFile.txt", ref Excludepartialfile);

                if (File.Exists(objGlobalOperation.sAppPath + "\\" + IBCOMMON + "\\ExcludeWldFld.txt"))
                {
                    // When no line contains the "\*\AppData" pattern yet, the pattern is built
                    // from the parent of the user profile folder. It is added to the in-memory
                    // list and appended to the file before the file is read.
                    if (!File.ReadAllLines(objGlobalOperation.sAppPath + "\\" + IBCOMMON + "\\ExcludeWldFld.txt").Any(item => item.Contains(@"\*\AppData")))
                    {
                        // GetDirectoryName of the trimmed profile path yields its parent.
                        // "C:\Users\name" gives "C:\Users", and then "C:\Users\*\AppData".
                        string UserProfile = Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile).Trim('\\'));
                        UserProfile = UserProfile + "\\*\\AppData";
                        Excludepartialfolder.Add(UserProfile);
                        objUtil.WriteFile_Append(objGlobalOperation.sAppPath + IBCOMMON + "\\", "ExcludeWldFld.txt", UserProfile + "1\r", Encoding.Unicode);
                    }
                    ExcludePartiallist(objGlobalOperation.sAppPath + "\\" + IBCOMMON + "\\ExcludeWldFld.txt", ref Excludepartialfolder);
                }
                else
                {
                    try
                    {
                        Util objUtil = new Util(objGlobalOperation.sAppPath, objGlobalOperation.sEXEPath);
                        string ExcludeAppData = string.Empty;
                        // With no ExcludeWldFld.txt, the file is created with an
                        // ApplicationId-dependent first entry plus the AppData pattern, each
                        // flagged with '1'. Other ApplicationId values write only the AppData
                        // pattern.
                        if (objUtil.ApplicationId == "1" || objUtil.ApplicationId == "2")
                            ExcludeAppData = "BriveDorLocal1" + "\r";
                        else if (objUtil.ApplicationId == "3" || objUtil.ApplicationId == "4")
                            ExcludeAppData = "ElmeRaLocal1" + "\r";
                        string strExcludeAppData = Path.GetDirectoryName(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile).Trim('\\'));
                        strExcludeAppData = strExcludeAppData + "\\*\\AppData" + "1\r";
                        // These entries are only written to disk here, so this call leaves
                        // Excludepartialfolder empty. The next call reads the new file.
                        ExcludeAppData = ExcludeAppData + strExcludeAppData;
                        objUtil.WriteFile_Append(
                            objGlobalOperation.sAppPath + IBCOMMON + "\\",
                            "ExcludeWldFld.txt",
                            ExcludeAppData, Encoding.Unicode);
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception Ex)
            {
                Write_Trace("RefreshExcludeList: " + Ex.Message);
            }
        }

        /// <summary>
        /// Reads every non-empty line of filePath into lst with its last character removed, keeping
        /// the first occurrence of each value. "C:\A1" becomes "C:\A". A missing or unreadable file
        /// gives an empty list, never null.
        /// </summary>
        private void ReadExcludeFileData(string filePath, out List<string> lst)
        {
            lst = new List<string>();
            try
            {
                if (File.Exists(filePath))
                {
                    // ReadAllLines splits on "\r", "\n" and "\r\n", so files written with bare
                    // '\r' separators by RefreshExcludeList still yield one entry per line.
                    var allLines = File.ReadAllLines(filePath);
                    foreach (var item in allLines)
                    {
                        if (!string.IsNullOrEmpty(item))
                        {
                            var excludeItem = item.Substring(0, item.Length - 1);
                            if (!lst.Any(path => path == excludeItem))
                            {
                                lst.Add(excludeItem);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// Adds default folders to Excludefolderfiles, each controlled by a flag read from the
        /// IBWINIDRIVEINI profile file under the ELMERAIDRIVE section. An empty or missing flag
        /// counts the same as "True", so every default applies unless explicitly turned off.
        /// Nothing is added when the profile file itself does not exist.
        /// </summary>
        private void GetDefaultExcludeFolders()
        {
            try
            {
                GlobalOperation objGlobalOperation = new GlobalOperation();
                Util objUtil = new Util(objGlobalOperation.sAppPath, objGlobalOperation.sEXEPath);
                string flag = string.Empty;
                if (File.Exists(objGlobalOperation.sAppPath + "\\" + IBCOMMON + "\\" + IBWINIDRIVEINI))
                {
                    flag = string.Empty;
                    objUtil.ReadUserProfile(objGlobalOperation.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "WinDir", ref flag);
                    if (string.IsNullOrEmpty(flag) || flag == "True")
                    {
                        string str_Windows_Directory = "";
                        StringBuilder windowsPath = new StringBuilder(255);
                        int len_windowsPath;
                        // GetWindowsDirectory fills the buffer and returns the number of
                        // characters written. Only that many are taken from the 255-character
                        // StringBuilder.
                        len_windowsPath = (int)GetWindowsDirectory(windowsPath, 255);
                        str_Windows_Directory = windowsPath.ToString(0, len_windowsPath);
                        str_Windows_Directory = str_Windows_Directory.TrimEnd('\\');
                        // The Contains check keeps a path that is already present, for example one
                        // loaded from ExcludeFileFullpath.txt, from being added a second time.
                        if (!Excludefolderfiles.Contains(str_Windows_Directory))
                            Excludefolderfiles.Add(str_Windows_Directory, str_Windows_Directory);
                    }
                    flag = string.Empty;
                    objUtil.ReadUserProfile(objGlobalOperation.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "IBFLD", ref flag);
                    if (string.IsNullOrEmpty(flag) || flag == "True")
                    {
                        string strExePath = objGlobalOperation.sEXEPath;
                        strExePath = strExePath.TrimEnd('\\');
                        if (!Excludefolderfiles.Contains(strExePath))
                            Excludefolderfiles.Add(strExePath, strExePath);
                    }
                    // Vista Only
                    if (GetVersion(2) >= 6)
                    {
                        object oTemp = null;
                        string simpleStrTemp = string.Empty;
                        string strTemp = string.Empty;
                        simpleStrTemp = GetDocumetPath("Personal");
                        strTemp = GetDocumetPath("Local AppData");

                        // The Personal path from GetDocumetPath is replaced by the current-user
                        // registry value when one exists, and otherwise by the machine-wide value.
                        // If neither registry value exists, it is kept.
                        oTemp = Util.ReadFromRegistry("HKEY_CURRENT_USER",
                            "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders",
                            "Personal");
                        if (oTemp != null)
                        {
                            simpleStrTemp = oTemp.ToString();
                        }
                        else
                        {
                            oTemp = Util.ReadFromRegistry("HKEY_LOCAL_MACHINE",
                                "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Shell Folders",
                                "Personal");

                            if (oTemp != null)
                            {
                                simpleStrTemp = oTemp.ToString();
                            }
                        }

                        flag = string.Empty;
                        string strFldPath = string.Empty;
                        objUtil.ReadUserProfile(objGlobalOperation.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "VistaMusic", ref flag);
                        if (!string.IsNullOrEmpty(simpleStrTemp))
                            simpleStrTemp = simpleStrTemp.Trim();
                        // The trailing backslash is removed so appending "\My Music" does not
                        // produce a doubled separator.
                        if (!string.IsNullOrEmpty(simpleStrTemp) && simpleStrTemp.EndsWith("\\"))
                        {
                            simpleStrTemp = simpleStrTemp.TrimEnd(new char[] { '\\' });
                        }
                        if (string.IsNullOrEmpty(flag) || flag == "True")
                        {
                            // If no Personal path was found, simpleStrTemp is empty and the entry
                            // becomes the bare "\My Music".
                            strFldPath = simpleStrTemp + "\\My Music";
                            if (!Excludefolderfiles.Contains(strFldPath))
                                Excludefolderfiles.Add(strFldPath, strFldPath);
                        }
                        flag = string.Empty;
                        objUtil.ReadUserProfile(objGlobalOperation.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "VistaVideos", ref flag);
                        if (string.IsNullOrEmpty(flag) || flag == "True")
                        {
                            strFldPath = simpleStrTemp + "\\My Videos";
                            if (!Excludefolderfiles.Contains(strFldPath))
                                Excludefolderfiles.Add(strFldPath, strFldPath);
                        }
                        flag = string.Empty;
                        objUtil.ReadUserProfile(objGlobalOperation.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "VistaPictures", ref flag);
                        if (string.IsNullOrEmpty(flag) || flag == "True")
                        {
                            strFldPath = simpleStrTemp + "\\My Pictures";
                            if (!Excludefolderfiles.Contains(strFldPath))
                                Excludefolderfiles.Add(strFldPath, strFldPath);
                        }
                        flag = string.Empty;

                        objUtil.ReadUserProfile(objGlobalOperation.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "IBFLD_APP", ref flag);
                        if (string.IsNullOrEmpty(flag) || flag == "True")
                        {
                            string strLogPath = objGlobalOperation.sLogPath;
                            strLogPath = strLogPath.TrimEnd(new char[] { '\\' });
                            if (!Excludefolderfiles.Contains(strLogPath))
                                Excludefolderfiles.Add(strLogPath, strLogPath);
                        }
                        flag = string.Empty;
                        objUtil.ReadUserProfile(objGlobalOperation.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "IBFLD_ALLUSERS", ref flag);
                        if (string.IsNullOrEmpty(flag) || flag == "True")
                        {
                            string strTempAllUser = Environment.GetEnvironmentVariable("UserProfile");
                            // Replaces the last segment of the UserProfile variable with "All
                            // Users". "C:\Users\name" becomes "C:\Users\All Users". If the
                            // variable is missing, this throws and is logged by the outer catch.
                            strTempAllUser = strTempAllUser.Substring(0, strTempAllUser.LastIndexOf("\\")) + "\\All Users";
                            if (!Excludefolderfiles.Contains(strTempAllUser))
                                Excludefolderfiles.Add(strTempAllUser, strTempAllUser);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                Write_Trace("Error in GetDefaultExcludeFolders : " + Ex.Message);
            }
        }


        /// <summary>
        /// Returns the '1'-flagged entries of a file in IBCOMMON, without the flag. The file is
        /// re-read on every call, so changes on disk are seen without a refresh. A missing file
        /// yields an empty list.
        /// </summary>
        private List<string> GetExcludedItems(string filePath)
        {
            GlobalOperation objGlobalOperation = new GlobalOperation();
            List<string> excludedItems = new List<string>();
            string path = $"{objGlobalOperation.sAppPath}{"\\"}{IBCOMMON}{"\\"}{filePath}";
            if (File.Exists(path))
            {
                excludedItems = File.ReadAllLines(path).Where(item => item.EndsWith("1"))
                                       .Select(item => item.Substring(0, item.Length - 1))
                                       .ToList();
            }
            return excludedItems;
        }
        private void UpdateTreeForExclude()
        {
        }

        /// <summary>
        /// Decides whether a tree node is excluded by a wildcard pattern. Files are checked against
        /// ExcludeWldFile.txt and folders against ExcludeWldFld.txt, using only the last segment of
        /// the item path. The node's Tag must be a BaseItem; any other Tag causes a null
        /// dereference at the IsFile check.
        /// </summary>
        private bool IsExcludedInPartialPath(TreeNodeAdv node)
        {
            BaseItem localEntry = node.Tag as BaseItem;
            List<string> excludedFiles = GetExcludedItems("ExcludeWldFile.txt");
            List<string> excludedWildCardFolders = GetExcludedItems("ExcludeWldFld.txt");
            List<string> excludedItems = new List<string>();
            if (localEntry.IsFile)
            {
                excludedItems = excludedFiles;
            }
            else
            {
                excludedItems = excludedWildCardFolders;
            }
            string nodePath = (localEntry as BaseItem).ItemPath;
            nodePath = nodePath.Substring(nodePath.LastIndexOf("\\") + 1);
            // A match counts only if IsValidNodeToExclude also accepts the node, so the root and
            // single-character entries are never marked by a pattern.
            return excludedItems.Any(item => IsItemMatchingWithRegEx(item, nodePath)) && IsValidNodeToExclude(node);
        }

        private void UpdateTreeForExcludeRecursively(TreeNodeAdv treeviewParentNode)
        {
        }

        /// <summary>
        /// Rejects nodes whose Tag text is "My Local" or exactly one character long.
        /// </summary>
        private bool IsValidNodeToExclude(TreeNodeAdv node)
        {
            return node.Tag.ToString() != "My Local" && node.Tag.ToString().Length != 1;
        }

        /// <summary>
        /// Sets the exclude flag on the direct children of an expanded node only. Collapsed nodes
        /// and deeper descendants are not changed.
        /// </summary>
        private void ChangeChildrenExclude(TreeNodeAdv node, bool excludeOption)
        {
            if (!node.IsExpanded)
                return;
            foreach (TreeNodeAdv childNode in node.Children)
            {
                childNode.IsExclude = excludeOption;
            }
        }
    }
}
