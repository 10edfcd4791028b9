/*
 * Shows and saves a dialog for upload bandwidth shares, which are kept as keys in a profile file
 * under the application folder. The constructor resolves the folder, file and section names,
 * subscribes to TCP client messages and fills the controls through LoadBandwidthSettings. The
 * Auto-Pause checkbox decides which keys are shown: with it on, an in-use share and an idle share
 * come from the AUTOPAUSE section; with it off, one share comes from the main section. Saving
 * writes only the keys of the chosen mode, sends a settings command over TCP, asks the main window
 * for its popup and closes. A lock flag, read from the remote-manage lock string, blocks saving
 * and puts a lock icon on the Save button.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Drawing;
using IDComponent.Utility;
using UserControls;
using UserControls.Utility;
using Client.Forms;
using IDComponent.TCP;

#endregion

namespace Backup.Forms
{
	public class BandwidthSettingsForm : UserControls.RoundEdgedForm
	{
		#region Private Members

        /// <summary>
        /// Win32 mouse-down-on-caption message and caption hit-test code;
        /// BandwidthSettingsForm_MouseDown sends them so Windows starts a window move.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HT_CAPTION = 0x2;
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern bool ReleaseCapture();

		/// <summary>
		/// Source of the application, log and executable paths used to build every profile path
		/// below.
		/// </summary>
		Client.Utility.GlobalOperation GlobalOp;
        /// <summary>
        /// Does all profile reads and writes and the trace logging in the handlers.
        /// </summary>
        IDComponent.Utility.Util objUtil;
		/// <summary>
		/// Resource-provided names: IBCOMMON is joined to sAppPath as a subfolder, IBWINIDRIVEINI
		/// is the file name and ELMERAIDRIVE is the section holding the non-auto-pause keys.
		/// </summary>
		private string IBCOMMON;
        private string IBWINIDRIVEINI;
        private string ELMERAIDRIVE;
		#endregion

		#region Constructor

		public BandwidthSettingsForm()
		{
			// Must run first, because every step after it touches the controls it creates.
			InitializeComponent();
			GlobalOp = new Client.Utility.GlobalOperation();
            objUtil = new IDComponent.Utility.Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);

            // These three names have to be set before LoadBandwidthSettings, which builds every
            // path and section from them.
            this.IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            this.IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            this.ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            // The singleton event holds a delegate to this form until Dispose removes it.
            TCPClientWrapper.Instance.MessageReceived += new MessageReceivedEventHandler(Instance_MessageReceived);
            LocalizationUtility.RenderControls(this);
			LoadBandwidthSettings();
		} 
		#endregion

        #region Events

        private void Instance_MessageReceived(object sender, TCPMessage message)
        {
            // Only settings or lock commands trigger a reload; every other message type is
            // ignored.
            if (message is RemoteManageSettingsCommand || message is RemoteManageLockCommand)
            {
                // Messages can arrive off the UI thread, so the reload is marshalled with Invoke
                // before it touches any control.
                if (this.Sliderpause.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        LoadBandwidthSettings();
                    }));
                }
                else
                {
                    LoadBandwidthSettings();
                }

            }
        }
        #endregion

		/// <summary>
		/// Fills both sliders and labels from the profile and then refreshes the lock state. For
		/// example, with AUTOPAUSECHECK "1" and both AUTOPAUSE keys empty, the bandwidth slider
		/// shows 25% and the pause slider 100%.
		/// </summary>
		void LoadBandwidthSettings()
		{
			string sBandWidthCheckValue = string.Empty;
			string sBandWidthValue = string.Empty;

            objUtil.ReadUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, this.ELMERAIDRIVE, "AUTOPAUSECHECK", ref sBandWidthCheckValue);

            // Only the exact string "1" turns auto-pause on; an empty or any other value leaves it
            // off.
            bool IsChecked = sBandWidthCheckValue == "1" ? true : false;
			// Setting Checked raises CheckedChanged when the value actually changes, so
			// chkbandwidth_CheckedChanged may load the same keys before the branch below sets them
			// again.
			chkbandwidth.Checked = IsChecked;
			Sliderpause.Visible = IsChecked;
			lblPause.Visible = IsChecked;
			lblBW2.Visible = IsChecked;

			if (IsChecked)
			{
				sBandWidthValue = string.Empty;                
                // With auto-pause on, both shares are read from the AUTOPAUSE section. With it
                // off, the single share is read from the ELMERAIDRIVE section. The two BANDWIDTH
                // keys are separate values.
                objUtil.ReadUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTH", ref sBandWidthValue);
				if (sBandWidthValue == "")
				{
					sBandWidthValue = "25";
				}

				// The stored text must parse as an unsigned 16-bit number inside the slider range
				// of 1 to 100, or the conversion or the Value setter throws.
				sliderBandwidth.Value = Convert.ToUInt16(sBandWidthValue);
				
				sBandWidthValue = string.Empty;
                objUtil.ReadUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTHPAUSE", ref sBandWidthValue);
				if (sBandWidthValue == "")
				{
					sBandWidthValue = "100";
				}

				Sliderpause.Value = Convert.ToUInt16(sBandWidthValue);
			}
			else
			{
				lblBW1.Text =  LocalizationUtility.GetLocalizedMessage("THROTTLEVALUE");

				sBandWidthValue = string.Empty;
                objUtil.ReadUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, this.ELMERAIDRIVE, "BANDWIDTH", ref sBandWidthValue);
				if (sBandWidthValue == "")
				{
					sBandWidthValue = "100";
				}
					
				this.sliderBandwidth.Value = Convert.ToUInt16(sBandWidthValue);
			}

            // Both labels are rebuilt, including the pause label that stays hidden while
            // auto-pause is off.
            this.lablBandWidth.Text = this.sliderBandwidth.Value + "%";
            this.lblPause.Text = this.Sliderpause.Value + "%";
            // Runs last so the Save button's lock icon matches the lock string at the moment of
            // loading.
            UpdateBandWidthLockSettings();
		}

		#region Events

		private void pnlBWThrottle_Paint(object sender, PaintEventArgs e)
		{ 
			// Paints a gray rounded rectangle and then a light one 1 pixel narrower and shorter on
			// top, so gray shows only along the right and bottom edges.
			e.Graphics.FillRoundedRectangle(new SolidBrush(Color.Gray), this.pnlBWThrottle.Bounds, new Point(0, 0),new CornerRadius { All = 8 });

			Rectangle rectParent = this.pnlBWThrottle.Bounds;
			rectParent.Height -= 1;
			rectParent.Width -= 1;

			e.Graphics.FillRoundedRectangle(new SolidBrush(Color.FromArgb(241, 248, 254)), rectParent,new Point(0, 0), new CornerRadius { All = 8 });
		}

		private void btnSaveChanges_Click(object sender, EventArgs e)
		{
            // When locked, nothing is written and the form stays open; the click only attaches the
            // lock help text as the button's tooltip.
            if (IsAutoPauseCheckLocked)
            {
                string toolTipMessage = IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_LOCKICON_HELP");
                if (!string.IsNullOrEmpty(toolTipMessage))
                {
                    toolTip1.SetToolTip(this.CSTBTNSAVECHANGES, toolTipMessage);
                }
                return;
            }
			string sUserName = string.Empty;
            // The user name is read back from the profile only to be sent in the command further
            // down.
            objUtil.ReadUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, this.ELMERAIDRIVE, "UserName", ref sUserName);
            // The mode flag is always written, but only the chosen mode's keys follow, so the
            // stored values of the other mode are left as they were.
            objUtil.WriteUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, this.ELMERAIDRIVE, "AUTOPAUSECHECK", (chkbandwidth.Checked == true) ? "1" : "0");
            if (chkbandwidth.Checked)
            {
                objUtil.WriteUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTH", string.Format("{0}", this.sliderBandwidth.Value));
                objUtil.WriteUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTHPAUSE", string.Format("{0}", this.Sliderpause.Value));
            }
            else
            {
                objUtil.WriteUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, this.ELMERAIDRIVE, "BANDWIDTH", string.Format("{0}", this.sliderBandwidth.Value));
            }

            // Sent after the profile writes, with the profile user name and the current profile
            // name.
            TCPClientWrapper.Instance.SendMessage(new RemoteManageSettingsCommand(sUserName, Util.GetCurrentProfilename(), string.Empty, string.Empty, string.Empty, false));

            ((Main_UI)Application.OpenForms["Main_UI"]).DisplaySaveChangesPopup(true);
    
			// This close runs only on the unlocked path; the main window must be open under the
			// name Main_UI for the cast above to succeed.
			this.Close();
		}		

		/// <summary>
		/// Shows or hides the idle row and reloads the sliders from the section of the new mode.
		/// Any exception, such as a non-numeric stored value, is traced and swallowed, which can
		/// leave the sliders only partly updated.
		/// </summary>
		private void chkbandwidth_CheckedChanged(object sender, EventArgs e)
		{
            string sBandWidthValue = string.Empty;
			try
			{
				Sliderpause.Visible = chkbandwidth.Checked;
				lblPause.Visible = chkbandwidth.Checked; 
				lblBW2.Visible = chkbandwidth.Checked;
				if (chkbandwidth.Checked)
				{
					lblBW1.Text = LocalizationUtility.GetLocalizedMessage("PC_IN_USE");
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTH", ref sBandWidthValue);
					if (sBandWidthValue != "")
					{
                        sliderBandwidth.Value = Convert.ToUInt16(sBandWidthValue);
					}
					else
						sliderBandwidth.Value = 25;

					sBandWidthValue = string.Empty;
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTHPAUSE", ref sBandWidthValue);
					if (sBandWidthValue == "")
					{
						Sliderpause.Value = 100;
					}
					else
					{
                        Sliderpause.Value = Convert.ToUInt16(sBandWidthValue);
					}
				}
				else
				{
					lblBW1.Text = LocalizationUtility.GetLocalizedMessage("THROTTLEVALUE");

					sBandWidthValue = string.Empty;
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, this.ELMERAIDRIVE, "BANDWIDTH", ref sBandWidthValue);
					if (sBandWidthValue != "")
					{
                        sliderBandwidth.Value = Convert.ToUInt16(sBandWidthValue);
					}
					else
					{
						// When the ELMERAIDRIVE bandwidth key is empty, both sliders fall back to
						// 100%. The read that follows still replaces the idle value if
						// BANDWIDTHPAUSE is stored.
						sliderBandwidth.Value = 100;
						Sliderpause.Value = 100;
					}

					sBandWidthValue = string.Empty;
                    // The pause slider is hidden in this mode but still takes the stored idle
                    // share; sliderBandwidth_Scroll replaces it as soon as the user drags.
                    objUtil.ReadUserProfile(GlobalOp.sAppPath + this.IBCOMMON + "\\", this.IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTHPAUSE", ref sBandWidthValue);
					if (sBandWidthValue == "")
					{
						Sliderpause.Value = 100;
					}
					else
					{
                        Sliderpause.Value = Convert.ToUInt16(sBandWidthValue);
					}
				}
                lablBandWidth.Text = this.sliderBandwidth.Value + "%";
                lblPause.Text = this.Sliderpause.Value + "%";
			}
			catch (Exception ex)
			{				 
				objUtil.Write_Trace("Error in Settings.chkbandwidth_CheckedChanged: " + ex.Message);
			}
		}

		private void Sliderpause_Scroll(object sender, EventArgs e)
		{
			try
			{
                // Changes only the label; the value reaches the profile only through Save Changes.
                lblPause.Text = string.Format("{0}", this.Sliderpause.Value)+ "%";
			}
			catch(Exception ex)
            {				 
                objUtil.Write_Trace("Error in Settings.Sliderpause_Scroll: " + ex.Message);
			}
		}

		private void pictBW_Click(object sender, EventArgs e)
		{
			// Attaches the auto-pause help text to pictAutoPause; pictAutoPause_Click below
			// attaches the same text to the same control.
			toolTip1.SetToolTip(this.pictAutoPause, UserControls.TextMessages.ToolTipMessage("Preferences.chkbandwidth"));
		}

		private void pictAutoPause_Click(object sender, EventArgs e)
		{
			toolTip1.SetToolTip(this.pictAutoPause, UserControls.TextMessages.ToolTipMessage("Preferences.chkbandwidth"));
		}

		private void pictWinClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}

        private void sliderBandwidth_Scroll(object sender, EventArgs e)
        {
            try
            {
                this.lablBandWidth.Text = string.Format("{0}", this.sliderBandwidth.Value) + "%";
                // With auto-pause off, the hidden pause slider follows the bandwidth slider;
                // dragging to 40 sets both to 40 and lblPause to "40%".
                if (!this.chkbandwidth.Checked)
                {
                    this.Sliderpause.Value = this.sliderBandwidth.Value;
                    this.lblPause.Text = string.Format("{0}", this.Sliderpause.Value) + "%";
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Settings.sliderBandwidth_Scroll: " + ex.Message);
            }
        }

		private void BandwidthSettingsForm_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				// Releasing capture first lets the caption message start a system move, so the
				// form can be dragged by any empty area; failures are ignored.
				ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
			}
			catch
			{
			}
		}

   		#endregion
        
        /// <summary>
        /// Set only by UpdateBandWidthLockSettings; it gates btnSaveChanges_Click and the hover
        /// tooltip, and it is false until a lock string is read.
        /// </summary>
        public bool IsAutoPauseCheckLocked { get; set; }
        private void BandwidthSettingsForm_Load(object sender, EventArgs e)
        {
            // Runs the lock check again when the form is first shown, after the one done in the
            // constructor.
            UpdateBandWidthLockSettings();
        }
        /// <summary>
        /// Reads the lock string for the user of a fresh GlobalOperation and treats the character
        /// at index 6 being '1' as locked. A string that is empty or shorter than 22 characters
        /// leaves the flag at its previous value instead of clearing it. The lock icon is then
        /// shown or hidden to match, and Invalidate repaints the button.
        /// </summary>
        public void UpdateBandWidthLockSettings()
        {
            string sHexSettings = string.Empty;
            var glOp = new Client.Utility.GlobalOperation();
            sHexSettings = objUtil.GetRemoteManageLockSettings(glOp.sUsername);
            if (!string.IsNullOrEmpty(sHexSettings) && sHexSettings.Length >= 22)
            {
                this.IsAutoPauseCheckLocked = sHexSettings[6] == '1' ? true : false;
            }
            this.CSTBTNSAVECHANGES.ImageStyle.ShowImage = this.IsAutoPauseCheckLocked;
            this.CSTBTNSAVECHANGES.Invalidate();
        }

        private void CSTBTNSAVECHANGES_MouseLeave(object sender, EventArgs e)
        {
            // Clears every tooltip held by toolTip1, including any text the picture-box clicks
            // attached.
            toolTip1.RemoveAll();
        }

        private void CSTBTNSAVECHANGES_MouseHover(object sender, EventArgs e)
        {
            // The lock help text is shown only while locked; an unlocked button gets no tooltip
            // from hovering.
            if (IsAutoPauseCheckLocked)
            {
                string toolTipMessage = IDComponent.AppResource.ToolTips.GetLocalizationString("MSG_LOCKICON_HELP");
                if (!string.IsNullOrEmpty(toolTipMessage))
                {
                    toolTip1.SetToolTip(this.CSTBTNSAVECHANGES, toolTipMessage);
                }
            }
        }

        #region Private Controls

        /// <summary>
        /// Owns toolTip1 and is disposed together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel pnlBWThrottle;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel5;
		private System.Windows.Forms.Label lblBW2;
		/// <summary>
		/// The idle share, limited by the designer to 1 to 100 and visible only while auto-pause is
		/// on.
		/// </summary>
		private System.Windows.Forms.TrackBar Sliderpause;
		private System.Windows.Forms.Label lblPause;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
		private System.Windows.Forms.Label lblBW1;
		/// <summary>
		/// The in-use share, or the only share when auto-pause is off, with the same 1 to 100
		/// range.
		/// </summary>
		private System.Windows.Forms.TrackBar sliderBandwidth;
		private System.Windows.Forms.Label lablBandWidth;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel7;
		private System.Windows.Forms.Label lblBWThrottle;
		private System.Windows.Forms.PictureBox pictBW;
		private System.Windows.Forms.CheckBox chkbandwidth;
		private System.Windows.Forms.PictureBox pictAutoPause;
        private UserControls.CustomButton CSTBTNSAVECHANGES;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.PictureBox pictWinClose;
		private System.Windows.Forms.Label CSTBTNBANDWIDTHTHROTTLE;
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.pnlBWThrottle = new System.Windows.Forms.Panel();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblBW2 = new System.Windows.Forms.Label();
            this.Sliderpause = new System.Windows.Forms.TrackBar();
            this.lblPause = new System.Windows.Forms.Label();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblBW1 = new System.Windows.Forms.Label();
            this.sliderBandwidth = new System.Windows.Forms.TrackBar();
            this.lablBandWidth = new System.Windows.Forms.Label();
            this.flowLayoutPanel7 = new System.Windows.Forms.FlowLayoutPanel();
            this.lblBWThrottle = new System.Windows.Forms.Label();
            this.pictBW = new System.Windows.Forms.PictureBox();
            this.chkbandwidth = new System.Windows.Forms.CheckBox();
            this.pictAutoPause = new System.Windows.Forms.PictureBox();
            this.CSTBTNSAVECHANGES = new UserControls.CustomButton();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pictWinClose = new System.Windows.Forms.PictureBox();
            this.CSTBTNBANDWIDTHTHROTTLE = new System.Windows.Forms.Label();
            this.pnlBWThrottle.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Sliderpause)).BeginInit();
            this.flowLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sliderBandwidth)).BeginInit();
            this.flowLayoutPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBW)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictAutoPause)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictWinClose)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlBWThrottle
            // 
            this.pnlBWThrottle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBWThrottle.BackColor = System.Drawing.Color.Transparent;
            this.pnlBWThrottle.Controls.Add(this.flowLayoutPanel5);
            this.pnlBWThrottle.Controls.Add(this.flowLayoutPanel4);
            this.pnlBWThrottle.Controls.Add(this.flowLayoutPanel7);
            this.pnlBWThrottle.Location = new System.Drawing.Point(12, 63);
            this.pnlBWThrottle.Margin = new System.Windows.Forms.Padding(3, 3, 3, 5);
            this.pnlBWThrottle.Name = "pnlBWThrottle";
            this.pnlBWThrottle.Size = new System.Drawing.Size(469, 153);
            this.pnlBWThrottle.TabIndex = 10;
            this.pnlBWThrottle.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlBWThrottle_Paint);
            // 
            // flowLayoutPanel5
            // 
            this.flowLayoutPanel5.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel5.Controls.Add(this.lblBW2);
            this.flowLayoutPanel5.Controls.Add(this.Sliderpause);
            this.flowLayoutPanel5.Controls.Add(this.lblPause);
            this.flowLayoutPanel5.Location = new System.Drawing.Point(6, 99);
            this.flowLayoutPanel5.Name = "flowLayoutPanel5";
            this.flowLayoutPanel5.Size = new System.Drawing.Size(460, 36);
            this.flowLayoutPanel5.TabIndex = 57;
            // 
            // lblBW2
            // 
            this.lblBW2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBW2.AutoSize = true;
            this.lblBW2.BackColor = System.Drawing.Color.Transparent;
            this.lblBW2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBW2.Location = new System.Drawing.Point(3, 5);
            this.lblBW2.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblBW2.Name = "lblBW2";
            this.lblBW2.Size = new System.Drawing.Size(81, 28);
            this.lblBW2.TabIndex = 40;
            this.lblBW2.Text = "PC not in use";
            this.lblBW2.Visible = false;
            // 
            // Sliderpause
            // 
            this.Sliderpause.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Sliderpause.AutoSize = false;
            this.Sliderpause.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(248)))), ((int)(((byte)(254)))));
            this.Sliderpause.Location = new System.Drawing.Point(90, 3);
            this.Sliderpause.Maximum = 100;
            this.Sliderpause.Minimum = 1;
            this.Sliderpause.MinimumSize = new System.Drawing.Size(0, 27);
            this.Sliderpause.Name = "Sliderpause";
            this.Sliderpause.Size = new System.Drawing.Size(278, 27);
            this.Sliderpause.TabIndex = 11;
            this.Sliderpause.TickStyle = System.Windows.Forms.TickStyle.None;
            this.Sliderpause.Value = 100;
            this.Sliderpause.Visible = false;
            this.Sliderpause.Scroll += new System.EventHandler(this.Sliderpause_Scroll);
            // 
            // lblPause
            // 
            this.lblPause.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPause.AutoSize = true;
            this.lblPause.BackColor = System.Drawing.Color.Transparent;
            this.lblPause.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblPause.Location = new System.Drawing.Point(374, 7);
            this.lblPause.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lblPause.Name = "lblPause";
            this.lblPause.Size = new System.Drawing.Size(39, 26);
            this.lblPause.TabIndex = 42;
            this.lblPause.Text = "100%";
            this.lblPause.Visible = false;
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel4.Controls.Add(this.lblBW1);
            this.flowLayoutPanel4.Controls.Add(this.sliderBandwidth);
            this.flowLayoutPanel4.Controls.Add(this.lablBandWidth);
            this.flowLayoutPanel4.Location = new System.Drawing.Point(6, 55);
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.flowLayoutPanel4.Size = new System.Drawing.Size(460, 34);
            this.flowLayoutPanel4.TabIndex = 56;
            // 
            // lblBW1
            // 
            this.lblBW1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBW1.AutoSize = true;
            this.lblBW1.BackColor = System.Drawing.Color.Transparent;
            this.lblBW1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBW1.Location = new System.Drawing.Point(3, 5);
            this.lblBW1.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblBW1.Name = "lblBW1";
            this.lblBW1.Size = new System.Drawing.Size(61, 28);
            this.lblBW1.TabIndex = 39;
            this.lblBW1.Text = "PC in use";
            // 
            // sliderBandwidth
            // 
            this.sliderBandwidth.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sliderBandwidth.AutoSize = false;
            this.sliderBandwidth.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(241)))), ((int)(((byte)(248)))), ((int)(((byte)(254)))));
            this.sliderBandwidth.Location = new System.Drawing.Point(70, 3);
            this.sliderBandwidth.Maximum = 100;
            this.sliderBandwidth.Minimum = 1;
            this.sliderBandwidth.MinimumSize = new System.Drawing.Size(0, 27);
            this.sliderBandwidth.Name = "sliderBandwidth";
            this.sliderBandwidth.Size = new System.Drawing.Size(278, 27);
            this.sliderBandwidth.TabIndex = 10;
            this.sliderBandwidth.TickStyle = System.Windows.Forms.TickStyle.None;
            this.sliderBandwidth.Value = 100;
            this.sliderBandwidth.Scroll += new System.EventHandler(this.sliderBandwidth_Scroll);
            // 
            // lablBandWidth
            // 
            this.lablBandWidth.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lablBandWidth.AutoSize = true;
            this.lablBandWidth.BackColor = System.Drawing.Color.Transparent;
            this.lablBandWidth.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lablBandWidth.Location = new System.Drawing.Point(354, 7);
            this.lablBandWidth.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lablBandWidth.Name = "lablBandWidth";
            this.lablBandWidth.Size = new System.Drawing.Size(39, 26);
            this.lablBandWidth.TabIndex = 41;
            this.lablBandWidth.Text = "100%";
            // 
            // flowLayoutPanel7
            // 
            this.flowLayoutPanel7.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel7.Controls.Add(this.lblBWThrottle);
            this.flowLayoutPanel7.Controls.Add(this.pictBW);
            this.flowLayoutPanel7.Controls.Add(this.chkbandwidth);
            this.flowLayoutPanel7.Controls.Add(this.pictAutoPause);
            this.flowLayoutPanel7.Location = new System.Drawing.Point(8, 13);
            this.flowLayoutPanel7.Name = "flowLayoutPanel7";
            this.flowLayoutPanel7.Size = new System.Drawing.Size(458, 29);
            this.flowLayoutPanel7.TabIndex = 55;
            // 
            // lblBWThrottle
            // 
            this.lblBWThrottle.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBWThrottle.AutoSize = true;
            this.lblBWThrottle.BackColor = System.Drawing.Color.Transparent;
            this.lblBWThrottle.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBWThrottle.Location = new System.Drawing.Point(3, 5);
            this.lblBWThrottle.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.lblBWThrottle.Name = "lblBWThrottle";
            this.lblBWThrottle.Size = new System.Drawing.Size(125, 20);
            this.lblBWThrottle.TabIndex = 45;
            this.lblBWThrottle.Text = "Bandwidth throttle";
            // 
            // pictBW
            // 
            this.pictBW.BackColor = System.Drawing.Color.Transparent;
            this.pictBW.Location = new System.Drawing.Point(134, 7);
            this.pictBW.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.pictBW.Name = "pictBW";
            this.pictBW.Size = new System.Drawing.Size(13, 13);
            this.pictBW.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBW.TabIndex = 48;
            this.pictBW.TabStop = false;
            this.pictBW.Click += new System.EventHandler(this.pictBW_Click);
            // 
            // chkbandwidth
            // 
            this.chkbandwidth.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkbandwidth.AutoSize = true;
            this.chkbandwidth.BackColor = System.Drawing.Color.Transparent;
            this.chkbandwidth.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.chkbandwidth.Location = new System.Drawing.Point(200, 3);
            this.chkbandwidth.Margin = new System.Windows.Forms.Padding(50, 3, 3, 3);
            this.chkbandwidth.Name = "chkbandwidth";
            this.chkbandwidth.Size = new System.Drawing.Size(90, 19);
            this.chkbandwidth.TabIndex = 9;
            this.chkbandwidth.Text = "Auto-Pause";
            this.chkbandwidth.UseVisualStyleBackColor = false;
            this.chkbandwidth.CheckedChanged += new System.EventHandler(this.chkbandwidth_CheckedChanged);
            // 
            // pictAutoPause
            // 
            this.pictAutoPause.BackColor = System.Drawing.Color.Transparent;
            this.pictAutoPause.Location = new System.Drawing.Point(296, 5);
            this.pictAutoPause.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.pictAutoPause.Name = "pictAutoPause";
            this.pictAutoPause.Size = new System.Drawing.Size(13, 13);
            this.pictAutoPause.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictAutoPause.TabIndex = 46;
            this.pictAutoPause.TabStop = false;
            this.pictAutoPause.Click += new System.EventHandler(this.pictAutoPause_Click);
            // 
            // CSTBTNSAVECHANGES
            // 
            this.CSTBTNSAVECHANGES.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.CSTBTNSAVECHANGES.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CSTBTNSAVECHANGES.BackColor = System.Drawing.Color.Transparent;
            this.CSTBTNSAVECHANGES.BorderThicknes = 0;
            this.CSTBTNSAVECHANGES.CornerRadius.All = 2;
            this.CSTBTNSAVECHANGES.CornerRadius.BottomLeft = 2;
            this.CSTBTNSAVECHANGES.CornerRadius.BottomRight = 2;
            this.CSTBTNSAVECHANGES.CornerRadius.TopLeft = 2;
            this.CSTBTNSAVECHANGES.CornerRadius.TopRight = 2;
            this.CSTBTNSAVECHANGES.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CSTBTNSAVECHANGES.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.CSTBTNSAVECHANGES.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(62)))), ((int)(((byte)(143)))));
            this.CSTBTNSAVECHANGES.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.CSTBTNSAVECHANGES.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.CSTBTNSAVECHANGES.CustomStyle.EndPoint1 = 0;
            this.CSTBTNSAVECHANGES.CustomStyle.EndPoint2 = 0;
            this.CSTBTNSAVECHANGES.CustomStyle.HasMultiColor = false;
            this.CSTBTNSAVECHANGES.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.CSTBTNSAVECHANGES.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.CSTBTNSAVECHANGES.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.CSTBTNSAVECHANGES.FlatAppearance.BorderSize = 0;
            this.CSTBTNSAVECHANGES.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.CSTBTNSAVECHANGES.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.CSTBTNSAVECHANGES.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CSTBTNSAVECHANGES.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.CSTBTNSAVECHANGES.ForeColor = System.Drawing.SystemColors.Window;
            this.CSTBTNSAVECHANGES.Image = global::Backup.Properties.Resources.lock_ico;
            this.CSTBTNSAVECHANGES.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CSTBTNSAVECHANGES.ImageStyle.ImageSize = new System.Drawing.Size(11, 14);
            this.CSTBTNSAVECHANGES.ImageStyle.Padding = new System.Windows.Forms.Padding(7, 7, 10, 7);
            this.CSTBTNSAVECHANGES.ImageStyle.ShowImage = true;
            this.CSTBTNSAVECHANGES.Location = new System.Drawing.Point(342, 224);
            this.CSTBTNSAVECHANGES.Name = "CSTBTNSAVECHANGES";
            this.CSTBTNSAVECHANGES.Size = new System.Drawing.Size(137, 28);
            this.CSTBTNSAVECHANGES.TabIndex = 68;
            this.CSTBTNSAVECHANGES.Text = "&Save Changes";
            this.CSTBTNSAVECHANGES.UseVisualStyleBackColor = false;
            this.CSTBTNSAVECHANGES.Click += new System.EventHandler(this.btnSaveChanges_Click);
            this.CSTBTNSAVECHANGES.MouseLeave += new System.EventHandler(this.CSTBTNSAVECHANGES_MouseLeave);
            this.CSTBTNSAVECHANGES.MouseHover += new System.EventHandler(this.CSTBTNSAVECHANGES_MouseHover);
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 3000;
            this.toolTip1.AutoPopDelay = 30000;
            this.toolTip1.InitialDelay = 200;
            this.toolTip1.IsBalloon = true;
            this.toolTip1.ReshowDelay = 200;
            this.toolTip1.ShowAlways = true;
            // 
            // pictWinClose
            // 
            this.pictWinClose.Image = global::Backup.Properties.Resources.ide_pic_Close_nor;
            this.pictWinClose.Location = new System.Drawing.Point(473, 15);
            this.pictWinClose.Name = "pictWinClose";
            this.pictWinClose.Size = new System.Drawing.Size(9, 10);
            this.pictWinClose.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictWinClose.TabIndex = 104;
            this.pictWinClose.TabStop = false;
            this.pictWinClose.Click += new System.EventHandler(this.pictWinClose_Click);
            // 
            // CSTBTNBANDWIDTHTHROTTLE
            // 
            this.CSTBTNBANDWIDTHTHROTTLE.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CSTBTNBANDWIDTHTHROTTLE.AutoSize = true;
            this.CSTBTNBANDWIDTHTHROTTLE.BackColor = System.Drawing.Color.Transparent;
            this.CSTBTNBANDWIDTHTHROTTLE.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.CSTBTNBANDWIDTHTHROTTLE.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(42)))), ((int)(((byte)(137)))), ((int)(((byte)(192)))));
            this.CSTBTNBANDWIDTHTHROTTLE.Location = new System.Drawing.Point(9, 19);
            this.CSTBTNBANDWIDTHTHROTTLE.Margin = new System.Windows.Forms.Padding(3, 5, 3, 0);
            this.CSTBTNBANDWIDTHTHROTTLE.Name = "CSTBTNBANDWIDTHTHROTTLE";
            this.CSTBTNBANDWIDTHTHROTTLE.Size = new System.Drawing.Size(136, 18);
            this.CSTBTNBANDWIDTHTHROTTLE.TabIndex = 105;
            this.CSTBTNBANDWIDTHTHROTTLE.Text = "Bandwidth Throttle";
            // 
            // BandwidthSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(493, 260);
            this.Controls.Add(this.CSTBTNBANDWIDTHTHROTTLE);
            this.Controls.Add(this.pictWinClose);
            this.Controls.Add(this.CSTBTNSAVECHANGES);
            this.Controls.Add(this.pnlBWThrottle);
            this.Name = "BandwidthSettingsForm";
            this.Text = "BandwidthSettingsForm";
            this.Load += new System.EventHandler(this.BandwidthSettingsForm_Load);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BandwidthSettingsForm_MouseDown);
            this.pnlBWThrottle.ResumeLayout(false);
            this.flowLayoutPanel5.ResumeLayout(false);
            this.flowLayoutPanel5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Sliderpause)).EndInit();
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sliderBandwidth)).EndInit();
            this.flowLayoutPanel7.ResumeLayout(false);
            this.flowLayoutPanel7.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBW)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictAutoPause)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictWinClose)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
        
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // A new delegate over the same target and method compares equal, so this removes
                // the handler added in the constructor.
                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        
    }
}
