/*
 * Collects a UNC path, username and password, checks their format, and then tests the path in two
 * steps, each on a worker thread: a ping of the host, then a net-use check of the full path. While
 * each step runs, the UI thread polls every 100 ms for MapTrmn.txt and pumps messages, so
 * pic_Close_Click can cancel the wait by writing that file. A successful check rewrites the
 * per-user MapIMDet.txt so the new path is the current entry, adds it to the static lists and
 * properties, and closes the dialog with OK. NetworkPath_Load reads the same file to fill the
 * combo box and prefill the credentials.
 */
using IDComponent.Utility;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Xml;

namespace UserControls
{
    public partial class NetworkPathForBrowser : RoundEdgedForm
    {
        /// <summary>
        /// Added below lblErrorMsg.Bottom each time an error is shown, so the form grows to fit the
        /// message. For example, a label bottom of 237 gives a form height of 277.
        /// </summary>
        public int FormHeight = 40;
        /// <summary>
        /// Created in the constructor and used by every handler for tracing. Inside
        /// NetworkPath_Load a local of the same name hides it, but that method's catch block still
        /// uses this field.
        /// </summary>
        Util objUtil;
        #region Namespace

        #region NetApi32 Importer

        /// <summary>
        /// Used with SendMessage in NetworkPathForBrowser_MouseDown, so that pressing anywhere on
        /// the form and dragging moves the window.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// GetSystemMenu and EnableMenuItem are called only by DisableCloseButton and
        /// EnableCloseButton, to change the window menu item while validation runs.
        /// </summary>
        [DllImport("user32")]
        public static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32")]
        public static extern bool EnableMenuItem(IntPtr hMenu, uint itemId, uint uEnable);

        /// <summary>
        /// Frees the buffer that NetShareEnum allocates. EnumNetShares calls it after it has walked
        /// the entries.
        /// </summary>
        [DllImport("Netapi32.dll", SetLastError = true)]
        static extern int NetApiBufferFree(IntPtr Buffer);

        /// <summary>
        /// With level 1 the API returns an array of SHARE_INFO_1 records in bufPtr, and entriesread
        /// tells how many there are.
        /// </summary>
        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetShareEnum(
              StringBuilder ServerName,
              int level,
              ref IntPtr bufPtr,
              uint prefmaxlen,
              ref int entriesread,
              ref int totalentries,
              ref int resume_handle);

        //C# representation of SHARE_INFO_1 struct for NetShareEnum call 
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct SHARE_INFO_1
        {
            /// <summary>
            /// The field order must stay as it is, because PtrToStructure reads the fields in
            /// sequence and EnumNetShares moves from one record to the next by Marshal.SizeOf of
            /// this struct.
            /// </summary>
            public string shi1_netname;
            public uint shi1_type;
            public string shi1_remark;

            /// <summary>
            /// Builds an entry by hand. EnumNetShares fills its entries only through marshalling.
            /// </summary>
            public SHARE_INFO_1(string sharename, uint sharetype, string remark)
            {
                shi1_netname = sharename;
                shi1_type = sharetype;
                shi1_remark = remark;
            }
            /// <summary>
            /// Returns only the share name, so a list that shows these structs shows plain share
            /// names.
            /// </summary>
            public override string ToString()
            {
                return shi1_netname;
            }
        }
        #endregion
        #endregion
        #region Variables

        /// <summary>
        /// Set by pic_Close_Click, or when a wait loop sees MapTrmn.txt. btnValidate_Click checks
        /// it after each wait so that it stops working with a form that is closing.
        /// </summary>
        bool closed = false;
        /// <summary>
        /// Static, so every instance shares it for the life of the process. NetworkPath_Load adds
        /// the saved paths and btnValidate_Click adds newly validated ones. Both check Contains
        /// first, so the list holds no duplicates.
        /// </summary>
        public static List<string> validatedServers = new List<string>();
        /// <summary>
        /// Built only in btnValidate_Click, with the drive value "IP" and the password exactly as
        /// it was typed into the form.
        /// </summary>
        public struct validatedServersStruct
        {
            public string UNC;
            public string userName;
            public string password;
            public string drive;
            public validatedServersStruct(string path, string user, string pwd, string drv)
            {
                UNC = path;
                userName = user;
                password = pwd;
                drive = drv;
            }
        }

        /// <summary>
        /// Appended only when btnValidate_Click validates a path that validatedServers does not
        /// already hold. Paths loaded from the file go only to validatedServers, so the two lists
        /// can differ in length.
        /// </summary>
        public static List<validatedServersStruct> vs = new List<validatedServersStruct>();
        /// <summary>
        /// Sent together with HTCAPTION, these make the system treat a press in the client area as
        /// a press on the title bar, which starts a window move.
        /// </summary>
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HTCAPTION = 0x2;
        /// <summary>
        /// Asks NetShareEnum to return all entries in one buffer, so EnumNetShares needs no loop on
        /// the resume handle.
        /// </summary>
        private const uint MAX_PREFERRED_LENGTH = 0xFFFFFFFF;
        /// <summary>
        /// The only return code from NetShareEnum that EnumNetShares treats as success.
        /// </summary>
        private const int NERR_Success = 0;

        /// <summary>
        /// These five statics outlive the form. sUserEnteredUNC is set before the ping, even when
        /// validation later fails. The other four are set only after the net-use check succeeds.
        /// </summary>
        public static string serverName { get; set; }
        public static string strUsername { get; set; }
        public static string strPassword { get; set; }
        public static string sUserEnteredUNC { get; set; }
        /// <summary>
        /// Holds the path that CheckNetUseCommand returns through newUncPath, which can differ from
        /// the path the user entered.
        /// </summary>
        public static string strNewUNC { get; set; }

        /// <summary>
        /// Both threads are fields so that pic_Close_Click can check whether they are alive: thread
        /// runs PingDrive and loadThread runs CheckNetUseCommand.
        /// </summary>
        private Thread loadThread;
        private Thread thread;
        /// <summary>
        /// Filled in the constructor from the user profile. It forms one directory level of the
        /// MapIMDet.txt path in every method that reads or writes that file.
        /// </summary>
        string sTempUserName = string.Empty;
        /// <summary>
        /// These values are resolved from resources in the constructor. IBCOMMON is the folder
        /// under APPDATA_PATH that holds MapTrmn.txt and the per-user folders.
        /// </summary>
        string IBCOMMON = string.Empty;
        string IBWINIDRIVEINI = string.Empty;
        string ELMERAIDRIVE = string.Empty;
        string IBWINSERVERINI = string.Empty;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of NetworkPathForBrowser Class
        /// Initializes all the components
        /// </summary>
        public NetworkPathForBrowser()
        {
            // Must run first, so that the controls exist before the Load event and the handlers
            // use them.
            InitializeComponent();
            objUtil = new Util(Util.GetLocalPath(), Application.StartupPath);
            IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            // Reads the "username" value from the profile file under IBCOMMON into sTempUserName
            // by reference.
            objUtil.ReadUserProfile(objUtil.APPDATA_PATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "username", ref sTempUserName);
        }
        #endregion

        #region Methods

        /// <summary>
        ///  This method is called when the NetworkPath Form is Invoked.
        ///  This will check the existance of MapIMDet File for the UserName and display all the 
        ///  validated server information in the ippath combobox 
        /// </summary>       
        private void NetworkPath_Load(object sender, EventArgs e)
        {
            try
            {
                // This local Util hides the field for the rest of the try block.
                Util objUtil = new Util(Util.GetLocalPath(), Application.StartupPath);
                string sCurrentUser = Util.CurrentUser(objUtil.APPDATA_PATH);


                // Deletes a MapTrmn.txt left over from an earlier cancel. Without this, the first
                // wait loop in btnValidate_Click would find it and close the form at once.
                if (File.Exists(objUtil.APPDATA_PATH + IBCOMMON + "\\" + "MapTrmn.txt"))
                {
                    File.Delete(objUtil.APPDATA_PATH + IBCOMMON + "\\" + "MapTrmn.txt");
                }
                lblErrorMsg.Text = string.Empty;
                txtPassword.UseSystemPasswordChar = true;
                // Places the combo box exactly over txtUNCPath, so the two can swap places in the
                // layout by changing which one is visible.
                ippathcomboBox.Location = new Point(txtUNCPath.Left, txtUNCPath.Top);
                string strMapIMDetXml = string.Empty;
                // The same path, APPDATA_PATH + IBCOMMON\sTempUserName\sCurrentUser\MapIMDet.txt,
                // is built in SaveMapDetails and in ippathcomboBox_SelectedIndexChanged.
                if (File.Exists(objUtil.APPDATA_PATH + IBCOMMON + "\\" + @sTempUserName + "\\" + @sCurrentUser + @"\MapIMDet.txt"))
                {
                    objUtil.Read_File(objUtil.APPDATA_PATH + IBCOMMON + "\\" + @sTempUserName + "\\" + @sCurrentUser + @"\", @"MapIMDet.txt", ref strMapIMDetXml);
                    // The file holds one XML element per line. Splitting on both CR and LF with
                    // RemoveEmptyEntries drops the empty pieces that CRLF line ends leave.
                    string[] arrXml = strMapIMDetXml.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string mapDetailsx in arrXml)
                    {
                        if (mapDetailsx.Contains("drive"))
                        {
                            // Read moves onto the item element, so GetAttribute can then read its
                            // attributes.
                            XmlReader reader = XmlReader.Create(new StringReader(mapDetailsx));
                            reader.Read();

                            // Only entries whose drive attribute is two backslashes, the value
                            // SaveMapDetails writes, are network paths for this form. Every other
                            // entry is skipped here.
                            if (reader.GetAttribute("drive").Trim() == "\\\\")
                            {
                                string pathUNC = reader.GetAttribute("unc");
                                // The combo box gets one item per matching line, even if a path
                                // repeats. The shared list is guarded by Contains.
                                ippathcomboBox.Items.Add(pathUNC);
                                if (!validatedServers.Contains(pathUNC))
                                    validatedServers.Add(pathUNC);
                                // The combo text is empty only until the first matching entry sets
                                // it, so only that entry prefills the fields. Setting the combo
                                // text also fires ippathcomboBox_TextChanged, which copies the
                                // path into txtUNCPath.
                                if (ippathcomboBox.Text == "")
                                {
                                    this.ippathcomboBox.Text = reader.GetAttribute("unc").Trim();
                                    this.txtUserName.Text = reader.GetAttribute("username").Trim();
                                    string sPwd = reader.GetAttribute("password").Trim();
                                    // SaveMapDetails stores passwords encrypted with EncryptPwd,
                                    // so they are decrypted before being shown.
                                    sPwd = Util.DecryptPwd(sPwd);
                                    this.txtPassword.Text = sPwd;
                                }

                            }
                        }
                    }
                }
                // With zero or one saved path the text box shows instead. With one path, it
                // already holds that path, because ippathcomboBox_TextChanged copied it there.
                if (ippathcomboBox.Items.Count > 1)//if more than one items, keep combo display
                {
                    ippathcomboBox.Visible = true;
                    txtUNCPath.Visible = false;
                }
                else
                {
                    ippathcomboBox.Visible = false;
                    txtUNCPath.Visible = true;
                }

                // The same rule is used in the three TextChanged handlers and after failed checks.
                // The username placeholder counts as text, so with the designer defaults and no
                // saved file, Reset starts enabled.
                if (String.IsNullOrEmpty(this.txtUNCPath.Text.Trim()) && String.IsNullOrEmpty(this.txtUserName.Text.Trim()) && String.IsNullOrEmpty(this.txtPassword.Text.Trim()))
                {
                    btnReset.Enabled = false;
                }
                else
                {
                    btnReset.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in NetworkPathForBrowser.NetworkPath_Load: " + ex.ToString());

            }
        }

        /// <summary>
        /// Validate whether the input Server Name ,Username and Password are proper
        /// </summary>
        /// <param name="serverName">The UNC Path</param>
        /// <param name="strUsername">Username without domain information</param>
        /// <param name="strPassword">Password corresponding to the Username</param>
        /// <returns>True or false depending on whether the validation was successful or not</returns>
        private Boolean ValidateInput(string serverName, string strUsername, string strPassword)
        {
            // Checks run in this order and stop at the first failure. Each failure hides the
            // connecting panel, shows its message, grows the form below the label, focuses the
            // field at fault and returns false.
            try
            {
                if (String.IsNullOrEmpty(serverName))
                {
                    fpnlConnecting.Hide();
                    lblErrorMsg.Text = "Enter UNC Path";
                    lblErrorMsg.Show();
                    this.Height = lblErrorMsg.Bottom + FormHeight;
                    this.Invalidate();
                    txtUNCPath.Focus();
                    return false;
                }

                // Reads txtUNCPath.Text directly. btnValidate_Click passes that same text as
                // serverName, so the two are one value. The limit is 200 characters.
                if (txtUNCPath.Text.Length > 200)
                {
                    fpnlConnecting.Hide();
                    objUtil.Write_Trace("Selected network Path length is too long.The fully qualified file name must be less than 200 characters.");
                    lblErrorMsg.Text = "The network path is too long.";
                    lblErrorMsg.Show();
                    this.Height = lblErrorMsg.Bottom + FormHeight;
                    this.Invalidate();
                    txtUNCPath.Focus();
                    return false;
                }
                // btnValidate_Click has already put "\\" in front of any non-empty path, so this
                // strips that prefix. For example, "\\server\share" becomes "server\share", which
                // passes both checks below. "\\server" fails the first check and "\\server\" fails
                // the second.
                string newStr = serverName.Substring(2);

                if (newStr.Contains("\\") == false)
                {
                    fpnlConnecting.Hide();
                    lblErrorMsg.Text = @"Please check the format of UNC path. The format should be of the form \\IP Address or Computer name\dir""";
                    lblErrorMsg.Show();
                    this.Height = lblErrorMsg.Bottom + FormHeight;
                    this.Invalidate();
                    txtUNCPath.Focus();
                    return false;
                }

                if (newStr.EndsWith("\\"))
                {
                    fpnlConnecting.Hide();
                    lblErrorMsg.Text = @"Please check the format of UNC path. The format should be of the form \\IP Address or Computer name\dir""";
                    lblErrorMsg.Show();
                    this.Height = lblErrorMsg.Bottom + FormHeight;
                    this.Invalidate();
                    txtUNCPath.Focus();
                    return false;
                }
                // The grey placeholder text counts as no username.
                if (String.IsNullOrEmpty(strUsername) || strUsername == "domain\\username")
                {
                    fpnlConnecting.Hide();
                    lblErrorMsg.Text = "Enter Username.";
                    lblErrorMsg.Show();
                    this.Height = lblErrorMsg.Bottom + FormHeight;
                    this.Invalidate();
                    txtUserName.Focus();
                    return false;
                }

                // The password is not trimmed, so a password of only spaces passes this check.
                if (String.IsNullOrEmpty(strPassword))
                {
                    fpnlConnecting.Hide();
                    lblErrorMsg.Text = "Enter Password.";
                    lblErrorMsg.Show();
                    this.Height = lblErrorMsg.Bottom + FormHeight;
                    this.Invalidate();
                    txtPassword.Focus();
                    return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception during the checks counts as a failed validation.
                objUtil.Write_Trace("Error in NetworkPathForBrowser.ValidateInput: " + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// This event is triggered when the button btnValidate is clicked
        /// Validates the Username,Server Name and Password.If validated,the details are saved.
        ///Else the validation is terminated
        /// </summary>
        private void btnValidate_Click(object sender, EventArgs e)
        {
            try
            {
                // The inputs stay disabled while the checks run. Each failure path below enables
                // them again. On success the form closes.
                txtUNCPath.Enabled = txtUserName.Enabled = txtPassword.Enabled = false;
                List<string> listError = new List<string>();

                string newUncPath = string.Empty;
                // Writes the "\\" prefix back into the text box, so ValidateInput and every later
                // step see the normalised path. For example, "server\share" becomes
                // "\\server\share".
                if (!string.IsNullOrEmpty(txtUNCPath.Text))
                {
                    if (!txtUNCPath.Text.StartsWith("\\\\"))
                    {
                        this.txtUNCPath.Text = @"\\" + this.txtUNCPath.Text;
                    }
                }
                lblErrorMsg.Text = string.Empty;
                // Resets the form to its base height, which removes the space that an earlier
                // error message added.
                this.Height = 260;
                this.Invalidate();
                if (!ValidateInput(this.txtUNCPath.Text, this.txtUserName.Text, this.txtPassword.Text))
                {
                    fpnlConnecting.Hide();
                    this.btnValidate.Enabled = true;
                    this.txtUNCPath.Enabled = txtUserName.Enabled = txtPassword.Enabled = true;

                    if (String.IsNullOrEmpty(this.txtUNCPath.Text.Trim()) && String.IsNullOrEmpty(this.txtUserName.Text.Trim()) && String.IsNullOrEmpty(this.txtPassword.Text.Trim()))
                    {
                        btnReset.Enabled = false;
                    }
                    else
                    {
                        btnReset.Enabled = true;
                    }
                    this.Invalidate();
                    return;
                }
                else
                {
                    // From here until a result is known, Validate and Reset are disabled, the
                    // connecting panel shows and the window's close menu item is disabled.
                    this.btnValidate.Enabled = btnReset.Enabled = false;
                    fpnlConnecting.Show();
                    DisableCloseButton(this);
                    lblErrorMsg.Hide();
                    this.Invalidate();
                }
                // The trimmed path is the value published in sUserEnteredUNC and saved to the
                // file.
                string sResponse = this.txtUNCPath.Text.Trim();

                sUserEnteredUNC = sResponse;
                string server = sResponse;

                string userName = this.txtUserName.Text.Trim();
                string password = this.txtPassword.Text;

                string tmpserver = server;

                // Reduces the path to the host name for the ping. For example,
                // "\\server\share\dir" becomes "server\share\dir" after the first step and
                // "server" after the second.
                if (tmpserver.StartsWith("\\\\"))
                {
                    server = server.Substring(server.IndexOf("\\\\") + 2).Trim();
                }
                if (server.Contains("\\"))
                {
                    server = server.Substring(0, server.IndexOf("\\")).Trim();
                }

                bool ping = false;
                // The lambda writes the captured local ping. It is read only after IsAlive turns
                // false.
                thread = new Thread(() => ping = PingDrive(server));
                thread.Start();


                // Every 100 ms this loop checks for MapTrmn.txt and runs DoEvents, so the window
                // keeps painting and clicks on the close picture are handled while the ping runs.
                while(thread.IsAlive)
                {
                    // pic_Close_Click writes this file when it cancels. The loop tests only
                    // whether the file exists. The file stays in place until the next Load deletes
                    // it.
                    if (File.Exists(objUtil.APPDATA_PATH + IBCOMMON + "\\" + "MapTrmn.txt"))
                    {
                        objUtil.Write_Trace("NetworkPathBrowser: Constants.MapTerminationFile File Exists terminating thread");
                        this.closed = true;
                        this.DialogResult = DialogResult.Cancel;
                        this.Close();
                        return;
                    }
                    Thread.Sleep(100);
                    Application.DoEvents();
                }

                // Set when a close was requested from pic_Close_Click. The form is closed here in
                // case the wait loop ended before it saw MapTrmn.txt, and no control is touched
                // afterwards.
                if (this.closed)
                {
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    return;
                }

                // The message shows tmpserver, the full trimmed path, not just the host that was
                // pinged.
                if (ping == false)
                {
                    lblErrorMsg.Text = "Could not connect to the selected path: " + tmpserver;
                    lblErrorMsg.Show();
                    this.Height = lblErrorMsg.Bottom + FormHeight;
                    this.Invalidate();
                    objUtil.Write_Trace("NetworkPathBrowser.btnvalidate_Click: ping returned false for server: " + sUserEnteredUNC);
                    fpnlConnecting.Hide();
                    EnableCloseButton(this);
                    this.btnValidate.Enabled = true;
                    this.txtUNCPath.Enabled = txtUserName.Enabled = txtPassword.Enabled = true;

                    if (String.IsNullOrEmpty(this.txtUNCPath.Text.Trim()) && String.IsNullOrEmpty(this.txtUserName.Text.Trim()) && String.IsNullOrEmpty(this.txtPassword.Text.Trim()))
                    {
                        btnReset.Enabled = false;
                    }
                    else
                    {
                        btnReset.Enabled = true;
                    }
                    return;
                }
                else
                {
                    objUtil.Write_Trace("NetworkPathBrowser.btnvalidate_Click: ping returned true for server: " + sUserEnteredUNC);

                    bool result = false;
                    // CheckNetUseCommand gets the full path and the credentials. Through the
                    // captured locals it fills listError with error details and newUncPath with
                    // the resolved path. result is read only after the thread ends.
                    loadThread = new Thread(() => result = objUtil.CheckNetUseCommand(sUserEnteredUNC, userName, password, ref listError, ref newUncPath, ""));
                    loadThread.Start();
                    // Works like the ping wait above. Here the form closes and pumps messages one
                    // more time before returning.
                    while (loadThread.IsAlive)
                    {
                        if (File.Exists(objUtil.APPDATA_PATH + IBCOMMON + "\\" + "MapTrmn.txt"))
                        {
                            objUtil.Write_Trace("NetworkPathBrowser: Constants.MapTerminationFile File Exists terminating thread");
                            this.closed = true;
                            this.DialogResult = DialogResult.Cancel;
                            this.Close();
                            Application.DoEvents();
                            return;
                        }
                        Thread.Sleep(100);
                        Application.DoEvents();
                    }

                    // Covers a close that was requested while the loop ran but that the file check
                    // did not see. No control is touched after that.
                    if (this.closed)
                        return;

                    if (result)
                    {
                        objUtil.Write_Trace("NetworkPathBrowser.btnvalidate_Click: CheckNetUse returned true for server: " + sUserEnteredUNC);
                        objUtil.newPathUNC = newUncPath;
                        strNewUNC = newUncPath;
                        objUtil.Write_Trace("Connected to the server: " + tmpserver);
                        // When the resolved path differs, it is saved second. The second call
                        // rewrites the first entry with currentuse="0", so the resolved path ends
                        // up as the current entry in the file.
                        SaveMapDetails(sUserEnteredUNC, userName, password, "IP");

                        if(sUserEnteredUNC != strNewUNC)
                        {
                            SaveMapDetails(strNewUNC, userName, password, "IP");
                        }
                        // Only the entered path goes into the shared lists, never the resolved
                        // path.
                        if (!validatedServers.Contains(sUserEnteredUNC))
                        {
                            validatedServers.Add(sUserEnteredUNC);
                            validatedServersStruct pathStruct = new validatedServersStruct(sUserEnteredUNC, userName, password, "IP");
                            vs.Add(pathStruct);
                        }

                        strUsername = userName;
                        strPassword = password;
                        serverName = sUserEnteredUNC;

                        this.DialogResult = DialogResult.OK;
                        this.Close();
                    }
                    else
                    {
                        objUtil.Write_Trace("NetworkPathBrowser.btnvalidate_Click: CheckNetUse returned false for server: " + sUserEnteredUNC);
                        // GetErrorByPriority reduces the collected errors to the one message shown
                        // in lblErrorMsg.
                        String sErrorDesc = objUtil.GetErrorByPriority(listError);
                        objUtil.Write_Trace("Could not connect to the server: " + tmpserver);
                        objUtil.Write_Trace("Error: " + sErrorDesc);
                        fpnlConnecting.Hide();
                        EnableCloseButton(this);
                        this.btnValidate.Enabled = true;
                        this.txtUNCPath.Enabled = txtUserName.Enabled = txtPassword.Enabled = true;
                        if (String.IsNullOrEmpty(this.txtUNCPath.Text.Trim()) && String.IsNullOrEmpty(this.txtUserName.Text.Trim()) && String.IsNullOrEmpty(this.txtPassword.Text.Trim()))
                        {
                            btnReset.Enabled = false;
                        }
                        else
                        {
                            btnReset.Enabled = true;
                        }
                        lblErrorMsg.Text = sErrorDesc;
                        lblErrorMsg.Show();
                        this.Height = lblErrorMsg.Bottom + FormHeight;
                        this.Invalidate();
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in NetworkPathForBrowser.btnValidate_Click: " + ex.ToString());
            }
        }

        /// <summary>
        /// Stores the validated path details in the MapIMDet.txt file and marks the other saved paths as not in use
        /// </summary>
        /// <param name="serverName">The UNC Path</param>
        /// <param name="strUsername">Username for the path</param>
        /// <param name="strPassword">Password for the path</param>
        /// <param name="driveType">Type of the drive</param>
        private void SaveMapDetails(string serverName, string strUsername, string strPassword, string driveType)
        {
            // Rebuilds the whole file in memory. The new entry comes first with currentuse="1".
            // Entries for other drive types follow unchanged. Other network-path entries follow
            // with currentuse="0". An existing entry for the same path is dropped, so each path
            // appears only once.
            String sCurrentUser = Util.CurrentUser(objUtil.APPDATA_PATH);
            objUtil.Write_Trace("Saving Map Drive Details");
            string sxml = string.Empty;
            string strTempFile = string.Empty;
            string strMapIMDetXml = string.Empty;
            string strRead = string.Empty;
            try
            {
                // The password is encrypted before the XML is built. NetworkPath_Load and
                // ippathcomboBox_SelectedIndexChanged decrypt it again with DecryptPwd.
                strPassword = Util.EncryptPwd(strPassword);
                sxml = "<item drive=\"" + "\\\\" + "\" unc=\"" + serverName + "\" username=\"" + strUsername + "\" password=\"" + strPassword + "\" currentuse=\"1\"/>";
                // & is replaced first. Doing it after the apos replacement would turn "&apos;"
                // into "&amp;apos;".
                sxml = sxml.Replace("&", "&amp;");
                sxml = sxml.Replace("'", "&apos;");
                strTempFile = objUtil.APPDATA_PATH + IBCOMMON + "\\" + @sTempUserName + "\\" + @sCurrentUser + @"\MapIMDet.txt";
                // The file is read into memory here and deleted only just before the whole
                // contents are rewritten below.
                if (File.Exists(strTempFile))
                {
                    objUtil.Write_Trace("NetworkPathForBrowser.SaveMapDetails: Deleting file: " + strTempFile);
                    objUtil.Read_File(objUtil.APPDATA_PATH + IBCOMMON + "\\" + @sTempUserName + "\\" + @sCurrentUser + @"\", @"MapIMDet.txt", ref strRead);
                }
                // If the file does not exist, strRead stays empty, no lines result, and the new
                // file holds only the new entry.
                string[] arrXml = strRead.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string mapDetailsx in arrXml)
                {
                    if (mapDetailsx.Contains("drive"))
                    {
                        XmlReader reader = XmlReader.Create(new StringReader(mapDetailsx));
                        reader.Read();
                        // Entries for other drive types are copied exactly as they were read.
                        if (reader.GetAttribute("drive").Trim() != "\\\\")
                        {
                            sxml = sxml + Environment.NewLine + mapDetailsx;
                        }
                        else
                        {
                            // Skipping the entry with the same path stops the path from being
                            // written twice.
                            if (reader.GetAttribute("unc").Trim() != serverName)
                            {
                                // GetAttribute returns unescaped text, so the rebuilt line must be
                                // escaped again in the same order as the new entry. Otherwise a
                                // value containing & could not be parsed on the next read.
                                var result = "<item drive=\"" + reader.GetAttribute("drive").Trim() + "\" unc=\"" + reader.GetAttribute("unc").Trim() + "\" username=\"" + reader.GetAttribute("username").Trim() + "\" password=\"" + reader.GetAttribute("password").Trim() + "\" currentuse=\"0\"/>";
                                result = result.Replace("&", "&amp;");
                                result = result.Replace("'", "&apos;");
                                sxml = sxml + Environment.NewLine + result;
                            }
                        }
                    }
                }
                // WriteFile_Append adds to the file, so the old file is deleted first. Without
                // this, the earlier lines would remain after the new contents.
                if (File.Exists(strTempFile))
                    Util.DeleteFileEx(strTempFile);
                objUtil.WriteFile_Append(objUtil.APPDATA_PATH + IBCOMMON + "\\" + @sTempUserName + "\\" + @sCurrentUser + @"\", @"MapIMDet.txt", sxml, Encoding.Unicode);
                objUtil.Write_Trace("NetworkPathBroswer.SaveMapDetails: Saving details to file " + strTempFile);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in NetworkPathForBrowser.SaveMapDetails: " + ex.ToString());
            }
        }

        /// <summary>
        /// pic_close click event stops the running validation or closes the form
        /// </summary>
        private void pic_Close_Click(object sender, EventArgs e)
        {
            try
            {
                // Set before anything else, so that btnValidate_Click, on returning from its wait,
                // stops at its closed check.
                this.closed = true;

                // Aborts the running net-use check and writes MapTrmn.txt, which makes the wait
                // loop in btnValidate_Click cancel and close the form. The loops check only that
                // the file exists, not what it contains.
                if (loadThread != null && loadThread.IsAlive)
                {
                    this.closed = true;
                    loadThread.Abort();
                    Application.DoEvents();
                    File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\" + "MapTrmn.txt", "3");
                }
                // The ping thread is tested on its own. The else branch belongs only to this if,
                // so it also runs when only loadThread was alive. In that case the form is closed
                // here as well.
                if (thread != null && thread.IsAlive)
                {
                    this.closed = true;
                    thread.Abort();
                    Application.DoEvents();
                    File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\" + "MapTrmn.txt", "3");
                }
                else
                {
                    // Used when no ping is running: the dialog ends with Cancel, then closes and
                    // disposes itself.
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    this.Dispose();
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in NetworkPathForBrowser.pic_Close_Click: " + ex.ToString());
            }
        }

        /// <summary>
        /// Reads the file again to find the credentials for the chosen path. The first network-path
        /// entry whose unc equals the selected item wins, because of the break.
        /// </summary>
        private void ippathcomboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                String sCurrentUser = Util.CurrentUser(objUtil.APPDATA_PATH);
                string strRead = string.Empty;
                // This local hides the field. It is read from the same resource key, so the file
                // path is the same as in NetworkPath_Load.
                string IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
                if (File.Exists(objUtil.APPDATA_PATH + IBCOMMON + "\\" + @sTempUserName + "\\" + @sCurrentUser + @"\MapIMDet.txt"))
                {
                    objUtil.Read_File(objUtil.APPDATA_PATH + IBCOMMON + "\\" + sTempUserName + "\\" + @sCurrentUser + @"\", "MapIMDet.txt", ref strRead);

                    string[] arrXml = strRead.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string userDetails in arrXml)
                    {
                        if (userDetails.Contains("drive"))
                        {
                            XmlReader reader = XmlReader.Create(new StringReader(userDetails));
                            reader.Read();
                            string srvname = reader.GetAttribute("unc").Trim();
                            if (reader.GetAttribute("drive").Trim() == "\\\\" && srvname == ippathcomboBox.SelectedItem.ToString())
                            {
                                // Sets the text colour to black, because the box now holds a real
                                // username and not the grey placeholder.
                                txtUserName.ForeColor = Color.Black;
                                this.txtUserName.Text = reader.GetAttribute("username").Trim();
                                string sPwd = reader.GetAttribute("password").Trim();
                                sPwd = Util.DecryptPwd(sPwd);
                                this.txtPassword.Text = sPwd;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in NetworkPathForBrowser.ippathcomboBox_SelectedIndexChanged: " + ex.ToString());
            }
        }

        /// <summary>
        /// Copies the combo text into the text box, because btnValidate_Click reads the path only
        /// from txtUNCPath, even while the combo box is the visible control.
        /// </summary>
        private void ippathcomboBox_TextChanged(object sender, EventArgs e)
        {
            try
            {
                txtUNCPath.Text = ippathcomboBox.Text;
            }
            catch { };
        }
        /// <summary>
        /// This method checks for the availability of the server chosen
        /// </summary>
        /// <param name="serverName">Server name</param>
        /// <returns>True or false based on whether the server is online or not</returns>
        public bool PingDrive(string serverName)
        {
            // Runs on the worker thread that btnValidate_Click starts, and it writes traces from
            // that thread.
            objUtil.Write_Trace("Entering method to ping and check if the server is online.Server: " + serverName);
            Ping ping = new Ping();
            try
            {
                string sServerName = serverName;
                // Any status other than Success returns false, as does any exception, such as one
                // for a host name that cannot be resolved. The Ping is disposed in finally on
                // every path.
                if (ping.Send(sServerName).Status != IPStatus.Success)
                {
                    objUtil.Write_Trace("Could not connect to the selected path:: " + serverName);
                    return false;
                }

                objUtil.Write_Trace("Ping successful for Server: " + serverName);
                return true;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in NetworkPathForBrowser.PingDrive: " + ex.ToString());
                return false;
            }
            finally
            {
                ping.Dispose();
            }
        }

        /// <summary>
        /// this method is used to get the  physical drives.fetch all the shared folders of the server.
        /// </summary>
        /// <param name="Server">server name</param>
        /// <returns>the names of the shared disk folders of the server.</returns>
        public List<string> EnumNetShares(string Server)
        {
            // Always returns a list. On a non-zero return code or an exception the list is empty,
            // or holds only the entries gathered before the exception.
            List<string> ShareCollection = new List<string>();
            try
            {
                int EntriesRead = 0;
                int TotalEntries = 0;
                int Resume = 0;
                IntPtr bufPtr = IntPtr.Zero;

                int SHARE_INFO_1_Size = Marshal.SizeOf(typeof(SHARE_INFO_1));

                // Passes Server as the target machine and requests level 1, so the buffer holds
                // SHARE_INFO_1 records.
                int ret = NetShareEnum(new StringBuilder(Server), 1, ref bufPtr, MAX_PREFERRED_LENGTH, ref EntriesRead, ref TotalEntries, ref Resume);

                if (ret == NERR_Success)
                {
                    IntPtr tempPtr = bufPtr;

                    for (int i = 0; i < EntriesRead; i++)
                    {
                        SHARE_INFO_1 shi1 = (SHARE_INFO_1)Marshal.PtrToStructure(tempPtr, typeof(SHARE_INFO_1));
                        // Only entries whose type is 0 are added to the result. Every other type
                        // is skipped, but the pointer still moves past it.
                        if (shi1.shi1_type == 0)
                        {
                            objUtil.Write_Trace("List Top dir in netbrowser " + shi1.shi1_netname);
                            ShareCollection.Add(shi1.shi1_netname);
                        }
                        // Moves to the next record. Every record is SHARE_INFO_1_Size bytes long,
                        // so record i starts at bufPtr + i × size.
                        tempPtr += SHARE_INFO_1_Size;
                    }

                    NetApiBufferFree(bufPtr);
                    return ShareCollection;
                }
                else
                    objUtil.Write_Trace("Exception occured in NetworkView.EnumNetShares1. Error code " + ret);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Exception occured in NetworkView.EnumNetShares2. " + ex.Message.ToString());
            }
            return ShareCollection;
        }

        /// <summary>
        /// This method is triggered when the mouse is clicked in the form
        /// </summary>
        private void NetworkPathForBrowser_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Releases the mouse capture and then sends a left-button-down on the caption to
                // the form, so the system moves the window while the button stays down.
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HTCAPTION, 0);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Exception occured in NetworkView.NetworkPathForBrowser_MouseDown. " + ex.Message.ToString());

            }
        }

        /// <summary>
        /// This method is triggered when the Reset button is clicked
        /// The datas in the form are cleared 
        /// </summary>
        private void btnReset_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing both boxes fires their TextChanged handlers. The combo handler copies
                // its empty text into txtUNCPath again.
                txtUNCPath.Text = "";
                ippathcomboBox.Text = "";
                this.txtPassword.Clear();
                txtUserName.ForeColor = Color.Gray;
                // Setting the placeholder fires txtUserName_TextChanged, which enables Reset
                // because the placeholder counts as text. The last line of this try block disables
                // it again.
                txtUserName.Text = "domain\\username";

                lblErrorMsg.Text = "";
                lblErrorMsg.Hide();
                this.Height = 260;
                this.Invalidate();

                // With exactly one saved path, Load showed the text box. Reset switches to the
                // combo box so that the saved path can still be picked.
                if (ippathcomboBox.Items.Count == 1)//Show combo box and hide textbox UNC Path
                {
                    ippathcomboBox.Visible = true;
                    ippathcomboBox.Text = "";
                    txtUNCPath.Visible = false;
                }
                btnReset.Enabled = false;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in NetworkPathForBrowser.btnReset_Click: " + ex.ToString());
            }
        }

        private void pictHelp_Click(object sender, EventArgs e)
        {
            try
            {               
                // Sets the tooltip text each time it is called. The tooltip's delays and balloon
                // style come from the designer settings.
                tooltipUsername.SetToolTip(pictHelp, "For domain user, enter user as domain\\user");                
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in NetworkPathForBrowser.pictHelp_Click: " + ex.ToString());
            }
        }

        /// <summary>
        /// This handler and the two below it apply the same rule: Reset stays enabled while any of
        /// the three fields has text.
        /// </summary>
        private void txtUNCPath_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (String.IsNullOrEmpty(this.txtUNCPath.Text.Trim()) && String.IsNullOrEmpty(this.txtUserName.Text.Trim()) && String.IsNullOrEmpty(this.txtPassword.Text.Trim()))
                {
                    btnReset.Enabled = false;
                }
                else
                {
                    btnReset.Enabled = true;
                }
            }
            catch { };
        }

        private void txtUserName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (String.IsNullOrEmpty(this.txtUNCPath.Text.Trim()) && String.IsNullOrEmpty(this.txtUserName.Text.Trim()) && String.IsNullOrEmpty(this.txtPassword.Text.Trim()))
                {
                    btnReset.Enabled = false;
                }
                else
                {
                    btnReset.Enabled = true;
                }
            }
            catch { };
        }

        /// <summary>
        /// Puts the grey placeholder back when the user leaves the box empty or with only spaces.
        /// ValidateInput rejects the placeholder as a missing username.
        /// </summary>
        private void txtUserName_Leave(object sender, EventArgs e)
        {
            if (String.IsNullOrWhiteSpace(txtUserName.Text))
            {
                txtUserName.Text = "domain\\username";
                txtUserName.ForeColor = Color.Gray;
            }
        }
        /// <summary>
        /// Clears the text only when it is exactly the placeholder, so a real username is kept when
        /// the box gets focus.
        /// </summary>
        private void txtUserName_Enter(object sender, EventArgs e)
        {
            if (txtUserName.Text == "domain\\username")
            {
                txtUserName.Text = "";
                txtUserName.ForeColor = Color.Black;
            }
        }

        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (String.IsNullOrEmpty(this.txtUNCPath.Text.Trim()) && String.IsNullOrEmpty(this.txtUserName.Text.Trim()) && String.IsNullOrEmpty(this.txtPassword.Text.Trim()))
                {
                    btnReset.Enabled = false;
                }
                else
                {
                    btnReset.Enabled = true;
                }
            }
            catch { };
        }

        /// <summary>
        /// To Display a tool tipinformation on hovering over the help icon,show the help icon information
        /// </summary>
        private void pictHelp_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // Shows the same help text as a click. Both arguments are null because
                // pictHelp_Click does not use them.
                pictHelp_Click(null, null);
            }
            catch { };
        }

        /// <summary>
        /// DisableCloseButton and EnableCloseButton differ only in the last value passed to
        /// EnableMenuItem. btnValidate_Click disables the item before the network checks and
        /// enables it again on both network failure paths.
        /// </summary>
        public void DisableCloseButton(Form form)
        {
            EnableMenuItem(GetSystemMenu(form.Handle, false), 0xF060, 0x1);
        }

        public void EnableCloseButton(Form form)
        {
            EnableMenuItem(GetSystemMenu(form.Handle, false), 0xF060, 0x0);
        }
        #endregion

    }
}
