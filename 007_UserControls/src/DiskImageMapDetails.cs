/*
 * Collects credentials for mapping a drive letter to a network path, sends them as a NetUseCommand
 * over the shared TCP client, and waits for the outcome. The outcome can arrive either as an
 * AdvanceBackupResponse or through a status file that a timer polls, and both routes end in
 * HandleNetUseCommandResponse. Load prefills the fields from two stored sources and, when both a
 * user name and a password are found, sends the command at once without user input. On success the
 * entry is saved to MapIMDet.txt and the dialog closes with OK, while the close picture writes
 * MapTrmn.txt and closes with No.
 */
#region

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using IDComponent;
using IDComponent.AppResource;
using IDComponent.TCP;
using IDComponent.Utility;
using AdvanceCommands = IDComponent.TCP.AdvanceCommands;

#endregion

namespace UserControls
{
    public partial class DiskImageMapDetails : Form
    {
        /// <summary>
        /// Raised with "1" right after a command is sent, and with "0" on every timer tick and on
        /// every AdvanceBackupResponse, whether or not a result is ready.
        /// </summary>
        public event EventHandler<Util.StatusEventArgs> StopServicePolling;

        /// <summary>
        /// The MouseDown handler sends a non-client left-button-down with the caption hit-test
        /// code, so the system starts a window move and the borderless form can be dragged by its
        /// background.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 161;
        public const int HT_CAPTION = 2;
        /// <summary>
        /// Resource values read in the constructor and joined into the application-data paths used
        /// for the profile, the status file, MapTrmn.txt and MapIMDet.txt.
        /// </summary>
        private string IBCOMMON = string.Empty;
        private string IBWINIDRIVEINI = string.Empty;
        private string ELMERAIDRIVE = string.Empty;
        private Util objUtil;
        /// <summary>
        /// Read from the profile in the constructor; it names the per-user folder that holds the
        /// status file.
        /// </summary>
        private string sAppUserName = string.Empty;
        /// <summary>
        /// Ticks every 7 seconds while a command is pending; it is started only by
        /// ExecuteNetUseCommands and stopped once a result is handled.
        /// </summary>
        private Timer NetUseCommandStatusTimer;
        /// <summary>
        /// Has to match the path that ExecuteNetUseCommands builds inline and deletes; if the two
        /// differ, a stale result could be read.
        /// </summary>
        private string NetUseCommandStatusFilePath = string.Empty;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Set from the constructor argument; it is shown in the read-only text box on Load, and
        /// that box is what gets sent.
        /// </summary>
        public string MapDriveLetter { get; set; }

        /// <summary>
        /// Holds the requested path until success, when HandleNetUseCommandResponse replaces it
        /// with the path returned by the command.
        /// </summary>
        public string UNCPath { get; set; }

        /// <summary>
        /// Set by Load or by the click handler; SaveMapDriveDetails overwrites it with its
        /// XML-escaped form.
        /// </summary>
        public string UserName { get; set; }

        public string Password { get; set; }

        /// <summary>
        /// The timer is created disabled, so nothing is polled until a command is sent.
        /// </summary>
        public DiskImageMapDetails(string sDriveLetter, string sUNCPath)
        {
            MapDriveLetter = sDriveLetter;
            UNCPath = sUNCPath;
            objUtil = new Util(Util.GetLocalPath(), Application.StartupPath);
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            // Fills sAppUserName from the "UserName" entry, which the status-file path below
            // relies on.
            objUtil.ReadUserProfile(objUtil.APPDATA_PATH + @"\" + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sAppUserName);
            // Subscribes before the controls exist; the handler is removed again only on success
            // or when the close picture is clicked.
            TCPClientWrapper.Instance.MessageReceived += Instance_MessageReceived;
            InitializeComponent();
            NetUseCommandStatusTimer = new Timer();
            NetUseCommandStatusTimer.Interval = 7000;
            NetUseCommandStatusTimer.Enabled = false;
            NetUseCommandStatusTimer.Tick += NetUseCommandStatusTimer_Tick;

            // The status file lives in the per-user folder named by sAppUserName.
            NetUseCommandStatusFilePath = objUtil.APPDATA_PATH + IBCOMMON + @"\" + sAppUserName + @"\" + "NetUseCommandStatus.txt";
        }


        /// <summary>
        /// Fallback path for the result. Each tick raises StopServicePolling("0"); if the status
        /// file is still missing, the timer keeps running and tries again 7 seconds later.
        /// </summary>
        private void NetUseCommandStatusTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (StopServicePolling != null) StopServicePolling(this, new Util.StatusEventArgs("0"));
                if (System.IO.File.Exists(NetUseCommandStatusFilePath))
                {
                    // Stops before parsing so one result is handled only once.
                    NetUseCommandStatusTimer.Stop();
                    bool IsSucceess;
                    string ErrorMessage, uncPath;
                    ParseNetUseCommandResponse(out IsSucceess, out ErrorMessage, out uncPath);

                    HandleNetUseCommandResponse(IsSucceess, ErrorMessage, uncPath);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }


        /// <summary>
        /// The file holds "status::text". For example, "1::\\host\share" gives success with uncPath
        /// "\\host\share", and "0::Access denied" gives failure with ErrorMessage "Access denied".
        /// If there are fewer than two tokens, the indexing throws, the exception is traced, and
        /// the outputs keep their defaults (false, empty).
        /// </summary>
        private void ParseNetUseCommandResponse(out bool IsSuccess, out string ErrorMessage, out string uncPath)
        {
            IsSuccess = false;
            ErrorMessage = string.Empty;
            uncPath = string.Empty;
            try
            {
                string NetUseCommandStatus = System.IO.File.ReadAllText(NetUseCommandStatusFilePath).Trim();
                // RemoveEmptyEntries drops empty pieces, so the text after the first "::" is
                // always at index 1.
                string[] statusTokens = NetUseCommandStatus.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
                if (statusTokens[0] == "1")
                {
                    IsSuccess = true;
                    uncPath = statusTokens[1];
                }
                else
                {
                    IsSuccess = false;
                    ErrorMessage = statusTokens[1];
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Runs on the TCP client's thread, so it re-invokes itself on the UI thread before
        /// touching any controls.
        /// </summary>
        private void Instance_MessageReceived(object sender, TCPMessage message)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MessageReceivedEventHandler(Instance_MessageReceived), new object[] { sender, message });
                    return;
                }

                if (message is AdvanceBackupResponse)
                {
                    if (StopServicePolling != null) StopServicePolling(this, new Util.StatusEventArgs("0"));
                    AdvanceBackupResponse response = message as AdvanceBackupResponse;
                    AdvanceCommands commandType = response.CommandType;
                    // Only NetUseCommand responses are acted on; other command types are ignored
                    // after the polling event is raised.
                    switch (commandType)
                    {
                        case AdvanceCommands.NetUseCommand:
                            // Stopping the timer keeps the status-file route from handling the
                            // same command a second time.
                            NetUseCommandStatusTimer.Stop();
                            // Convert.ToString turns a null Response into an empty string, which
                            // counts as "no path" on success.
                            HandleNetUseCommandResponse(response.IsSuccess, response.ErrorMessage, Convert.ToString(response.Response));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Shared end point for both result routes. It re-enables the inputs and hides the
        /// connecting indicator before branching on the outcome.
        /// </summary>
        private void HandleNetUseCommandResponse(bool IsSuccess, string ErrorMessage, string uncPath)
        {
            try
            {
                objUtil.Write_Trace("Received AdvanceBackupResponse for NetUseCommand TCP message.");
                txtMapUserName.Enabled = true;
                txtMapPassword.Enabled = true;
                btnAuthenticate.Enabled = true;
                pic_Close.Enabled = true;
                flowPanelConnecting.Visible = false;
                if (IsSuccess)
                {
                    // A success that carries an empty path leaves the dialog open, with no message
                    // and the inputs enabled again.
                    if (!string.IsNullOrEmpty(uncPath))
                    {
                        // Saving happens before UNCPath is replaced, so the stored entry uses the
                        // requested path, not the returned one.
                        SaveMapDriveDetails();
                        UNCPath = uncPath;
                        System.Threading.Thread.Sleep(2000);
                        // Setting DialogResult closes a form shown with ShowDialog.
                        this.DialogResult = DialogResult.OK;
                        TCPClientWrapper.Instance.MessageReceived -= Instance_MessageReceived;
                    }
                }
                else
                {
                    // A failure whose text contains this cancellation message is not shown to the
                    // user.
                    if (!ErrorMessage.Contains("Operation Cancelled by User. Form was closed while operation was in progress."))
                    {
                        System.Threading.Thread.Sleep(100);
                        Application.DoEvents();
                        lblErrorMsg.Text = ErrorMessage;
                        lblErrorMsg.Visible = true;
                        // Grows the form to fit a wrapped message. With the label at y=270 and 15
                        // pixels tall, the bottom is 285 and the new height is 305.
                        this.Height = lblErrorMsg.Bottom + 20;
                        this.Invalidate();
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Fills the fields and, when stored credentials exist, starts authentication immediately.
        /// </summary>
        private void DiskImageMapDetails_Load(object sender, EventArgs e)
        {
            try
            {

                txtDriveLetter.Text = MapDriveLetter;
                txtMapPassword.UseSystemPasswordChar = true;
                txtMapUserName.Focus();

                // Removes any close marker left by pic_Close_Click on an earlier showing.
                Util.DeleteFileEx(objUtil.APPDATA_PATH + IBCOMMON + @"\MapTrmn.txt");

                bool _IsExist = false;

                MapDriveUNCInfo _mapDriveInfo = objUtil.ReadMapInformation(MapDriveLetter, string.Empty);

                if (_mapDriveInfo != null && !string.IsNullOrEmpty(_mapDriveInfo.DriveLetter))
                {
                    // First source: the drive letter is matched exactly, without a colon.
                    if (MapDriveLetter.Equals(_mapDriveInfo.DriveLetter))
                    {
                        // Once set, the second source is skipped even if this entry has no
                        // credentials.
                        _IsExist = true;
                        // The stored path is shown only when it matches the requested one ignoring
                        // case; otherwise the requested path wins.
                        if (UNCPath.ToLower() == _mapDriveInfo.UNCPath.ToLower())
                            txtUNCPath.Text = _mapDriveInfo.UNCPath;
                        else
                            txtUNCPath.Text = UNCPath;

                        if (!string.IsNullOrEmpty(_mapDriveInfo.UserName) && !string.IsNullOrEmpty(_mapDriveInfo.Password))
                        {
                            txtMapUserName.Text = UserName = _mapDriveInfo.UserName;
                            txtMapPassword.Text = Password = _mapDriveInfo.Password;

                            // The UNC text box is already filled at this point, which matters
                            // because the command reads the path from it.
                            ExecuteNetUseCommands();
                            objUtil.Write_Trace("[DiskImageMapDetails_Load] : Found map data in first file.");
                        }
                    }
                }

                if (!_IsExist)
                {
                    objUtil.Write_Trace("[DiskImageMapDetails_Load] : Did not find map data in First file. Trying in second file.");

                    foreach (MapDetails _mapDetails in objUtil.GetMapDriveDetails())
                    {
                        // Second source: local paths carry a colon, so a letter such as "Z" is
                        // compared with "Z:".
                        if ((MapDriveLetter + ":").Equals(_mapDetails.LocalPath))
                        {
                            if (UNCPath.ToLower() == _mapDetails.RemotePath.ToLower())
                                txtUNCPath.Text = _mapDetails.RemotePath;
                            else
                                txtUNCPath.Text = UNCPath;

                            if (!string.IsNullOrEmpty(_mapDetails.UserName) && !string.IsNullOrEmpty(_mapDetails.Password))
                            {
                                txtMapUserName.Text = UserName = _mapDetails.UserName;
                                txtMapPassword.Text = Password = _mapDetails.Password;

                                ExecuteNetUseCommands();
                                objUtil.Write_Trace("[DiskImageMapDetails_Load] : Found map data in second file.");
                            }
                            // Stops at the first matching letter whether or not it had
                            // credentials.
                            break;
                        }
                    }
                }

                // Used when neither source has an entry for the letter.
                if (string.IsNullOrEmpty(txtUNCPath.Text))
                    txtUNCPath.Text = UNCPath;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Shrinks the bounds by the pen width rounded up, then builds four corner arcs, fills the
        /// path and outlines it. CornerRadius is passed as the arc's ellipse width and height, so
        /// it acts as a diameter. For example, a pen of 1 turns (-1,-1,W+1,H+1) into (0,0,W-1,H-1).
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));

                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);

                DrawPen.EndCap = DrawPen.StartCap = LineCap.Round;
                GraphicsPath gfxPath = new GraphicsPath();

                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();
                using (SolidBrush fillBrush = new SolidBrush(FillColor))
                    gfx.FillPath(fillBrush, gfxPath);
                gfx.DrawPath(DrawPen, gfxPath);
                gfxPath.Dispose();
            }
            catch (Exception exc)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(exc));
            }
        }

        /// <summary>
        /// Paints a near-white background, a one-pixel outer border, and a filled band under the
        /// header.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            try
            {
                Rectangle regionRect = new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);

                // Skips the fill when the form has no area, for example while it is minimised.
                if (regionRect.Width > 0 && regionRect.Height > 0)
                {
                    SolidBrush regionBrush = new SolidBrush(Color.FromArgb(251, 253, 254));
                    e.Graphics.FillRectangle(regionBrush, regionRect);
                    regionBrush.Dispose();
                }

                //Draw the external rectangle
                Graphics gfx = e.Graphics;
                Rectangle rect = new Rectangle(-1, -1, this.Width + 1, this.Height + 1);
                Pen drawPen = new Pen(Color.FromArgb(120, 150, 166), 1);

                DrawRoundedRectangle(gfx, rect, 1, drawPen, Color.Transparent);

                //Draw the header rectangle
                rect = new Rectangle(-1, 60, this.Width + 1, 4);
                drawPen.Dispose();
                drawPen = new Pen(Color.FromArgb(146, 192, 222), 1);
                // The band rectangle (-1,60,W+1,4) shrinks to (0,61,W-1,2), a two-pixel line that
                // is filled and outlined in the same colour.
                DrawRoundedRectangle(gfx, rect, 1, drawPen, Color.FromArgb(146, 192, 222));

                drawPen.Dispose();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        private void btnAuthenticate_Click(object sender, EventArgs e)
        {
            try
            {
                lblErrorMsg.Text = string.Empty;
                lblErrorMsg.Visible = false;
                // Returns the form to the designed height of 328 after an earlier error message
                // made it taller.
                this.Height = 328;
                this.Invalidate();
                // Checks run on the raw text; the user name is stored trimmed, the password as
                // typed, and both are sent as stored.
                if (string.IsNullOrEmpty(txtMapUserName.Text))
                {
                    // Validation messages reuse the error label without resizing the form.
                    lblErrorMsg.Text = "Enter mapped drive host user name.";
                    lblErrorMsg.Visible = true;
                    return;
                }

                if (string.IsNullOrEmpty(txtMapPassword.Text))
                {
                    lblErrorMsg.Text = "Enter mapped drive host password.";
                    lblErrorMsg.Visible = true;
                    return;
                }

                UserName = txtMapUserName.Text.Trim();
                Password = txtMapPassword.Text;

                ExecuteNetUseCommands();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Disables input, clears the previous status file, starts polling and sends the command.
        /// The reply is handled later through Instance_MessageReceived or the timer. The close
        /// picture stays enabled, so the user can still leave while waiting.
        /// </summary>
        private void ExecuteNetUseCommands()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                flowPanelConnecting.Visible = true;
                txtMapUserName.Enabled = false;
                txtMapPassword.Enabled = false;
                btnAuthenticate.Enabled = false;
                lblErrorMsg.Visible = false;

                objUtil.Write_Trace("Deleting the NetUseCommandStatus file.");
                // Deleting the old result first stops the timer from reading a status left by an
                // earlier command.
                Util.DeleteFileEx(objUtil.APPDATA_PATH + IBCOMMON + @"\" + sAppUserName + @"\" + "NetUseCommandStatus.txt");

                NetUseCommandStatusTimer.Start();
                objUtil.Write_Trace("sending NetUseCommand TCP message.");
                // The drive and path come from the text boxes, while the user name and password
                // come from the properties.
                TCPClientWrapper.Instance.SendMessage(new NetUseCommand(txtDriveLetter.Text, txtUNCPath.Text, UserName, Password));
                if (StopServicePolling != null) StopServicePolling(this, new Util.StatusEventArgs("1"));
                // The cursor is restored straight after sending, since the reply arrives
                // asynchronously.
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        /// <summary>
        /// Writes one XML item line for this drive, with escaped values and an encrypted password,
        /// to the top of MapIMDet.txt, and keeps existing lines for other drives. For example, with
        /// stored lines for Y and Z, saving Z writes the new Z line followed by the old Y line.
        /// </summary>
        private void SaveMapDriveDetails()
        {
            string _filePath = string.Empty, _enryptedPwd = string.Empty, _data = string.Empty;
            string _existingData = string.Empty;
            try
            {
                // These assignments change the public properties themselves, so callers see the
                // escaped forms after OK.
                UNCPath = Util.xmlCharConversion(UNCPath);
                UserName = Util.xmlCharConversion(UserName);

                //Encrypt Password
                _enryptedPwd = Util.xmlCharConversion(Password);
                _enryptedPwd = Util.EncryptPwd(_enryptedPwd);

                _data = "<item drive=\"" + MapDriveLetter + "\" unc=\"" + UNCPath + "\" username=\"" + UserName +
                        "\" password=\"" + _enryptedPwd + "\"/>";

                _filePath = objUtil.APPDATA_PATH + IBCOMMON + @"\MapIMDet.txt";
                if (System.IO.File.Exists(_filePath))
                {
                    objUtil.Read_File(objUtil.APPDATA_PATH + IBCOMMON + @"\", "MapIMDet.txt", ref _existingData);
                }

                foreach (string _line in _existingData.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Lines without "drive" are not carried over into the new file.
                    if (_line.Contains("drive"))
                    {                        
                        System.Xml.XmlReader xmlDataRdr = System.Xml.XmlReader.Create(new System.IO.StringReader(_line));
                        xmlDataRdr.Read();                        
                        // The comparison is trimmed and case-sensitive, so only a line for the
                        // same letter is replaced.
                        if (MapDriveLetter.Trim() != xmlDataRdr.GetAttribute("drive").Trim())
                        {                            
                            _data = _data + Environment.NewLine + _line;

                        }
                    }
                }

                // The old file is deleted only once its lines are parsed, so the append below
                // writes a fresh file and a parse error leaves the saved entries in place.
                Util.DeleteFileEx(_filePath);
                objUtil.WriteFile_Append(objUtil.APPDATA_PATH + IBCOMMON + @"\", "MapIMDet.txt", _data, System.Text.Encoding.Unicode);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }

        private void DiskImageMapDetails_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Releasing the mouse capture first lets the simulated caption click start the
                // system's move loop.
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }


        /// <summary>
        /// To close the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pic_Close_Click(object sender, EventArgs e)
        {
            try
            {
                // Unsubscribing stops later TCP replies from reaching a closed form.
                TCPClientWrapper.Instance.MessageReceived -= Instance_MessageReceived;
                // Load deletes this marker the next time the dialog is shown.
                System.IO.File.WriteAllText(objUtil.APPDATA_PATH + IBCOMMON + "\\MapTrmn.txt", "3");
                // DialogResult.No closes the dialog and tells the caller that no mapping was made.
                this.DialogResult = DialogResult.No;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(objUtil.FormatExceptionData(ex));
            }
        }
    }
}
