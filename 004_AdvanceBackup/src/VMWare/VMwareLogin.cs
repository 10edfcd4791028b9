/*
 * Collects an address, port, user name and password for a host server, sends them as a
 * VMwareLoginCommand through the shared TCPClientWrapper, and completes the login when an
 * AdvanceBackupResponse comes back through Instance_MessageReceived. Saved credentials are read
 * into DictLoginDetails, one XML element per line and keyed by address. That dictionary fills the
 * fields and the address combo, and it is written back in full after a successful login or a
 * delete. The caller sets ApplicationDetails, IsBackup and HostType before showing the form, and
 * reads IPAddress, Port, UserName, Password, VMVersion and VirtualMachines after a DialogResult of
 * OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using UserControls.Utility;
using IDComponent.Utility;
using System.Drawing.Drawing2D;
using UserControls;
using IDComponent.AppResource;
using System.Runtime.InteropServices;
using IDComponent.Localization;
using System.IO;
using System.Xml;
using IDComponent.TCP;

namespace AdvanceBackup.VMware
{
    public partial class VMwareLogin : RoundEdgedForm
    {
        /// <summary>
        /// Shared helper for tracing, the autocomplete INI file, the user profile and the saved
        /// credential store; built in the constructor with the local path and the startup folder.
        /// </summary>
        private Util objUtil;

        /// <summary>
        /// Resource values looked up in the constructor and passed unchanged to WriteUserProfile
        /// when a successful login records VMVersion; both stay empty until the constructor fills
        /// them.
        /// </summary>
        string IBWINIDRIVEINI = string.Empty;
        string ELMERAIDRIVE = string.Empty;
        /// <summary>
        /// Must be set before the form loads: AppDataPath followed by the IBCOMMON subfolder
        /// locates AutoComp.ini and the user profile write, and a null value makes those steps
        /// throw into their catch blocks.
        /// </summary>
        public AppDetails ApplicationDetails { get; set; }
        /// <summary>
        /// Filled only after a successful non-FT login, from response.Response through an as-cast,
        /// so it is null when the response carries anything other than a List&lt;string&gt;.
        /// </summary>
        public List<string> VirtualMachines { get; set; }
        /// <summary>
        /// Input and output: in VMWARE_FT mode Load copies it into txtIPAddress; after a successful
        /// login it holds the trimmed text that was sent. Port, UserName and Password below are set
        /// the same way, only on success.
        /// </summary>
        public string IPAddress { get; set; }
        public string Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string VMVersion { get; set; }
        /// <summary>
        /// Set by the caller before Load: it shows or hides rbvCenter, picks localized or fixed
        /// validation messages, and through rbvCenter's visibility decides whether saved "vcenter"
        /// entries are listed in the combo.
        /// </summary>
        public bool IsBackup { get; set; }
        /// <summary>
        /// Caller-set mode. When it is VMWARE_FT it is never changed here and the address field
        /// stays locked; otherwise the login click overwrites it from the radio buttons as
        /// VMWARE_ESX_SERVER or VMWARE_VCENTER_SERVER.
        /// </summary>
        public Util.VMwareHostType HostType { get; set; }
        /// <summary>
        /// Raised with status "1" right after a login command is sent and with "0" when an
        /// AdvanceBackupResponse arrives, bracketing the wait for the reply.
        /// </summary>
        public event EventHandler<Util.StatusEventArgs> StopServicePolling;
        /// <summary>
        /// In-memory copy of the saved credentials keyed by address; the save and delete paths
        /// rewrite the whole store from it. Because Add rejects a duplicate key, a second stored
        /// line with the same address makes LoadLoginDetails stop in its catch.
        /// </summary>
        Dictionary<string, VMLoginDetails> DictLoginDetails = new Dictionary<string, VMLoginDetails>();

        public VMwareLogin()
        {
            // InitializeComponent must run first because every later line reads designer controls.
            // The form then subscribes to the singleton's MessageReceived, which FormClosing and
            // the close icon undo.
            InitializeComponent();
            objUtil = new Util(Util.GetLocalPath(), Application.StartupPath);
            TCPClientWrapper.Instance.MessageReceived += new MessageReceivedEventHandler(Instance_MessageReceived);
            this.FormClosing += new FormClosingEventHandler(VMwareLogin_FormClosing);
            txtPassword.UseSystemPasswordChar = true;
            // Keeps rbvCenter 10 pixels right of rbEsx whatever width rbEsx gets: with the
            // designer values 78 + 188 = 266, so rbvCenter.Left becomes 276.
            rbvCenter.Left = rbEsx.Right + 10;

            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            // The UI culture is switched to the user's chosen language before RenderControls walks
            // this form, and the layout code below runs after RenderControls, using the label
            // sizes it leaves.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);
            UserControls.Utility.LocalizationUtility.RenderControls(this);           

            // Each text box starts 10 pixels after its own label's right edge, so it follows that
            // label's width. With the designer label at x 8 and width 67, txtIPAddress.Left is 8 +
            // 67 + 10 = 85.
            txtIPAddress.Left = lblIPAddress.Right + 10;
            txtPort.Left = lblPort.Right + 10;
            txtUserName.Left = LBLUSERNAME.Right + 10;
            txtPassword.Left = LBLPASSWORD.Right + 10;

            // pnlLoginDetails.Right is in form coordinates (12 + 349 = 361) while the boxes sit
            // inside the panel, so the 19 absorbs that offset plus a margin: 361 - 85 - 19 = 257,
            // the designer width.
            txtIPAddress.Width = pnlLoginDetails.Right - txtIPAddress.Left - 19;
            txtPort.Width = pnlLoginDetails.Right - txtPort.Left - 19;
            txtUserName.Width = pnlLoginDetails.Right - txtUserName.Left - 19;
            txtPassword.Width = pnlLoginDetails.Right - txtPassword.Left - 19;
            // The combo is laid exactly over txtIPAddress, and cmbIPAddress_TextChanged mirrors
            // its text into the text box.
            cmbIPAddress.Size = new Size(txtIPAddress.Width, txtIPAddress.Height);
            cmbIPAddress.Location = new Point(txtIPAddress.Left, txtIPAddress.Top);
            // Applies the styling of the checked host type and pulls the first saved address of
            // that type into the combo. DictLoginDetails is still empty here, so the remaining
            // fields are not filled from it at this point.
            rbHostType_Click(null, null);
        }
        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat a click as a press on the
        /// title bar, which starts a window drag; VMwareLogin_MouseDown relies on this.
        /// </summary>
        public const Int32 WM_NCLBUTTONDOWN = 0xA1;
        public const Int32 HT_CAPTION = 0x2;

        /// <summary>
        /// Win32 imports used only by VMwareLogin_MouseDown; ReleaseCapture must come first so the
        /// mouse capture taken by the click does not block the drag.
        /// </summary>
        [DllImportAttribute("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Instance message recieved for vmware server
        /// </summary>
        void Instance_MessageReceived(object sender, TCPMessage message)
        {
            // Handles every TCP message the singleton delivers while this form is subscribed. Only
            // AdvanceBackupResponse is acted on: it ends the wait started by btnVMwareLogin_Click
            // and re-enables the inputs. It then either stores the results and closes with OK, or
            // shows a mapped error and leaves the form open.
            try
            {
                // The message can arrive on a non-UI thread; Invoke re-runs this handler
                // synchronously on the UI thread, and the return stops the original call from
                // touching controls a second time.
                if (this.InvokeRequired)
                {
                    this.Invoke(new MessageReceivedEventHandler(Instance_MessageReceived), new object[] { sender, message });
                    return;
                }
                if (message is AdvanceBackupResponse)
                {
                    if (StopServicePolling != null)
                    {
                        StopServicePolling(this, new Util.StatusEventArgs("0"));
                    }
                    objUtil.Write_Trace("VMwareLogin: TCP response recieved ");
                    pnlConnecting.Hide();
                    btnVMwareLogin.Enabled = true;
                    rbEsx.Enabled = rbvCenter.Enabled = true;
                    // In VMWARE_FT mode the address controls stay disabled and the reset panel is
                    // not shown again.
                    if (HostType != Util.VMwareHostType.VMWARE_FT)
                    {
                        txtIPAddress.Enabled = cmbIPAddress.Enabled = true;
                        if (cmbIPAddress.Visible)
                        {
                            fpnlReset.Show();
                        }
                        fpnlReset.Visible = true;
                    }
                    txtPort.Enabled = true;
                    txtUserName.Enabled = true;
                    txtPassword.Enabled = true;
                    string sError = string.Empty;
                    AdvanceBackupResponse response = message as AdvanceBackupResponse;
                    if (response != null)
                    {
                        if (response.IsSuccess)
                        {
                            // Outputs come from the text boxes rather than from the command; the
                            // boxes were disabled while waiting, so they still hold the values
                            // that were sent.
                            IPAddress = txtIPAddress.Text.Trim();
                            Port = txtPort.Text.Trim();
                            UserName = txtUserName.Text.Trim();
                            Password = txtPassword.Text.Trim();
                            VMVersion = response.VMVersion;

                            #region AutoComplete

                            // Address, port and user name each have a key under section
                            // "VMwareLogin" of AutoComp.ini. For each one, the comma list is read
                            // and the current text is appended when missing. The list is saved
                            // with outer commas trimmed, and the box's AutoCompleteCustomSource is
                            // rebuilt. Example: a stored "h1,h2" with "h3" entered becomes
                            // "h1,h2,h3"; an empty entry becomes ",h3" and is saved as "h3".
                            try
                            {
                                string itemp = string.Empty;
                                objUtil.ReadFromIni(ApplicationDetails.AppDataPath + "IBCOMMON\\", "AutoComp.ini", "VMwareLogin", "IPAddress", ref itemp);

                                List<string> lstItems = new List<string>(itemp.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
                                if (!lstItems.Contains(txtIPAddress.Text))
                                {
                                    itemp += "," + txtIPAddress.Text;
                                    objUtil.WriteIntoIni(ApplicationDetails.AppDataPath + "IBCOMMON\\", "AutoComp.ini", "VMwareLogin", "IPAddress", itemp.Trim(new char[] { ',' }));
                                }
                                txtIPAddress.Invalidate();
                                if (!string.IsNullOrEmpty(itemp.Trim(new char[] { ',' })))
                                {
                                    string[] strTemp = itemp.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                                    AutoCompleteStringCollection autocomp = new AutoCompleteStringCollection();
                                    autocomp.AddRange(strTemp);
                                    txtIPAddress.AutoCompleteCustomSource = autocomp;
                                }
                                lstItems.Clear();

                                itemp = string.Empty;
                                objUtil.ReadFromIni(ApplicationDetails.AppDataPath + "IBCOMMON\\", "AutoComp.ini", "VMwareLogin", "Port", ref itemp);
                                lstItems = new List<string>(itemp.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
                                if (!lstItems.Contains(txtPort.Text))
                                {
                                    itemp += "," + txtPort.Text;
                                    objUtil.WriteIntoIni(ApplicationDetails.AppDataPath + "IBCOMMON\\", "AutoComp.ini", "VMwareLogin", "Port", itemp.Trim(new char[] { ',' }));
                                }
                                txtPort.Invalidate();
                                if (!string.IsNullOrEmpty(itemp.Trim(new char[] { ',' })))
                                {
                                    string[] strTemp = itemp.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                                    AutoCompleteStringCollection autocomp = new AutoCompleteStringCollection();
                                    autocomp.AddRange(strTemp);
                                    txtPort.AutoCompleteCustomSource = autocomp;
                                }
                                lstItems.Clear();

                                itemp = string.Empty;
                                objUtil.ReadFromIni(ApplicationDetails.AppDataPath + "IBCOMMON\\", "AutoComp.ini", "VMwareLogin", "UserName", ref itemp);
                                lstItems = new List<string>(itemp.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries));
                                if (!lstItems.Contains(txtUserName.Text))
                                {
                                    itemp += "," + txtUserName.Text;
                                    objUtil.WriteIntoIni(ApplicationDetails.AppDataPath + "IBCOMMON\\", "AutoComp.ini", "VMwareLogin", "UserName", itemp.Trim(new char[] { ',' }));
                                }
                                txtUserName.Invalidate();
                                if (!string.IsNullOrEmpty(itemp.Trim(new char[] { ',' })))
                                {
                                    string[] strTemp = itemp.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                                    AutoCompleteStringCollection autocomp = new AutoCompleteStringCollection();
                                    autocomp.AddRange(strTemp);
                                    txtUserName.AutoCompleteCustomSource = autocomp;
                                }
                                lstItems.Clear();
                            }
                            catch
                            {
                            }
                            #endregion

                            // Errors in the autocomplete block are swallowed so that credentials
                            // are still saved and the form still closes. SaveLoginDetails runs
                            // before Close, while the text boxes still hold the accepted values.
                            SaveLoginDetails();
                            objUtil.WriteUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "VMwareVersion", VMVersion);
                            // Both branches close with OK; only the non-FT login also returns the
                            // virtual machine list from the response.
                            if (HostType == Util.VMwareHostType.VMWARE_FT)
                            {
                                DialogResult = DialogResult.OK;
                                Close();
                            }
                            else
                            {
                                VirtualMachines = response.Response as List<string>;
                                DialogResult = DialogResult.OK;
                                Close();
                            }

                        }
                        else
                        {
                            // Known server texts are matched as substrings in order, and the first
                            // match replaces the message; other texts are shown unchanged. For
                            // example, an error containing "The remote name could not be resolved"
                            // becomes the generic connect message, and an empty error gives
                            // "Unable to connect vmware server".
                            if (string.IsNullOrEmpty(response.ErrorMessage))
                            {
                                sError = "Unable to connect vmware server";
                            }
                            else
                            {
                                sError = response.ErrorMessage;

                                if (sError.Contains("The session is not authenticated."))
                                {
                                    sError = "Login failed due to incorrect user name or password.";
                                }
                                else if (sError.Contains("incorrect user name or password"))
                                {
                                    sError = "Login failed due to invalid Username or Password.";
                                }
                                else if (sError.Contains("Unable to connect to the remote server") || sError.Contains("The remote name could not be resolved"))
                                {
                                    sError = "Unable to connect remote Server \nPlease enter valid IP address / Port / Username / Password";
                                }
                            }
                            MessageBoxForm.Show(sError);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A fresh Util is built before tracing, so the trace does not depend on the state
                // of the existing field.
                objUtil = new Util(Util.GetLocalPath(), Application.StartupPath);
                objUtil.Write_Trace("Error in VMwareLoginInstance_MessageReceived: " + ex.ToString());
            }
        }

        /// <summary>
        /// Event to unsubscribe event while form closing event called
        /// </summary>
        void VMwareLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Delegate removal matches on target and method, so a new delegate instance
                // removes the handler added in the constructor. A second removal, after the close
                // icon already did it, does nothing. Without this step the singleton would keep
                // calling into a closed form.
                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
                objUtil.Write_Trace("VMwareLogin: TCP message recieved unsubscribed");
            }
            catch
            {

            }
        }

        /// <summary>
        /// Form load event for this form
        /// </summary>
        private void VMwareLogin_Load(object sender, EventArgs e)
        {
            try
            {
                // AlignControls stacks the panels first; the VMWARE_FT branch below then moves
                // them again. rbvCenter.Visible is set before LoadLoginDetails because that method
                // checks it to decide whether "vcenter" entries go into the combo.
                AlignControls();
                rbvCenter.Visible = this.IsBackup;
                LoadLoginDetails();

                if (HostType == Util.VMwareHostType.VMWARE_FT)
                {
                    // In VMWARE_FT mode the caller's IPAddress overrides whatever LoadLoginDetails
                    // put into the address box, and both address controls are locked.
                    txtIPAddress.Text = IPAddress;
                    txtIPAddress.Enabled = cmbIPAddress.Enabled = false;
                    pnlHostType.Hide();
                    // With the host type panel hidden, the layout moves up. With the designer
                    // sizes: details run from 60 to 181, the error label sits at 188 (bottom 203),
                    // the button at 208 (bottom 236), and the form height is 246.
                    pnlLoginDetails.Top = 60;
                    lblErrorMessage.Top = pnlLoginDetails.Bottom + 7;
                    pnlConnecting.Top = lblErrorMessage.Bottom + 6;
                    btnVMwareLogin.Top = lblErrorMessage.Bottom + 5;
                    Height = btnVMwareLogin.Bottom + 10;
                    lblTitleVMware.Text = "VMware Authentication";
                    btnVMwareLogin.Text = "Authenticate";
                }

                #region AutoComplete

                // Only loads the saved lists into the three AutoCompleteCustomSource collections;
                // new entries are added after a successful login. A missing or empty entry leaves
                // the box's source unchanged.
                try
                {
                    string itemp = string.Empty;
                    objUtil.ReadFromIni(ApplicationDetails.AppDataPath + "IBCOMMON\\", "AutoComp.ini", "VMwareLogin", "IPAddress", ref itemp);
                    if (!string.IsNullOrEmpty(itemp))
                    {
                        string[] strTemp = itemp.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        AutoCompleteStringCollection autocomp = new AutoCompleteStringCollection();
                        autocomp.AddRange(strTemp);
                        txtIPAddress.AutoCompleteCustomSource = autocomp;
                    }

                    itemp = string.Empty;
                    objUtil.ReadFromIni(ApplicationDetails.AppDataPath + "IBCOMMON\\", "AutoComp.ini", "VMwareLogin", "Port", ref itemp);
                    if (!string.IsNullOrEmpty(itemp))
                    {
                        string[] strTemp = itemp.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        AutoCompleteStringCollection autocomp = new AutoCompleteStringCollection();
                        autocomp.AddRange(strTemp);
                        txtPort.AutoCompleteCustomSource = autocomp;
                    }

                    itemp = string.Empty;
                    objUtil.ReadFromIni(ApplicationDetails.AppDataPath + "IBCOMMON\\", "AutoComp.ini", "VMwareLogin", "UserName", ref itemp);
                    if (!string.IsNullOrEmpty(itemp))
                    {
                        string[] strTemp = itemp.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                        AutoCompleteStringCollection autocomp = new AutoCompleteStringCollection();
                        autocomp.AddRange(strTemp);
                        txtUserName.AutoCompleteCustomSource = autocomp;
                    }
                }
                catch
                {
                }
                #endregion
            }
            catch
            {

            }
        }



        /// <summary>
        /// Close event for vmware server screen
        /// </summary>
        public void pictLoginClose_Click(object sender, EventArgs e)
        {
            try
            {
                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
                objUtil.Write_Trace("VMwareLogin: TCP message recieved unsubscribed");
                this.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Function to align controls
        /// </summary>
        private void AlignControls()
        {
            try
            {
                // Rebuilds the vertical layout from top to bottom, each control placed relative to
                // the one above. With the designer heights: host panel 60 to 93, details 105 to
                // 226, error label 233 to 248, login button 252 to 280, reset panel at (96, 254),
                // form height 287.
                this.pnlHostType.Show();
                pnlHostType.Location = new Point(12, 60);
                pnlLoginDetails.Location = new Point(12, pnlHostType.Bottom + 12);

                lblErrorMessage.Location = new Point(12, pnlLoginDetails.Bottom + 7);
                btnVMwareLogin.Location = new Point(204, lblErrorMessage.Bottom + 4);
                fpnlReset.Location = new Point(96, btnVMwareLogin.Top + 2);
                this.Height = btnVMwareLogin.Bottom + 7;
                this.Invalidate();
            }
            catch
            { }
        }
        /// <summary>
        /// Login button event for vmware server
        /// </summary>
        private void btnVMwareLogin_Click(object sender, EventArgs e)
        {
            try
            {
                if (!ValidateInputs())
                {
                    return;
                }
                // These locals shadow the public properties of the same names; the properties are
                // only set when a successful response arrives.
                string IPAddress = txtIPAddress.Text.Trim();
                string UserName = txtUserName.Text.Trim();
                string Password = txtPassword.Text.Trim();
                string Port = txtPort.Text.Trim();
                lblErrorMessage.Text = string.Empty;

                lblErrorMessage.Hide();
                // Outside VMWARE_FT mode, the host type sent is taken from the radio buttons at
                // click time.
                if (HostType != Util.VMwareHostType.VMWARE_FT)
                {
                    if (rbEsx.Checked)
                    {
                        HostType = Util.VMwareHostType.VMWARE_ESX_SERVER;
                    }
                    else
                    {
                        HostType = Util.VMwareHostType.VMWARE_VCENTER_SERVER;
                    }

                }
                // Disables every input until Instance_MessageReceived re-enables them, so the
                // values sent and the values later saved cannot differ. The connecting indicator
                // sits just under the error label.
                pnlConnecting.Top = lblErrorMessage.Bottom + 5;
                pnlConnecting.Show();
                btnVMwareLogin.Enabled = false;
                rbEsx.Enabled = rbvCenter.Enabled = false;
                txtIPAddress.Enabled = cmbIPAddress.Enabled = false;
                fpnlReset.Hide();
                txtPort.Enabled = false;
                txtUserName.Enabled = false;
                txtPassword.Enabled = false;
                VMwareLoginCommand command = new VMwareLoginCommand(IPAddress, Port, UserName, Password, HostType);
                TCPClientWrapper.Instance.SendMessage(command);
                if (StopServicePolling != null)
                {
                    StopServicePolling(this, new Util.StatusEventArgs("1"));
                }
            }
            catch (Exception)
            {
                // Any failure while preparing or sending closes the form with Cancel.
                DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        /// <summary>
        /// Function to validate login inputs
        /// </summary>
        private bool ValidateInputs()
        {
            // Checks address, port, user name and password in that order after trimming, so
            // whitespace-only counts as empty; the first empty field shows one message and returns
            // false. IsBackup chooses a localized message key over the fixed English text. Any
            // exception also yields false.
            try
            {
                if (string.IsNullOrEmpty(txtIPAddress.Text.Trim()))
                {
                    if (IsBackup)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizationString("VMWARE_IP_VM_VC"));
                    }
                    else
                    {
                        MessageBoxForm.Show("\r\nEnter IP address for connecting the Virtual machine / ESXi\r\n");
                    }
                    return false;
                }
                else if (string.IsNullOrEmpty(txtPort.Text.Trim()))
                {
                    if (IsBackup)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizationString("VMWARE_PORT_VM_VC"));
                    }
                    else
                    {
                        MessageBoxForm.Show("\r\nEnter port for connecting the Virtual machine / ESXi\r\n");
                    }
                    return false;
                }
                else if (string.IsNullOrEmpty(txtUserName.Text.Trim()))
                {
                    if (IsBackup)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizationString("VMWARE_UNAME_VM_VC"));
                    }
                    else
                    {
                        MessageBoxForm.Show("\r\nEnter username for connecting the Virtual machine / ESXi\r\n");
                    }
                    return false;
                }
                else if (string.IsNullOrEmpty(txtPassword.Text.Trim()))
                {
                    if (IsBackup)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizationString("VMWARE_PWD_VM_VC"));
                    }
                    else
                    {
                        MessageBoxForm.Show("\r\nEnter password for connecting the Virtual machine / ESXi\r\n");
                    }
                    return false;
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Mouse down event to drag the form
        /// </summary>
        private void VMwareLogin_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Only presses on the form surface reach this handler, so the window can be
                // dragged from empty areas but not from child controls.
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Paint event for control
        /// </summary>
        private void VMwareLogin_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // The rectangle starts one pixel outside the form, and DrawRoundedRectangle insets
                // it by the pen width, so a 1-pixel border lands on the outer pixels. For a 376 x
                // 289 form, (-1, -1, 377, 290) becomes (0, 0, 375, 288).
                Graphics g = e.Graphics;
                Rectangle rectangle = new Rectangle(-1, -1, this.Width + 1, this.Height + 1);
                Pen linePen = new Pen(Color.FromArgb(120, 150, 166));

                Graphics gfx = CreateGraphics();

                DrawRoundedRectangle(g, rectangle, 1, linePen, Color.Transparent);
                linePen.Dispose();
                gfx.Dispose();

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Function to draw rectangle in form
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                // Shrinks the bounds on every side by the pen width rounded up, so the stroke
                // stays inside the original rectangle; a 1.0 pen gives an inset of 1 on each side
                // and a width 2 smaller.
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);

                DrawPen.EndCap = DrawPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;

                GraphicsPath gfxPath = new GraphicsPath();
                // CornerRadius is the size of each arc's bounding box. The four quarter arcs run
                // clockwise from the top-left corner (start angles 180, 270, 0, 90), and
                // CloseAllFigures joins them with the straight sides.
                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();

                using (SolidBrush fillBrush = new SolidBrush(FillColor))
                {
                    gfx.FillPath(fillBrush, gfxPath);
                }
                gfx.DrawPath(DrawPen, gfxPath);
                gfxPath.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Key press event
        /// </summary>

        private void txtPort_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // A key is rejected unless it is a digit or a control character; control
                // characters such as Backspace still pass, so the box stays editable.
                e.Handled = !(char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Key down event for control
        /// </summary>

        private void txtPassword_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Space)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
                // Ctrl+V with more than 255 characters of clipboard text is blocked, a message is
                // shown and the box is emptied; exactly 255 characters still paste.
                if (e.Control && e.KeyCode == Keys.V)
                {
                    if (Clipboard.ContainsText())
                    {
                        if (Clipboard.GetText().Length > 255)
                        {
                            e.Handled = true;
                            e.SuppressKeyPress = true;
                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PWDCANTEXCEED255"), "");
                            txtPassword.Text = string.Empty;

                        }
                    }
                }
                if (e.Control && e.KeyCode == (Keys.A))
                {
                    txtPassword.SelectAll();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Attached to both radio buttons' Click and called from the constructor with null
        /// arguments. It styles the checked button bold blue and the other regular black, and sets
        /// the login button text. It then asks LoadLoginDetailsHostType for the first saved address
        /// of that type.
        /// </summary>
        private void rbHostType_Click(object sender, EventArgs e)
        {
            try
            {
                bool bCredential = false;
                if (rbEsx.Checked)
                {
                    btnVMwareLogin.Text = LocalizationUtility.GetLocalizationString("VMWARE_LOGIN_ESX");
                    rbEsx.Font = new Font("Arial", 13, FontStyle.Bold, GraphicsUnit.Pixel);
                    rbEsx.ForeColor = Color.FromArgb(0, 113, 188);
                    rbvCenter.Font = new Font("Arial", 13, FontStyle.Regular, GraphicsUnit.Pixel);
                    rbvCenter.ForeColor = Color.Black;
                    bCredential = LoadLoginDetailsHostType("esx");
                }
                else
                {
                    btnVMwareLogin.Text = LocalizationUtility.GetLocalizationString("VMWARE_LOGIN_VCENTER");
                    rbvCenter.Font = new Font("Arial", 13, FontStyle.Bold, GraphicsUnit.Pixel);
                    rbvCenter.ForeColor = Color.FromArgb(0, 113, 188);
                    rbEsx.Font = new Font("Arial", 13, FontStyle.Regular, GraphicsUnit.Pixel);
                    rbEsx.ForeColor = Color.Black;
                    bCredential = LoadLoginDetailsHostType("vcenter");
                }
                // A saved address now sits in the combo text, already copied into txtIPAddress by
                // cmbIPAddress_TextChanged. The direct call then fills port, user name, password
                // and radio state from DictLoginDetails when that address is a key. The combo
                // appears only with two or more entries, the reset panel with at least one.
                if (bCredential)
                {
                    cmbIPAddress_SelectedIndexChanged(null, null);
                    if (cmbIPAddress.Items.Count > 1)
                    {
                        cmbIPAddress.Show();
                        fpnlReset.Show();
                        mnuDeleteAllCred.Enabled = true;
                    }
                    if (cmbIPAddress.Items.Count > 0)
                    {
                        fpnlReset.Show();
                    }
                }
                else
                {
                    // With no saved address of this type, the combo is hidden and address, user
                    // name and password are cleared; the port keeps its value.
                    cmbIPAddress.Hide();
                    fpnlReset.Hide();
                    txtIPAddress.Text = txtUserName.Text = txtPassword.Text = string.Empty;
                    txtIPAddress.Show();
                    mnuDeleteAllCred.Enabled = false;
                }
            }
            catch
            {

            }
        }

        private bool LoadLoginDetailsHostType(string hosttype)
        {
            #region VMwareRestore

            // Returns true and sets cmbIPAddress.Text to the address of the first saved line whose
            // hosttype attribute equals the argument. Any other outcome returns false, including
            // an empty store or an unparsable line before a match.
            string Values = string.Empty;

            bool bCredential = false;
            try
            {
                Values = objUtil.Read_VMCredential();

                if (string.IsNullOrEmpty(Values))
                {
                    return bCredential;
                }

                // Escapes raw ampersands and apostrophes so that values the save code writes raw
                // still parse as XML. The ampersand must be escaped first, or the & inside the new
                // &apos; would itself be escaped. Example: user name x&y is read as x&amp;y, and
                // GetAttribute returns x&y.
                Values = Values.Replace("&", "&amp;");
                Values = Values.Replace("'", "&apos;");

                string[] strValue = Values.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                VMLoginDetails Details;
                foreach (string strNode in strValue)
                {
                    Details = new VMLoginDetails();
                    // Only lines containing the substring "ip" are parsed; Read moves to the
                    // element itself so GetAttribute can read its attributes.
                    if (strNode.Contains("ip"))
                    {
                        XmlReader innerReader1 = XmlReader.Create(new StringReader(strNode));
                        innerReader1.Read();

                        Details.hosttype = innerReader1.GetAttribute("hosttype");
                        if (Details.hosttype == hosttype)
                        {
                            cmbIPAddress.Text = innerReader1.GetAttribute("ip");
                            bCredential = true;
                            break;
                        }
                        innerReader1.Close();
                        innerReader1 = null;
                    }
                }
            }
            catch
            {
            }



            #endregion
            return bCredential;
        }

        private void LoadLoginDetails()
        {
            #region VMwareRestore

            // Rebuilds the combo list and DictLoginDetails from the credential store, decrypting
            // each password with Util.DecryptPwd so the dictionary holds plain text. Any parse
            // error is traced and ends the load at that line, keeping the entries read so far.
            string Values = string.Empty;
            string password = string.Empty;
            string sIpaddress = string.Empty;

            try
            {
                cmbIPAddress.Items.Clear();
                Values = objUtil.Read_VMCredential();

                if (string.IsNullOrEmpty(Values))
                {
                    return;
                }

                Values = Values.Replace("&", "&amp;");
                Values = Values.Replace("'", "&apos;");

                string[] strValue = Values.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                VMLoginDetails VL;

                DictLoginDetails.Clear();
                foreach (string strNode in strValue)
                {
                    VL = new VMLoginDetails();
                    if (strNode.Contains("ip"))
                    {
                        XmlReader innerReader1 = XmlReader.Create(new StringReader(strNode));
                        innerReader1.Read();

                        VL.hosttype = innerReader1.GetAttribute("hosttype");
                        VL.ip = sIpaddress = innerReader1.GetAttribute("ip");
                        VL.port = innerReader1.GetAttribute("port");
                        VL.username = innerReader1.GetAttribute("username");
                        password = innerReader1.GetAttribute("password");
                        password = Util.DecryptPwd(password);
                        VL.Password = password;
                        // A "vcenter" entry is left out of the combo while rbvCenter is hidden,
                        // but like every entry with an address it still goes into the dictionary;
                        // this branch only pumps pending messages.
                        if (VL.hosttype == "vcenter" && !rbvCenter.Visible)
                        {
                            Application.DoEvents();
                        }
                        else if (!string.IsNullOrEmpty(sIpaddress))
                            this.cmbIPAddress.Items.Add(sIpaddress);
                        if (!string.IsNullOrEmpty(sIpaddress))
                        {
                            DictLoginDetails.Add(sIpaddress, VL);
                        }
                        innerReader1.Close();
                        innerReader1 = null;
                    }
                }

                // The first listed address becomes the combo text and, through
                // cmbIPAddress_TextChanged, the address box text. With two or more entries the
                // combo replaces the text box and "Remove all credentials" is enabled.
                if (cmbIPAddress.Items.Count > 0)
                {
                    cmbIPAddress.Text = cmbIPAddress.Items[0].ToString();
                    if (cmbIPAddress.Items.Count > 1)
                    {
                        cmbIPAddress.Show();
                        fpnlReset.Show();
                        txtIPAddress.Hide();
                        mnuDeleteAllCred.Enabled = true;
                    }
                }
                // The reset panel is visible exactly when the address box ends up with
                // non-whitespace text.
                if (string.IsNullOrEmpty(txtIPAddress.Text.Trim()))
                {
                    fpnlReset.Visible = false;
                }
                else
                {
                    fpnlReset.Visible = true;
                }
            }
            catch (Exception ex)
            {
                this.objUtil.Write_Trace("Error in Settings.LoadMapDriveDetails: " + ex.Message);
            }



            #endregion

        }

        private void SaveLoginDetails()
        {
            string Values = string.Empty;
            string strValue = string.Empty;
            string password = string.Empty;

            try
            {
                // Upserts the current inputs under the trimmed address and writes every dictionary
                // entry back. When the address is already saved and the user name box is empty,
                // nothing is saved at all. Otherwise the old entry is removed first, so adding the
                // new one cannot hit a duplicate key.
                if (DictLoginDetails.ContainsKey(txtIPAddress.Text.ToString().Trim()))
                {
                    if (string.IsNullOrEmpty(txtUserName.Text.ToString()))
                    {
                        return;
                    }
                    DictLoginDetails.Remove(txtIPAddress.Text.ToString().Trim());

                }
                // One write of an empty string with true, followed by one write per entry with
                // false. mnuDeleteSelCred_Click uses the same pattern, and mnuDeleteAllCred_Click
                // makes only the first call.
                objUtil.Write_VMCredential("", true);
                VMLoginDetails VML = new VMLoginDetails();
                // The saved host type comes from the radio buttons, not from HostType.
                if (rbvCenter.Checked)
                    VML.hosttype = "vcenter";
                else
                    VML.hosttype = "esx";
                VML.ip = txtIPAddress.Text.ToString().Trim();
                VML.port = txtPort.Text.ToString().Trim();
                VML.username = txtUserName.Text.ToString().Trim();
                VML.Password = txtPassword.Text.ToString().Trim();
                DictLoginDetails.Add(txtIPAddress.Text.ToString().Trim(), VML);

                foreach (KeyValuePair<string, VMLoginDetails> pair in DictLoginDetails)
                {
                    try
                    {
                        password = pair.Value.Password;
                        password = Util.EncryptPwd(password);
                        // Each entry becomes one self-closing item element with an encrypted
                        // password. The two replacements turn &amp; and &apos; back into raw
                        // characters, which the loaders escape again before parsing.
                        strValue = "<item hosttype=\"" + pair.Value.hosttype + "\" ip=\"" + pair.Value.ip + "\" port=\"" + string.Format("{0}", pair.Value.port) + "\" username=\"" +
                                                        pair.Value.username + "\" password=\"" + password + "\"/>" + Environment.NewLine;

                        strValue = strValue.Replace("&amp;", "&");
                        strValue = strValue.Replace("&apos;", "'");
                        objUtil.Write_VMCredential(strValue.Trim(), false);
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("Error in VMwareLogin.SaveLoginDetails for loop: " + ex.Message);
                    }
                }

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in VMwareLogin.SaveLoginDetails: " + ex.Message);
            }
        }

        private void cmbIPAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Fills all fields from the dictionary entry whose key equals the trimmed combo
                // text; with no match, nothing changes. Checked is set in code, which does not
                // raise Click, so rbHostType_Click is not re-entered and the styling is repeated
                // here instead.
                VMLoginDetails ESXLoginDetails = new VMLoginDetails();

                if (DictLoginDetails.ContainsKey(cmbIPAddress.Text.ToString().Trim()))
                {
                    ESXLoginDetails = DictLoginDetails[cmbIPAddress.Text.ToString().Trim()];
                    txtIPAddress.Text = ESXLoginDetails.ip;
                    txtPort.Text = ESXLoginDetails.port;
                    txtUserName.Text = ESXLoginDetails.username;
                    txtPassword.Text = ESXLoginDetails.Password;
                    if (ESXLoginDetails.hosttype == "vcenter")
                    {
                        rbvCenter.Checked = true;
                        rbEsx.Checked = false;
                    }
                    else
                    {
                        rbEsx.Checked = true;
                        rbvCenter.Checked = false;
                    }

                    if (rbEsx.Checked)
                    {
                        btnVMwareLogin.Text = LocalizationUtility.GetLocalizationString("VMWARE_LOGIN_ESX");
                        rbEsx.Font = new Font("Arial", 13, FontStyle.Bold, GraphicsUnit.Pixel);
                        rbEsx.ForeColor = Color.FromArgb(0, 113, 188);
                        rbvCenter.Font = new Font("Arial", 13, FontStyle.Regular, GraphicsUnit.Pixel);
                        rbvCenter.ForeColor = Color.Black;
                    }
                    else
                    {
                        btnVMwareLogin.Text = LocalizationUtility.GetLocalizationString("VMWARE_LOGIN_VCENTER");
                        rbvCenter.Font = new Font("Arial", 13, FontStyle.Bold, GraphicsUnit.Pixel);
                        rbvCenter.ForeColor = Color.FromArgb(0, 113, 188);
                        rbEsx.Font = new Font("Arial", 13, FontStyle.Regular, GraphicsUnit.Pixel);
                        rbEsx.ForeColor = Color.Black;
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in VMwareLogin.cmbIPAddress_SelectedIndexChanged: " + ex.Message);
            }
        }

        private void cmbIPAddress_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Validation, the login command and saving all read txtIPAddress, so anything
                // typed or selected in the combo is mirrored into it.
                txtIPAddress.Text = cmbIPAddress.Text;
            }
            catch
            {
            }
        }

        private void btnVMwareReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Clears address, user name and password but not the port, and gives the reset
                // button its inactive colours; saved credentials are not touched.
                ClearTextBoxes();
                btnVMwareReset_EnabledChanged(false);
            }
            catch
            {
            }
        }
        private void ClearTextBoxes()
        {
            try
            {
                txtIPAddress.Text = string.Empty;
                txtUserName.Text = string.Empty;
                txtPassword.Text = string.Empty;
                cmbIPAddress.Text = string.Empty;
            }
            catch (Exception)
            { }
        }

        private void txtIPAddress_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The reset button looks active when any of address, user name or password holds
                // non-whitespace text; the port is not part of the test. The same test runs in all
                // three TextChanged handlers, so the look follows whichever field changes.
                if (string.IsNullOrEmpty(txtIPAddress.Text.Trim()) && string.IsNullOrEmpty(txtUserName.Text.Trim()) && string.IsNullOrEmpty(txtPassword.Text.Trim()))
                {
                    btnVMwareReset_EnabledChanged(false);
                }
                else
                {
                    btnVMwareReset_EnabledChanged(true);
                }
            }
            catch
            {
            }
        }

        private void txtUserName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtIPAddress.Text.Trim()) && string.IsNullOrEmpty(txtUserName.Text.Trim()) && string.IsNullOrEmpty(txtPassword.Text.Trim()))
                {
                    btnVMwareReset_EnabledChanged(false);
                }
                else
                {
                    btnVMwareReset_EnabledChanged(true);
                }

            }
            catch
            {
            }
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtIPAddress.Text.Trim()) && string.IsNullOrEmpty(txtUserName.Text.Trim()) && string.IsNullOrEmpty(txtPassword.Text.Trim()))
                {
                    btnVMwareReset_EnabledChanged(false);
                }
                else
                {
                    btnVMwareReset_EnabledChanged(true);
                }
            }
            catch
            {
            }
        }

        private void btnVMwareReset_EnabledChanged(bool bEnabled)
        {
            // Only recolours the button; Enabled is never changed, so it stays clickable. In the
            // inactive case all four colours equal the fpnlReset background (22, 144, 196), so the
            // button shows no hover or click feedback.
            if (bEnabled)
            {
                btnVMwareReset.CustomStyle.ClickColor = Color.FromArgb(9, 114, 159);
                btnVMwareReset.CustomStyle.MouseHoverBorderColor = Color.FromArgb(22, 144, 196);
                btnVMwareReset.CustomStyle.NormalColor = Color.FromArgb(22, 144, 196);
                btnVMwareReset.CustomStyle.SelectionColor = Color.FromArgb(15, 119, 177);

            }
            else
            {
                btnVMwareReset.CustomStyle.ClickColor = Color.FromArgb(22, 144, 196);
                btnVMwareReset.CustomStyle.MouseHoverBorderColor = Color.FromArgb(22, 144, 196);
                btnVMwareReset.CustomStyle.NormalColor = Color.FromArgb(22, 144, 196);
                btnVMwareReset.CustomStyle.SelectionColor = Color.FromArgb(22, 144, 196);
            }
        }

        private void pictDownArrow_MouseHover(object sender, EventArgs e)
        {
            try
            {
                pictDownArrow.Image = Properties.Resources.whitedownarrow_ovr;
            }
            catch
            {
            }
        }

        private void pictDownArrow_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                pictDownArrow.Image = Properties.Resources.whitedownarrow_nor;
            }
            catch
            {
            }
        }

        private void pictDownArrow_Click(object sender, EventArgs e)
        {
            try
            {
                contextMenuStripReset.Show(Cursor.Position.X, Cursor.Position.Y);
            }
            catch
            {
            }
        }

        private void mnuDeleteSelCred_Click(object sender, EventArgs e)
        {
            try
            {
                // Acts only when the combo text is a saved address. The entry is removed from the
                // dictionary and the combo before ClearTextBoxes empties the combo text it keys
                // on. Then the first remaining address is shown, or the plain text box returns
                // when none is left.
                if (DictLoginDetails.ContainsKey(cmbIPAddress.Text.ToString().Trim()))
                {
                    DictLoginDetails.Remove(cmbIPAddress.Text.ToString().Trim());
                    cmbIPAddress.Items.Remove(cmbIPAddress.Text.ToString().Trim());
                    ClearTextBoxes();
                    if (cmbIPAddress.Items.Count == 0)
                    {
                        cmbIPAddress.Hide();
                        txtIPAddress.Show();
                        fpnlReset.Hide();
                    }
                    else
                    {
                        cmbIPAddress.Text = cmbIPAddress.Items[0].ToString();
                    }

                    // Writes the remaining entries back in the same form as SaveLoginDetails;
                    // dictionary entries absent from the combo, such as hidden "vcenter" ones, are
                    // kept.
                    objUtil.Write_VMCredential("", true);
                    string password = string.Empty;
                    string strValue = string.Empty;
                    foreach (KeyValuePair<string, VMLoginDetails> pair in DictLoginDetails)
                    {
                        password = pair.Value.Password;
                        password = Util.EncryptPwd(password);
                        strValue = "<item hosttype=\"" + pair.Value.hosttype + "\" ip=\"" + pair.Value.ip + "\" port=\"" + string.Format("{0}", pair.Value.port) + "\" username=\"" +
                                                        pair.Value.username + "\" password=\"" + password + "\"/>" + Environment.NewLine;

                        strValue = strValue.Replace("&amp;", "&");
                        strValue = strValue.Replace("&apos;", "'");
                        objUtil.Write_VMCredential(strValue.Trim(), false);
                    }
                }
            }
            catch
            {
            }
        }

        private void mnuDeleteAllCred_Click(object sender, EventArgs e)
        {
            try
            {
                // Empties the fields, makes the single empty-string write with true that the save
                // paths start with, clears the dictionary and returns to the plain address box.
                ClearTextBoxes();
                objUtil.Write_VMCredential("", true);
                DictLoginDetails.Clear();
                cmbIPAddress.Hide();
                txtIPAddress.Show();
                fpnlReset.Hide();
            }
            catch
            {
            }
        }

        private void pictLoginClose_MouseHover(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(this.pictLoginClose, "Close");
            }
            catch
            {
            }
        }
        /// <summary>
        /// Value type holding one saved credential; its fields map to the hosttype, ip, port,
        /// username and password attributes of a stored item line. Password holds decrypted text
        /// and is encrypted only when written. Reading from DictLoginDetails yields a copy.
        /// </summary>
        public struct VMLoginDetails
        {
            public string hosttype;
            public string ip;
            public string port;
            public string username;
            public string Password;
        }
    }
}
