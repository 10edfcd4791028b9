/*
 * Manages parts of the main window. It removes selected entries from the restore-set list and
 * keeps TVControl's restore lists and the remote tree's check marks in step before saving. It
 * shows and hides the visual-help overlay images on the backup, restore and schedule tabs, and
 * clips those images to their transparent outlines. It walks a tree to refresh exclude markers and
 * check state. It reads account values from the per-user server INI profile to place the quota bar
 * and the Upgrade button. timer_Demo is switched on whenever an overlay group is shown and off
 * whenever one is hidden.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using AdvanceBackup;
using Client.TreeViews;
using Client.Utility;
using IDComponent.AppResource;
using IDComponent.Utility;
using UserControls.Utility;

namespace Client.Forms
{
    public partial class Main_UI : Form
    {
		/// <summary>
		/// Removes the selected restore-set rows, rebuilds TVControl.EnumRstSet from the rows that
		/// remain, unchecks the removed entries in the remote tree and then saves the restore set.
		/// Example: rows A, B, C with B selected leave rows A and C, EnumRstSet becomes [A, C], and
		/// UncheckDeleteBkSet receives [B].
		/// </summary>
		private void UpdateRestoreSet()
		{
			List<string> lstSelectedFilterBkpSet = new List<string>();
			try
			{
				// The selected texts are captured before the list view is cleared, because they
				// are needed later to uncheck the matching tree nodes.
				lstSelectedFilterBkpSet = Sch_LV_Restoreset.SelectedItems.Cast<ListViewItem>().Select(item => item.Text).ToList();

				List<ListViewItem> lstSelectedListViewItems = Sch_LV_Restoreset.SelectedItems.Cast<ListViewItem>().ToList();
				List<ListViewItem> lstListViewItems = Sch_LV_Restoreset.Items.Cast<ListViewItem>().ToList();
				// Except compares ListViewItem references and yields the survivors in their
				// original list order.
				List<ListViewItem> lstItemsToBeRemainedInListView = lstListViewItems.Except(lstSelectedListViewItems).Cast<ListViewItem>().ToList();

				// Clearing and re-adding the surviving items drops the selected rows while keeping
				// the others in order.
				Sch_LV_Restoreset.Items.Clear();
				Sch_LV_Restoreset.Items.AddRange(lstItemsToBeRemainedInListView.ToArray());

				TVControl.EnumRstSet = lstItemsToBeRemainedInListView.Select(item => item.Text).ToList();
				TVControl.EnumRstSetTmp = TVControl.EnumRstSet;

				if (Sch_LV_Restoreset.Items.Count == 0)
				{
					// An empty list shows the watermark label and brings it above the list view.
					lbl_WaterMarkRstset_Mainfrm.Visible = true;
					lbl_WaterMarkRstset_Mainfrm.BringToFront();
				}
				else
				{
					lbl_WaterMarkRstset_Mainfrm.Visible = false;
				}

				#region Update Backupset List
				TVControl.EnumRstSet.Clear();

				//To maintain the listview data in the listview order.
				TVControl.EnumRstSet = new List<string>();

				// Iterating backwards while inserting at index 0 leaves EnumRstSet in the same
				// order as the list view rows.
				for (int i = Sch_LV_Restoreset.Items.Count - 1; i >= 0; i--)
				{
					TVControl.EnumRstSet.Insert(0, Sch_LV_Restoreset.Items[i].Text);
				}
				#endregion

				#region Optimization - To pass only affected treenode to uncheck.

				// The uncheck pass runs only when the remote root's first child has children, and
				// it starts from the first of them.
				if (_treeView_Remote.Root.Children[0].Children.Count > 0)
				{
					var parentNode = _treeView_Remote.Root.Children[0].Children[0];
					var dataSource = (BaseItem)parentNode.Tag;

					// EnumRstSet is passed by ref, so UncheckDeleteBkSet may replace the list that
					// the save below uses.
					TVControl.UncheckDeleteBkSet(parentNode, lstSelectedFilterBkpSet, ref TVControl.EnumRstSet, true);
					TVControl.ParentCheck(parentNode);
				}
				#endregion
				this.Refresh();
				lstSelectedFilterBkpSet = null;

				// The trash and snapshot search flags are passed through only on dedup servers;
				// otherwise both are sent as false.
				if (UtilDedup.Instance.IsDedupServer)
				{
					TVControl.SaveRestoreSet(IsLocalTreeview, IsTrashSearch, IsSnapshotSearch);
				}
				else
				{
					TVControl.SaveRestoreSet(IsLocalTreeview, false, false);
				}
			}
			catch
			{
				throw;
			}
		}

		/// <summary>
		/// Drops everything from the last colon onward (only when that colon is past index 0) and
		/// compares the rest with sCompare. On a match it returns the untouched original, otherwise
		/// an empty string. Example: "Data:5" against "Data" returns "Data:5", while ":x" keeps its
		/// leading colon and is compared whole.
		/// </summary>
		private string CompareString(string sOriginal, string sCompare)
		{
			string sTemp = sOriginal;
			int iIndex = sTemp.LastIndexOf(':');
			if (iIndex > 0)
				sTemp = sTemp.Remove(iIndex);
			if (sTemp == sCompare)
				return sOriginal;
			else
				return string.Empty;
		}

		/// <summary>
		/// Returns false only when an exception is thrown. When bInstallation is false, no tray
		/// exe name is set or the profile's tray already runs, nothing is started and true is still returned.
		/// </summary>
		private bool ReLaunchTray(Util objUtil, bool bInstallation)
		{
			try
			{
				GlobalOperation globOperation = new GlobalOperation();
				if (bInstallation)
				{
					// The tray executable is started from sEXEPath with the argument "min".
					if (!string.IsNullOrEmpty(Client.Utility.UserDetails.strTrayExeName) && !Util.IsProcessRunningFromCurrentProfile(Client.Utility.UserDetails.strTrayExeName))
						Util.StartProcess(globOperation.sEXEPath + "\\" + Client.Utility.UserDetails.strTrayExeName, "min");
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

   		/// <summary>
   		/// Switches to the schedule tab for the backup set named in the event. A name ending in
   		/// "[local]", compared case-insensitively, marks a local schedule backup. The server tab is
   		/// recorded in sFromTabPage and the back picture is shown on top.
   		/// </summary>
   		private void advancedBackup1_LaunchSchedulerScreen(ScheduleEventArgs e)
		{
			strAdvBkpSetName = e.BackupSet.ToString();
			if (e.BackupSet.ToLowerInvariant().EndsWith("[local]"))
				bIsLocalSchBackup = true;
			else
				bIsLocalSchBackup = false;
			bIsSrvrLocalBkpSelected = e.IsLocalBackup;
			tab_MainTabCntrl.SelectedTab = tab_MainTabCntrl.TabPages["Schtabpage"];
			schControl.AddBackupsetToSchCmbbox(e.BackupSet);
			pic_Back.Visible = true;
			sFromTabPage = "Servertabpage";
			pic_Back.BringToFront();
		}

		/// <summary>
		/// Resets the schedule control's current backup set to DEFAULT_BKPSET.
		/// </summary>
		private void advancedBackup1_RefreshSchedulerScreen()
		{
			schControl.CurrentBackupsetName = DEFAULT_BKPSET;
		}
		private void LogDetailtextBox_MouseDown(object sender, MouseEventArgs e)
		{
		}

		private void AdvanceLogTree_MouseDown(object sender, MouseEventArgs e)
		{
		}

		/// <summary>
		/// A mouse press on these controls closes the disconnect form.
		/// </summary>
		private void m_ListViewControl_MouseDown(object sender, MouseEventArgs e)
		{
			CloseDisconnectForm();
		}

		private void Search_MouseDown(object sender, MouseEventArgs e)
		{
			CloseDisconnectForm();
		}

		/// <summary>
		/// Errors from closing the disconnect form are traced instead of propagating.
		/// </summary>
		private void Sch_LV_bkset_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				CloseDisconnectForm();
			}
			catch (Exception ex)
			{
				Write_Trace("Sch_LV_bkset_Click: " + ex.Message);
			}
		}

		private void Sch_LV_bkset_MouseClick(object sender, MouseEventArgs e)
		{
			CloseDisconnectForm();
			return;
		}
		/// <summary>
		/// strBackupRestore is matched case-insensitively against "backup", "restore" and
		/// "schedule", and any other value does nothing. A show request is ignored while a backup
		/// or restore runs or while the search list is visible, but a hide request always proceeds.
		/// Exceptions are traced, not rethrown.
		/// </summary>
		public void ShowHideVisualImg(bool bShow, string strBackupRestore, bool bVisualClick)
		{
			GlobalOperation objGlob = new GlobalOperation();
			IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(objGlob.sAppPath, objGlob.sEXEPath);
			try
			{				
				if ((bBackupIsRunning || bRestoreIsRunning || listView_Search.Visible) && bShow == true)
				{
					return;
				}
				if (strBackupRestore.ToLowerInvariant() == "backup")
				{
					if (bShow == true)
					{
						// The default backup set is created and the sets are loaded before the
						// overlays are placed at fixed offsets from tableLayout_Backuptab.
						CreateDefaultBackupsetforsplfolder();
						LoadBackupSet(null);
						pict_VisualBkp1.Location = new Point(tableLayout_Backuptab.Left + 350, tableLayout_Backuptab.Top + 185);
						pict_VisualBkp1.Show();
						pict_VisualBkp1.BringToFront();
						pict_VisualBkp2.Location = new Point(tableLayout_Backuptab.Left + 525, tableLayout_Backuptab.Bottom - 50);
						pict_VisualBkp2.Show();
						pict_VisualBkp2.BringToFront();
						pict_VisualBkp3.Location = new Point(tableLayout_Backuptab.Left + 340, tableLayout_Backuptab.Bottom - 50);
						pict_VisualBkp3.Show();
						pict_VisualBkp3.BringToFront();
						timer_Demo.Enabled = true;
					}
					else
					{
						pict_VisualBkp1.Visible = false;
						pict_VisualBkp2.Visible = false;
						pict_VisualBkp3.Visible = false;
						timer_Demo.Enabled = false;
					}
					// OnlineBackupControl receives the same show or hide flag in both branches.
					OnlineBackupControl.ShowHideVisualImg(bShow);
				}
				else if (strBackupRestore.ToLowerInvariant() == "restore")
				{
					if (bShow == true)
					{
						this.bIsRstDemoShown = true;
						pict_VisualRest2.BackColor = Color.White;
						pict_VisualRest1.Location = new Point(TreeView_Remote.Left + 315, TreeView_Remote.Top + 157);
						// For application values 1 and 4, the second restore overlay is placed by
						// account kind, checked in this order: rsync user, dedup server, then
						// default offset. For other values it keeps its current location.
						if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 1 
						|| Client.Utility.UserDetails.IDRIVEAPPLICATION == 4)
						{
							if (Client.Utility.UserDetails.GetUserDetailsObj().bIsRsyncUser)
							{
								pict_VisualRest2.Location = new Point(pnl_RestoreIcons.Left + 335, TreeView_Remote.Top + 107);
							}
							else if (UtilDedup.Instance.IsDedupServer)
							{
								pict_VisualRest2.Location = new Point(pnl_RestoreIcons.Left + 220, TreeView_Remote.Top + 115);
							}
							else
							{
								pict_VisualRest2.Location = new Point(pnl_RestoreIcons.Left + 330, TreeView_Remote.Top + 115);
							}
						}
						pict_VisualRest2.BringToFront();
						pict_VisualRest3.Location = new Point(pnl_RestoreIcons.Left + 460, btnBackupNow_Mainfrm.Top + 22);
						pict_VisualRest1.Visible = true;
						// A non-empty VisualRest2 resource decides that overlay's visibility, and
						// an empty one leaves it unchanged. Text other than true or false makes
						// Boolean.Parse throw, so the third overlay and the timer are skipped and
						// the error is traced.
						if (ResourceDictionary.Resources.GetResource("VisualRest2").Length > 0)
						{
							pict_VisualRest2.Visible = Boolean.Parse(ResourceDictionary.Resources.GetResource("VisualRest2"));
						}
						pict_VisualRest3.Visible = true;
						timer_Demo.Enabled = true;
					}
					else
					{
						this.bIsRstDemoShown = false;
						pict_VisualRest1.Visible = false;
						pict_VisualRest2.Visible = false;
						pict_VisualRest3.Visible = false;
						timer_Demo.Enabled = false;
						// Hiding the restore demo also clears bShowRestoreDemo and writes
						// ShowRestoreDemo = 0 to the INI file under the app path's IBCOMMON
						// folder.
						bShowRestoreDemo = false;
						objUtil.WriteUserProfile(objGlob.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ShowRestoreDemo", "0");
					}
				}
				else if (strBackupRestore.ToLowerInvariant() == "schedule")
				{
					if (bShow == true)
					{
						pic_VisHlpSch1.Show();
						pic_VisHlpSch2.Show();
						// On the schedule-restore header the third schedule overlay stays hidden.
						if (lbl_Header.Text == LocalizationUtility.GetLocalizedMessage("MSG_SCHRESTORE"))
							pic_VisHlpSch3.Hide();
						else
							pic_VisHlpSch3.Show();
						pic_VisHlpSch4.Show();
						timer_Demo.Enabled = true;
					}
					else
					{
						pic_VisHlpSch1.Hide();
						pic_VisHlpSch2.Hide();
						pic_VisHlpSch3.Hide();
						pic_VisHlpSch4.Hide();
						timer_Demo.Enabled = false;
					}
				}
			}
			catch (Exception ex)
			{
				Write_Trace("Error in function - ShowHideVisualImg: " + ex.Message);
			}
		}

		/// <summary>
		/// Loads the localized overlay images, keeping the current image wherever a lookup returns
		/// null. Each picture box's Region is then clipped to the path Transparent builds from its
		/// image. Images must be assigned before their regions, because each path comes from the
		/// current image. All steps share one try block, so an error skips every remaining region
		/// and is traced.
		/// </summary>
		private void MakeVisualHelpTransperanet()
		{
			try
			{
				#region BackupTabImages
				Image img = (Image)LocalizationUtility.GetLocalizationObject("ide_visualbackup01");
				if (img != null)
				{
					pict_VisualBkp1.Image = img;
				}
				pict_VisualBkp2.Image = Backup.Properties.Resources.ide_visualbackup02;
				// The VisualBkp3Image resource holds the localization key for the third backup
				// image, and an empty value leaves that image as it is.
				if (ResourceDictionary.Resources.GetResource("VisualBkp3Image").Length > 0)
				{
					pict_VisualBkp3.Image = (Image)LocalizationUtility.GetLocalizationObject(ResourceDictionary.Resources.GetResource("VisualBkp3Image"));
				}
				GraphicsPath path = Transparent(pict_VisualBkp1.Image);
				pict_VisualBkp1.Region = new Region(path);
				#endregion BackupTabImages
				#region RestoreTabImages
				img = (Image)LocalizationUtility.GetLocalizationObject("ide_visualrestore01");
				if (img != null)
				{
					pict_VisualRest1.Image = img;
				}
				img = (Image)LocalizationUtility.GetLocalizationObject("ide_visualrestore03");
				if (img != null)
				{
					pict_VisualRest2.Image = img;
				}
				img = (Image)LocalizationUtility.GetLocalizationObject("ide_visualrestore02");
				if (img != null)
				{
					pict_VisualRest3.Image = img;
				}
				path = Transparent(pict_VisualRest1.Image);
				pict_VisualRest1.Region = new Region(path);
				path = Transparent(pict_VisualRest2.Image);
				pict_VisualRest2.Region = new Region(path);
				path = Transparent(pict_VisualRest3.Image);
				pict_VisualRest3.Region = new Region(path);
				pic_RefreshTooltip.Image = Backup.Properties.Resources.ide_refresh_tooltip;
				path = Transparent(pic_RefreshTooltip.Image);
				pic_RefreshTooltip.Region = new Region(path);
				#endregion RestoreTabImages
				path = Transparent(pict_VisualBkp2.Image);
				pict_VisualBkp2.Region = new Region(path);
				path = Transparent(pict_VisualBkp3.Image);
				pict_VisualBkp3.Region = new Region(path);
			}
			catch (Exception ex)
			{
				Write_Trace("MakeVisualHelpTransperanet " + ex.ToString());
			}
		}

		/// <summary>
		/// Visits each child of the tree root's first node. For trees other than "_treeViewRemote"
		/// it refreshes the child's exclude marker. It then runs the backup or restore traversal,
		/// chosen by the root tag "My Account" or "My Device". An empty root, a null node or a node
		/// without a Tag ends the walk, and errors are traced.
		/// </summary>
		private void traverse(TreeView.Controls.Tree.TreeViewAdv _treeView)
		{
			try
			{
				var parentNode = _treeView.Root.Children[0];
				if (parentNode == null)
					return;
				if ((BaseItem)parentNode.Tag == null)
					return;
				for (int i = 0; i < parentNode.Children.Count; i++)
				{
					bool IsExclude = false;

					var dataSource = (BaseItem)parentNode.Children[i].Tag;
					if (dataSource != null)
					{
						#region FIX for gui opening in restore tab
						if (parentNode.Tree.Name != "_treeViewRemote")
						{
							#region Change excluded indicator
							// Files and folders are checked separately, with the first argument
							// true for folders.
							if (dataSource.IsFile)
							{
								IsExclude = GetExcludepartialitem(false, parentNode.Children[i].Tag.ToString());
							}
							else
							{
								IsExclude = GetExcludepartialitem(true, parentNode.Children[i].Tag.ToString());
							}
							if (IsExclude)
							{
								parentNode.Children[i].IsExclude = true;
							}

							else
							{
								parentNode.Children[i].IsExclude = false;
							}
							// A non-null Excludefolderfiles entry for the node's tag forces the
							// exclude marker on, whatever the partial check returned.
							if (Excludefolderfiles[parentNode.Children[i].Tag.ToString()] != null)
							{
								parentNode.Children[i].IsExclude = true;
							}
							#endregion
						}

						{

							if (_treeView.Root.Children[0].Tag.ToString() != "My Account" && _treeView.Root.Children[0].Tag.ToString() != "My Device")
							{
								TVControl.TraverseColtree(parentNode.Children[i], ref TVControl.EnumBkupSet, ref TVControl.EnumBkupSetTmp);
							}
							else
							{
								// Duplicates are removed and EnumRstSetTmp is pointed at the same
								// list before the restore traversal uses both by ref.
								TVControl.EnumRstSetTmp = TVControl.EnumRstSet = TVControl.EnumRstSet.Distinct().ToList();
								TVControl.TraverseRestoreColtree(parentNode.Children[i], ref TVControl.EnumRstSet, ref TVControl.EnumRstSetTmp);
							}
						}
						#endregion
					}
				}
				// Backup trees are collapsed and re-expanded, while restore trees get a parent
				// check from their first child and a refresh.
				if (parentNode.ToString() != "My Account" && parentNode.ToString() != "My Device")				
				{
					parentNode.Collapse();
					parentNode.Expand();
				}
				else if(parentNode.Children.Count>0)
				{
					TVControl.ParentCheck(parentNode.Children[0]);
					_treeView.Refresh();
				}
			}
			catch (Exception ex)
			{
				Write_Trace("traverse: " + ex.Message);
			}
		}

		/// <summary>
		/// Returns true only when the trimmed QUOTALIMIT value is "1". The value is read from the
		/// server INI in the folder for GlobalOperation's user name. Read errors are traced and
		/// return false.
		/// </summary>
		private bool CheckforQuotaExceed(string strUserName)
		{
			GlobalOperation objGlobOperation = new GlobalOperation();
			Util objUtil = new Util(objGlobOperation.sLogPath, objGlobOperation.sEXEPath);
			string strQuotaExceed = "";
			try
			{
				objUtil.ReadUserProfile(objGlobOperation.sLogPath + IBCOMMON + "\\" + objGlobOperation.sUsername + "\\"
				, IBWINSERVERINI,
				ELMERAIDRIVE, "QUOTALIMIT", ref strQuotaExceed);
				if (strQuotaExceed.Trim() == "1")
				{
					return true;
				}

				return false;
			}
			catch (Exception ex)
			{
				Write_Trace("Main_UI.CheckforQuotaExceed: " + ex.Message);
				return false;
			}
		}

		/// <summary>
		/// Lays out the quota bar, Upgrade button, logs icon and labels, then returns whether
		/// Upgrade applies. It returns true for an empty user name, for an exception, for the
		/// Unpaid plan and for any unlisted plan. It returns false for Business, and for Personal
		/// or Paid when the quota is not exceeded. Example: plan Paid with QUOTALIMIT "1" matches
		/// no branch, so the button is left as it was and the result is true.
		/// </summary>
		private bool IsShowUpgradeSubAcc()
		{
			string strPlan = "";
			string strSubAcc = "";
			string strAccType = string.Empty;
			string strDataCenter = string.Empty;
			bool strQuotaExceed = false;
			bool bIsShowUpgradeSubAcc = true;
			GlobalOperation objGlobOperation = new GlobalOperation();
			Util objUtil = new Util(objGlobOperation.sLogPath, objGlobOperation.sEXEPath);
			try
			{
				if (objGlobOperation.sUsername == "")
				{
					return true;
				}



				objUtil.ReadUserProfile(objGlobOperation.sLogPath + IBCOMMON + "\\" + objGlobOperation.sUsername + "\\"
										, IBWINSERVERINI,
										ELMERAIDRIVE, "SUBACC", ref strSubAcc);
				objUtil.ReadUserProfile(objGlobOperation.sLogPath + IBCOMMON + "\\" + objGlobOperation.sUsername + "\\"
										, IBWINSERVERINI,
										ELMERAIDRIVE, "ACCTYPE", ref strAccType);

				objUtil.ReadUserProfile(objGlobOperation.sLogPath + "\\" + IBCOMMON + "\\" + objGlobOperation.sUsername.Trim() + "\\",
					IBWINSERVERINI,
					ELMERAIDRIVE, "DATACENTER", ref strDataCenter);


				// Sub-accounts start with the quota bar hidden.
				if (strSubAcc.Trim().ToLowerInvariant() == "true")
				{
					prgs_Quota.Visible = false;
				}
				else
				{
					prgs_Quota.Visible = true;
				}
				// When APP_ID is "1", a hidden quota bar is shown again, the button is moved right
				// of it, and the panel is widened by the bar width plus 10.
				if (APP_ID == "1")
				{
					if (!prgs_Quota.Visible)
					{
						prgs_Quota.Visible = true;
						btnUpgrade_Mainfrm.Location = new System.Drawing.Point(prgs_Quota.Right + 5, btnUpgrade_Mainfrm.Top);
						pic_ViewLogs.Location = new System.Drawing.Point(btnUpgrade_Mainfrm.Right + 10, prgs_Quota.Top - 4);


						pnl_Upgrade.Width = pnl_Upgrade.Width + prgs_Quota.Width + 10;
						pnl_Upgrade.Location = new System.Drawing.Point(this.Width-(pnl_Upgrade.Width + 6), pnl_TopRight.Bottom + 15);
						btnUpgrade_Mainfrm.Top = pic_ViewLogs.Top + 1;
						lbl_Quota.Left = pnl_Upgrade.Left - lbl_Quota.Width;
						lblSubAcc.Left = pnl_Upgrade.Right - pic_ViewLogs.Width - lblSubAcc.Width - 10;
					}
				}
				// Sub-accounts, the "braberix" account type and private-cloud data centers never
				// show Upgrade. They return false here, before PLAN is read.
				if (strSubAcc.Trim().ToLowerInvariant() == "true" || strAccType.Trim().ToLowerInvariant() == "braberix" || (!string.IsNullOrEmpty(strDataCenter) && strDataCenter.ToUpper() == "PRIVATECLOUD"))
				{
					btnUpgrade_Mainfrm.Hide();
					pic_ViewLogs.Left = prgs_Quota.Right + 10;
					pnl_Upgrade.Location = new System.Drawing.Point(this.Width-(pnl_Upgrade.Width + 6), pnl_TopRight.Bottom + 15);
					lbl_Quota.Location = new System.Drawing.Point(pnl_Upgrade.Left - lbl_Quota.Width, pnl_Upgrade.Top + (pnl_Upgrade.Height / 2 - lbl_Quota.Height / 2)+1);
					lblSubAcc.Location = new System.Drawing.Point(pnl_Upgrade.Right - pic_ViewLogs.Width - lblSubAcc.Width - 10, lbl_Quota.Top);
					prgs_Quota.Top = pic_ViewLogs.Top + 3;
					// If the panel reaches the blue strip, it is lifted to 11 pixels above the
					// quota label.
					if (pnl_Upgrade.Bottom >= pnl_BlueStrip.Top)
					{
						pnl_Upgrade.Top = lbl_Quota.Top - 11;
					}

					if (strSubAcc.Trim().ToLowerInvariant() == "true")
					{
						prgs_Quota.Visible = false;
					}
					else
					{
						prgs_Quota.Visible = true;
					}


					// Controls pushed to a top of zero or less are pinned to y = 5.
					if (pic_ViewLogs.Top <= 0)
					{
						pic_ViewLogs.Top = 5;
						btnUpgrade_Mainfrm.Top = 5;
						lblSubAcc.Top = pic_ViewLogs.Top + 5;
					}
					return false;
				}

				objUtil.ReadUserProfile(objGlobOperation.sLogPath + IBCOMMON + "\\" + objGlobOperation.sUsername + "\\"
				, IBWINSERVERINI,
				ELMERAIDRIVE, "PLAN", ref strPlan);

				strQuotaExceed = CheckforQuotaExceed(objGlobOperation.sUsername);
				// Each plan branch sizes the panel to the button's right edge plus 2 and
				// right-aligns it 6 pixels inside the form, 15 pixels below pnl_TopRight. Example:
				// button X 100 and width 80 give a panel width of 182, and in a 1000-wide form the
				// panel left is 812.
				if (strPlan.Trim().ToLowerInvariant() == "BUSINESS".ToLowerInvariant())
				{
					btnUpgrade_Mainfrm.Show();
					pnl_Upgrade.Width = btnUpgrade_Mainfrm.Location.X + btnUpgrade_Mainfrm.Width + 2;
					pic_ViewLogs.Location = new System.Drawing.Point(btnUpgrade_Mainfrm.Right + 10, prgs_Quota.Top - 4);
					pnl_Upgrade.Location = new System.Drawing.Point(this.Width - (pnl_Upgrade.Width + 6), pnl_TopRight.Bottom + 15);
					btnUpgrade_Mainfrm.Top = pic_ViewLogs.Top + 1;
					lbl_Quota.Left = pnl_Upgrade.Left - lbl_Quota.Width;
					lblSubAcc.Left = pnl_Upgrade.Right - pic_ViewLogs.Width - lblSubAcc.Width - 10;
					bIsShowUpgradeSubAcc = false;
				}
				else if ((strPlan.Trim().ToLowerInvariant() == "Personal".ToLowerInvariant() || strPlan.Trim().ToLowerInvariant() == "Paid".ToLowerInvariant()) && !strQuotaExceed)
				{					
						btnUpgrade_Mainfrm.Show();
						pnl_Upgrade.Width = btnUpgrade_Mainfrm.Location.X + btnUpgrade_Mainfrm.Width + 2;
						pic_ViewLogs.Location = new System.Drawing.Point(btnUpgrade_Mainfrm.Right + 10, prgs_Quota.Top - 4);
						pnl_Upgrade.Location = new System.Drawing.Point(this.Width - (pnl_Upgrade.Width + 6), pnl_TopRight.Bottom + 15);
						btnUpgrade_Mainfrm.Top = pic_ViewLogs.Top + 1;
						lbl_Quota.Left = pnl_Upgrade.Left - lbl_Quota.Width;
						lblSubAcc.Left = pnl_Upgrade.Right - pic_ViewLogs.Width - lblSubAcc.Width - 10;
						bIsShowUpgradeSubAcc = false;
					}
				else if (strPlan.Trim().ToLowerInvariant() == "Unpaid".ToLowerInvariant())
				{
					btnUpgrade_Mainfrm.Show();
					pnl_Upgrade.Width = btnUpgrade_Mainfrm.Location.X + btnUpgrade_Mainfrm.Width + 2;
					pic_ViewLogs.Location = new System.Drawing.Point(btnUpgrade_Mainfrm.Right + 10, prgs_Quota.Top - 4);
					pnl_Upgrade.Location = new System.Drawing.Point(this.Width - (pnl_Upgrade.Width + 6), pnl_TopRight.Bottom + 15);
					btnUpgrade_Mainfrm.Top = pic_ViewLogs.Top + 1;
					lbl_Quota.Left = pnl_Upgrade.Left - lbl_Quota.Width;
					lblSubAcc.Left = pnl_Upgrade.Right - pic_ViewLogs.Width - lblSubAcc.Width - 10;
					bIsShowUpgradeSubAcc = true;
				}

				if (APP_ID == "1")
				{
					// For a mobile-only account with a visible quota bar, the bar is hidden, the
					// button moves to x = 5, and the panel shrinks to the button width plus the
					// logs icon width plus 20.
					if (objUtil.CheckforMobileOnlyAcc(objGlobOperation.sUsername) && prgs_Quota.Visible)
					{
						prgs_Quota.Visible = false;
						btnUpgrade_Mainfrm.Location = new System.Drawing.Point(5, btnUpgrade_Mainfrm.Top);
						pic_ViewLogs.Location = new System.Drawing.Point(btnUpgrade_Mainfrm.Right + 5, pic_ViewLogs.Top);
						pnl_Upgrade.Width = btnUpgrade_Mainfrm.Width + pic_ViewLogs.Width + 20;
						pnl_Upgrade.Location = new System.Drawing.Point(this.Width - (pnl_Upgrade.Width + 6), pnl_TopRight.Bottom + 15);

						lbl_Quota.Left = pnl_Upgrade.Left - lbl_Quota.Width;
						lblSubAcc.Left = pnl_Upgrade.Right - pic_ViewLogs.Width - lblSubAcc.Width - 10;
					}
				}
				// If the logs icon still sits at a top of zero or less, fixed tops are applied and
				// the sub-account label is hidden.
				if (pic_ViewLogs.Top <= 0)
				{
					pic_ViewLogs.Top = 5;
					prgs_Quota.Top = 10;
					btnUpgrade_Mainfrm.Top = 5;
					lblSubAcc.Visible = false;
				}
				return bIsShowUpgradeSubAcc;
			}
			catch (Exception)
			{
				return true;
			}

		}
	}
}
