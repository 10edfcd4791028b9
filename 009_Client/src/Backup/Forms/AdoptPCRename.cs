#region Employed Namespaces

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;

using Backup.Properties;
using IDComponent;
using IDComponent.BackupRestore;
using IDComponent.AppResource;
using IDComponent.TCP;
using System.ComponentModel;
using Client.Forms;
using Microsoft.Win32;
#endregion

namespace Backup.Forms
{
    public class AdoptPCRename : System.Windows.Forms.Form
    {
        public AdoptPCRename()
        {
            this.InitializeComponent();
            this.objOper = new Client.Utility.GlobalOperation();
            this.objUtil = new IDComponent.Utility.Util(this.objOper.sLogPath, this.objOper.sEXEPath);
            SetMemberVariables();
            this.bgWorker = new BackgroundWorker();
            this.bgWorker.DoWork += bgWorker_DoWork;
            this.bgWorker.RunWorkerCompleted += bgWorker_RunWorkerCompleted;
        }

        /// <summary>
        /// Loads the resource names used to build profile paths and keys. Values already set are
        /// kept, and lookup failures are ignored.
        /// </summary>
        private void SetMemberVariables()
        {
            try
            {
                if (string.IsNullOrEmpty(IBWINSERVERINI))
                    IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
                if (string.IsNullOrEmpty(IBWINIDRIVEINI))
                    IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
                if (string.IsNullOrEmpty(ELMERAIDRIVE))
                    ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
                if (string.IsNullOrEmpty(IBCOMMON))
                    IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            }
            catch { }
        }

        #region Overriding Base Method
        /// <summary>
        /// Paints the background, a one-pixel outer frame and the blue bar under the title, because
        /// the form has no system border.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(Client.Utility.UserDetails.GetUserDetailsObj().sLogPath, Client.Utility.UserDetails.GetUserDetailsObj().sEXEPath);
            try
            {
                Rectangle ClientArea = new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
                Rectangle rec_top = new Rectangle(0, this.Height - 1, this.Width, 1);
                Rectangle rec_Left = new Rectangle(0, 0, 1, this.Height);
                Rectangle rec_Right = new Rectangle(0, 0, this.Width, 1);
                Rectangle rec_Below = new Rectangle(this.Width - 1, 0, 1, this.Height);

                if (ClientArea.Width > 0 && ClientArea.Height > 0)
                {
                    using (SolidBrush sb = new SolidBrush(Color.FromArgb(251, 253, 254)))
                    {
                        e.Graphics.FillRectangle(sb, ClientArea);
                    }
                }
                //Outer Border
                Graphics gfx = e.Graphics;
                // One pixel larger on every side so that, after DrawRoundedRectangle shrinks it by
                // the pen width, the frame lands on the form edge. For the 690 by 450 form:
                // (-1,-1,691,451) becomes (0,0,689,449).
                Rectangle rec = new Rectangle(-1, -1, (this.Width + 1), (this.Height + 1));
                Pen penBelow = new Pen(Color.FromArgb(120, 150, 166));
                DrawRoundedRectangle(gfx, rec, 1, penBelow, Color.Transparent);

                //Header Border
                rec = new Rectangle(10, 45, (this.Width - 20), 4);
                // The header bar at (10,45,670,4) shrinks to (11,46,668,2) and is filled with the
                // same colour as its outline.
                penBelow = new Pen(Color.FromArgb(146, 192, 222));
                DrawRoundedRectangle(gfx, rec, 1, penBelow, Color.FromArgb(146, 192, 222));
                penBelow.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Builds a closed path of four corner arcs and fills and strokes it. Bounds are first
        /// shrunk by the pen width rounded up, so the stroke stays inside the requested rectangle.
        /// A corner radius of 1 gives nearly square corners.
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                int strokeOffset = Convert.ToInt32(Math.Ceiling((double)DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);
                DrawPen.EndCap = DrawPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                using (System.Drawing.Drawing2D.GraphicsPath gfxPath = new System.Drawing.Drawing2D.GraphicsPath())
                {
                    gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                    gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                    gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                    gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                    gfxPath.CloseAllFigures();

                    gfx.FillPath(new SolidBrush(FillColor), gfxPath);
                    gfx.DrawPath(DrawPen, gfxPath);
                }
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// The form has no title bar; releasing mouse capture and sending WM_NCLBUTTONDOWN with
        /// HT_CAPTION makes Windows treat a press anywhere on the form as a press on a caption, so
        /// the user can drag it.
        /// </summary>
        private void AdoptPCRename_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch { }
        }

        /// <summary>
        /// This method sets the values needed to the controls'.
        /// </summary>
        internal void SetAdoptionDescription()
        {
            // Falls back to the stored computer name when the box is empty; in both cases the name
            // is shown upper-cased.
            txt_pcName.Text = string.IsNullOrEmpty(txt_pcName.Text) ? objUtil.GetCompName(objOper.sUsername).ToUpperInvariant() : txt_pcName.Text.ToUpperInvariant();
            lbl_pcExists.Text = "A computer with the name '" + objUtil.ProcessCompName(txt_pcName.Text.Trim().ToUpperInvariant()) + "' already exists.";
        }

        #region "Events"

        /// <summary>
        /// Suppresses every character in the Computer name text box
        /// except letters, digits, control characters, '_' and '-'
        /// </summary>
        private void txt_pcName_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Control characters are let through so Backspace and similar keys keep working.
                // Shortcuts are disabled on the box, so pasting cannot bring in other characters.
                if ((!char.IsLetterOrDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && !(e.KeyChar == '_') && (e.KeyChar != '-')) || e.KeyChar == '\r' || e.KeyChar == '\n') // Checks only for Alphanumerics, control Characters, '_' and '-'. will not accept other special characters
                    e.Handled = true;
            }
            catch { }
        }

        /// <summary>
        /// Closing from the custom close image reports Cancel to the caller.
        /// </summary>
        private void pic_Close_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// An emptied box is refilled with the DNS host name rather than left blank.
        /// </summary>
        private void txtMPCName_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txt_pcName.Text.Trim().ToUpper()))
                    txt_pcName.Text = Dns.GetHostName().ToUpperInvariant();
            }
            catch { }
        }

        /// <summary>
        /// Pre-fills the box with the computer name stored for the current user.
        /// </summary>
        private void AdoptPCRename_Load(object sender, EventArgs e)
        {
            Client.Utility.GlobalOperation objOper = new Client.Utility.GlobalOperation();
            txt_pcName.Text = objUtil.GetCompName(objOper.sUsername);
        }

        #endregion "Events" end here
        #region "Rename PC Logic"

        /// <summary>
        /// Shows the busy image and locks the input and close controls before the worker starts, so
        /// the name cannot change and the dialog cannot close while the request is running.
        /// </summary>
        private void btnProceed_Click(object sender, EventArgs e)
        {
            picProcessing.Show();
            DisableButtons();
            lblCmn.Text = "Your computer '" + objUtil.ProcessCompName(txt_pcName.Text.ToUpperInvariant()) + "' is being prepared for backup";

            picWarning.Visible = false;
            lbl_pcExists.Visible = false;
            // The name is upper-cased here as well as by the box's CharacterCasing, so the server
            // always receives upper case.
            bgWorker.RunWorkerAsync(txt_pcName.Text.ToUpperInvariant());

        }
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread, so it must not read the text box; the upper-cased name
            // arrives as the worker argument instead. The enum result travels back through
            // e.Result.
            BucketCreationError Exception = CreateNewLocation(e.Argument.ToString());
            e.Result = Exception;
        }
        /// <summary>
        /// Runs back on the UI thread, so controls can be touched directly. Each result branch
        /// returns, so exactly one outcome is shown per attempt.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            picProcessing.Hide();
            BucketCreationError Exception = (BucketCreationError)e.Result;

            if (Exception == BucketCreationError.Success)
            {
                Client.Utility.GlobalOperation objOper = new Client.Utility.GlobalOperation();
                // The local per-user folder is built from the portable app data path plus the user
                // name and a trailing backslash.
                string strLocalUsrDirPath = objUtil.GetPortablePath(objUtil.APPDATA_PATH) + objOper.sUsername + "\\";
                // The new name is written into the local database XML only after the server
                // confirmed creation.
                objUtil.UpdateMPCNameInLocalDBXML(objUtil.GetDeviceInfo(objOper.sUsername).ServerRoot, strLocalUsrDirPath, objOper.sUsername, txt_pcName.Text.ToUpperInvariant());



                objUtil.WriteUserProfile((objOper.sAppPath + IBCOMMON + "\\" + objOper.sUsername + "\\"), IBWINSERVERINI, ELMERAIDRIVE, "AdoptLogout", "");
                this.Hide();
                // If a result form is already open it is reused and this dialog stays hidden; no
                // second result form is created.
                AdoptPCResult objAPCResult = Application.OpenForms["AdoptPCResult"] as AdoptPCResult;
                if (objAPCResult != null)
                {
                    objAPCResult.BringToFront();
                    return;
                }
                objAPCResult = new AdoptPCResult();
                objAPCResult.SetAdoptionDescription(objUtil.ProcessCompName(txt_pcName.Text), "create");
                objAPCResult.BringToFront();
                DialogResult dlgRes = objAPCResult.ShowDialog(this);

                // Cancel on the result form brings this dialog back with its inputs enabled so the
                // user can try again.
                if (dlgRes == System.Windows.Forms.DialogResult.Cancel)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    EnableButtons();
                    this.Show();
                    return;
                }

                // Yes on the result form closes this dialog.
                if (dlgRes == System.Windows.Forms.DialogResult.Yes)
                    this.Close();

                this.DialogResult = System.Windows.Forms.DialogResult.Yes;
                return;
            }

            else if (Exception == BucketCreationError.NickNameExist)
            {
                // Name taken: the entry box stays visible and the buttons are re-enabled so a
                // different name can be tried.
                lbl_pcExists.Text = "A computer with the name '" + objUtil.ProcessCompName(txt_pcName.Text.ToUpperInvariant()) + "' already exists.";
                lbl_pcExists.Visible = true;
                picWarning.Visible = true;
                lblCmn.Visible = true;
                lblCmn.Text = "Provide a different name to continue.";

                btnOkay.Visible = false;
                btnProceed.Visible = true;
                EnableButtons();
                return;
            }
            else if (Exception == BucketCreationError.EncPvtKeyFailure)
            {
                // The newline and leading spaces break the message into two centred lines in the
                // top-centred label.
                SetErrorDescription("Your computer '" + objUtil.ProcessCompName(txt_pcName.Text.ToUpperInvariant()) + "' could not be replaced due to\n          encryption verification failure. Please try again.");
                // Remembered so that OK takes the key-failure exit path instead of a plain cancel.
                isEncFailed = true;
                return;
            }
            else if (Exception == BucketCreationError.NetworkUnavailable)
            {
                SetErrorDescription("Your computer '" + objUtil.ProcessCompName(txt_pcName.Text.ToUpperInvariant()) + "' could not be replaced due to\n             unreachable network. Please try again.");
                return;
            }
            else if (Exception == BucketCreationError.Default)
            {
                SetErrorDescription("Your computer '" + objUtil.ProcessCompName(txt_pcName.Text.ToUpperInvariant()) + "' could not be replaced,\n              Please try again.");
                return;
            }
        }
        /// <summary>
        /// Switches the dialog to its error state: the name entry is hidden and only OK remains, so
        /// no retry happens from here.
        /// </summary>
        internal void SetErrorDescription(string msg)
        {
            lblCmn.Text = msg;

            lblCmn.Visible = true;
            lbl_pcExists.Visible = false;

            picWarning.Visible = true;
            btnOkay.Visible = true;
            btnProceed.Visible = false;

            lblCname.Visible = false;
            txt_pcName.Visible = false;
            panel1.Visible = false;
        }

        /// <summary>
        /// Asks the server to create a backup location named nickName and returns the outcome. It
        /// starts as Default and is overwritten through the out parameter of CreateNewBucket_API.
        /// Any exception is swallowed, so the caller gets Default if the throw happens before that
        /// call, or the last value already set.
        /// </summary>
        private BucketCreationError CreateNewLocation(string nickName)
        {
            BucketInfo objbucketInfo = new BucketInfo();

            BucketCreationError Exception = BucketCreationError.Default;
            try
            {
                Client.Utility.GlobalOperation objOper = new Client.Utility.GlobalOperation();
                BucketManagement objBM = new BucketManagement(Environment.UserName);

                string OSType = IDComponent.Utility.Util.GetOperatingSystem();

                // Only when the server accepts the name is it stored locally and pushed over TCP,
                // both trimmed and upper-cased so the two copies match.
                if (objBM.CreateNewBucket_API(objOper.sUsername, nickName, OSType, objOper.sprofilename, ref objbucketInfo, ref Exception))
                {
                    objUtil.SetCompName(objOper.sUsername, nickName.Trim().ToUpper(), false);
                    TCPClientWrapper.Instance.SendMessage(new UpdateNickName(objOper.sUsername, nickName.Trim().ToUpper(), string.Empty));
                }
                // Checked even when the call returned false, because the failure reason comes back
                // through the same out parameter.
                if (Exception == BucketCreationError.EncPvtKeyFailure)
                {
                    Main_UI objMain = (Main_UI)Application.OpenForms["Main_UI"];
                    Login objLogin = new Login();
                    string copyPvtKeyStatus = string.Empty;

                    objUtil.ReadUserProfile(objOper.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref copyPvtKeyStatus);
                    objUtil.Write_Trace("CreateNewLocation:Pvt Key Verification Failed");

                    // A status of "1", empty or null selects the first mode of the private key
                    // screen; any other stored value selects the second.
                    if (copyPvtKeyStatus == "1" || copyPvtKeyStatus == "" || copyPvtKeyStatus == null)
                        objMain.ShowPrivateKeyScreen(objLogin, objOper.sUsername, objOper.sPassword, true, true);
                    else
                        objMain.ShowPrivateKeyScreen(objLogin, objOper.sUsername, objOper.sPassword, false, true);

                    try
                    {
                        AdoptPCHome oldAdoptPCForm = Application.OpenForms["AdoptPCHome"] as AdoptPCHome;
                        if (oldAdoptPCForm != null)
                        {
                            // This method runs on the worker thread, so every open form is hidden
                            // through Invoke on its own UI thread when InvokeRequired says so.
                            if (oldAdoptPCForm.InvokeRequired)
                                oldAdoptPCForm.Invoke(new MethodInvoker(() =>
                                {
                                    oldAdoptPCForm.Hide();
                                }));
                            else
                                oldAdoptPCForm.Hide();
                        }

                        // This dialog is hidden too, so the private key screen is left alone in
                        // front of the user.
                        AdoptPCRename adoptPCNickname = Application.OpenForms["AdoptPCRename"] as AdoptPCRename;
                        if (adoptPCNickname != null)
                        {
                            if (adoptPCNickname.InvokeRequired)
                                adoptPCNickname.Invoke(new MethodInvoker(() => HideAdoptPCForm(adoptPCNickname)));
                            else
                                HideAdoptPCForm(adoptPCNickname);
                        }

                        AdoptPC adoptPCForm = Application.OpenForms["AdoptPC"] as AdoptPC;
                        if (adoptPCForm != null)
                        {
                            if (adoptPCForm.InvokeRequired)
                                adoptPCForm.Invoke(new MethodInvoker(() =>
                                {
                                    adoptPCForm.Hide();
                                }));
                            else
                                adoptPCForm.Hide();
                        }
                    }
                    catch (Exception exc)
                    {
                        objUtil.Write_Trace("Error in CreateNewLocation" + exc.ToString());
                    }
                }
                else if (Exception == BucketCreationError.NetworkUnavailable)
                {
                    // Same hiding sequence as the key failure branch, without opening the private
                    // key screen.
                    try
                    {
                        AdoptPCHome oldAdoptPCForm = Application.OpenForms["AdoptPCHome"] as AdoptPCHome;

                        if (oldAdoptPCForm != null)
                        {
                            if (oldAdoptPCForm.InvokeRequired)
                                oldAdoptPCForm.Invoke(new MethodInvoker(() =>
                                {
                                    oldAdoptPCForm.Hide();
                                }));
                            else
                                oldAdoptPCForm.Hide();
                        }
                        AdoptPCRename adoptPCNickname = Application.OpenForms["AdoptPCRename"] as AdoptPCRename;
                        if (adoptPCNickname != null)
                        {
                            if (adoptPCNickname.InvokeRequired)
                                adoptPCNickname.Invoke(new MethodInvoker(() => HideAdoptPCForm(adoptPCNickname)));
                            else
                                HideAdoptPCForm(adoptPCNickname);
                        }
                        AdoptPC adoptPCForm = Application.OpenForms["AdoptPC"] as AdoptPC;
                        if (adoptPCForm != null)
                        {
                            if (adoptPCForm.InvokeRequired)
                                adoptPCForm.Invoke(new MethodInvoker(() =>
                                {
                                    adoptPCForm.Hide();
                                }));
                            else
                                adoptPCForm.Hide();
                        }
                    }
                    catch (Exception exc)
                    {
                        objUtil.Write_Trace("Error in CreateNewLocation" + exc.ToString());
                    }


                }
            }
            catch (Exception) { }

            return Exception;
        }
        #endregion
        private void HideAdoptPCForm(AdoptPCRename adoptPCNickname)
        {
            adoptPCNickname.Hide();
        }
        private void btnOkay_Click(object sender, EventArgs e)
        {
            // After a key failure, OK hides the other setup forms and ends the dialog with Yes,
            // then clears the flag so the next OK behaves normally.
            if (isEncFailed)
            {
                AdoptPCHome oldAdoptPCForm = Application.OpenForms["AdoptPCHome"] as AdoptPCHome;
                if (oldAdoptPCForm != null)
                {
                    if (oldAdoptPCForm.InvokeRequired)
                        oldAdoptPCForm.Invoke(new MethodInvoker(() =>
                        {
                            oldAdoptPCForm.Hide();
                        }));
                    else
                        oldAdoptPCForm.Hide();
                }
                AdoptPC oldAdoptPC = Application.OpenForms["AdoptPC"] as AdoptPC;
                if (oldAdoptPC != null)
                {
                    if (oldAdoptPC.InvokeRequired)
                        oldAdoptPC.Invoke(new MethodInvoker(() =>
                        {
                            oldAdoptPC.Hide();
                        }));
                    else
                        oldAdoptPC.Hide();
                }

                DialogResult = DialogResult.Yes;
                isEncFailed = false;
            }
            else
            {
                // For the other errors OK cancels the dialog.
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                this.Close();
            }
        }

        private void pict_Help_MouseHover(object sender, EventArgs e)
        {
            try
            {
                pict_Help.Image = Resources.ide_ico_helpsm_ovr;
                toolTip1.SetToolTip(pict_Help, "Help");
            }
            catch { }
        }

        private void pict_Help_Click(object sender, EventArgs e)
        {
            try
            {
                pict_Help.Image = Resources.ide_ico_helpsm_nor;
                try
                {
                    Process.Start(IDComponent.Utility.Util.HelpURL + "add_new_device.htm");
                }
                catch (Exception ex) { objUtil.Write_Trace("Error in pictHelp_Click: " + ex.Message); }
            }
            catch { }
        }

        private void pict_Help_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                pict_Help.Image = Resources.ide_ico_helpsm_nor;
            }
            catch { }
        }

        /// <summary>
        /// The close image is locked as well, so the dialog cannot be dismissed mid-request.
        /// </summary>
        private void DisableButtons()
        {
            btnProceed.Enabled = false;
            txt_pcName.Enabled = false;
            pic_Close.Enabled = false;
        }

        private void EnableButtons()
        {
            btnProceed.Enabled = true;
            txt_pcName.Enabled = true;
            pic_Close.Enabled = true;
        }

        /// <summary>
        /// Proceed stays disabled while the box is empty. Spaces cannot be typed, so non-empty text
        /// always has at least one allowed character.
        /// </summary>
        private void txt_pcName_TextChanged(object sender, EventArgs e)
        {
            btnProceed.Enabled = !string.IsNullOrEmpty(txt_pcName.Text);
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdoptPCRename));
            this.lblCmn = new System.Windows.Forms.Label();
            this.lblCname = new System.Windows.Forms.Label();
            this.txt_pcName = new System.Windows.Forms.TextBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pic_Close = new System.Windows.Forms.PictureBox();
            this.picWarning = new System.Windows.Forms.PictureBox();
            this.lbl_pcExists = new System.Windows.Forms.Label();
            this.picProcessing = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pict_Help = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnOkay = new UserControls.CustomButton();
            this.btnProceed = new UserControls.CustomButton();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWarning)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picProcessing)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Help)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCmn
            // 
            this.lblCmn.BackColor = System.Drawing.Color.Transparent;
            this.lblCmn.Font = new System.Drawing.Font("Arial", 17F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblCmn.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblCmn.Location = new System.Drawing.Point(35, 226);
            this.lblCmn.Name = "lblCmn";
            this.lblCmn.Size = new System.Drawing.Size(610, 58);
            this.lblCmn.TabIndex = 0;
            this.lblCmn.Text = "Provide a different name to continue.";
            this.lblCmn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblCname
            // 
            this.lblCname.AutoSize = true;
            this.lblCname.BackColor = System.Drawing.Color.Transparent;
            this.lblCname.Font = new System.Drawing.Font("Arial", 17F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblCname.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblCname.Location = new System.Drawing.Point(136, 285);
            this.lblCname.Name = "lblCname";
            this.lblCname.Size = new System.Drawing.Size(130, 19);
            this.lblCname.TabIndex = 1;
            this.lblCname.Text = "Computer name:";
            // 
            // txt_pcName
            // 
            this.txt_pcName.BackColor = System.Drawing.SystemColors.Window;
            this.txt_pcName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txt_pcName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txt_pcName.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txt_pcName.Location = new System.Drawing.Point(2, 6);
            this.txt_pcName.MaxLength = 64;
            this.txt_pcName.Multiline = true;
            this.txt_pcName.Name = "txt_pcName";
            this.txt_pcName.ShortcutsEnabled = false;
            this.txt_pcName.Size = new System.Drawing.Size(238, 20);
            this.txt_pcName.TabIndex = 2;
            this.txt_pcName.TextChanged += new System.EventHandler(this.txt_pcName_TextChanged);
            this.txt_pcName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_pcName_KeyPress);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(0, 112, 187);
            this.lblTitle.Location = new System.Drawing.Point(15, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(269, 19);
            this.lblTitle.TabIndex = 148;
            this.lblTitle.Text = "Setup your new device for backup";
            // 
            // pic_Close
            // 
            this.pic_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pic_Close.BackColor = System.Drawing.Color.Transparent;
            this.pic_Close.Image = ((System.Drawing.Image)(resources.GetObject("pic_Close.Image")));
            this.pic_Close.Location = new System.Drawing.Point(667, 13);
            this.pic_Close.Name = "pic_Close";
            this.pic_Close.Size = new System.Drawing.Size(9, 10);
            this.pic_Close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_Close.TabIndex = 146;
            this.pic_Close.TabStop = false;
            this.pic_Close.Click += new System.EventHandler(this.pic_Close_Click);
            // 
            // picWarning
            // 
            this.picWarning.BackColor = System.Drawing.Color.Transparent;
            this.picWarning.Image = Resources.ide_exclamation;
            this.picWarning.Location = new System.Drawing.Point(294, 93);
            this.picWarning.Name = "picWarning";
            this.picWarning.Size = new System.Drawing.Size(75, 74);
            this.picWarning.TabIndex = 149;
            this.picWarning.TabStop = false;
            // 
            // lbl_pcExists
            // 
            this.lbl_pcExists.BackColor = System.Drawing.Color.Transparent;
            this.lbl_pcExists.Font = new System.Drawing.Font("Arial", 17F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lbl_pcExists.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lbl_pcExists.Location = new System.Drawing.Point(34, 193);
            this.lbl_pcExists.Name = "lbl_pcExists";
            this.lbl_pcExists.Size = new System.Drawing.Size(623, 23);
            this.lbl_pcExists.TabIndex = 150;
            this.lbl_pcExists.Text = "computer name already exists";
            this.lbl_pcExists.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picProcessing
            // 
            this.picProcessing.BackColor = System.Drawing.Color.Transparent;
            this.picProcessing.Image = Resources.process2;
            this.picProcessing.Location = new System.Drawing.Point(320, 344);
            this.picProcessing.Name = "picProcessing";
            this.picProcessing.Size = new System.Drawing.Size(18, 18);
            this.picProcessing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picProcessing.TabIndex = 151;
            this.picProcessing.TabStop = false;
            this.picProcessing.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.txt_pcName);
            this.panel1.Location = new System.Drawing.Point(272, 280);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(244, 30);
            this.panel1.TabIndex = 152;
            // 
            // pict_Help
            // 
            this.pict_Help.BackColor = System.Drawing.Color.Transparent;
            this.pict_Help.Image = Resources.ide_ico_helpsm_nor;
            this.pict_Help.Location = new System.Drawing.Point(641, 9);
            this.pict_Help.Margin = new System.Windows.Forms.Padding(2, 5, 3, 3);
            this.pict_Help.Name = "pict_Help";
            this.pict_Help.Size = new System.Drawing.Size(16, 16);
            this.pict_Help.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pict_Help.TabIndex = 154;
            this.pict_Help.TabStop = false;
            this.pict_Help.Click += new System.EventHandler(this.pict_Help_Click);
            this.pict_Help.MouseLeave += new System.EventHandler(this.pict_Help_MouseLeave);
            this.pict_Help.MouseHover += new System.EventHandler(this.pict_Help_MouseHover);
            // 
            // btnOkay
            // 
            this.btnOkay.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnOkay.BackColor = System.Drawing.Color.Transparent;
            this.btnOkay.BorderThicknes = 0;
            this.btnOkay.CornerRadius.All = 4;
            this.btnOkay.CornerRadius.BottomLeft = 4;
            this.btnOkay.CornerRadius.BottomRight = 4;
            this.btnOkay.CornerRadius.TopLeft = 4;
            this.btnOkay.CornerRadius.TopRight = 4;
            this.btnOkay.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnOkay.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnOkay.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnOkay.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnOkay.CustomStyle.EndPoint1 = 0;
            this.btnOkay.CustomStyle.EndPoint2 = 0;
            this.btnOkay.CustomStyle.HasMultiColor = false;
            this.btnOkay.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.btnOkay.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnOkay.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnOkay.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnOkay.FlatAppearance.BorderSize = 0;
            this.btnOkay.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOkay.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOkay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOkay.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnOkay.ForeColor = System.Drawing.SystemColors.Window;
            this.btnOkay.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnOkay.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnOkay.ImageStyle.ShowImage = false;
            this.btnOkay.Location = new System.Drawing.Point(515, 393);
            this.btnOkay.MinimumSize = new System.Drawing.Size(0, 28);
            this.btnOkay.Name = "btnOkay";
            this.btnOkay.Size = new System.Drawing.Size(150, 28);
            this.btnOkay.TabIndex = 153;
            this.btnOkay.Text = "&OK";
            this.btnOkay.UseVisualStyleBackColor = false;
            this.btnOkay.Visible = false;
            this.btnOkay.Click += new System.EventHandler(this.btnOkay_Click);
            // 
            // btnProceed
            // 
            this.btnProceed.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnProceed.BackColor = System.Drawing.Color.Transparent;
            this.btnProceed.BorderThicknes = 0;
            this.btnProceed.CornerRadius.All = 4;
            this.btnProceed.CornerRadius.BottomLeft = 4;
            this.btnProceed.CornerRadius.BottomRight = 4;
            this.btnProceed.CornerRadius.TopLeft = 4;
            this.btnProceed.CornerRadius.TopRight = 4;
            this.btnProceed.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnProceed.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnProceed.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnProceed.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnProceed.CustomStyle.EndPoint1 = 0;
            this.btnProceed.CustomStyle.EndPoint2 = 0;
            this.btnProceed.CustomStyle.HasMultiColor = false;
            this.btnProceed.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.btnProceed.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.btnProceed.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.btnProceed.FlatAppearance.BorderSize = 0;
            this.btnProceed.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnProceed.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnProceed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnProceed.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnProceed.ForeColor = System.Drawing.SystemColors.Window;
            this.btnProceed.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnProceed.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnProceed.ImageStyle.ShowImage = false;
            this.btnProceed.Location = new System.Drawing.Point(515, 393);
            this.btnProceed.MinimumSize = new System.Drawing.Size(0, 28);
            this.btnProceed.Name = "btnProceed";
            this.btnProceed.Size = new System.Drawing.Size(150, 28);
            this.btnProceed.TabIndex = 143;
            this.btnProceed.Text = "&Proceed";
            this.btnProceed.UseVisualStyleBackColor = false;
            this.btnProceed.Click += new System.EventHandler(this.btnProceed_Click);
            // 
            // AdoptPCRename
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(690, 450);
            this.ControlBox = false;
            this.Controls.Add(this.pict_Help);
            this.Controls.Add(this.btnOkay);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.picProcessing);
            this.Controls.Add(this.lbl_pcExists);
            this.Controls.Add(this.picWarning);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pic_Close);
            this.Controls.Add(this.btnProceed);
            this.Controls.Add(this.lblCname);
            this.Controls.Add(this.lblCmn);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(690, 450);
            this.MinimumSize = new System.Drawing.Size(690, 450);
            this.Name = "AdoptPCRename";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BriveDor";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.AdoptPCRename_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWarning)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picProcessing)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Help)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Variables
        /// <summary>
        /// Window message and hit-test code used to start a caption drag from the form body.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        private const int cGrip = 8;
        private Client.Utility.GlobalOperation objOper;
        private IDComponent.Utility.Util objUtil;
        private BackgroundWorker bgWorker;
        private string pcName = string.Empty;
        private bool isEncFailed;
        private string APPPATH = string.Empty;
        private string EXEPATH = string.Empty;
        private string IBCOMMON = string.Empty;
        private string IBWINSERVERINI = string.Empty;
        private string IBWINIDRIVEINI = string.Empty;
        private string ELMERAIDRIVE = string.Empty;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblCmn;
        private System.Windows.Forms.Label lblCname;
        private System.Windows.Forms.TextBox txt_pcName;
        private UserControls.CustomButton btnProceed;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.PictureBox pic_Close;
        private System.Windows.Forms.PictureBox picWarning;
        private System.Windows.Forms.Label lbl_pcExists;
        private System.Windows.Forms.PictureBox picProcessing;
        private System.Windows.Forms.Panel panel1;
        private UserControls.CustomButton btnOkay;
        private System.Windows.Forms.PictureBox pict_Help;
        private System.Windows.Forms.ToolTip toolTip1;
        #endregion

        #region Dll Imports

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        #endregion

    }
}
