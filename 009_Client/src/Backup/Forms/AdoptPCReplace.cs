/*
 * Asks the user whether this computer should take the place of an existing one, then runs the
 * adoption request on a background worker and routes the result to a follow-up dialog. A caller
 * first passes the target through SetAdoptionDescription, which stores it in bucketInfo. Continue
 * or Skip then sets isOldDataRequired, disables the buttons and starts the worker, which calls
 * AdoptPCLocation. RunWorkerCompleted unpacks the result on the UI thread and branches on the
 * returned BucketCreationError. On success it sends the adoption command and writes a profile
 * entry; each failure status opens a rename or error dialog instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Backup.Properties;
using IDComponent;
using IDComponent.BackupRestore;
using IDComponent.TCP;
using IDComponent.Utility;

namespace Backup.Forms
{
    /// <summary>
    /// Borderless, fixed-size dialog that paints its own border and title bar and can be dragged by
    /// its body.
    /// </summary>
    public class AdoptPCReplace : Form
    {
        #region ui properties
        /// <summary>
        /// Win32 non-client left-button-down message and caption hit-test code, sent together in
        /// AdoptPCReplace_MouseDown so Windows treats a press on the form body as a press on a
        /// title bar.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        private IContainer components;
        private Label lblTitle;
        private PictureBox pic_Close;
        private PictureBox pict_Help;
        private Label lblReplacefl;
        private UserControls.CustomButton btnSkip;
        private FlowLayoutPanel flowLayoutPanel1;
        private PictureBox picProcessing;
        private Label label1;
        private UserControls.CustomButton btnOk;        
        private ToolTip toolTip1;
        private Label lblReplacesl;
        private const int cGrip = 8;
        #endregion
        /// <summary>
        /// Set to true by Continue and false by Skip before the worker starts, and read only in the
        /// success branch, where it is sent in the adoption command.
        /// </summary>
        private bool isOldDataRequired;
        private IDComponent.Utility.Util objUtil;
        /// <summary>
        /// Created once in the constructor and used for the log and exe paths of objUtil and the
        /// username in the trace line. Other methods create their own local GlobalOperation under
        /// the same name, which hides this field inside them.
        /// </summary>
        private Client.Utility.GlobalOperation objOper;
        /// <summary>
        /// Used with ReleaseCapture by the MouseDown handler to start a native window drag.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();
        private Label lblPCName;
        private BackgroundWorker bgWorker;
        /// <summary>
        /// These four names are looked up from the resource dictionary in the constructor. The
        /// success branch combines them into the profile folder and the section where "AdoptLogout"
        /// is written.
        /// </summary>
        public string IBWINSERVERINI = string.Empty;
        public string IBWINIDRIVEINI = string.Empty;
        public string ELMERAIDRIVE = string.Empty;
        public string IBCOMMON = string.Empty;
        /// <summary>
        /// The adoption target passed in by SetAdoptionDescription and handed to the worker as its
        /// argument. If it is still null, AdoptPCLocation throws on DeviceId and the completion
        /// handler takes its error path.
        /// </summary>
        private BucketInfo bucketInfo;

        /// <summary>
        /// InitializeComponent must run first so the controls exist. objOper must be built before
        /// objUtil because objUtil takes its log and exe paths from it.
        /// </summary>
        public AdoptPCReplace()
        {
            this.InitializeComponent();
            this.IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            this.IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            this.ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            this.IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
            this.bgWorker = new BackgroundWorker();
            this.bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            this.bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);

            objOper = new Client.Utility.GlobalOperation();
            this.objUtil = new IDComponent.Utility.Util(this.objOper.sLogPath, this.objOper.sEXEPath);
        }

        /// <summary>
        /// Quotes the name and adds a full stop, so "OFFICE-PC" shows as 'OFFICE-PC'. It also keeps
        /// the bucket that both buttons later submit. Any exception is swallowed.
        /// </summary>
        internal void SetAdoptionDescription(string pcName, IDComponent.BackupRestore.BucketInfo bktInfo)
        {
            try
            {
                lblPCName.Text = "'" + pcName + "'.";
                this.bucketInfo = bktInfo;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns Cancel to whoever showed this form modally. DisableButtons also disables this
        /// image, so it cannot close the form while a request is running.
        /// </summary>
        private void pic_Close_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
            catch { }
        }

        /// <summary>
        /// Fills the client area with a near-white colour and then draws two shapes through
        /// DrawRoundedRectangle. The first is an outline around the form edge; the second is a
        /// filled bar under the title. Any drawing error is swallowed, which leaves the background
        /// partly painted.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Util objUtil = new Util(Client.Utility.UserDetails.GetUserDetailsObj().sLogPath, Client.Utility.UserDetails.GetUserDetailsObj().sEXEPath);
            try
            {
                Rectangle Rect_BlankWindows3d = new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
                Rectangle Rect_BlackWindows3d_Bottom = new Rectangle(0, this.Height - 1, this.Width, 1);
                Rectangle Rect_BlackWindows3d_Left = new Rectangle(0, 0, 1, this.Height);
                Rectangle Rect_BlackWindows3d_Top = new Rectangle(0, 0, this.Width, 1);
                Rectangle Rect_BlackWindows3d_Right = new Rectangle(this.Width - 1, 0, 1, this.Height);
                if (Rect_BlankWindows3d.Width > 0 && Rect_BlankWindows3d.Height > 0)
                {
                    SolidBrush myBrush = new SolidBrush(Color.FromArgb(251, 253, 254));
                    e.Graphics.FillRectangle(myBrush, Rect_BlankWindows3d);
                }

                Graphics gfx = e.Graphics;
                // DrawRoundedRectangle shrinks bounds by the pen width, which is 1 for a Pen built
                // from a colour. This box of (-1,-1,W+1,H+1) therefore ends up at (0,0,W-1,H-1),
                // and the stroke lands on the form's outer pixels.
                System.Drawing.Rectangle Bounds = new System.Drawing.Rectangle(-1, -1, this.Width + 1, this.Height + 1);
                var DrawPen = new Pen(Color.FromArgb(120, 150, 166));


                // The transparent fill means only the outline is visible.
                DrawRoundedRectangle(gfx, Bounds, 1, DrawPen, Color.Transparent);

                // With a 690-wide form, this box of (10,45,670,4) shrinks to (11,46,668,2) and is
                // filled and stroked in the same colour, which gives a thin solid bar.
                Bounds = new System.Drawing.Rectangle(10, 45, this.Width - 20, 4);
                DrawPen = new Pen(Color.FromArgb(146, 192, 222));
                DrawRoundedRectangle(gfx, Bounds, 1, DrawPen, Color.FromArgb(146, 192, 222));

                DrawPen.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Insets the box by the pen width rounded up, so the stroke stays inside the given bounds.
        /// It then traces four corner arcs clockwise from the top-left corner (start angles 180,
        /// 270, 0 and 90), closes the path, fills it and strokes it last so the outline sits on top
        /// of the fill. CornerRadius is used as the width and height of each arc's box, so a value
        /// of 1 gives almost square corners.
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);

                DrawPen.StartCap = DrawPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;

                System.Drawing.Drawing2D.GraphicsPath gfxPath = new System.Drawing.Drawing2D.GraphicsPath();
                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();
                gfx.FillPath(new SolidBrush(FillColor), gfxPath);

                gfx.DrawPath(DrawPen, gfxPath);
            }
            catch { }
        }

        /// <summary>
        /// The form has no border or caption. Releasing mouse capture and posting a caption press
        /// lets the user drag the window from anywhere on its surface.
        /// </summary>
        private void AdoptPCReplace_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch { }
        }

        private void btnOk_MouseClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs off the UI thread, so it touches no controls. The three results are packed in the
        /// order RunWorkerCompleted reads them back by index: request, response, status. Any
        /// exception thrown here reaches the completion handler as e.Error.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var argBucketInfo = e.Argument as BucketInfo;
            BucketInfo bucketInfoResponse;
            var bucketStatus = AdoptPCLocation(argBucketInfo, out bucketInfoResponse);
            e.Result = new object[] { argBucketInfo, bucketInfoResponse, bucketStatus };
        }

        /// <summary>
        /// Sends the adoption request to BucketManagement with the user name, the bucket's device
        /// id and server root, this machine's name and the bucket's OS (both upper-cased), and the
        /// profile name. The Unknown starting value is always replaced, because AdoptPC must assign
        /// its out parameter before it returns.
        /// </summary>
        private BucketCreationError AdoptPCLocation(BucketInfo bucketInfo, out BucketInfo bucketInfoResponse)
        {
            var errorType = BucketCreationError.Unknown;
            Client.Utility.GlobalOperation objOper = new Client.Utility.GlobalOperation();
            var currentComputerName = this.objUtil.GetCompName(objOper.sUsername);

            var bucketManagement = new BucketManagement(Environment.UserName);

            bucketInfoResponse = new BucketInfo();
            bucketManagement.AdoptPC(objOper.sUsername, bucketInfo.DeviceId, bucketInfo.ServerRoot, currentComputerName.ToUpperInvariant(),
                                    bucketInfo.OS.ToUpperInvariant(), Client.Utility.UserDetails.GetUserDetailsObj().sProfilename, out bucketInfoResponse,
                                    out errorType);
            return errorType;
        }

        /// <summary>
        /// Runs on the UI thread after the worker ends. The spinner is hidden on every path. The
        /// buttons are re-enabled only on an error, on an unhandled status, or when a follow-up
        /// dialog is cancelled.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Client.Utility.GlobalOperation objOper = new Client.Utility.GlobalOperation();
            if (e.Error != null)
            {
                objUtil.Write_Trace("Error in bgWorker_RunWorkerCompleted: " + e.Error.ToString());
                picProcessing.Hide();
                EnableButtons();
                return;
            }
            // Index 0 is the submitted bucket, 1 the server response and 2 the status, matching
            // the array built in bgWorker_DoWork.
            var hasResult = e.Result as object[];
            var bucketInfo = hasResult[0] as BucketInfo;
            var bucketInfoResponse = hasResult[1] as BucketInfo;
            var BucketStatus = (BucketCreationError)hasResult[2];
            picProcessing.Hide();
            if (BucketStatus == BucketCreationError.Success)
            {
                // Hides this form while the result dialog is shown. If an AdoptPCResult window is
                // already open, it is brought forward and the method returns with this form hidden
                // and its buttons still disabled.
                this.Hide();
                AdoptPCResult oldAdoptPCResult = (AdoptPCResult)Application.OpenForms["AdoptPCResult"];
                if (oldAdoptPCResult != null)
                {
                    oldAdoptPCResult.BringToFront();
                    return;
                }
                AdoptPCResult objAdoptPCResult = new AdoptPCResult();
                objAdoptPCResult.SetAdoptionDescription(objUtil.ProcessCompName(bucketInfo.NickName), "adopt");
                objAdoptPCResult.BringToFront();
                // Shown modally with this form as owner. Its answer decides whether this form
                // closes or comes back.
                DialogResult dr = objAdoptPCResult.ShowDialog(this);

                // On a modal form, setting DialogResult to None keeps it open. The form is then
                // shown again with its buttons usable.
                if (dr == DialogResult.Cancel)
                {
                    this.DialogResult = DialogResult.None;
                    EnableButtons();
                    this.Show();
                }
                if (dr == DialogResult.Yes)
                {
                    this.Close();
                }
                // Runs for every answer of the result dialog, Cancel included. The adoption
                // command is sent with the choice made by Continue or Skip, and "AdoptLogout" is
                // written empty into the user's profile folder under the common directory.
                objUtil.Write_Trace("Calling RemoteManageAdoptionRequestCommand , uname : " + this.objOper.sUsername + ", pname : " + Client.Utility.UserDetails.GetUserDetailsObj().sProfilename + ", mid : " + "<machine-id>" + ", did : " + bucketInfo.DeviceId + ", olddataNeeded : " + isOldDataRequired.ToString());
                TCPClientWrapper.Instance.SendMessage(new RemoteManageAdoptionRequestCommand(objOper.sUsername, objOper.sprofilename, bucketInfo.Location, bucketInfo.UID, isOldDataRequired, bucketInfo.DeviceId, false));
                objUtil.WriteUserProfile(objOper.sAppPath + IBCOMMON + @"\" + objOper.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, "AdoptLogout", string.Empty);
                // Reports Yes to the caller unless the result dialog was cancelled.
                if (dr != DialogResult.Cancel)
                    this.DialogResult = DialogResult.Yes;

            }
            else if (BucketStatus == BucketCreationError.BucketNameExists)
            {
                // The chosen name is already taken. The rename dialog shows the upper-cased,
                // processed nickname. This form's DialogResult is reset to None afterwards,
                // whatever the answer was.
                this.Hide();
                AdoptPCRename oldAdoptPCRename = (AdoptPCRename)Application.OpenForms["AdoptPCRename"];
                if (oldAdoptPCRename != null)
                {
                    oldAdoptPCRename.BringToFront();
                    return;
                }
                AdoptPCRename objAdoptPCRename = new AdoptPCRename();
                objAdoptPCRename.SetErrorDescription("A computer with the name '" + objUtil.ProcessCompName(bucketInfo.NickName.ToUpperInvariant()) + "' already exists.");
                objAdoptPCRename.BringToFront();
                DialogResult dr = objAdoptPCRename.ShowDialog(this);

                if (dr == DialogResult.Cancel)
                {
                    this.DialogResult = DialogResult.None;
                    EnableButtons();
                    this.Show();
                }
                if (dr == DialogResult.Yes)
                {
                    this.Close();
                }
                this.DialogResult = DialogResult.None;
            }
            else if (BucketStatus == BucketCreationError.KeyVerificationFailed)
            {
                // Key verification failed. After the error dialog, which has no owner here, the
                // private-key screen is opened and this form and any open AdoptPCHome and AdoptPC
                // windows are closed or hidden.
                this.Hide();
                AdoptPCRename oldAdoptPCRename = (AdoptPCRename)Application.OpenForms["AdoptPCRename"];
                if (oldAdoptPCRename != null)
                {
                    oldAdoptPCRename.BringToFront();
                    return;
                }
                AdoptPCRename objAdoptPCRename = new AdoptPCRename();
                objAdoptPCRename.SetErrorDescription("Your computer '" + objUtil.ProcessCompName(bucketInfo.NickName.Trim().ToUpperInvariant()) + "' could not be replaced due to\n          encryption verification failure. Please try again.");
                objAdoptPCRename.BringToFront();
                if (objAdoptPCRename.ShowDialog() == DialogResult.Yes)
                {
                    this.Close();
                }

                if (BucketStatus == BucketCreationError.KeyVerificationFailed)
                {
                    string strStatusKey = string.Empty;
                    // Reads StatusKey from the drive profile under the log path. This call uses
                    // the static Util names rather than the resource values held in this form's
                    // fields.
                    objUtil.ReadUserProfile(objOper.sLogPath + IDComponent.Utility.Util.IBCOMMON + @"\", IDComponent.Utility.Util.IBWINIDRIVEINI, IDComponent.Utility.Util.ELMERAIDRIVE, "StatusKey", ref strStatusKey);
                    objUtil.Write_Trace("AdoptPC:Pvt Key Verification Failed");
                    Client.Forms.Main_UI Main_UI = (Client.Forms.Main_UI)Application.OpenForms["Main_UI"];
                    // A StatusKey of "1", empty or missing passes true as the third argument of
                    // ShowPrivateKeyScreen; any other value, such as "0", passes false.
                    if (strStatusKey == "1" || strStatusKey == "" || strStatusKey == null)
                    {
                        Main_UI.ShowPrivateKeyScreen(new Client.Forms.Login(), objOper.sUsername, objOper.sPassword, true, true);
                    }
                    else
                    {
                        Main_UI.ShowPrivateKeyScreen(new Client.Forms.Login(), objOper.sUsername, objOper.sPassword, false, true);
                    }
                    this.Close();
                    try
                    {
                        AdoptPCHome oldAdoptPCHome = (AdoptPCHome)Application.OpenForms["AdoptPCHome"];
                        if (oldAdoptPCHome != null)
                        {
                            // Invoke marshals Hide onto the thread that owns the window whenever
                            // the call would otherwise cross threads. Any failure while hiding is
                            // logged and does not stop the Yes result being set.
                            if (oldAdoptPCHome.InvokeRequired)
                            {
                                oldAdoptPCHome.Invoke((MethodInvoker)(() => 
                                {
                                    oldAdoptPCHome.Hide();
                                }));
                            }
                            else
                            {
                                oldAdoptPCHome.Hide();
                            }
                        }

                        AdoptPC oldAdoptPC = (AdoptPC)Application.OpenForms["AdoptPC"];
                        if (oldAdoptPC != null)
                        {
                            if (oldAdoptPC.InvokeRequired)
                            {
                                oldAdoptPC.Invoke((MethodInvoker)(() =>
                                {
                                    oldAdoptPC.Hide();
                                }));
                            }
                            else
                            {
                                oldAdoptPC.Hide();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("Error in RequestForNewBucket" + ex.ToString());
                    }
                    this.DialogResult = DialogResult.Yes;
                    return;
                }
            }
            else if (BucketStatus == BucketCreationError.NetworkUnreachable)
            {
                // The network could not be reached. Cancel brings this form back for another try,
                // and Yes closes it.
                this.Hide();
                AdoptPCRename oldAdoptPCRename = (AdoptPCRename)Application.OpenForms["AdoptPCRename"];
                if (oldAdoptPCRename != null)
                {
                    oldAdoptPCRename.BringToFront();
                    return;
                }
                AdoptPCRename objAdoptPCRename = new AdoptPCRename();
                objAdoptPCRename.SetErrorDescription("Your computer '" + objUtil.ProcessCompName(bucketInfo.NickName.Trim().ToUpperInvariant()) + "' could not be replaced due to\n           unreachable network. Please try again.");
                objAdoptPCRename.BringToFront();
                DialogResult dr = objAdoptPCRename.ShowDialog(this);

                if (dr == DialogResult.Cancel)
                {
                    this.DialogResult = DialogResult.None;
                    EnableButtons();
                    this.Show();
                }
                if (dr == DialogResult.Yes)
                {
                    this.Close();
                }
            }
            else if (BucketStatus == BucketCreationError.ReplacementFailed)
            {
                // Replacement failed on the server. Cancel and Yes are handled the same way as in
                // the network branch.
                this.Hide();
                AdoptPCRename oldAdoptPCRename = (AdoptPCRename)Application.OpenForms["AdoptPCRename"];
                if (oldAdoptPCRename != null)
                {
                    oldAdoptPCRename.BringToFront();
                    return;
                }
                AdoptPCRename objAdoptPCRename = new AdoptPCRename();
                objAdoptPCRename.SetErrorDescription("Your computer '" + objUtil.ProcessCompName(bucketInfo.NickName.Trim().ToUpperInvariant()) + "' could not be replaced,\n                       Please try again.");
                objAdoptPCRename.BringToFront();
                DialogResult dr = objAdoptPCRename.ShowDialog(this);

                if (dr == DialogResult.Cancel)
                {
                    this.DialogResult = DialogResult.None;
                    EnableButtons();
                    this.Show();
                }
                if (dr == DialogResult.Yes)
                {
                    this.Close();
                }
            }
            else
            {
                // Any other status, including Unknown, only re-enables the buttons. The form stays
                // visible so the user can try again or close it.
                EnableButtons();
            }
        }

        

        /// <summary>
        /// Sends the same adoption command and profile write as the success branch, but takes the
        /// user and profile from the GlobalOperation passed in. Any exception is swallowed.
        /// </summary>
        private void FireTCPMessage(Client.Utility.GlobalOperation globalOp, BucketInfo bucketInfo, bool isOldDataRequired)
        {
            try
            {
                objUtil.Write_Trace("Calling RemoteManageAdoptionRequestCommand , uname : " + this.objOper.sUsername + ", pname : " + Client.Utility.UserDetails.GetUserDetailsObj().sProfilename + ", mid : " + "<machine-id>" + ", did : " + bucketInfo.DeviceId + ", olddataNeeded : " + isOldDataRequired.ToString());
                TCPClientWrapper.Instance.SendMessage(new RemoteManageAdoptionRequestCommand(globalOp.sUsername, globalOp.sprofilename, bucketInfo.Location, bucketInfo.UID, isOldDataRequired, bucketInfo.DeviceId, false));
                objUtil.WriteUserProfile(globalOp.sAppPath + IBCOMMON + @"\" + globalOp.sUsername + @"\", IBWINSERVERINI, ELMERAIDRIVE, "AdoptLogout", string.Empty);
            }
            catch (Exception) { }
        }

        #region Control Events
        /// <summary>
        /// Continue asks for old data to be carried over. The buttons are disabled before the
        /// worker starts, so a second click cannot start it again while it is busy.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                objUtil.Write_Trace("[ADOPTION] user selection : continue.");
                picProcessing.Show();
                DisableButtons();
                this.isOldDataRequired = true;
                bgWorker.RunWorkerAsync(this.bucketInfo);
            }
            catch { }
        }

        /// <summary>
        /// Skip follows the same path as Continue but does not ask for the old data.
        /// </summary>
        private void btnSkip_Click(object sender, EventArgs e)
        {
            try
            {
                objUtil.Write_Trace("[ADOPTION] user selection :  skip");
                picProcessing.Show();
                DisableButtons();
                this.isOldDataRequired = false;
                bgWorker.RunWorkerAsync(this.bucketInfo);
            }
            catch { }
        }
        #endregion

        #region Help Functionalty
        /// <summary>
        /// Swaps in the hover image and sets the tooltip. MouseLeave and Click restore the normal
        /// image.
        /// </summary>
        private void pict_Help_MouseHover(object sender, EventArgs e)
        {
            try
            {
                this.pict_Help.Image = Resources.ide_ico_helpsm_ovr;
                this.toolTip1.SetToolTip(pict_Help, "Help");
            }
            catch { }
        }

        /// <summary>
        /// Opens the help page for adding a device by passing the full link to Process.Start. A
        /// launch failure is logged, and the outer catch swallows anything else.
        /// </summary>
        private void pict_Help_Click(object sender, EventArgs e)
        {
            try
            {
                this.pict_Help.Image = Resources.ide_ico_helpsm_nor;
                try
                {
                    System.Diagnostics.Process.Start(IDComponent.Utility.Util.HelpURL + "add_new_device.htm");
                }
                catch (Exception hlpEx)
                {
                    objUtil.Write_Trace("Error in pictHelp_Click: " + hlpEx.Message);
                }
            }
            catch { }
        }

        private void pict_Help_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                this.pict_Help.Image = Resources.ide_ico_helpsm_nor;
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Also disables the close image, so the form cannot be dismissed while a request is
        /// running.
        /// </summary>
        private void DisableButtons()
        {
            this.btnOk.Enabled = false;
            this.btnSkip.Enabled = false;
            this.pic_Close.Enabled = false;
        }

        /// <summary>
        /// Called when a follow-up dialog is cancelled and this form is shown again, or when the
        /// worker ends with an error or an unhandled status.
        /// </summary>
        private void EnableButtons()
        {
            this.btnOk.Enabled = true;
            this.btnSkip.Enabled = true;
            this.pic_Close.Enabled = true;
        }

        /// <summary>
        /// Disposes the designer container, which owns the tooltip, then lets the base Form dispose
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a 690x450 size fixed by equal minimum and maximum, no border or
        /// control box, no taskbar entry, and centred on its parent. The buttons sit in a
        /// right-to-left flow panel, so Continue ends up rightmost. The spinner starts hidden, and
        /// MouseDown is wired to the drag handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdoptPCReplace));
            this.lblTitle = new System.Windows.Forms.Label();
            this.pic_Close = new System.Windows.Forms.PictureBox();
            this.pict_Help = new System.Windows.Forms.PictureBox();
            this.lblReplacefl = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnOk = new UserControls.CustomButton();
            this.btnSkip = new UserControls.CustomButton();
            this.picProcessing = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.lblPCName = new System.Windows.Forms.Label();
            this.lblReplacesl = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Help)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picProcessing)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(112)))), ((int)(((byte)(187)))));
            this.lblTitle.Location = new System.Drawing.Point(15, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(269, 19);
            this.lblTitle.TabIndex = 45;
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
            this.pic_Close.TabIndex = 128;
            this.pic_Close.TabStop = false;
            this.pic_Close.Click += new System.EventHandler(this.pic_Close_Click);
            // 
            // pict_Help
            // 
            this.pict_Help.BackColor = System.Drawing.Color.Transparent;
            this.pict_Help.Image = global::Backup.Properties.Resources.ide_ico_helpsm_nor;
            this.pict_Help.Location = new System.Drawing.Point(641, 9);
            this.pict_Help.Margin = new System.Windows.Forms.Padding(2, 10, 3, 3);
            this.pict_Help.Name = "pict_Help";
            this.pict_Help.Size = new System.Drawing.Size(16, 16);
            this.pict_Help.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pict_Help.TabIndex = 131;
            this.pict_Help.TabStop = false;
            this.pict_Help.Click += new System.EventHandler(this.pict_Help_Click);
            this.pict_Help.MouseLeave += new System.EventHandler(this.pict_Help_MouseLeave);
            this.pict_Help.MouseHover += new System.EventHandler(this.pict_Help_MouseHover);
            // 
            // lblReplacefl
            // 
            this.lblReplacefl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReplacefl.BackColor = System.Drawing.Color.Transparent;
            this.lblReplacefl.Font = new System.Drawing.Font("Arial", 17F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblReplacefl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(94)))), ((int)(((byte)(103)))));
            this.lblReplacefl.Location = new System.Drawing.Point(67, 178);
            this.lblReplacefl.Name = "lblReplacefl";
            this.lblReplacefl.Size = new System.Drawing.Size(558, 25);
            this.lblReplacefl.TabIndex = 132;
            this.lblReplacefl.Text = "Backup sets, scheduled jobs, BriveDor application settings, etc., will be ";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.btnOk);
            this.flowLayoutPanel1.Controls.Add(this.btnSkip);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(406, 393);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(270, 34);
            this.flowLayoutPanel1.TabIndex = 133;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = System.Drawing.Color.Transparent;
            this.btnOk.BorderThicknes = 0;
            this.btnOk.CornerRadius.All = 4;
            this.btnOk.CornerRadius.BottomLeft = 4;
            this.btnOk.CornerRadius.BottomRight = 4;
            this.btnOk.CornerRadius.TopLeft = 4;
            this.btnOk.CornerRadius.TopRight = 4;
            this.btnOk.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.btnOk.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnOk.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnOk.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnOk.CustomStyle.EndPoint1 = 0;
            this.btnOk.CustomStyle.EndPoint2 = 0;
            this.btnOk.CustomStyle.HasMultiColor = false;
            this.btnOk.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnOk.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(((int)(((byte)(22)))), ((int)(((byte)(144)))), ((int)(((byte)(196)))));
            this.btnOk.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(15)))), ((int)(((byte)(119)))), ((int)(((byte)(177)))));
            this.btnOk.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(217)))), ((int)(((byte)(230)))), ((int)(((byte)(241)))));
            this.btnOk.FlatAppearance.BorderSize = 0;
            this.btnOk.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOk.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnOk.ForeColor = System.Drawing.SystemColors.Window;
            this.btnOk.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnOk.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnOk.ImageStyle.ShowImage = false;
            this.btnOk.Location = new System.Drawing.Point(118, 3);
            this.btnOk.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnOk.Name = "btnOk";            
            this.btnOk.Size = new System.Drawing.Size(150, 28);
            this.btnOk.TabIndex = 39;
            this.btnOk.Text = "&Continue";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnSkip
            // 
            this.btnSkip.BackColor = System.Drawing.Color.Transparent;
            this.btnSkip.BorderThicknes = 1;
            this.btnSkip.CornerRadius.All = 4;
            this.btnSkip.CornerRadius.BottomLeft = 4;
            this.btnSkip.CornerRadius.BottomRight = 4;
            this.btnSkip.CornerRadius.TopLeft = 4;
            this.btnSkip.CornerRadius.TopRight = 4;
            this.btnSkip.CustomStyle.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnSkip.CustomStyle.ClickColor = System.Drawing.Color.White;
            this.btnSkip.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.btnSkip.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.btnSkip.CustomStyle.EndPoint1 = 0;
            this.btnSkip.CustomStyle.EndPoint2 = 0;
            this.btnSkip.CustomStyle.HasMultiColor = false;
            this.btnSkip.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(183)))), ((int)(((byte)(28)))));
            this.btnSkip.CustomStyle.NormalColor = System.Drawing.Color.White;
            this.btnSkip.CustomStyle.SelectionColor = System.Drawing.Color.White;
            this.btnSkip.FlatAppearance.BorderSize = 0;
            this.btnSkip.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSkip.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSkip.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSkip.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.btnSkip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(9)))), ((int)(((byte)(114)))), ((int)(((byte)(159)))));
            this.btnSkip.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.btnSkip.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.btnSkip.ImageStyle.ShowImage = false;
            this.btnSkip.Location = new System.Drawing.Point(3, 3);
            this.btnSkip.MinimumSize = new System.Drawing.Size(0, 28);
            this.btnSkip.Name = "btnSkip";            
            this.btnSkip.Size = new System.Drawing.Size(110, 28);
            this.btnSkip.TabIndex = 4;
            this.btnSkip.Text = "&Skip";
            this.btnSkip.UseVisualStyleBackColor = true;
            this.btnSkip.Click += new System.EventHandler(this.btnSkip_Click);
            // 
            // picProcessing
            // 
            this.picProcessing.BackColor = System.Drawing.Color.Transparent;
            this.picProcessing.Image = global::Backup.Properties.Resources.process2;
            this.picProcessing.Location = new System.Drawing.Point(311, 338);
            this.picProcessing.Name = "picProcessing";
            this.picProcessing.Size = new System.Drawing.Size(18, 18);
            this.picProcessing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picProcessing.TabIndex = 135;
            this.picProcessing.TabStop = false;
            this.picProcessing.Visible = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(94)))), ((int)(((byte)(103)))));
            this.label1.Location = new System.Drawing.Point(214, 279);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(221, 29);
            this.label1.TabIndex = 136;
            this.label1.Text = "Do you want to proceed?";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblPCName
            // 
            this.lblPCName.BackColor = System.Drawing.Color.Transparent;
            this.lblPCName.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblPCName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(94)))), ((int)(((byte)(103)))));
            this.lblPCName.Location = new System.Drawing.Point(68, 225);
            this.lblPCName.Name = "lblPCName";
            this.lblPCName.Size = new System.Drawing.Size(506, 30);
            this.lblPCName.TabIndex = 137;
            this.lblPCName.Text = "pcName";
            this.lblPCName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblReplacesl
            // 
            this.lblReplacesl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReplacesl.BackColor = System.Drawing.Color.Transparent;
            this.lblReplacesl.Font = new System.Drawing.Font("Arial", 17F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblReplacesl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(80)))), ((int)(((byte)(94)))), ((int)(((byte)(103)))));
            this.lblReplacesl.Location = new System.Drawing.Point(67, 203);
            this.lblReplacesl.Name = "lblReplacesl";
            this.lblReplacesl.Size = new System.Drawing.Size(558, 25);
            this.lblReplacesl.TabIndex = 138;
            this.lblReplacesl.Text = "transferred to the new computer, on replacing the existing computer";
            // 
            // AdoptPCReplace
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(690, 450);
            this.ControlBox = false;
            this.Controls.Add(this.lblReplacesl);
            this.Controls.Add(this.lblPCName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.picProcessing);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.lblReplacefl);
            this.Controls.Add(this.pict_Help);
            this.Controls.Add(this.pic_Close);
            this.Controls.Add(this.lblTitle);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(690, 450);
            this.MinimumSize = new System.Drawing.Size(690, 450);
            this.Name = "AdoptPCReplace";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = @"BriveDor";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(AdoptPCReplace_MouseDown);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pict_Help)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picProcessing)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
