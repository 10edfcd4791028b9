/*
 * Handles the main form's mouse, visibility, paint and menu events for backup-set controls, the
 * backup location, the scheduler and the restore-set list. Most picture-box handlers swap the
 * picture between normal, hover and click images. VisibleChanged and LocationChanged handlers move
 * neighbouring labels and icons so the layout follows whichever control is shown. The restore-set
 * handlers clear or trim the list, delete the saved restore-set file, open the properties request,
 * or switch to the scheduler tab with bRestoreSchedule set. DisplaySummary and ShowLog may be
 * called from other threads and re-run themselves on the UI thread through Invoke. Shared form
 * state such as IsLocalTreeview, bRestoreSchedule and SearchRefIds is read or changed here.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;

using Client.Utility;
using Client.ClientEVSOperations;
using Microsoft.Win32;
using System.Diagnostics;
using System.Security.AccessControl;
using System.ComponentModel;
using System.Net.NetworkInformation;
using IDComponent.AppResource;
using IDComponent.Utility;
using UserControls.Utility;
using UserControls;
using TreeView.Controls;
using TreeView.Controls.Tree;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;
namespace Client.Forms
{
    /// <summary>
    /// partial w.r.t. Windows Support
    /// </summary>
    public partial class Main_UI : Form
    {
        /// <summary>
        /// Releasing the backup-set picture resets it to its normal image and hides it. It also
        /// hides the MPC label, edit icon and text box and the backup location panel, and shows
        /// pnl_MultelmeRaset in their place. pic_MultipleBkpset_Click later closes that panel
        /// again. An exception is only traced, so the controls stay as far as the steps got.
        /// </summary>
        private void pic_MultipleBackupset_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                pic_MultipleBackupset.Image = Backup.Properties.Resources.ib_btn_backupset_nor;
                pic_MultipleBackupset.Visible = false;
                pnl_MultelmeRaset.Visible = true;
                lbl_MPC.Visible = false;
                pictEditMPC.Visible = false;
                textBox_MPC.Visible = false;
                pnl_BackupLocation.Visible = false;
            }
            catch (Exception ex)
            {
                Write_Trace("pic_MultipleBackupset_MouseUp: " + ex.Message);
            }
        }


        /// <summary>
        /// Restores the normal image so a pressed or hover look does not remain after the pointer
        /// leaves.
        /// </summary>
        private void pic_MultipleBackupset_MouseLeave(object sender, EventArgs e)
        {
            pic_MultipleBackupset.Image = Backup.Properties.Resources.ib_btn_backupset_nor;
        }

        /// <summary>
        /// The add and remove icons use the same three states: MouseDown sets the click image,
        /// MouseHover sets the over image and shows a tooltip, and MouseLeave restores the normal
        /// image. No MouseUp handler resets them here, so the click image stays until the pointer
        /// leaves.
        /// </summary>
        private void pic_BkpsetAdd_MouseDown(object sender, MouseEventArgs e)
        {
            pic_BkpsetAdd.Image = Backup.Properties.Resources.ib_ico_bsetadd_click;
        }

        private void pic_BkpsetAdd_MouseHover(object sender, EventArgs e)
        {
            pic_BkpsetAdd.Image = Backup.Properties.Resources.ib_ico_bsetadd_ovr;
            // Show displays the text at once beside the control, unlike SetToolTip used further
            // down, which waits for the ToolTip's own delay.
            toolTips.Show("Add Backupset", pic_BkpsetAdd);
        }

        private void pic_BkpsetAdd_MouseLeave(object sender, EventArgs e)
        {
            pic_BkpsetAdd.Image = Backup.Properties.Resources.ib_ico_bsetadd_nor;
        }

        private void pic_BkpsetRemove_MouseDown(object sender, MouseEventArgs e)
        {
            pic_BkpsetRemove.Image = Backup.Properties.Resources.ib_ico_bsetdelete_clk;
        }

        private void pic_BkpsetRemove_MouseHover(object sender, EventArgs e)
        {
            pic_BkpsetRemove.Image = Backup.Properties.Resources.ib_ico_bsetdelete_ovr;
            toolTips.Show("Remove Backupset", pic_BkpsetRemove);
        }

        private void pic_BkpsetRemove_MouseLeave(object sender, EventArgs e)
        {
            pic_BkpsetRemove.Image = Backup.Properties.Resources.ib_ico_bsetdelete_nor;
        }
        
        /// <summary>
        /// Closes pnl_MultelmeRaset. The backup location panel returns only when _NoMirrorPath is
        /// set; otherwise it stays hidden as the MouseUp handler left it.
        /// </summary>
        private void pic_MultipleBkpset_Click(object sender, EventArgs e)
        {
            pnl_MultelmeRaset.Visible = false;

            if (_NoMirrorPath)
            {
                pnl_BackupLocation.Visible = true;
            }

        }
      
        
        /// <summary>
        /// Adds the Location of the control and of each parent until it reaches a Form, which gives
        /// the position in that form's client area. Example: a button at (10,5) inside a panel at
        /// (100,40) that sits on the form gives (110,45). The form's own location is not added. The
        /// control must be inside a Form, or the walk runs out of parents.
        /// </summary>
        public Point GetPositionInForm(Control ctrl)
        {
            Point returnPoint = ctrl.Location;

            Control parent = ctrl.Parent;
            while (!(parent is Form))
            {
                returnPoint.Offset(parent.Location.X, parent.Location.Y);
                parent = parent.Parent;
            }

            return returnPoint;
        }
        
        private void pic_BackupLocationBrowse_MouseUp(object sender, MouseEventArgs e)
        {
            // Saves the flag so the finally block can restore it on every path: a cancelled
            // dialog, success or an exception. The flag stays false only while the remote browser
            // is open.
            bool IsLocalTreeview_orig = this.IsLocalTreeview; 

            try
            {
                this.IsLocalTreeview = false;
                // The util object is built from the app and exe paths and is used below to store
                // the chosen path.
                Client.Utility.GlobalOperation globalObj = new Client.Utility.GlobalOperation();
               IDComponent.Utility.Util util = new IDComponent.Utility.Util(globalObj.sAppPath, globalObj.sEXEPath);
                
                // Puts the remote browser into its "backup" window type before it is shown.
                m_RemoteBrowser.SetWindowType("backup");
                
                    // On Cancel the method returns early. The text box and the stored file keep
                    // their old values, and finally still restores IsLocalTreeview.
                    if (m_RemoteBrowser.ShowDialog() == DialogResult.Cancel)
                    {
                        return;
                    }
                   
                    txt_BackupLocation.Text = m_RemoteBrowser.BackupPath;

                    // Saves the chosen path as Unicode text under BACKUP_LOCATION in the folder
                    // log path + IBCOMMON + user name. That folder argument is built with a
                    // trailing backslash.
                    util.WriteFile(Client.Utility.UserDetails.GetUserDetailsObj().sLogPath + IBCOMMON + @"\" +  globalObj.sUsername + "\\", BACKUP_LOCATION, m_RemoteBrowser.BackupPath,Encoding.Unicode);


            }
            catch (Exception ex)
            {
                Write_Trace("pic_BackupLocationBrowse_MouseUp: " + ex.Message);
            }
            finally
            {
                this.IsLocalTreeview = IsLocalTreeview_orig;
            }
        }
        
        private void pic_BackupLocationBrowse_VisibleChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// When the schedule panel becomes visible, this resets the stop controls: the status label
        /// and stop icon are shown and the stopping panel is hidden. That reverses what
        /// pic_SchStop_MouseUp sets. For the backup application it also reads SchBackupMode from
        /// the ini profile. Hiding the panel does nothing here.
        /// </summary>
        private void pnl_SchBackup_VisibleChanged(object sender, EventArgs e)
        {

            if (pnl_SchBackup.Visible == true)
            {
                lbl_schstatus.Visible = true;
                pic_SchStop.Visible = true;
                pnl_StoppingSch.Visible = false;

                if (Client.Utility.UserDetails.IDRIVEAPPLICATION == (int)Enumerations.SELECTEDAPPLICATION.BACKUP)
                {
                    Client.Utility.GlobalOperation globalObj = new Client.Utility.GlobalOperation();
                 IDComponent.Utility.Util util = new IDComponent.Utility.Util(globalObj.sAppPath, globalObj.sEXEPath);
                    // Starts empty, so if the profile read fills nothing, the IsNullOrEmpty test
                    // treats the mode as not "service".
                    string sSchedulerMode = string.Empty;
                    util.ReadUserProfile(globalObj.sAppPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "SchBackupMode", ref sSchedulerMode);
                // Lowering the case means "Service" and "SERVICE" both match "service".
                if (!string.IsNullOrEmpty(sSchedulerMode) && sSchedulerMode.ToLowerInvariant() == "service")
                {
                    lbl_schstatus.Text = "";
                }
                else
                {
                    lbl_schstatus.Text = "";
                }
            }
            else
            {
                lbl_schstatus.Text = "";
                }
            }
        }

      

        /// <summary>
        /// When the picture is shown, lbl_MPC and pnl_BackupLocation sit 10 px to the right of it;
        /// when it is hidden, they take its left position. pictEditMPC then follows the label's
        /// right edge plus 1. Example: a picture at Left 20 with width 30 has Right 50, so the
        /// label goes to 60; when hidden, the label goes to 20.
        /// </summary>
        private void pic_MultipleBackupset_VisibleChanged(object sender, EventArgs e)
        {
            if (pic_MultipleBackupset.Visible == true)
            {
                lbl_MPC.Left = pic_MultipleBackupset.Right + 10;
                pnl_BackupLocation.Left = pic_MultipleBackupset.Right + 10;
            }
            else
            {
                lbl_MPC.Left = pic_MultipleBackupset.Left;
                pnl_BackupLocation.Left = pic_MultipleBackupset.Left;

            }
            pictEditMPC.Left = lbl_MPC.Right + 1;
        }

        /// <summary>
        /// Marks '&lt;', '&gt;', '/' and '\' as handled so they never reach the backup-set name.
        /// Only typed keystrokes pass through this handler.
        /// </summary>
        private void cmbbox_BackupsetName_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == '<' || e.KeyChar == '>' || e.KeyChar == '/' || e.KeyChar == '\\')
                    e.Handled = true;
            }
            catch (Exception ex)
            {
                Write_Trace("cmbbox_BackupsetName_KeyPress: " + ex.Message);
            }
        }
        /// <summary>
        /// Can be called from worker threads. A backup summary offers OK only. A restore summary
        /// offers OK/Overwrite/Cancel when chkRestoreOrigLoc is checked, and OK/Cancel otherwise.
        /// An exception is traced and returns DialogResult.No, a value that none of these button
        /// sets normally gives.
        /// </summary>
        internal DialogResult DisplaySummary(string summary, bool IsBackup)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke blocks until the UI thread has run the lambda, so casting its object
                    // result returns the button the user chose.
                    return (DialogResult)Invoke(new delDisplaySummary(()=>DisplaySummary(summary,IsBackup)));
                }
                else
                {
                DialogResult dlgResult;
                if (IsBackup == true)
                    dlgResult = MessageBoxForm.Show(summary, "", MessageBoxFormButtons.OkOnly);
                else
                    dlgResult = MessageBoxForm.Show(summary, "", chkRestoreOrigLoc.Checked == true ? MessageBoxFormButtons.OkOverwriteCancel : MessageBoxFormButtons.OkCancel);
                return dlgResult;
                }
            }
            catch (Exception ex)
            {
                 Write_Trace("DisplaySummary: " + ex.Message);
                return DialogResult.No;
            }
        }

       

        /// <summary>
        /// While the back button is visible, the header moves right by the button's width plus 20
        /// px; a 24 px button puts it at X 44. Otherwise X is 20. Y is never changed.
        /// </summary>
        private void pic_Back_VisibleChanged(object sender, EventArgs e)
        {
            if (pic_Back.Visible == true)
            {
                lbl_Header.Location = new Point(pic_Back.Width + 20, lbl_Header.Location.Y);
            }
            else
            {
                lbl_Header.Location = new Point(20, lbl_Header.Location.Y);
            }
        }
        

        /// <summary>
        /// Sets up the restore-set context menu before it opens. The menu is cancelled while the
        /// login form is visible or when the list is empty. Delete-selected needs at least one
        /// selected item. Get Properties needs exactly one selected item and the remote tree view.
        /// </summary>
        private void Menu_Restoreset_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                if (frmLogin.Visible == true)
                {
                    e.Cancel = true;
                }
                else if (Sch_LV_Restoreset.Items.Count <= 0)
                {
                    e.Cancel = true;
                }

                // These steps still run after e.Cancel is set. Get Properties is hidden for rsync
                // users, for the source-disk and destination-disk applications, and during trash
                // or snapshot search.
                if ((UserDetails.GetUserDetailsObj().bIsRsyncUser == true) || Client.Utility.UserDetails.IDRIVEAPPLICATION == (int)Enumerations.SELECTEDAPPLICATION.SOURCE_DISK || Client.Utility.UserDetails.IDRIVEAPPLICATION == (int)Enumerations.SELECTEDAPPLICATION.DESTINATION_DISK || IsTrashSearch == true || IsSnapshotSearch == true)
                {
                    mnu_GetProperties.Visible = false;
                }
                else
                {
                    mnu_GetProperties.Visible = true;
                }

                if (this.Sch_LV_Restoreset.SelectedItems.Count > 0)
                {
                    mnu_RstsetSelItemsDelete.Enabled = true;
                }
                else
                {
                    mnu_RstsetSelItemsDelete.Enabled = false;
                }

                if (this.Sch_LV_Restoreset.SelectedItems.Count == 1 && this.IsLocalTreeview==false)
                {
                    mnu_GetProperties.Enabled = true;
                }
                else
                {
                    mnu_GetProperties.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Menu_Restoreset_Opening: " + ex.Message);
            }
        }

        /// <summary>
        /// The "delete all" menu item always asks for confirmation and also deletes the saved
        /// restore-set file.
        /// </summary>
        private void mnu_RstsetAllItemsDelete_Click(object sender, EventArgs e)
        {
            try
            {
                DeleteAllRestoreItems(isConfirmationMsgRequired: true, isDeleteRestoreSetData: true);
            }
            catch (Exception ex)
            {
                Write_Trace("mnu_RstsetAllItemsDelete_Click: " + ex.Message);
            }
        }
        /// <summary>
        /// Both flags default to true. With confirmation turned off, dlgresult stays OK and
        /// clearing goes ahead. With confirmation on, only a No answer stops it; any other result
        /// goes ahead.
        /// </summary>
        private void DeleteAllRestoreItems(bool isConfirmationMsgRequired = true, bool isDeleteRestoreSetData = true)
        {
            try
            {
                DialogResult dlgresult = DialogResult.OK;
                if (isConfirmationMsgRequired)
                {
                    dlgresult = MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_FULL_RESSETDEL"), "", MessageBoxFormButtons.YesNo);
                }
                if (dlgresult != DialogResult.No)
                {
                    // Each item is marked selected before the list is emptied.
                    foreach (ListViewItem item in Sch_LV_Restoreset_Ctrl.m_ListViewControl.Items)
                    {
                        item.Selected = true;
                    }
                    Sch_LV_Restoreset_Ctrl.m_ListViewControl.Items.Clear();
                    // Empties both restore-set collections held by TVControl. Then it unchecks the
                    // first grandchild and the first child of the remote tree's root. The count
                    // checks skip this when the tree has no such nodes.
                    TVControl.EnumRstSet.Clear();
                    TVControl.EnumRstSetTmp.Clear();
                    if (_treeView_Remote.Root.Children.Count > 0 && _treeView_Remote.Root.Children[0].Children.Count > 0)
                    {
                        TVControl.UnCheckAll(_treeView_Remote.Root.Children[0].Children[0]);
                        TVControl.UnCheckAll(_treeView_Remote.Root.Children[0]);
                    }
                    GlobalOperation globalObj = new Client.Utility.GlobalOperation();
                    if (isDeleteRestoreSetData)
                    {
                        if (IsLocalTreeview == true)
                        {
                            Util.Delete(false, globalObj.sAppPath + @"\" + IBCOMMON + @"\" + globalObj.sUsername + @"\LocalRestoreSet.txt");
                        }
                        else
                        {
                            Util.Delete(false, globalObj.sAppPath + @"\" + IBCOMMON + @"\" + globalObj.sUsername + @"\" + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("RestoresetFileName"));
                        }
                    }
                    // Repaints the tree and brings the watermark label in front of the now empty
                    // list. Showing the label fires lbl_WaterMarkRstset_VisibleChanged, which
                    // centres it.
                    _treeView_Remote.Refresh();
                    lbl_WaterMarkRstset_Mainfrm.Visible = true;
                    lbl_WaterMarkRstset_Mainfrm.BringToFront();
                }
            }
            catch (Exception ex)
            {
                Write_Trace("DeleteAllRestoreItems: " + ex.Message);
            }
        }

        private void mnu_RstsetSelItemsDelete_Click(object sender, EventArgs e)
        {
            try
            {
                // Hands the selected-item removal to DeleteBkpRestSet with the argument true.
                DeleteBkpRestSet(true);
            }
            catch (Exception ex)
            {
                Write_Trace("mnu_RstsetSelItemsDelete_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// Resets the image first. If the restore list is empty, it only shows a message. If no
        /// schedule data exists yet for the user's restore set, it asks whether to schedule; on
        /// Yes, IstrustedDevice must pass before the flag is set and the scheduler tab is opened.
        /// If schedule data exists, it sets the flag and switches tabs directly.
        /// </summary>
        private void pic_RestoreSch_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                pic_RestoreSch.Image = Backup.Properties.Resources.ib_schedrestore_nor;

                if (Sch_LV_Restoreset.Items.Count <= 0)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_NO_FILES_SEL_RESTORE"), "", MessageBoxFormButtons.OK);
                }
                else
                {
                    if (!schControl.IsSchDataAvailable(Client.Utility.UserDetails.GetUserDetailsObj().sUsername, RESTORE_SET))
                    {
                        if (MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_LIKE_SEL_RESTORE_FUTURE_DATE"), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                        {
                             if(!IstrustedDevice())
                                return;
                            // The flag is set before the tab changes, so it is already in place
                            // when the tab-change events run.
                            bRestoreSchedule = true;
                            tab_MainTabCntrl.SelectedTab = Schtabpage;
                        }
                    }
                    else
                    {
                         bRestoreSchedule = true;
                        tab_MainTabCntrl.SelectedTab = Schtabpage;
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("pic_RestoreSch_MouseUp: " + ex.Message);
            }
        }
        
        /// <summary>
        /// The MouseDown, MouseHover and MouseLeave handlers for this picture ignore any exception
        /// from loading the image.
        /// </summary>
        private void pic_RestoreSch_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
            pic_RestoreSch.Image = Backup.Properties.Resources.ib_schedrestore_clk;
            }
            catch{}
        }

        private void pic_RestoreSch_MouseHover(object sender, EventArgs e)
        {
            try
            {
            pic_RestoreSch.Image = Backup.Properties.Resources.ib_schedrestore_ovr;
            }
            catch{}
        }

        private void pic_RestoreSch_MouseLeave(object sender, EventArgs e)
        {
            try
            {
            pic_RestoreSch.Image = Backup.Properties.Resources.ib_schedrestore_nor;
            }
            catch{}
        }


        /// <summary>
        /// Runs only when the selected item has text and the previous properties request is
        /// finished. It first writes "0" to a terminate file named after the profile name with
        /// special characters stripped. With no selection, SelectedItems[0] throws and the error is
        /// only traced.
        /// </summary>
        private void mnu_GetProperties_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(Sch_LV_Restoreset.SelectedItems[0].Text) && m_OperComplete.IsGetPropertiesComplete)
                {
                    WriteTerminateFile("GetProperties_term_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename) + ".txt" ,"0");
                    ShowProcessing(true, LocalizationUtility.GetLocalizedMessage("MSG_RETR_PROP"));
                    Sch_LV_Restoreset_Ctrl.Cursor = Cursors.WaitCursor;
                    EVSGetProperties objGetProperties = new EVSGetProperties(Sch_LV_Restoreset.SelectedItems[0].Text);
                    // The inner finally clears the processing indicator and the wait cursor even
                    // if cont_GetProperties throws. The outer catch then traces the error.
                    try
                    {
                        objGetProperties.cont_GetProperties();
                    }
                    finally
                    {
                        ShowProcessing(false, LocalizationUtility.GetLocalizedMessage("MSG_RETR_PROP"));
                        Sch_LV_Restoreset_Ctrl.Cursor = Cursors.Default;
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("mnu_GetProperties_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// Centres the watermark across the list control and places it 6 px above the vertical
        /// middle. Example: a 400x300 control and a 120 px wide label give (140, 144).
        /// </summary>
        private void lbl_WaterMarkRstset_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                lbl_WaterMarkRstset_Mainfrm.Location = new Point(Sch_LV_Restoreset_Ctrl.Width / 2 - lbl_WaterMarkRstset_Mainfrm.Width / 2, Sch_LV_Restoreset_Ctrl.Height / 2 - 6);
            }
            catch (Exception ex)
            {
                Write_Trace("lbl_WaterMarkRstset_VisibleChanged: " + ex.Message);
            }
        }
        
        /// <summary>
        /// The confirmation text is built by Util.GetMsg from a localized template with "backup" or
        /// "restore". It uses "restore" only when the current scheduled set name equals
        /// RESTORE_SET, ignoring case.
        /// </summary>
        private void pic_SchStop_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                GlobalOperation globalObj = new GlobalOperation();
                IDComponent.Utility.Util util = new IDComponent.Utility.Util(globalObj.sAppPath, globalObj.sEXEPath);
                pic_SchStop.Image = Backup.Properties.Resources.ib_ico_schedstop_nor;

                if (MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_STOPSCHEDULEDBKP"),schControl.CurrentSchBkpsetName().ToLowerInvariant() != RESTORE_SET.ToLowerInvariant() ? "backup" :"restore"), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                {
                    // On Yes, the same name test picks which file gets the value "3":
                    // scheduletermfile for backup or schedulerestoretermfile for restore, both in
                    // the app path. The stopping panel then replaces the status label and icon
                    // until pnl_SchBackup_VisibleChanged resets them.
                    if (schControl.CurrentSchBkpsetName().ToLowerInvariant() != RESTORE_SET.ToLowerInvariant())
                    {
                        util.WriteintoUTF8file(globalObj.sAppPath, ResourceDictionary.Resources.GetResource("scheduletermfile"), "3", true);
                    }
                    else
                    {
                        util.WriteintoUTF8file(globalObj.sAppPath, ResourceDictionary.Resources.GetResource("schedulerestoretermfile"), "3", true);
                    }

                    lbl_schstatus.Visible = false;
                    pic_SchStop.Visible = false;
                    pnl_StoppingSch.Visible = true;
                }
            }
            catch (Exception ex)
            {
                Write_Trace("pic_SchStop_MouseUp: " + ex.Message);
            }
        }

        private void pic_SchStop_MouseHover(object sender, EventArgs e)
        {
            pic_SchStop.Image = Backup.Properties.Resources.ib_ico_schedstop_ovr;
            // SetToolTip registers the localized text; the ToolTip then shows it after its own
            // delay.
            toolTips.SetToolTip(this.pic_SchStop, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_STOPSCH"));
        }

        private void pic_SchStop_MouseDown(object sender, MouseEventArgs e)
        {
            pic_SchStop.Image = Backup.Properties.Resources.ib_ico_schedstop_clk;
        }

        private void pic_SchStop_MouseLeave(object sender, EventArgs e)
        {
            pic_SchStop.Image = Backup.Properties.Resources.ib_ico_schedstop_nor;
        }
        
        /// <summary>
        /// Overwrites the last entry of SearchRefIds with the new reference id. If SearchRefIds is
        /// empty, the index Count - 1 is -1, which throws, and the error is only traced.
        /// </summary>
        internal void updateRefID(string sRefId)
        {
            try
            {
                SearchRefIds[SearchRefIds.Count - 1] = sRefId;
            }
            catch (Exception ex)
            {
                Write_Trace("Search->Main_UI_UpdateRefId: " + ex.Message);
            }
        }

        /// <summary>
        /// Draws the footer frame. A light line runs along the top; dark lines form the right edge
        /// at Width-1, the bottom at Height-1 and the left edge. The fill is inset by 1 px so it
        /// does not cover the border. The using blocks free the pens and brush after each paint.
        /// </summary>
        private void pnl_bkpset_footer_Paint(object sender, PaintEventArgs e)
        {
            Graphics gpGraphicsObj = e.Graphics;
            using (Pen penLight = new Pen(Color.FromArgb(255, 212, 212, 212)))
            using (Pen penDark = new Pen(Color.FromArgb(255, 143, 143, 143)))
            using (SolidBrush brushFill = new SolidBrush(Color.FromArgb(255, 238, 238, 238)))
            {
                gpGraphicsObj.DrawLine(penLight, 0, 0, pnl_bkpset_footer.Width, 0);
                gpGraphicsObj.DrawLine(penDark, pnl_bkpset_footer.Width - 1, 0, pnl_bkpset_footer.Width - 1, pnl_bkpset_footer.Height - 1);
                gpGraphicsObj.DrawLine(penDark, 0, pnl_bkpset_footer.Height - 1, pnl_bkpset_footer.Width - 1, pnl_bkpset_footer.Height - 1);
                gpGraphicsObj.DrawLine(penDark, 0, pnl_bkpset_footer.Height, 0, 0);
                gpGraphicsObj.FillRectangle(brushFill, 1, 1, pnl_bkpset_footer.Width - 2, pnl_bkpset_footer.Height - 2);
            }
        }

        private void toolTips_Draw(object sender, DrawToolTipEventArgs e)
        {
            try
            {
                // The tooltip is drawn by hand: standard background and border, then black text at
                // (1,1) in 12-pixel Arial. The font is created and freed on every draw.
                using (Font fonttoolTips = new Font("Arial", 12, GraphicsUnit.Pixel))
                {
                    e.DrawBackground();
                    e.DrawBorder();
                    e.Graphics.DrawString(e.ToolTipText, fonttoolTips, Brushes.Black, new PointF(1, 1));
                }
            }
            catch (Exception ex)
            {
                Write_Trace("toolTips_Draw: " + ex.Message);
            }
        }

        /// <summary>
        /// Keeps the alert icon 5 px to the left of the quota label and 1 px lower. Example: a
        /// label at Left 300 and an icon 16 px wide put the icon at Left 279.
        /// </summary>
        private void lbl_Quota_LocationChanged(object sender, EventArgs e)
        {
            try
            {
                pic_QuotaAlert.Left = lbl_Quota.Left - pic_QuotaAlert.Width - 5;
                pic_QuotaAlert.Top = lbl_Quota.Top + 1;
            }
            catch (Exception ex)
            {
                Write_Trace("toolTips_Draw: " + ex.Message);
            }
        }

        private void pic_QuotaAlert_MouseHover(object sender, EventArgs e)
        {
            pic_QuotaAlert.Image = Backup.Properties.Resources.ide_mini_alert_ovr;
            // RemoveAll clears earlier tooltip entries before the hover text is set. MouseUp below
            // swaps in the "calculation underway" text the same way.
            toolTips.RemoveAll();
            toolTips.SetToolTip(this.pic_QuotaAlert, IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_CAL_QUOTA"));
        }

        private void pic_QuotaAlert_MouseLeave(object sender, EventArgs e)
        {
            pic_QuotaAlert.Image = Backup.Properties.Resources.ide_mini_alert_nor;
        }

        private void pic_QuotaAlert_MouseDown(object sender, MouseEventArgs e)
        {
            pic_QuotaAlert.Image = Backup.Properties.Resources.ide_mini_alert_clk;

        }

        private void pic_QuotaAlert_MouseUp(object sender, MouseEventArgs e)
        {
            pic_QuotaAlert.Image = Backup.Properties.Resources.ide_mini_alert_nor;
            toolTips.RemoveAll();
            toolTips.SetToolTip(this.pic_QuotaAlert, IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_CALC_QUOTA_UNDERWAY"));
        }

        private void pic_BriveDorSync_MouseDown(object sender, MouseEventArgs e)
        {
            // These images come from a localization lookup. The 'as Image' cast and the null check
            // keep the current picture when the key is missing or is not an image.
            Image imgBriveDorSync = global::UserControls.Utility.LocalizationUtility.GetLocalizationObject("pic_BriveDorSync") as Image;
            if (imgBriveDorSync != null)
                pic_BriveDorSync.Image = imgBriveDorSync;
        }

        private void pic_BriveDorSync_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                Image imgOnlineTourNor = global::UserControls.Utility.LocalizationUtility.GetLocalizationObject("ide_onlinetour_nor") as Image;
                if (imgOnlineTourNor != null)
                    pic_BriveDorSync.Image = imgOnlineTourNor;
                // Process.Start hands the "OnlineSyncTour" resource string to the shell; any
                // failure is traced.
                System.Diagnostics.Process.Start(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("OnlineSyncTour"));
            }
            catch (Exception ex)
            {
                Write_Trace("pic_BriveDorSync_MouseUp: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds a path from every pixel whose colour differs from the top-left pixel, which is
        /// treated as the background colour. Each such pixel adds one 1x1 rectangle. Example: a 3x3
        /// image that is all white except a red centre gives one rectangle at (1,1). This costs
        /// Width x Height GetPixel calls. The bitmap copy is freed, and the caller owns the
        /// returned path.
        /// </summary>
        public GraphicsPath Transparent(Image im)
        {
            try
            {

                int w;
                int h;
                Bitmap ba = new Bitmap(im);
                GraphicsPath st = new GraphicsPath();
                Color bm = ba.GetPixel(0, 0);

                for (w = 0; w <= ba.Width - 1; w++)
                {
                    for (h = 0; h <= ba.Height - 1; h++)
                    {
                        if (!ba.GetPixel(w, h).Equals(bm))
                        {
                            st.AddRectangle(new Rectangle(w, h, 1, 1));
                        }
                    }
                }

                ba.Dispose();

                return st;
            }
            catch
            {
                throw;
            }
        }       
        private void pic_BriveDorSync_MouseHover(object sender, EventArgs e)
        {
            Image imgOnlineTourOvr = global::UserControls.Utility.LocalizationUtility.GetLocalizationObject("ide_onlinetour_ovr") as Image;
            if (imgOnlineTourOvr != null)
                pic_BriveDorSync.Image = imgOnlineTourOvr;
            toolTips.SetToolTip(this.pic_BriveDorSync, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_SYNC"));
        }

        private void pic_BriveDorSync_MouseLeave(object sender, EventArgs e)
        {
             Image imgOnlineTourNor = global::UserControls.Utility.LocalizationUtility.GetLocalizationObject("ide_onlinetour_nor") as Image;
             if (imgOnlineTourNor != null)
                 pic_BriveDorSync.Image = imgOnlineTourNor;
        }

        private void timer_SyncRefresh_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The clicked item's text goes to CheckToVersionRestore and its Tag goes to StartRestore,
        /// so the Tag must be set. bRestoreVersionClicked is set before the check and stays set
        /// even if the answer is not Yes. Exceptions are ignored.
        /// </summary>
        private void mnu_RestoreVersions_Click(object sender, EventArgs e)
        {
            try
            {
                bRestoreVersionClicked = true;
                 ToolStripMenuItem stripItem = sender as ToolStripMenuItem;
                if (CheckToVersionRestore(stripItem.Text) == DialogResult.Yes)
                {
                    m_RestoreOrigLoc.IsFromRestoreButton = true;
                    StartRestore(false, stripItem.Tag.ToString(), false);
                }
            }
            catch (Exception)
            { }
        }
         
        /// <summary>
        /// Finds the version column in the tree and in the search list by its localized header, so
        /// the match depends on the current language string. Adding inserts a 60 px tree column at
        /// index 2, binds NodeControls[4] to it, and sets VersionColumn on the search list.
        /// Removing takes the column out of both. The null checks stop repeated calls from adding a
        /// column twice or removing one that is gone.
        /// </summary>
        public void AddRemoveVerColumn(bool bAdd)
        { 
            
            try
            {
                TreeColumn treeColumn = TreeView_Remote.m_treeViewAdv.Columns.FirstOrDefault(q => q.Header.Equals(LocalizationUtility.GetLocalizationString("MAINUI_BCKUPSET_HEADER_VERSION")));
                ColumnHeader hederColumn = listView_Search.m_ListViewControl.Columns.Cast<ColumnHeader>().Where(col => col.Text.Equals(LocalizationUtility.GetLocalizationString("MAINUI_BCKUPSET_HEADER_VERSION"))).FirstOrDefault();
                if (bAdd)
                {
                    if (treeColumn == null)
                    {
                        TreeColumn column = new TreeColumn(LocalizationUtility.GetLocalizationString("MAINUI_BCKUPSET_HEADER_VERSION"), 60);
                        TreeView_Remote.m_treeViewAdv.Columns.Insert(2, column);
                        TreeView_Remote.m_treeViewAdv.NodeControls[4].ParentColumn = column;
                    }
                    if (hederColumn == null)
                        listView_Search.VersionColumn = true;
                }
                else
                {
                    if (treeColumn != null)
                    {
                        TreeView_Remote.m_treeViewAdv.Columns.Remove(treeColumn);
                    }
                    if (hederColumn != null)
                    {
                        listView_Search.VersionColumn = false;
                        listView_Search.m_ListViewControl.Columns.RemoveAt(hederColumn.Index);
                    }
                }
                listView_Search.m_ListViewControl.Refresh();
            }
            catch (Exception)
            { 
             
            }
        }

        private void pic_ViewLogs_MouseHover(object sender, EventArgs e)
        {
            toolTips.SetToolTip(this.pic_ViewLogs, UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_VIEW_LOGS"));
        }

        private void pic_ViewLogs_MouseLeave(object sender, EventArgs e)
        {
         
        }

        private void pic_ViewLogs_MouseUp(object sender, MouseEventArgs e)
        {
            ShowLog();
        }
        /// <summary>
        /// Re-runs itself on the UI thread when called from another thread. If a window titled
        /// "ViewLogs" exists, it is brought to the front. Otherwise a new log viewer is opened as a
        /// modal dialog centred on this form, which blocks until it closes. Errors are ignored.
        /// </summary>
        public void ShowLog() 
        {
            try
            {
                ViewLogs frm_Logview = null; 
                if ((frm_Logview != null && frm_Logview.InvokeRequired ) || this.InvokeRequired)
                {
                    this.Invoke(new ViewLog(ShowLog));
                }
                else
                {
                    // FindWindow searches by title only, because the class name is null, and
                    // returns 0 when no window matches.
                    int hWndView = FindWindow(null, "ViewLogs");
                    if (hWndView != 0)
                    { 
                        SetForegroundWindow(hWndView);
                    }
                    else
                    {
                        GlobalOperation globalObj = new GlobalOperation();
                        frm_Logview = new ViewLogs(globalObj.sAppPath, globalObj.sEXEPath);
                        frm_Logview.LogItemDeleted += new EventHandler(frm_Logview_LogItemDeleted);
                        frm_Logview.UserName = globalObj.sUsername;
                        frm_Logview.Owner = this;
                        frm_Logview.StartPosition = FormStartPosition.CenterParent;
                        frm_Logview.ShowDialog();
                    }
                }
            }
            catch
            {}
        }
        private void pic_ViewLogs_MouseDown(object sender, MouseEventArgs e)
        {
        }
    }
}
