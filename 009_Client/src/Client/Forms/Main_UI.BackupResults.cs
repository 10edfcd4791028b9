/*
 * Drives the main window around backup and restore. It hides panels for the entire machine backup
 * view and handles the back button that leaves trash, snapshot or search views and returns to the
 * earlier tab. It also runs trash listings, lays out controls when the tab control resizes, and
 * starts online backups. After an operation ends, it refreshes the remote tree on success and
 * sends specific error strings to the private key or account status screens. It then shows a
 * localized summary taken from the session log. Form fields such as IsTrashSearch,
 * IsSnapshotSearch, m_LastTabIndex and bRestoreIsRunning are shared by these handlers and decide
 * which steps run.
 */
using System;


using System.Collections.Generic;


using System.Drawing;

using System.Drawing.Drawing2D;

using System.Drawing.Imaging;

using System.IO;

using System.Management;

using System.Management.Automation;



using System.Runtime.Remoting;

using System.Diagnostics;

using System.Security;

using System.Security.Authentication;

using System.Security.Cryptography;

using System.Security.Permissions;

using System.Security.Principal;



using System.Threading;


using System.Web;

using System.Windows.Forms;


using Client;


using Client.ClientEVSOperations;




using Client.Forms;

























using Client.Utility;

using IDComponent;

using IDComponent.Utility;



using AdvanceBackup;

using Microsoft.Win32;

using UserControls.Utility;


using UserControls;





namespace Client.Forms

{
	public partial class Main_UI : Form

	{

		#region "Methods"



		/// <summary>
		/// Hides every backup and restore panel that has no use in the entire machine view and sets
		/// the header text; nothing is made visible here.
		/// </summary>
		private void UpdateEMBTabPage()

		{

			//Backup

			lbl_Header.Text = "Entire Machine Backup";

			lbl_snapshotdate.Visible = false;

			pnl_Sync.Visible = false;

			pnlChooseLanguage.Visible = false;

			pnl_BriveDorSync.Visible = false;

			pictSelectiveSync.Visible = false;



			//Restore

			pnl_RestorePortable.Visible = false;

			pnl_RestoreIcons.Visible = false;

			pnl_SearchIcons.Visible = false; //to remove blue icons in the treeview when EMB is selected.

			lblSearchPath.Visible = false;

			pnl_TrashIcons.Visible = false;

			pic_Back.Visible = false;

			pnl_LogFilter.Visible = false;

			pnl_RestoreSch.Visible = false;

			cmbbox_RestoreTreeType.Visible = false;

			pnl_AdvBkpVersions.Visible = false;

			pnl_DeviceList.Visible = false;

		}





		/// <summary>
		/// The result of CheckforOperationandCancel is ignored, so a refused back navigation leaves
		/// the view unchanged without notice.
		/// </summary>
		private void pic_Back_Click(object sender, EventArgs e)

		{

			CheckforOperationandCancel();



		}



		/// <summary>
		/// Returns false when CheckforOperationComplete reports an operation still in progress, or
		/// when any step throws; otherwise it resets search state, switches to m_LastTabIndex and
		/// returns true. The search flags are cleared and the restore page rebuilt before the tab
		/// switch, so the tab-specific code below sees the normal restore state.
		/// </summary>
		private bool CheckforOperationandCancel()

		{

			try

			{

				if (!CheckforOperationComplete())

					return false;





				pnl_SearchPage.Hide();

				CloseVersionHistory();



				lbl_NotSelected.Hide();



				// Leaving a trash search deletes the restore set file kept under the app path, the
				// IBCOMMON folder and the user name folder. A failed delete is only traced, and
				// the restore page is rebuilt either way.
				if (IsTrashSearch)

				{

					IsTrashSearch = false;

					try

					{

						Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();

						IDComponent.Utility.Util.Delete(false, GlobalOp.sAppPath + "\\" + IBCOMMON + "\\" + GlobalOp.sUsername + "\\" + IDComponent.AppResource.ResourceDictionary.Resources.GetResource("RestoresetFileName"));

					}

					catch (Exception exception1)

					{

						objUtil.Write_Trace("Failed while deleting restoreset : " + exception1);

					}

					UpdateRestoreTabPage();



				}



				// Leaving a snapshot search empties the restore set list and the tree selection,
				// then reloads the restore set.
				if (IsSnapshotSearch)

				{

					IsSnapshotSearch = false;

					UpdateRestoreTabPage();



					Sch_LV_Restoreset.Items.Clear();

					_treeView_Remote.ClearSelection();

					LoadRestoreSet();

				}



				tab_MainTabCntrl.SelectedIndex = m_LastTabIndex;



				// For dedup servers or optimized DB accounts, returning to tab index 1 resets the
				// restore set header and watermark and clears the list and selection. It then
				// rebuilds the remote tree on a new thread, so the UI thread is not blocked during
				// the load.
				if (m_LastTabIndex == 1)

				{

					if (UtilDedup.Instance.IsDedupServer || UserDetails.IsOptimizedDB)

					{

						Sch_LV_Restoreset_Ctrl.m_ListViewControl.Columns[0].Text = LocalizationUtility.GetLocalizationString("MAINUI_RESTORESET_HEADER_NAME");

						lbl_WaterMarkRstset_Mainfrm.Text = "Add contents to restore set";

						IsTrashSearch = false;

						Sch_LV_Restoreset.Items.Clear();

						_treeView_Remote.ClearSelection();



						ContextMenuItemsDisplay(true, false);



						new Thread(delegate ()

					   {

						   InitializeRemoteTree();

					   }).Start();

					}

					UpdateRestoreTabPage();

				}

				// The placeholder depends on whether the local device tree or the account tree is
				// active; an empty localized string falls back to the English text.
				if (tab_MainTabCntrl.SelectedTab == Restoretabpage)

				{

					if (IsLocalTreeview)

					{

						strResourceValue = LocalizationUtility.GetLocalizationString("SEARCHPORTABLE");

						strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Search your Device" : strResourceValue;

					}

					else

					{

						strResourceValue = LocalizationUtility.GetLocalizationString("SEARCHACCOUNT");

						strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Search your account" : strResourceValue;

					}

					UpdateSearchBarText(strResourceValue);

				}

				// From the schedule tab, if sFromTabPage is set, the disk image handler is run
				// again when that is how the tab was reached; otherwise the tab named by
				// sFromTabPage is selected.
				if (tab_MainTabCntrl.SelectedTab == Schtabpage)

				{

					isFromSchTab = true;



					if (!string.IsNullOrEmpty(sFromTabPage))

					{

						if (bDiskImageClicked4BackClick)

							pic_DiskImage_Click(null, null);

						else

							tab_MainTabCntrl.SelectedTab = tab_MainTabCntrl.TabPages[sFromTabPage];

					}

				}

				else

				{

					// On any other tab, the advanced backup control is reset and its version info
					// hidden by passing false.
					advancedBackup1.ResetControls();

					VersionInfoArgs objArgs = new VersionInfoArgs(false);

					advancedBackup1_VersionInfoVisibleChanged(null, objArgs);

				}

				return true;

			}

			catch (Exception ex)

			{

				Write_Trace("pic_Back_Click: " + ex.Message);

				return false;

			}



		}



		private void pictureBox1_Click(object sender, EventArgs e)

		{

			TrashClick();

		}



		/// <summary>
		/// Trash applies only to the account tree, so the method returns at once for the local
		/// tree. The progress view of a running restore is hidden before the trash window is shown.
		/// </summary>
		private void TrashClick()

		{

			try

			{

				if (IsLocalTreeview)

					return;



				if (bRestoreIsRunning)

				{

					pictRestProgHide_Click(null, null);

				}



				pnl_RestoreSch.Hide();



				UpdateTrashWindow(false);



				// For accounts that are neither dedup nor optimized DB, trash is listed through a
				// search. The search uses the typed text, or "*" when the box still holds the
				// placeholder, and starts from root "/" at page "0" into listView_Search.
				if (!UtilDedup.Instance.IsDedupServer && !UserDetails.IsOptimizedDB)

				{

					string searchText = "";



					string placeholderText = LocalizationUtility.GetLocalizationString("SEARCHACCOUNT");

					placeholderText = string.IsNullOrEmpty(placeholderText) ? "Search your account" : placeholderText;

					if (!SearchBar.m_RoundTextbox.Text.Contains(placeholderText))

					{



						searchText = SearchBar.m_RoundTextbox.Text;

					}

					else

						searchText = "*";



					Client.ClientEVSOperations.Search objSearch = new Client.ClientEVSOperations.Search(searchText, @"/", "0", ref listView_Search, 1, true, objGlobal);

					objSearch.cont_Search(false);

				}

			}

			catch (Exception ex)

			{

				Write_Trace("TrashClick: " + ex.Message);

			}



		}



		/// <summary>
		/// Uses the same guards as TrashClick: nothing happens for the local tree, and a running
		/// restore's progress view is hidden first.
		/// </summary>
		private void SnapshotClick()

		{

			try

			{

				if (IsLocalTreeview)

					return;



				if (bRestoreIsRunning)

				{

					pictRestProgHide_Click(null, null);

				}



				UpdateSnapshotWindow(); // It just updates the UI.

			}



			catch (Exception ex)

			{

				Write_Trace("SnapshotClick: " + ex.Message);

			}

		}



		private void label2_Click(object sender, EventArgs e)

		{

			TrashClick();

		}



		/// <summary>
		/// Shows the given text in grey as a placeholder and resets the paging state in SearchPages
		/// and SearchRefIds to a single "0" entry.
		/// </summary>
		private void UpdateSearchBarText(string str)

		{

			try

			{

				SearchBar.m_RoundTextbox.ForeColor = Color.Gray;

				SearchBar.SearchText = str;

				SearchPages = new List<string>() { "0" };

				SearchRefIds = new List<string>() { "0" };

			}

			catch (Exception ex)

			{

				Write_Trace("UpdateSearchBarText: " + ex.Message);

			}

		}



		#endregion



		#region Main_UI_Methods



		/// <summary>
		/// Builds on the base creation parameters but replaces Style and ClassStyle with fixed
		/// values, so any style the base set is not kept.
		/// </summary>
		protected override CreateParams CreateParams

		{

			get

			{

				CreateParams cp = base.CreateParams;

				cp.Style = cp.Style & ~0x00C00000;

				cp.Style = 0x02020000;

				cp.ClassStyle = 0x0008;

				return cp;

			}

		}



		/// <summary>
		/// Re-places the patch label on each paint as a 5 pixel strip just under pnl_BlueStrip,
		/// inset 4 pixels on each side. For a strip 200 wide with Left 10, the label is 192 wide at
		/// x 14.
		/// </summary>
		private void lbl_TabControlPatch_Paint(object sender, PaintEventArgs e)

		{

			try

			{

				lbl_TabControlPatch.Size = new System.Drawing.Size(pnl_BlueStrip.Width - 8, 5);

				lbl_TabControlPatch.Location = new Point(pnl_BlueStrip.Left + 4, pnl_BlueStrip.Bottom);

			}

			catch (Exception ex)

			{

				Write_Trace("lbl_TabControlPatch_Paint: " + ex.Message);

			}

		}





		/// <summary>
		/// Pins controls to the bottom right by fixed offsets. With a 1000 by 600 tab control, the
		/// backup button sits at (620, 545), the restore button at (670, 553), and the tree and
		/// search list are 785 by 530. The checkbox is placed 20 pixels left of the restore button
		/// and centred on it vertically, plus 2.
		/// </summary>
		private void tab_MainTabCntrl_Resize(object sender, EventArgs e)

		{

			try

			{



				btnBackupNow_Mainfrm.Location = new Point(tab_MainTabCntrl.Width - 380, tab_MainTabCntrl.Height - 55);

				btnRestoreNow_MainUI_Rstfrm.Location = new Point(tab_MainTabCntrl.Width - 330, tab_MainTabCntrl.Height - 47);

				chkRestoreOrigLoc.Location = new Point(btnRestoreNow_MainUI_Rstfrm.Left - chkRestoreOrigLoc.Width - 20, btnRestoreNow_MainUI_Rstfrm.Top + ((btnRestoreNow_MainUI_Rstfrm.Height - chkRestoreOrigLoc.Height) / 2) + 2);

				pnl_OpMessage.Location = new Point(7, btnBackupNow_Mainfrm.Top + 5);

				lbl_NotSelected.Location = new Point(7, btnBackupNow_Mainfrm.Top + 5);

				TreeView_Remote.Width = tab_MainTabCntrl.Width - 215;

				TreeView_Remote.Height = tab_MainTabCntrl.Height - 70;



				listView_Search.Width = tab_MainTabCntrl.Width - 215;

				listView_Search.Height = tab_MainTabCntrl.Height - 70;



			}

			catch (Exception ex)

			{

				Write_Trace("tab_MainTabCntrl_Resize: " + ex.Message);

			}

		}





		/// <summary>
		/// An empty error string means success. The remote tree is flagged for refresh, and if the
		/// first root node has no children loaded, they are read now. Any exception, including one
		/// from a root with no children, is swallowed.
		/// </summary>
		private void BckupSuccessful(string strerr)

		{

			try

			{

				if (strerr == "")

				{

					m_bRefreshRemoteTree = true;



					if (TreeView_Remote.m_treeViewAdv.Root.Children[0].Children.Count == 0)

					{

						TreeView_Remote.m_treeViewAdv.ReadChilds(TreeView_Remote.m_treeViewAdv.Root.Children[0], false);

					}

				}

			}

			catch (Exception)

			{



			}

		}





		/// <summary>
		/// Runs the backward compatibility step on the app path; any failure is swallowed so the
		/// caller is not affected.
		/// </summary>
		private static void MachineBackupCompatibilityThread(Client.Utility.GlobalOperation GlobalOp, BackWardCompatibe objBackComp)

		{

			try

			{

				objBackComp.MachineBackupCompatibility(GlobalOp.sAppPath);

			}

			catch

			{ }

		}



		/// <summary>
		/// Every non-empty error is traced, but only two messages go further. "encryption
		/// verification failed" (exact lowercase match) shows a key verification message and opens
		/// the private key screen. "account has been cancelled" (case-insensitive) goes to
		/// UserStatusMessage.
		/// </summary>
		private void BackupRestoreUnsuccessful(string strerr)

		{

			try

			{

				Client.Utility.GlobalOperation GlobalOp;

				GlobalOp = new Client.Utility.GlobalOperation();



				IDComponent.Utility.Util objUtil;

				objUtil = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);



				Login objlogin;

				objlogin = new Login();

				string StatusString;

				StatusString = "";



				if (strerr != "")

				{

					Write_Trace(strerr);

					if (strerr.ToLowerInvariant() == "encryption verification failed")

					{

						UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), "", UserControls.MessageBoxFormButtons.OK);

						objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref StatusString);

						// A StatusKey of "1", empty or null opens the private key screen with true
						// as its third argument, and "0" opens it with false; any other value
						// opens no screen.
						if (StatusString == "1" || StatusString == "" || StatusString == null)

						{

							ShowPrivateKeyScreen(objlogin, GlobalOp.sUsername, GlobalOp.sPassword, true, true);

						}

						else if (StatusString == "0")

						{

							ShowPrivateKeyScreen(objlogin, GlobalOp.sUsername, GlobalOp.sPassword, false, true);

						}

					}

					else if (String.Compare(strerr, "account has been cancelled", true) == 0)

					{

						UserStatusMessage(strerr, GlobalOp.sUsername);

					}

				}

			}



			catch (Exception ex)

			{

				Write_Trace("BackupRestoreUnsuccessful: " + ex.Message);

			}

		}





		/// <summary>
		/// When BKPSUMMARYMSG is "0" or empty, the summary is shown. Any other value suppresses it
		/// this time and writes "0" back, so the next call shows it again.
		/// </summary>
		private void ShowBackupSummaryMessageBox(string strSessionFileName, bool IsBackup)

		{

			try

			{

				string strValue = "";

				Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();

				IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);

				IDComponent.Utility.TaskBarAnimator.TaskBarHelper.ShowStatus("0");

				objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BKPSUMMARYMSG", ref strValue);

				if (strValue.Trim() == "0" || strValue.Trim() == "")

				{

					if (File.Exists(strSessionFileName))

					{

						string strBackupSummary = IDComponent.Log.LogManager.Instance.GetLogSummarySection(strSessionFileName);



						// Square brackets are removed from the summary section read out of the
						// session log before it is examined.
						strBackupSummary = strBackupSummary.Replace("[", string.Empty).Replace("]", string.Empty);



						if (!string.IsNullOrEmpty(strBackupSummary))

						{

							if (IsBackup)
							{

								strBackupSummary = strBackupSummary.Trim('\r', '\n', '\0');



								// For backups, text from "note:" onward is cut off, so "Files: 5
								// Note: x" becomes "Files: 5 ". A note at index 0 is kept, because
								// the cut needs an index greater than 0.
								if (strBackupSummary.ToLowerInvariant().Contains("update retained") || strBackupSummary.ToLowerInvariant().Contains("note:"))
								{

									int noteIndex = strBackupSummary.ToLowerInvariant().IndexOf("note:");

									if (noteIndex > 0)
									{

										strBackupSummary = strBackupSummary.Remove(noteIndex);

									}

								}


								// A backup that considered zero files shows no summary; answering
								// Yes in the summary opens the log.
								if (!strBackupSummary.ToLowerInvariant().Contains("Files considered for backup: 0".ToLowerInvariant()))

								{

									if (DisplaySummary(LocalizeBackupSummary(strBackupSummary, IsBackup), IsBackup) == System.Windows.Forms.DialogResult.Yes)
									{
										ShowLog();
									}

								}
							}

							else
							{

								if (strBackupSummary.ToLowerInvariant().Contains("note:"))
								{

									int noteIndex = strBackupSummary.ToLowerInvariant().IndexOf("note:");
									if (noteIndex > 0)
									{

										strBackupSummary = strBackupSummary.Remove(noteIndex);
									}

								}

								// For restores, a newline is appended; when not restoring to the
								// original location, a localized hint about finding the files
								// follows it.
								strBackupSummary = strBackupSummary.Trim('\r', '\n', '\0') + Environment.NewLine;

								if (!chkRestoreOrigLoc.Checked)
								{

									strBackupSummary += Environment.NewLine + LocalizationUtility.GetLocalizedMessage("MSG_RESTORE_LOCATE");

								}

								if (!strBackupSummary.ToLowerInvariant().Contains("Files considered for restore : 0".ToLowerInvariant()))

								{

									// Yes opens the log; OK stores the destination textbox in
									// GlobalOp.sDestPath and opens that folder with Process.Start.
									DialogResult result = DisplaySummary(LocalizeBackupSummary(strBackupSummary, IsBackup), false);

									if (result == System.Windows.Forms.DialogResult.Yes)
									{
										ShowLog();
									}
									else if (result == System.Windows.Forms.DialogResult.OK)
									{
										GlobalOp.sDestPath = txtbox_RestoreDestination.Text;

										Process.Start(GlobalOp.sDestPath);
									}

								}

							}

						}





					}

				}

				else

				{

					objUtil.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BKPSUMMARYMSG", "0");



				}

			}



			catch (Exception ex)

			{

				Write_Trace("Error in ShowBackupSummaryMessageBox" + ex.Message);

			}

		}



		/// <summary>
		/// For each dictLogSummaryKeys entry, the value is formatted with "backup" or "restore" to
		/// get the English phrase found in the log. The key names the localized message, which is
		/// formatted with the localized operation word; a value "{0} done" for a restore would
		/// replace "restore done". An exception stops the loop, but the "Reason" replacement still
		/// runs.
		/// </summary>
		private string LocalizeBackupSummary(string strBackupSummary, bool IsBackup)

		{

			try

			{

				string strType = IsBackup ? "backup" : "restore";

				string strTypeLocalized = IsBackup ? LocalizationUtility.GetLocalizedMessage("MSG_BKP") : LocalizationUtility.GetLocalizedMessage("MSG_RESTORE");



				foreach (var item in dictLogSummaryKeys)
				{

					string strLocalizationKey = string.Format(item.Value, strType);

					string strTranslatedValue = string.Format(LocalizationUtility.GetLocalizedMessage(item.Key.Trim()), strTypeLocalized);



					if (strBackupSummary.Contains(strLocalizationKey))
					{

						strBackupSummary = strBackupSummary.Replace(strLocalizationKey, strTranslatedValue);

					}

				}

			}

			catch { }



			strBackupSummary = strBackupSummary.Replace("Reason", LocalizationUtility.GetLocalizedMessage("MSG_REASON"));



			return strBackupSummary;

		}





		/// <summary>
		/// Mobile-only accounts get an upgrade prompt and never start a backup, and a backup is
		/// refused while reindexing is incomplete. The path stays empty unless _NoMirrorPath is
		/// set, in which case backupLocation is used. The running flags are set on the form and in
		/// CurrentBackupInformation, and the portable drive combo is disabled, before cont_Backup
		/// is called.
		/// </summary>
		public void pictBackup_Now()

		{

			string Path = string.Empty;



			try

			{

				Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();



				IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(GlobalOp.sAppPath, GlobalOp.sEXEPath, IDComponent.Utility.Util.StripSpecialChars(GlobalOp.sprofilename));



				if (objUtil.CheckforMobileOnlyAcc(GlobalOp.sUsername))

				{

					DialogResult upgradeResult = UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ACCT_MOBILE_ONLY"), "", UserControls.MessageBoxFormButtons.YesNo);



					if (upgradeResult == System.Windows.Forms.DialogResult.Yes)

					{

						UpgradeAccount();

					}

					return;

				}



				if (m_OperComplete.IsReindexingComplete)

				{

					if (_NoMirrorPath)

					{

						Path = backupLocation;

					}



					UElmeRa objUElmeRa = new UElmeRa((Int64)(this.Handle), Path);



					bBackupIsRunning = true;



					CurrentBackupInformation.Instance.BackupsetType = BackupSetType.OnlineBackup;

					CurrentBackupInformation.Instance.UserName = GlobalOp.sUsername;

					CurrentBackupInformation.Instance.IsOnlineBackupIsRunning = bBackupIsRunning;

					cmbbox_PortableDrive.Enabled = false;



					objUElmeRa.ViewLog += new UElmeRa.ShowLogHandler(m_Backup_ViewLog);

					StopBackupTransfer(false);

					BACKUP_DUMMY_PROGRESS = 0;



					// Clearing the active control drops focus from any control before the backup
					// begins.
					this.ActiveControl = null;



					objUElmeRa.cont_Backup();

				}

				else

				{

					UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REINDEXINGUNDERWAY"), "", UserControls.MessageBoxFormButtons.OK);

				}

			}

			catch (Exception ex)

			{

				Write_Trace("btnBackupNow_Click:  " + ex.Message);

			}

		}

		#endregion

	}

}
