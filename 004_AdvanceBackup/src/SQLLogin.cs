/*
 * A borderless dialog that asks for a SQL Server instance and credentials, sends them through the
 * shared TCP client, and hands the returned database list and the credentials to its caller
 * through DialogResult and properties. The constructor subscribes to
 * TCPClientWrapper.Instance.MessageReceived and requests the instance list. Replies arrive in
 * Instance_MessageReceived, which moves to the UI thread, fills the server list, and for a login
 * reply stores the databases and closes the dialog with OK or Cancel. StopServicePolling is raised
 * with "1" right after a request is sent and with "0" when any AdvanceBackupResponse arrives. Each
 * successful login also adds the user name to a comma-separated list in an INI file, which feeds
 * the user name box's auto-complete.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AppResource = IDComponent.AppResource;
using IDComponent.AdvanceBackup.SQLUserDefinedTypes;
using IDComponent.TCP;
using IDComponent.Utility;
using UserControls;
using UserControls.Utility;
using AdvanceBackup.Properties;
using System.Runtime.InteropServices;

namespace AdvanceBackup
{
	/// <summary>
	/// SQLLogin class that has methods to connect to the SQL Server and to retrieve the details of the databases in it.
	/// </summary>
	public partial class SQLLogin : UserControls.RoundEdgedForm
	{
		/// <summary>
		/// Win32 non-client left-button-down message; with HT_CAPTION it makes Windows treat a
		/// click on the form as a click on a title bar, so the borderless form can be dragged.
		/// </summary>
		public const int WM_NCLBUTTONDOWN = 0xA1;
		public const int HT_CAPTION = 0x2;

		string appDataPath;
        /// <summary>
        /// Used for reading and writing the auto-complete INI file and for trace output; built once
        /// in the constructor.
        /// </summary>
        Util objUtil;

        /// <summary>
        /// Used with ReleaseCapture in SQLLogin_MouseDown to start a window drag.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Matches Instance_MessageReceived's signature so the handler can pass itself to
        /// Control.Invoke.
        /// </summary>
        public delegate void ParameterizedMethodInvoker(object param, TCPMessage message);

        /// <summary>
        /// Must be set before Load and before a login reply, because its AppDataPath locates the
        /// INI folder; if it is null, the surrounding try/catch blocks swallow the exception and
        /// auto-complete is skipped.
        /// </summary>
        public AppDetails ApplicationDetails { get; set; }
		#region " Constructor and Attributes "

        /// <summary>
        /// Initializes the login form and requests the list of SQL Server instances.
        /// </summary>
		public SQLLogin()
		{
			InitializeComponent();
                     objUtil = new Util(Util.GetLocalPath(), Application.StartupPath);
            // InvokeRequired and Invoke need a window handle, and a reply can arrive on another
            // thread before the form is shown; without a handle InvokeRequired returns false and
            // the handler would touch controls on the wrong thread.
            if (!this.IsHandleCreated)
                this.CreateHandle();
            // Subscribing before sending the request ensures the instance list reply cannot arrive
            // unheard.
            TCPClientWrapper.Instance.MessageReceived += new MessageReceivedEventHandler(Instance_MessageReceived);
                        TCPClientWrapper.Instance.SendMessage(new SQLInstanceList());

            if (StopServicePolling != null)
                this.StopServicePolling(this, new Util.StatusEventArgs("1"));

            toolTip1.SetToolTip(pictLognServRefresh, AppResource.ToolTips.GetLocalizationString("SQL_REFRESH"));
            
                     LocalizationUtility.RenderControls(this);
                    // Localization can change label and radio button widths, so controls are laid
                    // out again after RenderControls.
                    rbSQLAuth.Left = rbWinAuth.Right + 5;
                    // Keeps the text box's right edge fixed while it starts 5 pixels after the
                    // label: with the designer's right edge 340 and a label ending at 80, width
                    // becomes 255 and left 85. Width must be computed before Left moves, because
                    // Right depends on Left.
                    txtUserName.Width = this.txtUserName.Right - LBLUSERNAME.Right - 5;
                    txtUserName.Left = this.LBLUSERNAME.Right + 5;
                    txtPassword.Width = this.txtUserName.Width;
                    txtPassword.Left = this.txtUserName.Left;
		}

        /// <summary>
        /// Raised to stop ("1") or resume ("0") the service polling.
        /// </summary>
        public event EventHandler<Util.StatusEventArgs> StopServicePolling;

        private void Instance_MessageReceived(object sender, TCPMessage message)
        {
            // The event comes from the TCP client; the handler calls itself synchronously on the
            // UI thread and returns, so everything below runs on the UI thread.
            if (this.InvokeRequired)
            {
                ParameterizedMethodInvoker del = new ParameterizedMethodInvoker(Instance_MessageReceived);
                this.Invoke(del, sender, message);
                return;
            }
            if (message is AdvanceBackupResponse)
            {
                if (StopServicePolling != null)
                    this.StopServicePolling(this, new Util.StatusEventArgs("0"));

                AdvanceBackupResponse response = message as AdvanceBackupResponse;

                switch (response.CommandType)
                {
                    case AdvanceCommands.SQLInstanceList:

                        if (response.IsSuccess)
                        {
                            // Items are cleared only on success; on failure the combo box keeps
                            // whatever it held, which is empty after a refresh click.
                            cmbServer.Items.Clear();
                            if (response.Response != null && response.Response is string[])
                            {
                                string[] SQLInstances = response.Response as string[];
                                for (int iCount = 0; iCount < SQLInstances.Length; iCount++)
                                {
                                    cmbServer.Items.Add(SQLInstances[iCount]);
                                }
                                // Preselects the first instance so the login button has a server
                                // to send.
                                if (cmbServer.Items.Count > 0)
                                    cmbServer.Text = cmbServer.Items[0].ToString();
                            }
                        }
                        try
                        {
                            // Checking SQL authentication first guarantees a state change on
                            // rbSQLAuth, so its CheckedChanged handler runs when Windows
                            // authentication is checked and leaves the user name and password
                            // boxes cleared and disabled.
                            rbSQLAuth.Checked = true;
                            rbWinAuth.Checked = true;
                        }
                        catch { }
                        break;

                    case AdvanceCommands.SqlLogin:

                        // The login button was disabled when the request was sent; it is
                        // re-enabled here whether the login succeeded or failed.
                        this.BTNLOGINSQL.Enabled = true;
                        this.pictLoginClose.Enabled = true;

                        if (!response.IsSuccess)
                        {
                            MessageBoxForm.Show(response.ErrorMessage);
                            return;
                        }

                        #region Auto Complete

                        try
                        {
                            string username = String.Empty;
                            // The INI value is a comma-separated list of user names; a missing
                            // value leaves username empty.
                            this.objUtil.ReadFromIni(String.Concat(ApplicationDetails.AppDataPath.ToString(),@"IBCOMMON\"), "AutoComp.ini", "SQLLogin", "UserName", ref username);
                            List<string> connection = new List<string>(username.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
                            // The match is exact and case-sensitive.
                            if(!connection.Contains(txtUserName.Text))
                            {
                                // Appending to an empty list gives ",sa", trimmed to "sa" before
                                // writing; an empty user name from Windows authentication gives
                                // "sa," and is trimmed back to "sa", so the stored list does not
                                // change.
                                username = String.Concat(username, ",", txtUserName.Text);                              
                                this.objUtil.WriteIntoIni(String.Concat(ApplicationDetails.AppDataPath.ToString(),@"IBCOMMON\"), "AutoComp.ini", "SQLLogin", "UserName", username.Trim(new char[] { ',' }));
                            }
                            txtUserName.Invalidate();
                            if (!string.IsNullOrEmpty(username.Trim(new char[] { ',' })))
                            {
                                // RemoveEmptyEntries drops the leading empty entry left in the
                                // untrimmed local value.
                                string[] UserName = username.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                                AutoCompleteStringCollection source = new AutoCompleteStringCollection();
                                source.AddRange(UserName);
                                this.txtUserName.AutoCompleteCustomSource = source;
                            }

                            connection.Clear();
                        }
                        catch { }
                        
                        #endregion;

                        if (response.Response != null)
                        {
                            // If Response is not a List<DatabaseDetail>, the cast yields null and
                            // the check below treats it as no databases; when Response is null,
                            // Databases keeps any earlier value.
                            List<DatabaseDetail> databases = response.Response as List<DatabaseDetail>;
                            this.Databases = databases;
                            this.SimpleDbList = response.SimpleDBList;
                        }

                        if (this.Databases == null || this.Databases.Count <= 0)
                        {
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SQL_ADM_PRVG"), string.Empty, MessageBoxFormButtons.OK);
                            objUtil.Write_Trace("Unable to retrieve the database details. Ensure that you have given 'sysadmin' role to the NT AUTHORITY\\SYSTEM or the BUILTIN\\Administrators group in your SQL Server.");
                            // Setting DialogResult closes a dialog shown with ShowDialog; the
                            // handler is removed first so later replies do not reach the closed
                            // form.
                            this.DialogResult = DialogResult.Cancel;
                            TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
                            return;
                        }
                        // Credentials are read from the controls when the reply arrives, not when
                        // the request was sent.
                        this.ServerName = this.cmbServer.Text;
                        this.UserName = this.txtUserName.Text;
                        this.Password = this.txtPassword.Text;
                        this.DialogResult = DialogResult.OK;
                        TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
                        break;
                }
            }

            else if (message is TCPCommand)
            {
                TCPCommand command = message as TCPCommand;
                if ((command != null ) && (command.Command == Commands.CURSOR_CHANGE))
                {
                    // "1" shows the wait cursor; any other content restores the default cursor.
                    if (command.Contents == "1")
                        this.Cursor = Cursors.WaitCursor;
                    else
                        this.Cursor = Cursors.Default;
                }
            }
        }

		#endregion ;

        #region " Properties "
        /// <summary>
        /// List of SQL Server databases
        /// </summary>
        public List<DatabaseDetail> Databases
        {
            get;
            set;
        }

        public List<string> SimpleDbList
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the SQL Server
        /// </summary>
        public string ServerName
        {
            get;
            set;
        }

        /// <summary>
        /// SQL Server user name
        /// </summary>
        public string UserName
        {
            get;
            set;
        }

        /// <summary>
        /// SQL Server password
        /// </summary>
        public string Password
        {
            get;
            set;
        }

        /// <summary>
        /// Reads and writes the dialog's title label directly.
        /// </summary>
        public string LoginHeader
        {
            get
            {
                return lblMessageTitleSql.Text;
            }
            set
            {
                lblMessageTitleSql.Text = value;

            }
        }
        #endregion ;
        
        #region " Button Click Events "

        /// <summary>
        /// Validates input, sends the login request and disables the button until
        /// Instance_MessageReceived handles the SqlLogin reply; exceptions are swallowed.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
		{
			try
			{
                if (string.IsNullOrEmpty(this.cmbServer.Text))
                {
					MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SQL_SRV_EMPTY"));
					return;
                }

                // User name and password are required only for SQL authentication; under Windows
                // authentication the boxes were cleared by rbSQLAuth_CheckedChanged, so empty
                // strings are sent.
                if (this.rbSQLAuth.Checked)
                {
                    if (string.IsNullOrEmpty(this.txtUserName.Text))
                    {
						MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SQL_USR_EMPTY"));
						return;
                    }

                    if (string.IsNullOrEmpty(this.txtPassword.Text))
                    {
						MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SQL_PSWD_EMPTY"));
						return;
                    }
                }

                this.Cursor = Cursors.WaitCursor;

                TCPClientWrapper.Instance.SendMessage(new SQLLoginCommand(this.txtUserName.Text, this.txtPassword.Text, this.cmbServer.Text));

                if (StopServicePolling != null)
                    this.StopServicePolling(this, new Util.StatusEventArgs("1"));//Stop Polling

                this.Cursor = Cursors.Default;

                this.BTNLOGINSQL.Enabled = false;

            }
            catch (Exception)
            {
            }
		}

		/// <summary>
		/// Runs on both checking and unchecking, so any switch of authentication mode clears both
		/// fields; they are editable only under SQL authentication.
		/// </summary>
		private void rbSQLAuth_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
                this.txtPassword.Text = string.Empty;
                this.txtUserName.Text = string.Empty;

                this.txtPassword.Enabled = this.rbSQLAuth.Checked;
                this.txtUserName.Enabled = this.rbSQLAuth.Checked;
            }
            catch (Exception)
            {
            }
        }

        private void pictLoginClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Unsubscribes before closing so late replies are not delivered to a disposed
                // form.
                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
                this.DialogResult = DialogResult.Cancel;
                
                this.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The combo box is refilled when the SQLInstanceList reply reaches
        /// Instance_MessageReceived.
        /// </summary>
        private void pictLognServRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                cmbServer.Items.Clear();
                TCPClientWrapper.Instance.SendMessage(new SQLInstanceList());

                if (StopServicePolling != null)
                    this.StopServicePolling(this, new Util.StatusEventArgs("1"));//Stop Polling
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The refresh image shows normal, hover and pressed states through these mouse handlers.
        /// </summary>
        private void pictLognServRefresh_MouseHover(object sender, EventArgs e)
        {
            try
            {
                pictLognServRefresh.Image = Resources.ib_ico_loginrefresh_hover;
            }
            catch (Exception)
            {
            }
        }

        private void btnLogin_MouseHover(object sender, EventArgs e)
        {
            try
            {
                BTNLOGINSQL.Image = Resources.ids_btn_serverlogin_hover;
            }
            catch (Exception)
            {
            }
        }

        #endregion;

        #region "Button MouseMove"

        private void btnLogin_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                BTNLOGINSQL.Image = Resources.ids_btn_serverlogin_normal;
            }
            catch (Exception)
            {
            }
        }

        private void btnLogin_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                BTNLOGINSQL.Image = Resources.ids_btn_serverlogin_click;
            }
            catch (Exception)
            {
            }
        }

        private void pictLognServRefresh_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                pictLognServRefresh.Image = Resources.ib_ico_loginrefresh_normal;
            }
            catch (Exception)
            {
            }
        }

        private void pictLognServRefresh_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                pictLognServRefresh.Image = Resources.ib_ico_loginrefresh_click;
            }
            catch (Exception)
            {
            }
        }

        #endregion;

        #region "Button MouseLeave"

        private void btnLogin_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                BTNLOGINSQL.Image = Resources.ids_btn_serverlogin_normal;
            }
            catch
            {
            }
        }

        private void pictLognServRefresh_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                pictLognServRefresh.Image = Resources.ib_ico_loginrefresh_normal;
            }
            catch
            {
            }
        }
        #endregion;

        /// <summary>
        /// Builds the auto-complete list from the INI file; if the value is missing or empty the
        /// designer's empty custom source stays in place.
        /// </summary>
        private void SQLLogin_Load(object sender, EventArgs e)
        {
            try
            {
                // Moves the SQL radio button just right of the Windows one.
                rbSQLAuth.Left = rbWinAuth.Right + 6;
            }
            catch
            {

            }
            #region Auto Complete
                 
            try
            {
                string username = String.Empty;
                this.objUtil.ReadFromIni(String.Concat(ApplicationDetails.AppDataPath.ToString(),@"IBCOMMON\"), "AutoComp.ini", "SQLLogin", "UserName", ref username);

                if (!string.IsNullOrEmpty(username))
                {
                    string[] UserName = username.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    AutoCompleteStringCollection source = new AutoCompleteStringCollection();
                    source.AddRange(UserName);
                    this.txtUserName.AutoCompleteCustomSource = source;
                }
            }
            catch { }

            #endregion;
        }

        /// <summary>
        /// Fires only for clicks on the form's own surface, not on its child controls; releasing
        /// capture first lets the caption message start a normal window move.
        /// </summary>
        private void SQLLogin_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch
            {

            }
        }      
	}
}
