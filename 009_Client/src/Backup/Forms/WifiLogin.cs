/*
 * Shows a borderless dialog that signs in to a network device and maps one of its shared folders
 * to a free drive letter. Clicking Login runs authentication on the background worker, and the
 * completion handler then shows a folder picker, maps the only share straight away, or shows an
 * error. Mapping reuses the same worker and reports Connected, which fills RemotePath, UserName
 * and Password and closes the dialog with OK; Failed closes it with Cancel. OperationParams and
 * OperationResult carry the argument into DoWork and its outcome back to the UI thread, and
 * strPath is shared by both steps.
 */
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using IDComponent;
using IDComponent.Wifi;
using IDComponent.Localization;
using System.ComponentModel;

using UserControls;
using UserControls.Utility;
using IDComponent.Utility;
using System.Globalization;
using AppResource = IDComponent.AppResource;

#endregion USING DIRECTIVES

namespace Backup.Forms
{
    /// <summary>
    /// Wifi Authentication Form Class.
    /// Extends From RoundEdgedForm.
    /// </summary>
    public class WifiLogin : RoundEdgedForm
    {
        /// <summary>
        /// The background worker used for authentication and mapping.
        /// </summary>
        private BackgroundWorker bgLogin;

        /// <summary>
        /// Redirects the Click event to a form border.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;

        /// <summary>
        /// Redirects the MouseDown event to the form's caption bar.
        /// </summary>
        private const int HT_CAPTION = 0x2;

        /// <summary>
        /// InitializeComponent never assigns this container, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblPassword;
        private UserControls.CustomButton cstbtnLogin;
        private UserControls.CustomButton csbtnCancel;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Placed over the credential fields (top 52 against panel1 at 55) and hidden at start, so
        /// LoadComboBox must bring it to the front to cover them.
        /// </summary>
        private System.Windows.Forms.Panel pnlSelectFolder;
        /// <summary>
        /// Sits at the same spot as cstbtnLogin, and LoadComboBox swaps which of the two is
        /// visible.
        /// </summary>
        private UserControls.CustomButton cstbtnConnect;
        private System.Windows.Forms.Label lblSelectFolder;
        private System.Windows.Forms.ComboBox cmbSharedFolders;
        private System.Windows.Forms.Label lblWifiLoginHeader;
        private System.Windows.Forms.PictureBox pic_Close;

        /// <summary>
        /// The IP Address / HostName of the Wifi device.
        /// </summary>
        private string strPath = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="WifiLogin"/> class.
        /// </summary>
        /// <param name="path">The IP Address / HostName of the Wifi device.</param>
        /// <param name="bdisplaylist">A booleon variable which will denote if the ComboBox should visible (or) hide.</param>
        /// <param name="sharedfolders">Contains the List of Sharedfolders declared for the backup set with this device IpAddress.</param>
        public WifiLogin(string path, bool bdisplaylist, List<string> sharedfolders)
        {
            InitializeComponent();

            this.strPath = path;
            // One worker serves both the authentication run and the mapping run, so a new run can
            // start only while IsBusy is false. ReportProgress throws InvalidOperationException
            // unless WorkerReportsProgress is true.
            this.bgLogin = new BackgroundWorker();
            this.bgLogin.WorkerReportsProgress = true;
            this.bgLogin.DoWork += new DoWorkEventHandler(bgLogin_DoWork);
            this.bgLogin.ProgressChanged += new ProgressChangedEventHandler(bgLogin_ProgressChanged);
            this.bgLogin.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgLogin_RunWorkerCompleted);

            // When the caller already has the share list, the login step is skipped. Connect then
            // reads the UserName and Password properties rather than the text boxes.
            if (bdisplaylist)
            {
                LoadComboBox(sharedfolders);
                this.AcceptButton = cstbtnConnect;
                cstbtnConnect.Select();
            }
            else
            {
                this.AcceptButton = this.cstbtnLogin;
                cstbtnLogin.Select();
            }
            this.BackColor = AppResource.AppColors.APP_BACKGRND;
            LocalizationUtility.RenderControls(this);
        }

        /// <summary>
        /// Gets rhe Mapped Drive
        /// </summary>
        public string MappedDrive { get; private set; }

        /// <summary>
        /// Gets the MachineName + Shared Folder path.
        /// </summary>
        public string RemotePath { get; private set; }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>The username.</value>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password { get; set; }

        /// <summary>
        /// Handles the RunWorkerCompleted event of the bgLogin control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        private void bgLogin_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread, so it may touch controls. e.Result stays null when DoWork
            // swallowed an exception or got no OperationParams, and then only the labels are
            // hidden.
            try
            {
                lblError.Visible = false;
                lblProgress.Visible = false;

                if (e.Result != null && e.Result is OperationResult)
                {
                    OperationResult result = e.Result as OperationResult;

                    switch (result.Status)
                    {
                        case NetworkResourceEnumerator.ConnectionStatus.InvalidCredentials:
                            lblError.Visible = true;
                            lblError.Text = LocalizationUtility.GetLocalizedMessage("MSG_WIFI_INVALID_CREDENTIALS");
                            break;

                        // Authentication success. With zero shares nothing more happens and the
                        // form stays open. With two or more the picker is shown. With exactly one
                        // it is mapped at once, which works because IsBusy is already false when
                        // this handler runs.
                        case NetworkResourceEnumerator.ConnectionStatus.IsValid:
                            if (result.SharedFolders.Count > 0)
                            {
                                if (result.SharedFolders.Count > 1)
                                {
                                    LoadComboBox(result.SharedFolders);
                                    this.AcceptButton = cstbtnConnect;
                                    cstbtnConnect.Select();
                                }
                                else
                                {
                                    // Keeps the full list entry as RemotePath, because the combo
                                    // stays empty on this path and the Connected branch will not
                                    // overwrite it.
                                    RemotePath = result.SharedFolders[0];
                                    this.bgLogin.RunWorkerAsync(new OperationParams(OperationType.Mapping, result.SharedFolders[0]));
                                }
                            }
                            break;

                        case NetworkResourceEnumerator.ConnectionStatus.Connected:

                            if (cmbSharedFolders.SelectedItem != null && !string.IsNullOrEmpty(cmbSharedFolders.SelectedItem.ToString()))
                            {
                                this.RemotePath = string.Format(@"\\{0}\{1}", strPath.Trim('\\'), cmbSharedFolders.SelectedItem);
                            }
                            // On the Connect path the text boxes were just refilled from these
                            // properties, so the values read back match the ones used for
                            // mounting.
                            UserName = this.txtUserName.Text;
                            Password = this.txtPassword.Text;
                            this.DialogResult = DialogResult.OK;
                            this.Close();

                            break;

                        // Also reached when the mount call threw, because DoWork turns that
                        // exception into Failed.
                        case NetworkResourceEnumerator.ConnectionStatus.Failed:
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_WIFI_CONNECT_ERROR"));
                            this.DialogResult = DialogResult.Cancel;
                            this.Close();

                            break;

                        // Leaves the dialog open so the user can retry.
                        case NetworkResourceEnumerator.ConnectionStatus.IPNotValid:
                            lblError.Visible = true;
                            lblError.Text = LocalizationUtility.GetLocalizedMessage("MSG_WIFI_CANNOT_ACCESS_SHARE");

                            break;
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Loads the combo box.
        /// </summary>
        /// <param name="sharedfolders">The sharedfolders.</param>
        private void LoadComboBox(List<string> sharedfolders)
        {
            // Each entry is trimmed of backslashes and split, and the second segment is taken as
            // the share name: "\\host\Docs\Sub" gives "host\Docs\Sub", then "Docs". Setting
            // SelectedIndex on every pass keeps the first item selected. An empty list leaves the
            // combo empty but still shows the panel.
            try
            {
                cmbSharedFolders.Items.Clear();
                sharedfolders.ForEach(path => {
                    string[] values = path.Trim(new char[] { '\\' }).Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries);
                    cmbSharedFolders.Items.Add(values[1]);
                    cmbSharedFolders.SelectedIndex = 0;
                });
                // The panel covers the credential fields, and Connect takes Login's place at the
                // same position.
                pnlSelectFolder.BringToFront();
                pnlSelectFolder.Visible = true;

                cstbtnLogin.Visible = false;
                cstbtnConnect.Visible = true;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Handles the ProgressChanged event of the bgLogin control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="ProgressChangedEventArgs"/> instance containing the event data.</param>
        private void bgLogin_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                // The percentage is always 0 here, so only the message text in UserState is shown,
                // and it replaces any error.
                if (e.UserState != null && !string.IsNullOrEmpty(e.UserState.ToString()))
                {
                    lblError.Visible = false;
                    lblProgress.Visible = true;
                    lblProgress.Text = e.UserState.ToString();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Handles the DoWork event of the bgLogin control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DoWorkEventArgs"/> instance containing the event data.</param>
        private void bgLogin_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a pool thread, and its e.Result is what the completion handler switches on.
            try
            {
                if (e.Argument != null && e.Argument is OperationParams)
                {
                    // Sets this worker thread's UI culture from the user's chosen language, so
                    // culture-dependent lookups here do not fall back to the thread's default.
                    Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);
                    OperationParams param = e.Argument as OperationParams;

                    switch (param.Type)
                    {
                        case OperationType.Authentication:

                            bgLogin.ReportProgress(0, LocalizationUtility.GetLocalizedMessage("MSG_WIFI_AUTH_PROG"));
                            List<string> sharedFolders;
                            // The returned share list travels in the result and is used only by
                            // the IsValid branch of the completion handler.
                            NetworkResourceEnumerator.ConnectionStatus status = WifiManager.Instance.AuthenicateWifiDevice(this.strPath, this.txtUserName.Text, this.txtPassword.Text, out sharedFolders);
                            e.Result = new OperationResult(status, sharedFolders);

                            break;

                        case OperationType.Mapping:

                            // Takes the last free letter, so if D, E and Z are free the drive is
                            // "Z". An empty list throws at index -1, the outer catch swallows it,
                            // and Result stays null.
                            List<char> drives = Util.GetFreeDriveLetters();
                            string driveName = drives[drives.Count - 1].ToString();
                            bgLogin.ReportProgress(0, LocalizationUtility.GetLocalizedMessage("MSG_WIFI_MAP_PROG"));
                            NetworkResourceEnumerator.ConnectionStatus result;
                            try
                            {
                                // Mounts with the UserName and Password properties, which Login or
                                // the caller set beforehand.
                                result = WifiManager.Instance.MountWifiDevice(driveName + ":", param.RemotePath, this.UserName, this.Password);
                            }
                            catch
                            {
                                // Any exception from the mount becomes Failed, so the dialog
                                // closes with Cancel instead of doing nothing.
                                result = NetworkResourceEnumerator.ConnectionStatus.Failed;
                            }
                            // Authentication success and mount success share the IsValid status.
                            // Rewriting a successful mount as Connected lets the completion
                            // handler tell the two apart, and MappedDrive (for example "Z:") is
                            // set only in this case.
                            if (result == NetworkResourceEnumerator.ConnectionStatus.IsValid)
                            {
                                this.MappedDrive = driveName + ":";
                                e.Result = new OperationResult(NetworkResourceEnumerator.ConnectionStatus.Connected, null);
                            }
                            else
                            {
                                e.Result = new OperationResult(result, null);
                            }

                            break;
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Handles the Click event of the cstbtnLogin control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cstbtnLogin_Click(object sender, EventArgs e)
        {
            // Only the user name is required, and an empty password is still sent.
            if (string.IsNullOrEmpty(this.txtUserName.Text))
            {
                lblError.Visible = true;
                lblError.Text = LocalizationUtility.GetLocalizedMessage("MSG_WIFI_EMPTY_USERNAME");
            }
            else if (!this.bgLogin.IsBusy)
            {
                this.lblError.Visible = false;
                // The properties are stored now because the later mapping step reads them, not the
                // text boxes.
                UserName = this.txtUserName.Text;
                Password = this.txtPassword.Text;
                // The path argument is unused for authentication, which uses strPath instead.
                this.bgLogin.RunWorkerAsync(new OperationParams(OperationType.Authentication, string.Empty));
            }
        }

        /// <summary>
        /// Handles the Click event of the cstbtnConnect control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void cstbtnConnect_Click(object sender, EventArgs e)
        {
            if (this.bgLogin.IsBusy)
                return;
            // Rebuilds the UNC path from the host and the picked share name. With no selection the
            // result ends in a bare "\".
            string sharedPath = string.Format(@"\\{0}\{1}", strPath.Trim('\\'), cmbSharedFolders.SelectedItem);
            lblError.Visible = false;
            // Copies the stored credentials back into the text boxes, because the Connected branch
            // reads the text boxes when it fills the output properties.
            this.txtUserName.Text = UserName;
            this.txtPassword.Text = Password;
            this.bgLogin.RunWorkerAsync(new OperationParams(OperationType.Mapping, sharedPath));
        }

        /// <summary>
        /// The close image acts as the dialog's Cancel, since the form has no border or caption
        /// buttons.
        /// </summary>
        private void pic_Close_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Handles the MouseDown event of the WifiLogin control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void WifiLogin_MouseDown(object sender, MouseEventArgs e)
        {
            // The form has no border, so releasing mouse capture and sending a non-client
            // left-button-down on the caption lets Windows drag the whole window.
            try
            {
                UtilDeclare.ReleaseCapture();
                UtilDeclare.SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch { }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose; the base form releases the
            // controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WifiLogin));
            this.pic_Close = new System.Windows.Forms.PictureBox();
            this.lblWifiLoginHeader = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.csbtnCancel = new UserControls.CustomButton();
            this.cstbtnConnect = new UserControls.CustomButton();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.cstbtnLogin = new UserControls.CustomButton();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblProgress = new System.Windows.Forms.Label();
            this.lblError = new System.Windows.Forms.Label();
            this.pnlSelectFolder = new System.Windows.Forms.Panel();
            this.cmbSharedFolders = new System.Windows.Forms.ComboBox();
            this.lblSelectFolder = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).BeginInit();
            this.panel1.SuspendLayout();
            this.pnlSelectFolder.SuspendLayout();
            this.SuspendLayout();
            // 
            // pic_Close
            // 
            this.pic_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pic_Close.BackColor = System.Drawing.Color.Transparent;
            this.pic_Close.Image = ((System.Drawing.Image)(resources.GetObject("pic_Close.Image")));
            this.pic_Close.Location = new System.Drawing.Point(264, 7);
            this.pic_Close.Name = "pic_Close";
            this.pic_Close.Size = new System.Drawing.Size(9, 10);
            this.pic_Close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_Close.TabIndex = 45;
            this.pic_Close.TabStop = false;
            this.pic_Close.Click += new System.EventHandler(this.pic_Close_Click);
            // 
            // lblWifiLoginHeader
            // 
            this.lblWifiLoginHeader.AutoSize = true;
            this.lblWifiLoginHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblWifiLoginHeader.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblWifiLoginHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(113)))), ((int)(((byte)(188)))));
            this.lblWifiLoginHeader.Location = new System.Drawing.Point(8, 13);
            this.lblWifiLoginHeader.Name = "lblWifiLoginHeader";
            this.lblWifiLoginHeader.Size = new System.Drawing.Size(151, 19);
            this.lblWifiLoginHeader.TabIndex = 44;
            this.lblWifiLoginHeader.Text = "Wifi Authentication";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.csbtnCancel);
            this.panel1.Controls.Add(this.cstbtnConnect);
            this.panel1.Controls.Add(this.lblUserName);
            this.panel1.Controls.Add(this.txtUserName);
            this.panel1.Controls.Add(this.lblPassword);
            this.panel1.Controls.Add(this.cstbtnLogin);
            this.panel1.Controls.Add(this.txtPassword);
            this.panel1.Controls.Add(this.lblProgress);
            this.panel1.Controls.Add(this.lblError);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 55);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(280, 142);
            this.panel1.TabIndex = 10;
            // 
            // csbtnCancel
            // 
            this.csbtnCancel.AutoSize = true;
            this.csbtnCancel.BackColor = System.Drawing.Color.Transparent;
            this.csbtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.csbtnCancel.FlatAppearance.BorderSize = 0;
            this.csbtnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.csbtnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.csbtnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.csbtnCancel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.csbtnCancel.ForeColor = System.Drawing.SystemColors.Window;
            this.csbtnCancel.Location = new System.Drawing.Point(170, 81);
            this.csbtnCancel.Name = "csbtnCancel";
            this.csbtnCancel.Size = new System.Drawing.Size(75, 26);
            this.csbtnCancel.TabIndex = 7;
            this.csbtnCancel.Text = "Cancel";
            this.csbtnCancel.UseVisualStyleBackColor = false;
            // 
            // cstbtnConnect
            // 
            this.cstbtnConnect.AutoSize = true;
            this.cstbtnConnect.BackColor = System.Drawing.Color.Transparent;
            this.cstbtnConnect.FlatAppearance.BorderSize = 0;
            this.cstbtnConnect.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.cstbtnConnect.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.cstbtnConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cstbtnConnect.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.cstbtnConnect.ForeColor = System.Drawing.SystemColors.Window;
            this.cstbtnConnect.Location = new System.Drawing.Point(58, 81);
            this.cstbtnConnect.Name = "cstbtnConnect";
            this.cstbtnConnect.Size = new System.Drawing.Size(75, 26);
            this.cstbtnConnect.TabIndex = 7;
            this.cstbtnConnect.Text = "Connect";
            this.cstbtnConnect.UseVisualStyleBackColor = false;
            this.cstbtnConnect.Visible = false;
            this.cstbtnConnect.Click += new System.EventHandler(this.cstbtnConnect_Click);
            // 
            // lblUserName
            // 
            this.lblUserName.BackColor = System.Drawing.Color.Transparent;
            this.lblUserName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblUserName.Location = new System.Drawing.Point(2, 6);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(90, 30);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "UserName :";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtUserName
            // 
            this.txtUserName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtUserName.Location = new System.Drawing.Point(92, 10);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(153, 21);
            this.txtUserName.TabIndex = 1;
            // 
            // lblPassword
            // 
            this.lblPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblPassword.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblPassword.Location = new System.Drawing.Point(2, 41);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(90, 30);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "Password :";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cstbtnLogin
            // 
            this.cstbtnLogin.AutoSize = true;
            this.cstbtnLogin.BackColor = System.Drawing.Color.Transparent;
            this.cstbtnLogin.FlatAppearance.BorderSize = 0;
            this.cstbtnLogin.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.cstbtnLogin.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.cstbtnLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cstbtnLogin.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.cstbtnLogin.ForeColor = System.Drawing.SystemColors.Window;
            this.cstbtnLogin.Location = new System.Drawing.Point(58, 81);
            this.cstbtnLogin.Name = "cstbtnLogin";
            this.cstbtnLogin.Size = new System.Drawing.Size(96, 26);
            this.cstbtnLogin.TabIndex = 6;
            this.cstbtnLogin.Text = "Login";
            this.cstbtnLogin.UseVisualStyleBackColor = false;
            this.cstbtnLogin.Click += new System.EventHandler(this.cstbtnLogin_Click);
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtPassword.Location = new System.Drawing.Point(92, 45);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(153, 21);
            this.txtPassword.TabIndex = 3;
            // 
            // lblProgress
            // 
            this.lblProgress.BackColor = System.Drawing.Color.Transparent;
            this.lblProgress.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblProgress.ForeColor = System.Drawing.Color.Black;
            this.lblProgress.Location = new System.Drawing.Point(33, 109);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(238, 30);
            this.lblProgress.TabIndex = 9;
            this.lblProgress.Text = "lbl";
            this.lblProgress.Visible = false;
            // 
            // lblError
            // 
            this.lblError.BackColor = System.Drawing.Color.Transparent;
            this.lblError.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblError.ForeColor = System.Drawing.Color.Red;
            this.lblError.Location = new System.Drawing.Point(35, 109);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(238, 30);
            this.lblError.TabIndex = 8;
            this.lblError.Text = "lbl";
            this.lblError.Visible = false;
            // 
            // pnlSelectFolder
            // 
            this.pnlSelectFolder.BackColor = System.Drawing.Color.Transparent;
            this.pnlSelectFolder.Controls.Add(this.cmbSharedFolders);
            this.pnlSelectFolder.Controls.Add(this.lblSelectFolder);
            this.pnlSelectFolder.Location = new System.Drawing.Point(-1, 52);
            this.pnlSelectFolder.Name = "pnlSelectFolder";
            this.pnlSelectFolder.Size = new System.Drawing.Size(278, 77);
            this.pnlSelectFolder.TabIndex = 11;
            this.pnlSelectFolder.Visible = false;
            // 
            // cmbSharedFolders
            // 
            this.cmbSharedFolders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSharedFolders.FormattingEnabled = true;
            this.cmbSharedFolders.Location = new System.Drawing.Point(37, 39);
            this.cmbSharedFolders.Name = "cmbSharedFolders";
            this.cmbSharedFolders.Size = new System.Drawing.Size(207, 21);
            this.cmbSharedFolders.TabIndex = 8;
            // 
            // lblSelectFolder
            // 
            this.lblSelectFolder.BackColor = System.Drawing.Color.Transparent;
            this.lblSelectFolder.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSelectFolder.Location = new System.Drawing.Point(6, 3);
            this.lblSelectFolder.Name = "lblSelectFolder";
            this.lblSelectFolder.Size = new System.Drawing.Size(272, 31);
            this.lblSelectFolder.TabIndex = 0;
            this.lblSelectFolder.Text = "Select a shared folder from below list";
            this.lblSelectFolder.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WifiLogin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 197);
            this.Controls.Add(this.pic_Close);
            this.Controls.Add(this.lblWifiLoginHeader);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlSelectFolder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WifiLogin";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "                                                 ";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.WifiLogin_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlSelectFolder.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Class OperationParams.
    /// </summary>
    public class OperationParams
    {
        /// <summary>
        /// The op type
        /// </summary>
        OperationType opType;
        /// <summary>
        /// The remote path
        /// </summary>
        string remotePath;

        /// <summary>
        /// Initializes a new instance of the <see cref="OperationParams"/> class.
        /// </summary>
        /// <param name="optype">The optype.</param>
        /// <param name="remotepath">The remotepath.</param>
        public OperationParams(OperationType optype, string remotepath)
        {
            // Holds the worker's input, which never changes after construction. RemotePath matters
            // only for Mapping, and Authentication passes an empty string.
            opType = optype;
            remotePath = remotepath;
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public OperationType Type { get { return opType; } }

        /// <summary>
        /// Gets the remote path.
        /// </summary>
        /// <value>The remote path.</value>
        public string RemotePath { get { return remotePath; } }
    }

    /// <summary>
    /// Class OperationResult.
    /// </summary>
    public class OperationResult
    {
        /// <summary>
        /// The shared folders
        /// </summary>
        private List<string> sharedFolders;
        /// <summary>
        /// The status
        /// </summary>
        private NetworkResourceEnumerator.ConnectionStatus status;

        /// <summary>
        /// Initializes a new instance of the <see cref="OperationResult"/> class.
        /// </summary>
        /// <param name="status">The status.</param>
        /// <param name="sharedfolders">The sharedfolders.</param>
        public OperationResult(NetworkResourceEnumerator.ConnectionStatus status, List<string> sharedfolders)
        {
            // Holds the worker's output. SharedFolders is null for mapping results and is read
            // only after an IsValid authentication.
            this.status = status;
            sharedFolders = sharedfolders;
        }

        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <value>The status.</value>
        public NetworkResourceEnumerator.ConnectionStatus Status { get { return status; } }

        /// <summary>
        /// Gets the shared folders.
        /// </summary>
        /// <value>The shared folders.</value>
        public List<string> SharedFolders { get { return sharedFolders; } }
    }
}
