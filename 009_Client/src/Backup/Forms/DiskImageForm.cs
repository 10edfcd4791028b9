/*
 * Hosts a disk image control under a header with help and close icons, in a borderless form that
 * can be dragged by its body. Closing, by icon or Alt+F4, raises HideShowPanels, then resets the
 * control and clears its Launched flag, so the next Load launches it again with the current
 * bIsBackupRunning value. The control's scheduler request is relayed through this form's own
 * LaunchSchedulerScreen event, after the same reset. Most handlers swallow exceptions, so a
 * failing step leaves the UI as it is.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using IDComponent.AppResource;
using IDComponent.Utility;
using UserControls;
using Backup.Controls;
using AdvanceBackup;

namespace Backup.Forms
{
    public partial class DiskImageForm : RoundEdgedForm
    {
        private string strCurLanguageCode = string.Empty;
        /// <summary>
        /// Writes trace output; it stays null if its constructor throws, so later tracing checks
        /// for null.
        /// </summary>
        private Util objUtil;
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        /// <summary>
        /// Backing value handed to the control's Launch on Load, so it must be set before the form
        /// first loads.
        /// </summary>
        private bool bisbackuprunning;

        [DllImportAttribute("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();
        [DllImportAttribute("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        public delegate void LaunchScheduleHandler(ScheduleEventArgs e);

        /// <summary>
        /// The control subscribes to messages only after InitializeComponent has created it.
        /// </summary>
        public DiskImageForm()
        {
            try
            {
                this.objUtil = new Util(Util.GetLocalPath(), Application.StartupPath);
                InitializeComponent();
                this.BackColor = AppColors.APP_BACKGRND;
                diskImageControl1.SubscribeToMessages();
            }
            catch (Exception ex)
            {
                // A failure before objUtil exists, such as in the Util constructor itself, is not
                // traced.
                if (this.objUtil != null)
                    this.objUtil.Write_Trace("Exception in DiskImageForm " + ex.ToString());
            }
        }
        
        /// <summary>
        /// Gives callers the embedded control itself, letting them set its state before Load.
        /// </summary>
        public DiskImageControl DiskImageControl
        {
            get
            {
                return this.diskImageControl1;
            }
            
        }

        public bool bIsBackupRunning
        {
            get
            {
                return bisbackuprunning;
            }
            set
            {
                bisbackuprunning = value;
            }
        }


        /// <summary>
        /// Raised only after the control asks for the scheduler screen; HideShowPanels is raised on
        /// every close.
        /// </summary>
        public event LaunchScheduleHandler LaunchSchedulerScreen;
        public event EventHandler HideShowPanels;

        /// <summary>
        /// Also called with null arguments from the Alt+F4 handler, so it must not use sender or e.
        /// </summary>
        private void pic_Close_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.HideShowPanels != null)
                    this.HideShowPanels(this, e);
                // While the control shows its dummy progress, the form stays visible but is still
                // reset below.
                if (!this.diskImageControl1.bShowDummyProgress)
                    this.Hide();
                this.diskImageControl1.Reset();
                // Clearing Launched makes DiskImageForm_Load call Launch again when the form is
                // next shown.
                this.diskImageControl1.Launched = false;
                this.diskImageControl1.FormClosed();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The first true tab flag wins, checked as backup, restore, restore-HDD, then a general
        /// page; each resource is a format string that gets the language code, and an empty one
        /// opens nothing.
        /// </summary>
        private void pictHelp_Click(object sender, EventArgs e)
        {
            try
            {
                if (diskImageControl1.BackupTab)
                {
                    if (!string.IsNullOrEmpty(ResourceDictionary.Resources.GetResource("HelpDiskImageBkp")))
                    {
                        Process.Start(string.Format(ResourceDictionary.Resources.GetResource("HelpDiskImageBkp"), strCurLanguageCode));
                    }
                }
                else if (diskImageControl1.RestoreTab)
                {
                    if (!string.IsNullOrEmpty(ResourceDictionary.Resources.GetResource("HelpDiskImageRst")))
                    {
                        Process.Start(string.Format(ResourceDictionary.Resources.GetResource("HelpDiskImageRst"), strCurLanguageCode));
                    }
                }
                else if (diskImageControl1.RestoreHDDTab)
                {
                    // This checks the restore-HDD key, which is what gets formatted
                    // and opened.
                    if (!string.IsNullOrEmpty(ResourceDictionary.Resources.GetResource("HelpDiskImageRstHdd")))
                    {
                        Process.Start(string.Format(ResourceDictionary.Resources.GetResource("HelpDiskImageRstHdd"), strCurLanguageCode));
                    }
                }
                else
                {
                    if (!string.IsNullOrEmpty(ResourceDictionary.Resources.GetResource("HelpDiskImage")))
                    {
                        Process.Start(string.Format(ResourceDictionary.Resources.GetResource("HelpDiskImage"), strCurLanguageCode));
                    }
                }
            }
            catch
            {

            }
        }

        private void DiskImageForm_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                // Starts a native title-bar drag: with capture released, sending WM_NCLBUTTONDOWN
                // with HT_CAPTION makes the press on the client area act like a caption press, so
                // the borderless form can be moved.
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Launch runs only when the control is not already launched, which pic_Close_Click and the
        /// scheduler relay undo.
        /// </summary>
        private void DiskImageForm_Load(object sender, EventArgs e)
        {
            if (this.diskImageControl1.Launched == false)
            {
                this.diskImageControl1.Launch(bIsBackupRunning);
            }
            // Subscribed after Launch, so a scheduler request raised during Launch is not relayed.
            diskImageControl1.LaunchSchedulerScreen += new AdvancedBackup.LaunchScheduleHandler(DiskImageControl1_LaunchSchedulerScreen);
            SetForegroundWindow(this.Handle);
        }

        /// <summary>
        /// With no subscriber the control keeps its state; otherwise it is reset and unlaunched
        /// before the event is passed on.
        /// </summary>
        private void DiskImageControl1_LaunchSchedulerScreen(ScheduleEventArgs e)
        {
            try
            {
                if (this.LaunchSchedulerScreen != null)
                {
                    this.diskImageControl1.Reset();
                    this.diskImageControl1.Launched = false;
                    this.LaunchSchedulerScreen(e);
                }
            }
            catch
            {
            }
        }

        private void DiskImageForm_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.F4 && e.Alt)
                {
                    // Suppressing the keystroke keeps the default Alt+F4 close from running, so
                    // the form goes through the same hide-and-reset path as the close icon.
                    e.SuppressKeyPress = true;
                    pic_Close_Click(null, null);
                }
            }
            catch
            {
            }
        }
    }
}
