/*
 * Lists the user's desktop devices and lets the user either adopt one of them for this computer or
 * register this computer as a new device, then routes the outcome to a follow-up dialog. The
 * caller fills the list through FillPCDetails before showing the form, and AdoptPC_Load selects
 * the first row. Each button sets isAdoptionSelected, disables the controls and starts bgWorker.
 * bgWorker_DoWork and bgWorker_RunWorkerCompleted read that flag to choose the call to make and
 * the shape of e.Result. The completion handler maps the returned BucketCreationError to a dialog
 * and sets this form's DialogResult. The window is borderless, painted by hand and moved by a
 * mouse press anywhere on it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Backup.Properties;
using Client.Utility;

namespace Backup.Forms
{
    public partial class AdoptPC : Form
    {
        #region  Variables and Constants

        /// <summary>
        /// Message and hit-test codes sent by AdoptPC_MouseDown so Windows treats a press on the
        /// form as a press on a title bar and starts its own window-move loop.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        private const int cGrip = 8;

        /// <summary>
        /// Native user32 calls, used here only by AdoptPC_MouseDown.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd,
         int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Created in the constructor from GlobalOperation's log and exe paths; used for tracing,
        /// profile file access and device-id formatting throughout the form.
        /// </summary>
        private IDComponent.Utility.Util objUtil;

        /// <summary>
        /// Resource keys filled by SetMemberVariables and used to build the profile path in the
        /// success branch and the IBMPC.txt path in btnCreateNew_Click.
        /// </summary>
        private string IBWINSERVERINI = string.Empty;
        private string IBWINIDRIVEINI = string.Empty;
        private string ELMERAIDRIVE = string.Empty;
        private string IBCOMMON = string.Empty;
        private string APPPATH = string.Empty;
        /// <summary>
        /// Runs the adopt or create call off the UI thread; because it is created on the UI thread,
        /// RunWorkerCompleted comes back on that thread, so the handler can touch controls
        /// directly.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgWorker;
        private AdoptionCancelConfirmation cancelConfirm;
        private Client.Utility.GlobalOperation objOper;
        /// <summary>
        /// True for adopt, false for create. Set by the click handler before RunWorkerAsync and
        /// read by both worker handlers, so it must not change while a run is in progress;
        /// DisableButtons keeps both buttons from being clicked until then.
        /// </summary>
        private bool isAdoptionSelected;

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first because the later lines configure lvwPCList, and
        /// objUtil is built after objOper because it takes objOper's paths.
        /// </summary>
        public AdoptPC()
        {
            InitializeComponent();
            SetMemberVariables();
            bgWorker = new System.ComponentModel.BackgroundWorker();
            bgWorker.DoWork += bgWorker_DoWork;
            bgWorker.RunWorkerCompleted += bgWorker_RunWorkerCompleted;
            objOper = new Client.Utility.GlobalOperation();
            objUtil = new IDComponent.Utility.Util(objOper.sLogPath, objOper.sEXEPath);

            // ResizeRedraw makes OnPaintBackground repaint the whole border and divider whenever
            // the size changes, not only the uncovered strip.
            this.FormBorderStyle = FormBorderStyle.None;
            this.DoubleBuffered = true;
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);

            // Only three visible columns are added, but FillPCDetails stores six sub-items per
            // row; server root, device id and IP sit at indexes 3 to 5 with no column of their own
            // here, and btnOk_Click reads them back by index.
            lvwPCList.m_ListViewControl.Columns.Clear();
            lvwPCList.m_ListViewControl.CheckBoxes = false;
            lvwPCList.m_ListViewControl.HideSelection = false;
            // The widths 170 + 200 + 180 add up to 550, the width the designer gives lvwPCList.
            lvwPCList.m_ListViewControl.Columns.Add("Device Name", 170);
            lvwPCList.m_ListViewControl.Columns.Add("OS", 200);
            lvwPCList.m_ListViewControl.Columns.Add("Created On", 180);
            // With single selection, SelectedItems[0] in btnOk_Click is always the one chosen row.
            lvwPCList.m_ListViewControl.MultiSelect = false;
            cancelConfirm = new AdoptionCancelConfirmation();
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Each key is looked up only while its field is still empty, so a second call rereads
        /// nothing.
        /// </summary>
        private void SetMemberVariables()
        {
            if (string.IsNullOrEmpty(IBWINSERVERINI))
            {
                IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            }
            if (string.IsNullOrEmpty(IBWINIDRIVEINI))
            {
                IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            }
            if (string.IsNullOrEmpty(ELMERAIDRIVE))
            {
                ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            }
            if (string.IsNullOrEmpty(IBCOMMON))
            {
                IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            }
        }

        /// <summary>
        /// The argument type depends on the flag: a BucketInfo for adopt, the uppercased nickname
        /// string for create. The adopt result is packed as object[] { request bucket, response
        /// bucket, error code }, and RunWorkerCompleted unpacks it by exactly those indexes.
        /// </summary>
        private void bgWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            if (isAdoptionSelected)
            {
                var bucket = e.Argument as IDComponent.BackupRestore.BucketInfo;
                IDComponent.BackupRestore.BucketInfo bucketInfoResponse;
                var result = AdoptPCLocation(bucket, out bucketInfoResponse);
                e.Result = new object[] { bucket, bucketInfoResponse, result };
            }
            else
            {
                IDComponent.BackupRestore.BucketCreationError result = CreateNewLocation(e.Argument.ToString());
                e.Result = result;
            }
        }

        /// <summary>
        /// The error starts as UnableToCreateBucket, so an exception swallowed by the empty catch
        /// returns that value; otherwise the API call overwrites it through its ref parameter.
        /// </summary>
        private IDComponent.BackupRestore.BucketCreationError CreateNewLocation(string nickName)
        {
            IDComponent.BackupRestore.BucketCreationError bucketCreationError = IDComponent.BackupRestore.BucketCreationError.UnableToCreateBucket;
            try
            {
                IDComponent.BackupRestore.BucketManagement objBucketMgmt = new IDComponent.BackupRestore.BucketManagement(System.Environment.UserName);
                var objOper = new Client.Utility.GlobalOperation();
                var os = IDComponent.Utility.Util.GetOperatingSystem();
                IDComponent.BackupRestore.BucketInfo bucketInfo = null;
                bool isNewPCCreated = objBucketMgmt.CreateNewBucket_API(objOper.sUsername, nickName, os, objOper.sprofilename, ref bucketInfo, ref bucketCreationError);
                if (isNewPCCreated)
                {
                    // The name is trimmed and uppercased the same way for the local store and for
                    // the TCP UpdateNickName message, so " office-pc " becomes "OFFICE-PC" in
                    // both.
                    objUtil.SetCompName(objOper.sUsername, nickName.Trim().ToUpper(), false);
                    IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(new IDComponent.TCP.UpdateNickName(objOper.sUsername, nickName.Trim().ToUpper(), string.Empty));
                }
            }
            catch
            {
            }
            return bucketCreationError;
        }

        /// <summary>
        /// Works out the result code, the operation word and the computer name shown in messages,
        /// then branches on Success, DeviceAlreadyAdopted, PrivateKeyVerificationFailed,
        /// AuthenticationNotSuccess and anything else. Each branch hides this form and opens one
        /// dialog; if a form of that name is already open, it is brought to the front and the
        /// method returns with this form left hidden.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            var objOper = new Client.Utility.GlobalOperation();
            picProcessing.Hide();
            var result = IDComponent.BackupRestore.BucketCreationError.UnableToCreateBucket;
            var oldComputerName = string.Empty;
            var operation = string.Empty;
            IDComponent.BackupRestore.BucketInfo bucketInfo = null;
            if (!isAdoptionSelected)
            {
                // In the create path e.Result is the enum itself; reading Result rethrows if
                // DoWork raised an exception.
                result = (IDComponent.BackupRestore.BucketCreationError)e.Result;
                operation = "create";
                oldComputerName = objUtil.GetCompName(this.objOper.sUsername);
                // Falls back to the host name when no computer name is stored, uppercased either
                // way.
                oldComputerName = string.IsNullOrEmpty(oldComputerName) ? Dns.GetHostName().ToUpperInvariant() : oldComputerName.ToUpperInvariant();
            }
            else
            {
                operation = "adopt";
                // Indexes 0 to 2 match the array order built in bgWorker_DoWork.
                var res = e.Result as object[];
                bucketInfo = res[0] as IDComponent.BackupRestore.BucketInfo;
                var bucketInfoResponse = res[1];
                result = (IDComponent.BackupRestore.BucketCreationError)res[2];
                // For adoption, the name shown is the nickname of the device that was selected in
                // the list.
                oldComputerName = bucketInfo.NickName.ToUpperInvariant();
            }
            if (result == IDComponent.BackupRestore.BucketCreationError.Success)
            {
                // Writes the AdoptLogout key with an empty value into the user's profile file
                // under sAppPath + IBCOMMON + user name.
                objUtil.WriteUserProfile(objOper.sAppPath + IBCOMMON + "\\" + objOper.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "AdoptLogout", string.Empty);
                //Update Local DB
                var appPath = objUtil.GetPortablePath(objUtil.APPDATA_PATH) + objOper.sUsername + "\\";
                objUtil.UpdateMPCNameInLocalDBXML(objUtil.GetDeviceInfo(objOper.sUsername).ServerRoot, appPath, objOper.sUsername, oldComputerName);
                
                this.Hide();
                // Application.OpenForms is indexed by the form's Name.
                var adoptPCResultForm = Application.OpenForms["AdoptPCResult"] as AdoptPCResult;
                if (adoptPCResultForm != null)
                {
                    adoptPCResultForm.BringToFront();
                    return;
                }
                adoptPCResultForm = new AdoptPCResult();
                adoptPCResultForm.SetAdoptionDescription(objUtil.ProcessCompName(oldComputerName), operation);
                adoptPCResultForm.BringToFront();
                // Unlike the failure branches, this dialog is shown without an owner.
                DialogResult dr = adoptPCResultForm.ShowDialog();
                // On a modal form, any DialogResult other than None closes it, so Cancel resets it
                // to None, re-enables the buttons and shows the form again for another try.
                if (dr == System.Windows.Forms.DialogResult.Cancel)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    this.EnableButtons();
                    this.Show();
                }
                if (dr == DialogResult.Yes)
                {
                    Close();
                }

                // Sent for adoption after the result dialog closes, whatever the user chose there;
                // it carries the selected row's location, UID and full device id.
                if (this.isAdoptionSelected)
                {
                    objUtil.Write_Trace("Calling RemoteManageAdoptionRequestCommand from AdoptPC , uname : " + this.objOper.sUsername + ", pname : " + Client.Utility.UserDetails.GetUserDetailsObj().sProfilename + ", mid : MID_PLACEHOLDER, did : " + bucketInfo.DeviceId + ", olddataNeeded : " + false);
                    IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(
                        new IDComponent.TCP.RemoteManageAdoptionRequestCommand(objOper.sUsername, objOper.sprofilename, bucketInfo.Location, bucketInfo.UID, false, bucketInfo.DeviceId, false));
                }
                // Any answer other than Cancel leaves this form with DialogResult.Yes.
                if (dr != System.Windows.Forms.DialogResult.Cancel)
                    this.DialogResult = DialogResult.Yes;
            }
            else if (result == IDComponent.BackupRestore.BucketCreationError.DeviceAlreadyAdopted)
            {
                // The rename dialog shows its own default text here; Cancel reopens this form, Yes
                // closes it with Yes.
                this.Hide();
                var adoptPCNickname = Application.OpenForms["AdoptPCRename"] as AdoptPCRename;
                if (adoptPCNickname != null)
                {
                    adoptPCNickname.BringToFront();
                    return;
                }
                adoptPCNickname = new AdoptPCRename();
                adoptPCNickname.SetAdoptionDescription();
                adoptPCNickname.BringToFront();
                DialogResult dr = adoptPCNickname.ShowDialog(this);
                if (dr == DialogResult.Cancel)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    this.EnableButtons();
                    this.Show();
                }
                if (dr == DialogResult.Yes)
                {
                    this.DialogResult = DialogResult.Yes;
                    Close();
                }
            }
            else if (result == IDComponent.BackupRestore.BucketCreationError.PrivateKeyVerificationFailed)
            {
                this.Hide();
                var adoptPCNickname = Application.OpenForms["AdoptPCRename"] as AdoptPCRename;
                if (adoptPCNickname != null)
                {
                    adoptPCNickname.BringToFront();
                    return;
                }
                // The message says "created" for the create path and "replaced" for adoption.
                var actionName = !this.isAdoptionSelected ? "created" : "replaced";

                adoptPCNickname = new AdoptPCRename();
                // The "\n" and spaces lay the message out on two lines in the dialog.
                adoptPCNickname.SetErrorDescription("Your computer '" + objUtil.ProcessCompName(oldComputerName.Trim().ToUpperInvariant()) + "' could not be " + actionName + " due to\n          encryption verification failure. Please try again.");
                adoptPCNickname.BringToFront();
                var res = adoptPCNickname.ShowDialog(this);
                if (res == DialogResult.Yes)
                {
                    this.Close();
                }
                // After the dialog closes, a private key screen is opened on the main form and the
                // AdoptPCHome form is closed.
                if (result == IDComponent.BackupRestore.BucketCreationError.PrivateKeyVerificationFailed)
                {
                    var _logoutType = string.Empty;
                    // Reads StatusKey from the profile under sLogPath, using Util's static key
                    // names rather than this form's fields.
                    objUtil.ReadUserProfile(objOper.sLogPath + IDComponent.Utility.Util.IBCOMMON + "\\", IDComponent.Utility.Util.IBWINIDRIVEINI, IDComponent.Utility.Util.ELMERAIDRIVE, "StatusKey", ref _logoutType);
                    objUtil.Write_Trace("AdoptPC:Pvt Key Verification Failed");
                    var objMUI = Application.OpenForms["Main_UI"] as Client.Forms.Main_UI;

                    // StatusKey "1" or an empty value opens the screen in password mode (true);
                    // any other value opens it in key mode (false).
                    if (_logoutType == "1" || string.IsNullOrEmpty(_logoutType)) //Password
                        objMUI.ShowPrivateKeyScreen(new Client.Forms.Login(), objOper.sUsername, objOper.sPassword, true, true);
                    else //Key
                        objMUI.ShowPrivateKeyScreen(new Client.Forms.Login(), objOper.sUsername, objOper.sPassword, false, true);

                    // If no AdoptPCHome form is open, the cast gives null and Close throws; the
                    // catch logs it and DialogResult stays unchanged.
                    try
                    {
                        var addPCBucket = Application.OpenForms["AdoptPCHome"] as AdoptPCHome;
                        addPCBucket.Close();
                        this.DialogResult = DialogResult.Yes;
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("Error in RequestForNewBucket" + ex.ToString());
                    }
                }
            }
            else if (result == IDComponent.BackupRestore.BucketCreationError.AuthenticationNotSuccess)
            {
                // Same dialog flow as the generic failure branch, with a message that names an
                // unreachable network.
                this.Hide();
                var adoptPCNickname = Application.OpenForms["AdoptPCRename"] as AdoptPCRename;
                if (adoptPCNickname != null)
                {
                    adoptPCNickname.BringToFront();
                    return;
                }
                var actionName = !this.isAdoptionSelected ? "created" : "replaced";
                adoptPCNickname = new AdoptPCRename();
                adoptPCNickname.SetErrorDescription("Your computer '" + objUtil.ProcessCompName(oldComputerName.Trim().ToUpperInvariant()) + "' could not be " + actionName + " due to\n           unreachable network. Please try again.");
                adoptPCNickname.BringToFront();
                DialogResult dr = adoptPCNickname.ShowDialog(this);
                if (dr == DialogResult.Cancel)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    this.EnableButtons();
                    this.Show();
                }
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    this.Close();
                }
            }
            else
            {
                // Also covers UnableToCreateBucket, the value both worker helpers return when
                // their call throws.
                this.Hide();
                var adoptPCNickname = Application.OpenForms["AdoptPCRename"] as AdoptPCRename;
                if (adoptPCNickname != null)
                {
                    adoptPCNickname.BringToFront();
                    return;
                }
                var actionName = !this.isAdoptionSelected ? "created" : "replaced";
                adoptPCNickname = new AdoptPCRename();
                adoptPCNickname.SetErrorDescription("Your computer '" + objUtil.ProcessCompName(oldComputerName.Trim().ToUpperInvariant()) + "' could not be " + actionName + ",\n                       Please try again.");
                adoptPCNickname.BringToFront();
                DialogResult dr = adoptPCNickname.ShowDialog(this);
                if (dr == DialogResult.Cancel)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                    this.EnableButtons();
                    this.Show();
                }
                if (dr == System.Windows.Forms.DialogResult.Yes)
                {
                    this.Close();
                }
            }
        }


        /// <summary>
        /// Hides the given rename dialog.
        /// </summary>
        private void HideAdoptPCForm(AdoptPCRename adoptPCNickname)
        {
            adoptPCNickname.Hide();
        }

        /// <summary>
        /// Called on the worker thread. It sends the selected device's id, server root and OS
        /// together with the stored computer name and the profile name. bucketInfoResponse is
        /// assigned before the try so the out parameter holds an empty BucketInfo even when the
        /// call throws; any exception maps to UnableToCreateBucket and is logged.
        /// </summary>
        private IDComponent.BackupRestore.BucketCreationError AdoptPCLocation(IDComponent.BackupRestore.BucketInfo bucketInfo, out IDComponent.BackupRestore.BucketInfo bucketInfoResponse)
        {
            IDComponent.BackupRestore.BucketCreationError bucketCreationError = IDComponent.BackupRestore.BucketCreationError.UnableToCreateBucket;
            var objOper = new Client.Utility.GlobalOperation();
            var currentComputerName = objUtil.GetCompName(objOper.sUsername);
            IDComponent.BackupRestore.BucketManagement objBucketMgmt = new IDComponent.BackupRestore.BucketManagement(System.Environment.UserName);
            bucketInfoResponse = new IDComponent.BackupRestore.BucketInfo();
            try
            {
                objBucketMgmt.AdoptPC(objOper.sUsername, bucketInfo.DeviceId, bucketInfo.ServerRoot, currentComputerName, bucketInfo.OS, Client.Utility.UserDetails.GetUserDetailsObj().sProfilename, out bucketInfoResponse, out bucketCreationError);
            }
            catch (Exception ex)
            {
                bucketCreationError = IDComponent.BackupRestore.BucketCreationError.UnableToCreateBucket;
                objUtil.Write_Trace("Error in AdoptPCLocation: " + ex);
            }
            return bucketCreationError;
        }
        #endregion

        #region Form Events

        /// <summary>
        /// Fills the client area with a near-white color, draws a one-pixel outer border, then
        /// draws a four-pixel divider at y = 45, just below the title that starts at y = 15. With
        /// the form 690 wide the divider spans x = 10 to 680. Any drawing error is swallowed so
        /// painting never throws.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(Client.Utility.UserDetails.GetUserDetailsObj().sLogPath, Client.Utility.UserDetails.GetUserDetailsObj().sEXEPath);
            try
            {
                Rectangle rf_Top = new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);

                // Skips the fill when the client area has no size, such as when the window is
                // minimized.
                if (rf_Top.Width > 0 && rf_Top.Height > 0)
                {
                    SolidBrush lBGT = new SolidBrush(Color.FromArgb(251, 253, 254));
                    e.Graphics.FillRectangle(lBGT, rf_Top);
                    lBGT.Dispose();
                }

                //Border
                DrawRoundedRectangle(e.Graphics, new Rectangle(-1, -1, this.Width + 1, this.Height + 1), 1, new Pen(Color.FromArgb(120, 150, 166)), Color.Transparent);

                Pen linePen = new Pen(Color.FromArgb(146, 192, 222));
                DrawRoundedRectangle(e.Graphics, new Rectangle(10, 45, this.Width - 20, 4), 1, linePen, Color.FromArgb(146, 192, 222));
                linePen.Dispose();
            }
            catch
            { }


        }

        /// <summary>
        /// Shrinks Bounds on every side by the pen width rounded up, so the stroke stays inside.
        /// For the border call, pen width 1 turns (-1, -1, 691, 451) into (0, 0, 689, 449). Each
        /// corner gets an arc whose bounding square has side CornerRadius, and closing the figure
        /// joins them with straight edges; at radius 1 the corners look square.
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);
                // The caps are set on the caller's pen object.
                DrawPen.EndCap = DrawPen.StartCap = LineCap.Round;

                using (GraphicsPath gfxPath = new GraphicsPath())
                {
                    gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                    gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                    gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                    gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                    gfxPath.CloseAllFigures();
                    // Filling before stroking keeps the outline on top; the border call passes
                    // Transparent, so only its outline shows.
                    gfx.FillPath(new SolidBrush(FillColor), gfxPath);
                    gfx.DrawPath(DrawPen, gfxPath);
                }
            }
            catch
            { }

        }

        /// <summary>
        /// Preselects the first row and focuses the list so Continue works without a click. If the
        /// list is empty, Items[0] throws, the catch logs it and nothing is selected.
        /// </summary>
        private void AdoptPC_Load(object sender, EventArgs e)
        {
            try
            {
                lvwPCList.m_ListViewControl.Items[0].Selected = true;
                lvwPCList.m_ListViewControl.Select();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("AdoptPC_Load: " + ex.Message.ToString());
            }
        }

        public void SetAdoptionDescription(string msg)
        {
            this.lblDescription.Text = msg;
        }

        /// <summary>
        /// Clears the list and appends one row per entry whose IsDesktopBucket is true; other
        /// entries are skipped. Sub-items are 0 nickname, 1 OS, 2 creation time, 3 server root, 4
        /// device id, 5 IP. btnOk_Click reads them back by the same indexes, so the order here and
        /// there must change together.
        /// </summary>
        public void FillPCDetails(List<IDComponent.Utility.ComboBoxItemDeviceID> listDeviceID)
        {
            try
            {
                System.Windows.Forms.ListViewItem objLVI = null;
                lvwPCList.m_ListViewControl.Items.Clear();
                foreach (var deviceid in listDeviceID)
                {
                    if (deviceid.IsDesktopBucket)
                    {
                        objLVI = new System.Windows.Forms.ListViewItem();
                        objLVI.Text = deviceid.NickName;
                        objLVI.SubItems.Add(deviceid.OperatingSystem);
                        objLVI.SubItems.Add(deviceid.BucketCreationTime);
                        objLVI.SubItems.Add(deviceid.ServerRoot);
                        if (!String.IsNullOrEmpty(deviceid.DeviceID))
                        {
                            // The truncated id is written back onto the caller's item as well as
                            // into the row; btnOk_Click reverses it with AppendDeviceId.
                            deviceid.DeviceID = objUtil.TruncateDeviceId(deviceid.DeviceID);
                        }
                        objLVI.SubItems.Add(deviceid.DeviceID);
                        objLVI.SubItems.Add(deviceid.IpAddress);
                        // btnOk_Click splits this tag on ">>>" and takes parts 0 and 1, so
                        // Location must not itself contain the separator.
                        objLVI.Tag = deviceid.Location + ">>>" + deviceid.UID;
                        // Inserting at Count appends the row after the existing ones.
                        lvwPCList.m_ListViewControl.Items.Insert(lvwPCList.m_ListViewControl.Items.Count, objLVI);
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in AdoptPC => FillPCDetails:" + ex);
            }
        }

        /// <summary>
        /// Releases mouse capture, then sends a caption button-down so Windows moves the window
        /// while the mouse is dragged. The handler does not check e.Button, so any button starts
        /// the move.
        /// </summary>
        private void AdoptPC_MouseDown(Object sender, MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch
            { }
        }
        #endregion

        #region Control Events

        /// <summary>
        /// Reads the nickname from IBMPC.txt under sAppPath + IBCOMMON + user name and falls back
        /// to the host name, uppercased; with an empty file and host "desk-01", the worker gets
        /// "DESK-01".
        /// </summary>
        private void btnCreateNew_Click(object sender, EventArgs e)
        {
            try
            {
                this.isAdoptionSelected = false;
                this.DisableButtons();
                this.picProcessing.Show();
                var nickName = string.Empty;
                objUtil.Read_File(objOper.sAppPath + IBCOMMON + "\\" + objOper.sUsername + "\\", "IBMPC.txt", ref nickName);
                nickName = string.IsNullOrEmpty(nickName) ? Dns.GetHostName() : nickName;
                // The designer gives this button DialogResult.Yes, which sets the form's result
                // before Click runs and would close the modal form; resetting to None keeps it
                // open while the worker runs.
                this.DialogResult = System.Windows.Forms.DialogResult.None;

                // RunWorkerAsync throws if the worker is still busy, which the disabled buttons
                // keep from happening.
                bgWorker.RunWorkerAsync(nickName.ToUpperInvariant());

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("btnCreateNew_Click" + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Builds a BucketInfo from the selected row. The OS comes from this computer, not from the
        /// row's OS column, and Location and UID come from the row's tag.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                this.isAdoptionSelected = true;
                if (lvwPCList.m_ListViewControl.SelectedItems.Count > 0)
                {
                    var selectedDevice = lvwPCList.m_ListViewControl.SelectedItems[0];
                    // Sub-item 4 holds the truncated id set by FillPCDetails; AppendDeviceId turns
                    // it back into the full id.
                    var deviceId = selectedDevice.SubItems[4].Text.ToString();
                    deviceId = objUtil.AppendDeviceId(deviceId);

                    IDComponent.BackupRestore.BucketInfo bucketInfo = new IDComponent.BackupRestore.BucketInfo();

                    bucketInfo.NickName = selectedDevice.SubItems[0].Text.ToString();
                    bucketInfo.ServerRoot = selectedDevice.SubItems[3].Text.ToString();
                    bucketInfo.DeviceId = deviceId;
                    bucketInfo.OS = IDComponent.Utility.Util.GetOperatingSystem();
                    bucketInfo.CreationTime = selectedDevice.SubItems[2].Text.ToString();
                    bucketInfo.IPAddress = selectedDevice.SubItems[5].Text.ToString();
                    bucketInfo.Location = selectedDevice.Tag.ToString().Split(new string[] { ">>>" }, StringSplitOptions.None)[0];
                    bucketInfo.UID = selectedDevice.Tag.ToString().Split(new string[] { ">>>" }, StringSplitOptions.None)[1];
                    // When Location is non-empty, is neither of the two excluded values (compared
                    // case-insensitively) and the row's OS is blank or contains "windows" or
                    // "microsoft", adoption is handed to AdoptPCReplace and no worker starts here.
                    // Location "NA" skips straight to the worker, as does a remote location whose
                    // OS text has neither word.
                    if (!string.IsNullOrEmpty(bucketInfo.Location) && bucketInfo.Location.ToLowerInvariant() != "na" && bucketInfo.Location.ToLowerInvariant() != "bangalore")
                    {
                        if (selectedDevice.SubItems[1] == null || string.IsNullOrEmpty(selectedDevice.SubItems[1].Text) || selectedDevice.SubItems[1].Text.ToLowerInvariant().Contains("windows") || selectedDevice.SubItems[1].Text.ToLowerInvariant().Contains("microsoft"))
                        {
                            objUtil.Write_Trace("[ADOPTION] ask user to pull data, " + bucketInfo.Location.ToLowerInvariant());
                            this.Hide();
                            // Same rule as in the completion handler: an already open
                            // AdoptPCReplace is brought forward and this form stays hidden.
                            var adoptPCReplace = Application.OpenForms["AdoptPCReplace"] as AdoptPCReplace;
                            if (adoptPCReplace != null)
                            {
                                adoptPCReplace.BringToFront();
                                return;
                            }
                            adoptPCReplace = new AdoptPCReplace();
                            adoptPCReplace.SetAdoptionDescription(objUtil.ProcessCompName(bucketInfo.NickName.ToUpperInvariant()), bucketInfo);
                            adoptPCReplace.BringToFront();
                            System.Windows.Forms.DialogResult dr = adoptPCReplace.ShowDialog(this);
                            // The buttons were not disabled on this path, so Cancel only resets
                            // the result and shows the form again.
                            if (dr == System.Windows.Forms.DialogResult.Cancel)
                            {
                                this.DialogResult = System.Windows.Forms.DialogResult.None;
                                this.Show();
                            }

                            if (dr == System.Windows.Forms.DialogResult.Yes)
                            {
                                Close();

                                this.DialogResult = DialogResult.Yes;
                            }
                            return;
                        }
                    }
                    // Reached for excluded or empty locations and for rows with other OS text; the
                    // worker casts the argument back to BucketInfo.
                    objUtil.Write_Trace("[ADOPTION] Skipped pulling data, " + bucketInfo.Location.ToLowerInvariant());
                    this.DisableButtons();
                    this.picProcessing.Show();
                    bgWorker.RunWorkerAsync(bucketInfo);

                }
                else
                {
                    // No row is selected; the form stays open.
                    this.DialogResult = System.Windows.Forms.DialogResult.None;
                }

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in AdoptPC Button click : " + ex);
            }

        }

        /// <summary>
        /// Setting Cancel closes the modal form; the icon is disabled while the worker runs, so the
        /// form cannot be cancelled mid-call.
        /// </summary>
        private void pic_Close_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            catch
            { }


        }

        /// <summary>
        /// Shows the hover version of the icon and attaches the "Help" tooltip.
        /// </summary>
        private void pict_Help_MouseHover(object sender, EventArgs e)
        {
            try
            {
                this.pict_Help.Image = Backup.Properties.Resources.ide_ico_helpsm_ovr;
                toolTip1.SetToolTip(pict_Help, "Help");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Restores the normal icon, then opens the add-device help page under Util.HelpURL with
        /// Process.Start; a launch failure is logged, not shown.
        /// </summary>
        private void pict_Help_Click(object sender, EventArgs e)
        {
            try
            {
                this.pict_Help.Image = Backup.Properties.Resources.ide_ico_helpsm_nor;
                try
                {
                    System.Diagnostics.Process.Start(IDComponent.Utility.Util.HelpURL + "add_new_device.htm");
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace("Error in pictHelp_Click: " + ex.Message);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Restores the normal icon when the pointer leaves it.
        /// </summary>
        private void pict_Help_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                this.pict_Help.Image = Backup.Properties.Resources.ide_ico_helpsm_nor;
            }
            catch
            {
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Disables both buttons and the close icon for the length of a background run.
        /// EnableButtons reverses this on the paths in bgWorker_RunWorkerCompleted that show the
        /// form again after Cancel.
        /// </summary>
        private void DisableButtons()
        {
            this.btnCreateNew.Enabled = false;
            this.btnOk.Enabled = false;
            this.pic_Close.Enabled = false;
        }

        private void EnableButtons()
        {
            this.btnCreateNew.Enabled = true;
            this.btnOk.Enabled = true;
            this.pic_Close.Enabled = true;
        }
        #endregion
    }
}
