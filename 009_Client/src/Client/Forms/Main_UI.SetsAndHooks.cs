/*
 * Splits mapped-drive and network paths out of the current profile's backup sets into a separate
 * online set, and schedules that set by copying the schedule of the default set. It also builds
 * the list of standard personal folders, and receives WM_COPYDATA progress messages from another
 * process through a subclassed window procedure to drive the backup and restore progress controls.
 * It keeps the search paging labels in step as well. The methods share form state: objUtil,
 * TVControl.EnumMyFilesSet, sOutlookExpPath and sOutlookPath, nPrgCnt, the progress timers and
 * stopwatches, and SearchPages with SearchRefIds. pHook must run before progress messages can
 * arrive, and GetMyFilesSet calls GetOulookExpressPath first so the mail paths are current when
 * they are appended.
 */
using Backup.Properties;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Threading;
using System.IO;
using System.Text;
using System.Drawing.Imaging;
using Client.Utility;
using IDComponent.Utility;
using IDComponent.Utility.TaskBarAnimator;
using UserControls.Utility;

namespace Client.Forms
{
	public partial class Main_UI : Form
    {
        /// <summary>
        /// Reads every backup set of the current profile and pools their paths. It finds the mapped
        /// or network ones, strips them out of each set, and writes them into a set named
        /// MappedDriveBackupSet_Online_&lt;profile&gt;, then schedules it. When no mapped path is
        /// found, nothing is written. Any exception stops the whole run and is traced.
        /// </summary>
        private void CreateMappedDriveBkpSetsforElmeRa()
        {
            try
            {
                List<string> SchedulerBackupSetList = new List<string>();
                List<string> TempBackupSetList = new List<string>();
                List<string> bkpSetContent = new List<string>();
                List<string> listBackupSetContent = new List<string>();
                // Keyed by set name. Add throws on a repeated name, which sends the run into the
                // catch before anything is written.
                Dictionary<string, List<string>> BkpSetAndContent = new Dictionary<string, List<string>>();

                GlobalOperation objGlobalOperation = new GlobalOperation();
                string MappedDriveBackupSetPrefix = "MappedDriveBackupSet_Online_" + IDComponent.Utility.Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename);
                // This must equal the default set's name exactly, because the loop below compares
                // set names with == to keep the default set's paths apart from the rest.
                string MappedDriveBackupSetDefaultPrefix = "Default BackupSet_" + IDComponent.Utility.Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename);
                BackupSetType objOnlnBkpSetType = BackupSetType.MappedDriveBackupSet_Online;
                string SERVER = string.Empty;

                // Created lazily, because the catch block below also writes its trace through
                // objUtil.
                if (objUtil == null)
                    objUtil = new IDComponent.Utility.Util(objGlobalOperation.sLogPath, objGlobalOperation.sEXEPath);

                // SERVER receives the "UserName" value of this ini section. It is then passed as
                // the second argument to every read and write of set content below.
                objUtil.ReadUserProfile(objGlobalOperation.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref SERVER);


                // Fills listBackupSetContent with the names of the backup sets stored for the
                // current profile.
                objUtil.ReadXMLBackupsetWithProfile(objGlobalOperation.sUsername, ref listBackupSetContent, 0, IDComponent.Utility.Util.GetCurrentProfilename());

                foreach (string BkpSet in listBackupSetContent)
                {
                    // bkpSetContent is one reused buffer. It is cleared at the end of each pass so
                    // one set's paths do not run into the next.
                    objUtil.ReadBackupSetContent(BkpSet, SERVER, ref bkpSetContent);

                    SchedulerBackupSetList.AddRange(bkpSetContent);

                    if (BkpSet == MappedDriveBackupSetDefaultPrefix)
                        TempBackupSetList.AddRange(bkpSetContent);
                    else
                        BkpSetAndContent.Add(BkpSet, new List<string>(bkpSetContent));

                    bkpSetContent.Clear();
                }

                SchedulerBackupSetList.Select(x => x).ToList().Distinct();



                // Searched across the paths of all sets, the default one included, so a mapped
                // path is found whichever set holds it.
                List<string> mappedPaths = GetMappedDrivePaths(SchedulerBackupSetList);

                if (mappedPaths.Count > 0)
                {
                    // Except works as a set difference, so besides dropping the mapped paths it
                    // also removes duplicate paths from the default set.
                    TempBackupSetList = TempBackupSetList.Except(mappedPaths).ToList();

                    foreach (string BkpSet in BkpSetAndContent.Keys)
                    {
                        List<string> BkpsetMappedpath = (BkpSetAndContent[BkpSet].ToList());
                        BkpsetMappedpath = BkpsetMappedpath.Except(mappedPaths).ToList();
                        // Every non-default set is rewritten, even one that held no mapped path,
                        // as its remaining paths joined with CRLF.
                        objUtil.WriteBackupSetContent(BkpSet, SERVER, string.Join("\r\n", BkpsetMappedpath.ToArray()));
                    }
                    //Writing CreateMappedDriveBackupSet_Online_Backupset;
                    objUtil.WriteBackupSetXML(MappedDriveBackupSetPrefix, SERVER, objOnlnBkpSetType);
                    // The new set gets an XML entry of type MappedDriveBackupSet_Online and a
                    // content file with one mapped path per line.
                    objUtil.WriteBackupSetContent(MappedDriveBackupSetPrefix, SERVER, string.Join("\r\n", mappedPaths.ToArray()));

                    //writing Back to default backupset
                    objUtil.WriteBackupSetContent(MappedDriveBackupSetDefaultPrefix, SERVER, string.Join("\r\n", TempBackupSetList.ToArray()));

                    //Now Schedule the Backupset                   
                    ScheduleMappedData();

                }

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in CreateMappedDriveBkpSets. Reason: " + ex.Message);
            }
        }


        /// <summary>
        /// Get only the paths with mapped drives
        /// </summary>
        private List<string> GetMappedDrivePaths(List<string> lstBkpSet)
        {
            List<string> lstMappedPaths = new List<string>();

            //Mapeed Driver added under systen 
            foreach (string item in lstBkpSet)
            {               
                if (objUtil.GetUNCPath(item).StartsWith(@"\\"))
                {
                    lstMappedPaths.Add(item);
                }
            }


            //Connect to Network Drive Added under Local Drives
            List<string> removabledriveslst = new List<string>();
            // Only the drive keys are kept. Paths are then matched to them by prefix, so a key
            // "E:" matches "E:\Photos".
            removabledriveslst = drivesInfo.Where(drive => drive.Value == System.IO.DriveType.Removable).Select(drive => drive.Key).ToList();

            foreach (string nDrive in removabledriveslst)
            {
                // Picks the set paths that begin with this drive key. A path picked in both passes
                // is added twice.
                IEnumerable<string> networkdrivepaths = lstBkpSet.Where(x => removabledriveslst.Any(y => x.StartsWith(nDrive)));

                if (networkdrivepaths != null)
                {
                    lstMappedPaths.AddRange(networkdrivepaths);
                }
            }

            return lstMappedPaths;
        }


        /// <summary>
        /// Looks in the scheduler data file for the first record whose set name starts with
        /// "Default BackupSet_" and whose Operation is "1". It copies that schedule to the online
        /// mapped-drive set. A missing file, an empty file or no matching record means nothing is
        /// scheduled.
        /// </summary>
        private void ScheduleMappedData(bool isOnlineBkpsetAvl = true)
        {
            GlobalOperation objGlobalOperation = new GlobalOperation();
            bool _isSchededuled = false;
            GlobalType.Scheduledval sch = new GlobalType.Scheduledval();

            if (File.Exists(objUtil.APPDATA_PATH + IDComponent.Utility.Util.IBCOMMON + "\\" + SCHDATAFILE))
            {
                string schdata = "";
                objUtil.Read_File(objUtil.APPDATA_PATH + IDComponent.Utility.Util.IBCOMMON + "\\", SCHDATAFILE, ref schdata);
                if (schdata.Trim() != "")
                {
                    // Holds one schedule record per line. Empty lines are skipped, and
                    // LoadToSchedulerStruct fills the fields of each remaining line.
                    string[] schdataArray = schdata.Split('\n');
                    if (schdataArray.Length != 0)
                    {
                        for (int ucnt = 0; ucnt < schdataArray.Length; ucnt++)
                        {
                            if (schdataArray[ucnt] != "")
                            {
                                GlobalType.Scheduledval _SchdObj = new GlobalType.Scheduledval();
                                objUtil.LoadToSchedulerStruct(schdataArray[ucnt], ref _SchdObj);
                                if (!string.IsNullOrEmpty(_SchdObj.BackupsetName) && _SchdObj.BackupsetName.StartsWith(@"Default BackupSet_") && _SchdObj.Operation=="1")
                                {
                                    _isSchededuled = true;
                                    sch = _SchdObj;
                                    // Only the first matching record is used. Later default-set
                                    // records are ignored.
                                    break;
                                    
                                }

                            }
                        }
                    }

                    if (_isSchededuled)
                    {
                        IDComponent.Scheduler.SchBackup SchBkp = new IDComponent.Scheduler.SchBackup(objUtil.APPDATA_PATH, objUtil.EXEPATH);
                        SchBkp.m_SchPresenter = new global::IDComponent.Scheduler.Scheduler(objUtil.APPDATA_PATH);

                        GlobalType.Scheduledval sch_online = new GlobalType.Scheduledval();
                        sch_online = sch;
                        // The name is built the same way as in CreateMappedDriveBkpSetsforElmeRa,
                        // with special characters stripped, so both refer to the same set.
                        sch_online.BackupsetName = "MappedDriveBackupSet_Online_" + IDComponent.Utility.Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename);
                        // The copied schedule is given a fresh record number from the scheduler,
                        // so it is written as its own record rather than under the default set's
                        // number.
                        sch_online.recordno = SchBkp.m_SchPresenter.GetNewSchRecordNo(IDComponent.Utility.Util.IBCOMMON).ToString();

                        SchBkp.WriteSchData(sch_online, sch_online.username);

                        // Only a false argument also rewrites the default set's own schedule, with
                        // the extra flags true, false, false. The only call in this file passes
                        // true.
                        if (!isOnlineBkpsetAvl)
                        {
                            //scheduling default backupset if Backupset was created newly
                            SchBkp.WriteSchData(sch, sch.username, true, false, false);
                        }

                    }


                }
            }
        }

        /// <summary>
        /// Rebuilds EnumMyFilesSet from scratch. Before major version 6 it holds Desktop and
        /// Documents. From 6 on it holds Desktop, Music, Pictures, Videos when found, and
        /// Documents. Favorites is always added. The mail folder paths are added last, after the
        /// local browser has taken its snapshot. Any failure is traced and leaves the list as far
        /// as it got.
        /// </summary>
        public void GetMyFilesSet()
        {
            try
            {
                TVControl.EnumMyFilesSet.Clear();
                GlobalOperation objGlobalOperation = new GlobalOperation();
                // Must run first, because it resets and refills sOutlookExpPath and sOutlookPath,
                // which are read further down.
                GetOulookExpressPath();
                // GetVersion(2) is the OS major version, so the branch splits systems below major
                // version 6 from later ones.
                if (GetVersion(2) < 6)
                {
                    TVControl.EnumMyFilesSet.Add(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                    TVControl.EnumMyFilesSet.Add(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                }
                else
                {
                    TVControl.EnumMyFilesSet.Add(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                    TVControl.EnumMyFilesSet.Add(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic));
                    TVControl.EnumMyFilesSet.Add(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
                    // 260 characters is the Win32 MAX_PATH size that SHGetSpecialFolderPath
                    // expects for its output buffer.
                    StringBuilder sb = new StringBuilder(260);
                    SHGetSpecialFolderPath(IntPtr.Zero, sb, CSIDL_MYVIDEO, false);
                    // The Win32 codes 2 (file not found) and 53 (bad network path) mean no usable
                    // video folder. Otherwise the path is added only when it is longer than one
                    // character.
                    switch (IDComponent.Utility.UtilDeclare.GetLastError())
                    {
                        case 2:
                            break;
                        case 53:
                            break;
                        default:
                            if (sb.ToString().Length > 1)
                                TVControl.EnumMyFilesSet.Add(sb.ToString());
                            break;
                    }
                    TVControl.EnumMyFilesSet.Add(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                }

                TVControl.EnumMyFilesSet.Add(Environment.GetFolderPath(Environment.SpecialFolder.Favorites));
                //saving the standard links for local browser
                m_LocalBrowser.SetShorcutLinks(new List<string>(this.TVControl.EnumMyFilesSet));

                if (sOutlookExpPath != null && sOutlookExpPath.Length > 0)
                {
                    if (GetVersion(2) >= 6)
                        TVControl.EnumMyFilesSet.Add(sOutlookExpPath.Trim(new char[] { '\\' }));

                    else
                        TVControl.EnumMyFilesSet.Add(sOutlookExpPath.Trim(new char[] { '\\' }));
                }
                if (sOutlookPath != null && sOutlookPath.Length > 0)
                {
                    TVControl.EnumMyFilesSet.Add(sOutlookPath);
                }
                m_FBModel.EnumMyFilesSet = TVControl.EnumMyFilesSet;
            }
            catch (Exception exGetMyFiles)
            {
                Write_Trace("GetMyFilesSet: " + exGetMyFiles.Message);
            }
        }

        /// <summary>
        /// Reads one key from the [AUTOFILEPATHS] section of SimpleAutoPath.ini under
        /// sAppPath\IBCOMMON. It returns "" when the key or file is missing, and at most 1023
        /// characters of a longer value.
        /// </summary>
        public string ReadSimpleAutofileProfile(string param)
        {
            StringBuilder temp = new StringBuilder(1024);
            GlobalOperation objGlobalOperation = new GlobalOperation();
            GetPrivateProfileString("AUTOFILEPATHS", param, "", temp, 1024, objGlobalOperation.sAppPath + "\\" + IBCOMMON + "\\" + "SimpleAutoPath.ini");
            return temp.ToString();
        }

        /// <summary>
        /// Reads the file as UTF-16 without encoding detection. The first line goes to
        /// sOutlookExpPath, and the second goes to sOutlookPath only when a first line was read.
        /// Errors are traced and leave both fields as they were.
        /// </summary>
        public void ReadOutlookPath(string path, bool EncUnicode)
        {
            try
            {
                StreamReader sr = new StreamReader(path, Encoding.Unicode, false);
                if (!sr.EndOfStream)
                    sOutlookExpPath = sr.ReadLine();
                if (sOutlookExpPath != null && !sr.EndOfStream)
                    sOutlookPath = sr.ReadLine();

                sr.Close();
            }
            catch (Exception exROP)
            {
                Write_Trace("Error in ReadOutlookPath " + exROP.Message);
            }
        }

        /// <summary>
        /// Resets both mail paths to "". It then asks Clientutil for the folder path, using
        /// "WindowsMail" on major version 6 and above and "OutLookExpress" below, and for
        /// "MSOutLook". A path whose directory does not exist is blanked again, so callers see
        /// either "" or an existing folder.
        /// </summary>
        private void GetOulookExpressPath()
        {
            GlobalOperation objGlobalOperation = new GlobalOperation();
            try
            {
                Clientutil objClientutil = new Clientutil();
                sOutlookExpPath = "";
                sOutlookPath = "";
                if (GetVersion(2) >= 6)
                {
                    objClientutil.GetSpecialFolderPaths("WindowsMail", ref sOutlookExpPath);
                }
                else
                {
                    objClientutil.GetSpecialFolderPaths("OutLookExpress", ref sOutlookExpPath);
                }

                objClientutil.GetSpecialFolderPaths("MSOutLook", ref sOutlookPath);


                if (!string.IsNullOrEmpty(sOutlookExpPath))
                {
                    // Gives sOutlookExpPath a trailing separator before the existence check.
                    // GetMyFilesSet trims it off again.
                    if (!sOutlookExpPath.EndsWith("\\"))
                        sOutlookExpPath += "\\";

                    if (!Directory.Exists(sOutlookExpPath))
                    {
                        sOutlookExpPath = "";
                    }
                }

                if (!string.IsNullOrEmpty(sOutlookPath) && !Directory.Exists(sOutlookPath))
                {
                    sOutlookPath = "";
                }
            }
            catch (Exception GetOEsPathEx)
            {
                Write_Trace("Failed in GetOutlookExpressPath :  " + GetOEsPathEx.Message);
            }
        }

        /// <summary>
        /// Maps the selector to an OS value: 1 is the PlatformID enum value, 2 the major version, 3
        /// the minor version. Any other selector, or any exception, gives 0.
        /// </summary>
        public Int64 GetVersion(int verInfo)
        {
            try
            {
                Int64 info = 0;
                OperatingSystem os = Environment.OSVersion;
                Version vs = os.Version;
                if (verInfo == 1)
                    info = (int)os.Platform;
                else if (verInfo == 2)
                    info = (int)vs.Major;
                else if (verInfo == 3)
                    info = (int)vs.Minor;
                return info;
            }
            catch
            {
                return 0;
            }
        }

        public void LoadRefPath()
        {
            GlobalOperation objGlobalOperation = new GlobalOperation();
            // This local objUtil hides the form's objUtil field for the rest of the method.
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(objGlobalOperation.sLogPath, objGlobalOperation.sEXEPath);
            try
            {
                // Calls File_WriteAppend twice with the same directories and flags: the
                // IBLOCAL_PATH_FILE_NAME file in Unicode, then IBLocalService.txt in ASCII.
                objUtil.File_WriteAppend(objGlobalOperation.sEXEPath, IBLOCAL_PATH_FILE_NAME, objGlobalOperation.sLogPath, false, false, 0, Encoding.Unicode );
                objUtil.File_WriteAppend(objGlobalOperation.sEXEPath, "IBLocalService.txt", objGlobalOperation.sLogPath, false, false, 0, Encoding.ASCII);
                // EnumRefPathSet is given the same collection object as EnumMyFilesSet, not a
                // copy, so later changes to one show in the other.
                TVControl.EnumRefPathSet = this.TVControl.EnumMyFilesSet;
                string strDr = string.Empty;
                if (TVControl.EnumMyFilesSet.Count > 0)
                    strDr = TVControl.EnumMyFilesSet.Cast<string>().Where(strSpclFldr => !strSpclFldr.StartsWith("\\")).FirstOrDefault();
                if (!String.IsNullOrEmpty(strDr))
                    strDr = strDr.Substring(0, 1);
                // Empties the node reference set, so reference nodes are built again from the list
                // above.
                TVControl.EnumNodeRefPathSet.Clear();
            }
            catch (Exception ExStream)
            {
                Write_Trace("LoadRefPath :  " + ExStream.Message);
            }
        }

        /// <summary>
        /// Accepts only file drops and shows them as a copy. Any other data shows the no-drop
        /// cursor.
        /// </summary>
        private void Sch_LV_bkset_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Same rule as the backup-set list: only file drops are accepted, with the copy effect.
        /// </summary>
        private void _treeView_Local_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void Sch_LV_bkset_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Control must be the only modifier, so Ctrl+Shift+C does not trigger the copy.
                if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
                {
                    //copy
                    mnuCopy_Click(sender, new System.EventArgs());
                    e.Handled = true;
                }
            }
            catch (Exception exKU)
            {
                Write_Trace("Exception raised in Sch_LV_bkset_KeyUp:  " + exKU.Message);
            }
        }

        /// <summary>
        /// Subclasses the form's window. SetWindowLong with GWL_WNDPROC puts fWindowProc's delegate
        /// in place and returns the old procedure into lpPrevWndProc. fWindowProc forwards to that
        /// saved procedure, and pUnHook puts it back. newWndProc is a field, which keeps the
        /// delegate alive for as long as the pointer is installed.
        /// </summary>
        private void pHook()
        {
            try
            {
                //compute the function pointer
                IntPtr FunctionPointerVal = Marshal.GetFunctionPointerForDelegate(newWndProc);
                Int32 FunctionPointerInt = FunctionPointerVal.ToInt32();//convert the pointer to Int32
                lpPrevWndProc = SetWindowLong(this.Handle, GWL_WNDPROC, FunctionPointerInt);
            }
            catch (Exception ex)
            {
                Write_Trace("pHook: " + ex.ToString());
            }
        }

        /// <summary>
        /// Puts back the procedure saved by pHook. It relies on pHook having run first, since
        /// lpPrevWndProc is only set there.
        /// </summary>
        private void pUnHook()
        {
            try
            {
                //Restore the original, unoverridden form proc
                SetWindowLong(this.Handle, GWL_WNDPROC, lpPrevWndProc);
            }
            catch (Exception ex)
            {
                Write_Trace("pUnHook: " + ex.ToString());
            }
        }

        /// <summary>
        /// Shows or hides the backup timing and pause controls. The percentage labels are only
        /// hidden here; showing them is left to UpdateBackupProgressBar, which does so only when a
        /// percentage arrives. The stop button always ends up visible and auto-pause hidden.
        /// Returns false after a traced exception.
        /// </summary>
        private bool SetResetBkpProgressctl(bool bVisible)
        {
            try
            {
                if (!bVisible)
                {
                    lbl_BkpProgPerc.Visible = bVisible;
                    lbl_BkpPerctDispaly.Visible = bVisible;
                }
                flowBkpTimeElapsed.Visible = bVisible;
                flowBkpTimeEstimated.Visible = bVisible;
                // The bandwidth panel is toggled only for the AccidentalBackup and SmallBusiness
                // application types. For other types its visibility is not changed.
                if (UserDetails.IDRIVEAPPLICATION == (int)BackupApp.AccidentalBackup || UserDetails.IDRIVEAPPLICATION == (int)BackupApp.SmallBusiness)
                {
                    pnl_BandwidthThrottle.Visible = bVisible;
                }

                pictBkpPauseRes.Visible = bVisible;
                pictBkpstop.Visible = true;
                chkAutoPause.Visible = false;
                return true;
            }
            catch (Exception ex)
            {
                Write_Trace("SetResetBkpProgressctl: " + ex.ToString());
                return false;
            }
        }
        /// <summary>
        /// Restore counterpart of SetResetBkpProgressctl. It has no bandwidth panel, and it
        /// likewise only hides the percentage labels.
        /// </summary>
        private bool SetResetRestoreProgressctl(bool bVisible)
        {
            try
            {
                if (!bVisible)
                {
                    lblProgPercRest.Visible = bVisible;
                    lbl_RestPercDispaly.Visible = bVisible;
                }
                flowRestTimeElapsed.Visible = bVisible;
                flowRestTimeLeft.Visible = bVisible;
                pictRestorePauseRes.Visible = bVisible;
                pictReststop.Visible = true;
                chkAutoPause.Visible = false;
                return true;
            }
            catch (Exception ex)
            {
                Write_Trace("SetResetRestoreProgressctl: " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Decodes a WM_COPYDATA payload. dwData picks the kind: 1 is a backup progress XML, 2 a
        /// restore progress XML, 5 only updates the taskbar percentage, and 15 carries the
        /// bandwidth percentage. Other values are ignored. An XML with an empty fDesc is a progress
        /// record. A non-empty fDesc is a status line that resets the stopwatch, hides the progress
        /// controls and starts the placeholder timer.
        /// </summary>
        private void pReceiveMsg(IntPtr lparam)
        {
            string CDS_RETVALUE = "";
            COPYDATASTRUCT cds = new COPYDATASTRUCT();
            Client.Utility.AttributeDetails outAttrib = new Client.Utility.AttributeDetails();

            try
            {
                System.Threading.Thread.Sleep(2);
                // Counts every message, of any kind. Progress records refresh the UI only when the
                // count is a multiple of 10, and then reset it: messages 1 to 9 are parsed only,
                // and the 10th updates the display and restarts the count at 0.
                nPrgCnt++;
                cds = (COPYDATASTRUCT)Marshal.PtrToStructure
                (lparam, typeof(COPYDATASTRUCT));

                if ((int)cds.dwData == 1)
                {
                    // lpData is read as a null-terminated UTF-16 string, so the sender must pass
                    // Unicode text.
                    CDS_RETVALUE = Marshal.PtrToStringUni(cds.lpData);
                    GlobalOperation objGbl = new GlobalOperation();
                    objGbl.OpType = "Backup";
                    m_XmlParser.XMLParser(objGbl, CDS_RETVALUE, ref outAttrib);
                    if (outAttrib.fDesc == "" || outAttrib.fDesc == null)
                    {
                        if (nPrgCnt % 10 == 0)
                        {
                            UpdateBackupProgressBar(outAttrib);
                            TaskBarHelper.ShowStatus(outAttrib.fTotpercentage);
                            nPrgCnt = 0;

                        }

                    }
                    else
                    {

                        bkp_elapsed.Reset();
                        lbl_BkpFilePath.Text = outAttrib.fDesc;

                        SetResetBkpProgressctl(false);
                        // While the status line is shown, timer_BkpProgress ticks. The next shown
                        // progress record turns it off again in UpdateBackupProgressBar.
                        timer_BkpProgress.Enabled = true;
                    }
                }
                else if ((int)cds.dwData == 2)
                {
                    CDS_RETVALUE = Marshal.PtrToStringUni(cds.lpData);
                    GlobalOperation objGbl = new GlobalOperation();
                    objGbl.OpType = "Restore";
                    m_XmlParser.XMLParser(objGbl, CDS_RETVALUE, ref outAttrib);
                    if (outAttrib.fDesc == "" || outAttrib.fDesc == null)
                    {
                        if (nPrgCnt % 10 == 0)
                        {
                            UpdateRestoreProgressBar(outAttrib);
                            TaskBarHelper.ShowStatus(outAttrib.fTotpercentage);
                            nPrgCnt = 0;
                        }

                    }
                    else
                    {
                        lblRestFilePath.Text = outAttrib.fDesc;
                        lblRestTimeElapsed.Text = LocalizationUtility.GetLocalizedMessage("MSG_TIME_ELAPSED");
                        lblRestTimeElapsedVal.Text = outAttrib.fTotelapse;
                        rst_elapsed.Reset();
                        SetResetRestoreProgressctl(false);
                        // The restore timer moves a placeholder bar until real progress arrives.
                        // UpdateRestoreProgressBar stops it and sets the bar to 0.
                        timer_RestoreProgress.Enabled = true;
                    }
                }
                else if ((int)cds.dwData == 5)
                {
                    CDS_RETVALUE = Marshal.PtrToStringUni(cds.lpData);
                    GlobalOperation objGbl = new GlobalOperation();
                    objGbl.OpType = "Backup";
                    m_XmlParser.XMLParser(objGbl, CDS_RETVALUE, ref outAttrib);
                    TaskBarHelper.ShowStatus(outAttrib.fTotpercentage);
                }
                else if ((int)cds.dwData == 15)
                {
                    GlobalOperation objGlobalOperation = new GlobalOperation();
                    IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(objGlobalOperation.sAppPath, objGlobalOperation.sEXEPath);
                    CDS_RETVALUE = Marshal.PtrToStringUni(cds.lpData).Trim();
                    // "-1" leaves the bandwidth controls as they are. An empty string or "0" is
                    // shown as 100%. Any other value sets both controls, for example "40" gives
                    // the label "40%" and the slider value 40.
                    if (CDS_RETVALUE == "-1")
                    {
                        return;
                    }

                    if (CDS_RETVALUE != "" && CDS_RETVALUE != "0")
                    {
                        lbl_BWPercentage.Text = CDS_RETVALUE + "%";
                        sliderBandwidth.Value = (Int16.Parse((IDComponent.Utility.Util.ConvertToType("int16", CDS_RETVALUE))));
                    }
                    else
                    {
                        lbl_BWPercentage.Text = "100%";
                        sliderBandwidth.Value = 100;

                    }
                }
            }
            catch (Exception exRMsg)
            {
                Write_Trace("pReceiveMsg: " + exRMsg.ToString());
            }
        }

        /// <summary>
        /// Replaces the form's window procedure while hooked. WM_COPYDATA is decoded first, and
        /// every message, that one included, is still passed to the saved procedure so normal
        /// handling goes on. It returns 0 when an exception is traced.
        /// </summary>
        private int fWindowProc(int hWnd, int msg, IntPtr Wparam, IntPtr lparam)
        {
            try
            {

                if (msg == WM_COPYDATA)
                    pReceiveMsg(lparam);

                return CallWindowProc(lpPrevWndProc, hWnd, msg, Wparam, lparam);
            }
            catch (Exception exWndProc)
            {
                Write_Trace("fWindowProc: " + exWndProc.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Runs while a backup status line is shown. With the backup panel visible, it only clears
        /// the taskbar status text.
        /// </summary>
        private void timer_BkpProgress_Tick(object sender, EventArgs e)
        {
            try
            {
                if (bBackupShowProgreesPanel)
                {
                    TaskBarHelper.ShowStatus("");
                }
                System.Threading.Thread.Sleep(2);
            }
            catch (Exception exBkpPro)
            {
                Write_Trace("timer_BkpProgress_Tick: " + exBkpPro.ToString());
            }
        }
        /// <summary>
        /// Fills the restore bar with a placeholder value while no real percentage has arrived. The
        /// value climbs by one per tick, and on reaching 100 it is set to 0 and then incremented,
        /// so the bar cycles 1 to 100.
        /// </summary>
        private void timer_RestoreProgress_Tick(object sender, EventArgs e)
        {
            try
            {
                if (bRestoreShowProgreesPanel)
                {
                    this.progressBarRest.Show();
                    this.progressBarRest.ProgressText = "";
                    if (this.progressBarRest.Value >= 100)
                    {
                        this.progressBarRest.Value = 0;
                        RESTORE_DUMMY_PROGRESS = 0;
                    }
                    RESTORE_DUMMY_PROGRESS++;
                    this.progressBarRest.Value = (int)RESTORE_DUMMY_PROGRESS;
                    TaskBarHelper.ShowStatus("");
                }
                System.Threading.Thread.Sleep(2);
            }
            catch (Exception exRestPro)
            {
                Write_Trace("timer_RestoreProgress_Tick: " + exRestPro.ToString());
            }
        }

        /// <summary>
        /// Shows one backup progress record. On the first record after a status line, it stops the
        /// placeholder timer and restarts the elapsed stopwatch and its timer. Percentages show as
        /// "N%", and values above 100 as "100 %". The file line shows the name, the formatted size
        /// and, by fType, a full or incremental prefix.
        /// </summary>
        private void UpdateBackupProgressBar(AttributeDetails outAttrib)
        {
            try
            {
                if (timer_BkpProgress.Enabled)
                {
                    timer_BkpProgress.Enabled = false;
                    bkp_elapsed.Reset();
                    bkp_elapsed.Start();
                    timer_BkpElapsed.Enabled = true;
                }

                SetResetBkpProgressctl(true);

                Int64 iCumSize;
                Int64 iTottrfrate;

                if (outAttrib.fTotpercentage != "")
                {
                    lbl_BkpPerctDispaly.Location = new Point(lbl_BkpPerctDispaly.Location.X, lbl_BkpMsgDisplay.Bottom);
                    lbl_BkpProgPerc.Visible = lbl_BkpPerctDispaly.Visible = true;
                    if (outAttrib.fTotpercentage != "")
                    {
                        lbl_BkpProgPerc.Text = lbl_BkpPerctDispaly.Text = outAttrib.fTotpercentage.ToString() + "%";
                    }

                }
                if (outAttrib.fTotpercentage == "")
                {
                    lbl_BkpProgPerc.Visible = lbl_BkpPerctDispaly.Visible = false;
                }
                if (outAttrib.fTotpercentage != "" && Convert.ToInt16(outAttrib.fTotpercentage) > 100)
                {
                    lbl_BkpProgPerc.Text = lbl_BkpPerctDispaly.Text = "100 %";
                }
                lblBkpTimeElapsedVal.Text = outAttrib.fTotelapse;
                lblBkpTimeLeftVal.Text = outAttrib.fTotleft;


                iCumSize = Int64.Parse((IDComponent.Utility.Util.ConvertToType("int64", outAttrib.fCumSize)));
                iTottrfrate = Int64.Parse((IDComponent.Utility.Util.ConvertToType("int64", outAttrib.fTottrfrate)));
                // Caps the cumulative size at the total: with fCumSize "1200" and fTottrfrate
                // "1000", fCumSize becomes "1000".
                if (iCumSize > iTottrfrate)
                {
                    outAttrib.fCumSize = outAttrib.fTottrfrate;
                }



                string fileDisplay = outAttrib.fName + "    [" + FormatSize(outAttrib.fSize) + "]";
                lbl_BkpFilePath.Text = FormatFileName(fileDisplay, outAttrib.fType);

            }
            catch (Exception exUpdBkpPrgb)
            {
                Write_Trace("UpdateProgressBar: " + exUpdBkpPrgb.ToString());
            }
        }

        /// <summary>
        /// Shows one restore progress record. On the first record after a status line, it stops the
        /// placeholder timer, sets the bar to 0 and restarts the elapsed stopwatch. The bar value
        /// is the percentage truncated through double, so "57.8" gives 57. The bar text shows the
        /// cumulative size out of the total, with the transfer rate.
        /// </summary>
        private void UpdateRestoreProgressBar(AttributeDetails outAttrib)
        {
            try
            {
                if (timer_RestoreProgress.Enabled)
                {
                    this.progressBarRest.Value = 0;
                    timer_RestoreProgress.Enabled = false;
                    rst_elapsed.Reset();
                    rst_elapsed.Start();
                    timer_RstElapsed.Enabled = true;
                }
                SetResetRestoreProgressctl(true);
                if (outAttrib.fTotpercentage != "")
                {
                    this.progressBarRest.Value = (Int32)Convert.ToDouble(outAttrib.fTotpercentage.ToString());
                }
                if (outAttrib.fTotpercentage == "")
                {
                    lblProgPercRest.Visible = lbl_RestPercDispaly.Visible = false;
                }
                else
                {
                    lbl_RestPercDispaly.Location = new Point(lbl_RestPercDispaly.Location.X, lbl_RestMsgDisplay.Bottom);
                    lblProgPercRest.Visible = lbl_RestPercDispaly.Visible = true;
                    lblProgPercRest.Text = lbl_RestPercDispaly.Text = outAttrib.fTotpercentage + "%";
                }
                // The bar already holds the raw value. Only the labels are capped at "100 %" when
                // the percentage passes 100.
                if (outAttrib.fTotpercentage != "" && Convert.ToInt16(outAttrib.fTotpercentage) > 100)
                {
                    lblProgPercRest.Text = lbl_RestPercDispaly.Text = "100 %";
                }
                lblRestTimeLeftVal.Text = outAttrib.fTotleft;
                lblRestTimeElapsedVal.Text = outAttrib.fTotelapse;
                this.progressBarRest.ProgressText = FormatSize(outAttrib.fCumSize) + LocalizationUtility.GetLocalizedMessage("MSG_OUTOF") + FormatSize(outAttrib.fTottrfrate) + "       (" + outAttrib.fTrfrate + ")";

                lblRestFilePath.Text = outAttrib.fName + "    [" + FormatSize(outAttrib.fSize) + "]";

            }
            catch (Exception exUpdRstPrgb)
            {
                Write_Trace("UpdateProgressBar: " + exUpdRstPrgb.ToString());
            }
        }

        /// <summary>
        /// Prefixes the localized full-backup message for type "1" and the incremental message for
        /// "2". Any other type returns the name unchanged.
        /// </summary>
        private string FormatFileName(string filename, string type)
        {
            switch (type)
            {
                case "1":
                    return LocalizationUtility.GetLocalizedMessage("MSG_FULLBKP") + filename;
                case "2":
                    return LocalizationUtility.GetLocalizedMessage("MSG_INCRMTLBKP") + filename;
                default:
                    return filename;
            }
        }

        /// <summary>
        /// Format size to boxbyte format
        /// </summary>
        /// <param name="bytes">string to be formatted</param>
        public string FormatSize(string bytes)
        {
            try
            {
                GlobalOperation objGlobalOperation = new GlobalOperation();
                return IDComponent.Utility.Util.FormatSize(Int64.Parse((IDComponent.Utility.Util.ConvertToType("int64", bytes)))).ToString();
            }
            catch
            {
                return "0";
            }
        }

        public void ShowProcessing(bool show, string Opname)
        {
            try
            {
                // Invoke is synchronous, so a worker thread waits until the UI thread has shown or
                // stopped the processing display.
                if (this.InvokeRequired)
                {
                    this.Invoke(new valueDelegate(delegate ()
                    {
                        ShowProcessing(show, Opname);
                    }));
                }
                else
                {
                    if (show)
                        ShowOperationMsg(Opname);
                    else
                        StopProcessing();
                }
            }
            catch (Exception exProcessing)
            {
                Write_Trace("ShowProcessing: " + exProcessing.ToString());
            }
        }

        /// <summary>
        /// SearchPages holds cumulative page boundaries. The last one plus end gives the next: from
        /// ["1"] with end "50" it appends "51", and UpdateSearchPages then shows start 1 and end
        /// 51. A last entry of "" adds nothing. An empty SearchPages throws on the index, and the
        /// catch then skips adding refid.
        /// </summary>
        public void SetSearchPageValues(string start, string end, string refid)
        {
            try
            {
                if (SearchPages != null)
                {
                    if (SearchPages[SearchPages.Count - 1] != "")
                    {
                        Int64 nextpage = Convert.ToInt64(SearchPages[SearchPages.Count - 1]) + Convert.ToInt64(end);
                        SearchPages.Add(nextpage.ToString());
                    }

                    UpdateSearchPages();
                }

                if (SearchRefIds != null)
                {
                    SearchRefIds.Add(refid);
                }
            }
            catch (Exception ep)
            {
                Write_Trace("SetSearchPageValues: " + ep.ToString());
            }
        }
        /// <summary>
        /// Returns the second-to-last reference id. There must be at least two ids, or the index
        /// throws.
        /// </summary>
        public string GetRefID()
        {
            return SearchRefIds[SearchRefIds.Count - 2];
        }

        /// <summary>
        /// Copies the last two page boundaries into the start and end labels. With fewer than two
        /// boundaries the labels stay as they are.
        /// </summary>
        private void UpdateSearchPages()
        {
            try
            {
                if (SearchPages.Count >= 2)
                {
                    SearchStartCount = SearchPages[SearchPages.Count - 2];
                    SearchEndCount = SearchPages[SearchPages.Count - 1];
                }
            }
            catch (Exception ex)
            {
                Write_Trace("UpdateSearchPages: " + ex.ToString());
            }
        }
        /// <summary>
        /// The text is expected in the form " &lt;MSG_OF&gt;   N". Removing the localized MSG_OF
        /// word and trimming gives N, and Next is disabled when N equals the end label. A count of
        /// exactly 0 hides the paging panel and clears select-all, and any other count rearranges
        /// the page labels.
        /// </summary>
        public string SearchTotalCount
        {
            get { return lbl_SrchPgNo3.Text; }

            set
            {
               lbl_SrchPgNo3.Text = value;                    
                if ((SearchTotalCount.Replace(LocalizationUtility.GetLocalizedMessage("MSG_OF"), "").Trim()) == SearchEndCount.Trim())
                {
                    pictSearchNext.Enabled = false;
                }
                if (value == " " + LocalizationUtility.GetLocalizedMessage("MSG_OF") + "   0")
                {
                    pnl_SearchPage.Hide();
                    this.listView_Search.ChkSelectAll = false;
                }
                else
                    ArrangeSearchPageNo();
            }
        }
        public string SearchStartCount
        {
            get { return lbl_SrchPgNo1.Text; }

            set
            {
                lbl_SrchPgNo1.Text = value;
                // Only "1" disables Previous and shows its disabled image. No other value enables
                // it again here.
                if (value == "1")
                {
                    pictSearchPrev.Image = Resources.search_prev_dis;
                    pictSearchPrev.Enabled = false;
                }
                ArrangeSearchPageNo();
            }
        }
        public string SearchEndCount
        {
            get { return lbl_SrchPgNo2.Text; }

            set
            {
                lbl_SrchPgNo2.Text = value;
                // Same test as the total setter, so whichever of the two labels changes last,
                // reaching the total disables Next.
                if (SearchTotalCount.Replace(LocalizationUtility.GetLocalizedMessage("MSG_OF"), "").Trim() == SearchEndCount.Trim())
                {
                    pictSearchNext.Enabled = false;
                }
                // The paging panel appears only when there are results and the search list is
                // showing, and the no-items label is then hidden.
                if (SearchEndCount != "0" && listView_Search.Visible)
                {
                    pnl_SearchPage.Visible = true;
                    lblNoItems.Hide();
                }
                ArrangeSearchPageNo();
            }
        }
        /// <summary>
        /// Only stores the value in m_ItemCount. No label or button changes.
        /// </summary>
        public string SearchEndDisplayCount
        {
            get { return m_ItemCount; }

            set
            {
                m_ItemCount = value;
            }
        }
    }
}
