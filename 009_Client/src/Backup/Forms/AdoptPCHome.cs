/*
 * Asks whether this computer should become a new backup device or replace an existing one, and
 * runs the chosen path. "Add New Device" disables both buttons, shows the spinner and hands the
 * computer name to a BackgroundWorker, which calls the bucket-creation API through
 * CreateNewLocation. The completion handler then maps the returned BucketCreationError to the next
 * modal form: a result screen, a rename form or an error form. "Replace Existing" opens AdoptPC
 * with the device list supplied earlier through FillPCDetails. Every close is refused unless a
 * handler sets isValidClosing just before calling Close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using IDComponent.Utility;
using IDComponent.TCP;
using IDComponent.AppResource;
using System.Linq;

namespace Backup.Forms
{
    public partial class AdoptPCHome : Form
    {
        /// <summary>
        /// Used with ReleaseCapture in AdoptPC_MouseDown to let the user drag this borderless
        /// window.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with HT_CAPTION tells Windows the left button went down on a
        /// caption bar, so it starts its own window-move loop.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        private const int cGrip = 8;

        public event EventHandler LogOffFromAccountEvent;

        /// <summary>
        /// Devices offered by the Replace Existing path. It stays this empty list unless
        /// FillPCDetails is called before that button is clicked.
        /// </summary>
        List<ComboBoxItemDeviceID> ListDeviceID = new List<ComboBoxItemDeviceID>();
        Util objUtil;

        /// <summary>
        /// Close gate read by AdoptPC_FormClosing. Code sets it to true immediately before each
        /// intended Close, and the closing handler clears it again.
        /// </summary>
        bool isValidClosing = false;
        AdoptionCancelConfirmation cancelConfirm;
        /// <summary>
        /// Created once in the constructor and reused for every Add New Device attempt.
        /// </summary>
        BackgroundWorker bgWorker = null;

        /// <summary>
        /// Supplies the user name and log and exe paths used by this form's handlers and by
        /// objUtil.
        /// </summary>
        Client.Utility.GlobalOperation objOper;

        /// <summary>
        /// Resource keys filled by SetMemberVariables. The first three name the profile files and
        /// section passed to ReadUserProfile and WriteUserProfile, and IBCOMMON is a folder segment
        /// in their paths.
        /// </summary>
        string IBWINSERVERINI = string.Empty;
        string IBWINIDRIVEINI = string.Empty;
        string ELMERAIDRIVE = string.Empty;
        string IBCOMMON = string.Empty;
        string APPPATH = string.Empty;

        bool isSuccess = false;

        /// <summary>
        /// objOper must exist before objUtil, because Util is built from its log and exe paths.
        /// SetMemberVariables runs before any handler can build profile paths from the resource
        /// values.
        /// </summary>
        public AdoptPCHome()
        {
            InitializeComponent();
            objOper = new Client.Utility.GlobalOperation();
            objUtil = new Util(objOper.sLogPath, objOper.sEXEPath);
            SetMemberVariables();
            this.FormBorderStyle = FormBorderStyle.None;
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // With UserPaint and AllPaintingInWmPaint set, the OnPaintBackground override draws
            // the whole face of this borderless form.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint, true);
            
            cancelConfirm = new AdoptionCancelConfirmation();
            // Both handlers are attached once here. RunWorkerCompleted is raised on the thread
            // that called RunWorkerAsync, which is the UI thread in btnCreateNewLocation_Click.
            bgWorker = new BackgroundWorker();
            bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Loads each resource value only if it is still null or empty, so calling this again
        /// leaves values already set unchanged.
        /// </summary>
        private void SetMemberVariables()
        {
            if (string.IsNullOrEmpty(this.IBWINSERVERINI))
            {
                this.IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            }

            if (string.IsNullOrEmpty(this.IBWINIDRIVEINI))
            {
                this.IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            }

            if (string.IsNullOrEmpty(this.ELMERAIDRIVE))
            {
                this.ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            }

            if (string.IsNullOrEmpty(this.IBCOMMON))
            {
                this.IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            }
        }

        /// <summary>
        /// The pen width is rounded up and the bounds shrink by that amount on every side, so the
        /// stroke stays inside. The four arcs run clockwise from the top-left corner. AddArc takes
        /// a bounding box, so CornerRadius acts as the arc's diameter. Any exception is swallowed,
        /// and nothing is drawn after it.
        /// </summary>
        private void DrawRoundedRectangle(System.Drawing.Graphics GFX, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                int StrokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -StrokeOffset, -StrokeOffset);
                DrawPen.EndCap = DrawPen.StartCap = LineCap.Round;
                GraphicsPath gfxPath = new GraphicsPath();

                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();

                // The fill comes first so the outline is drawn on top of it.
                GFX.FillPath(new SolidBrush(FillColor), gfxPath);
                GFX.DrawPath(DrawPen, gfxPath);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Paints the near-white face, a one-pixel outer border, and a thin blue bar under the
        /// title. For the 690x450 form, the border rectangle (-1,-1,691,451) shrinks by 1 to
        /// (0,0,689,449), so the stroke lands on the window's outermost pixels.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Util objUtil = new Util(Client.Utility.UserDetails.GetUserDetailsObj().sLogPath, Client.Utility.UserDetails.GetUserDetailsObj().sEXEPath);

            try
            {
                Rectangle gpRect = new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);
                Rectangle TopRect = new Rectangle(0, 0, this.Width, 1);
                Rectangle BottomRect = new Rectangle(0, this.Height - 1, this.Width, 1);
                Rectangle LeftRect = new Rectangle(0, 0, 1, this.Height);
                Rectangle RightRect = new Rectangle(this.Width - 1, 0, 1, this.Height);

                // Skips the fill when the client area has no size, such as while the window is
                // minimized.
                if (gpRect.Width > 0 && gpRect.Height > 0)
                {
                    SolidBrush legendTextBrush = new SolidBrush(Color.FromArgb(251, 253, 254));
                    e.Graphics.FillRectangle(legendTextBrush, gpRect);
                }

                Graphics GFX = e.Graphics;
                Rectangle recFormBounds = new Rectangle(-1, -1, this.Width + 1, this.Height + 1);
                Pen PenFormBounds = new Pen(Color.FromArgb(120, 150, 166));
                DrawRoundedRectangle(GFX, recFormBounds, 1, PenFormBounds, Color.Transparent);

                // Separator under the title. Rectangle (10,45,670,4) shrinks by 1 to (11,46,668,2)
                // before it is filled and outlined.
                Rectangle recFormfaceTop = new Rectangle(10, 45, this.Width - 20, 4);
                Pen PenformfaceTop = new Pen(Color.FromArgb(146, 192, 222));

                DrawRoundedRectangle(GFX, recFormfaceTop, 1, PenformfaceTop, Color.FromArgb(146, 192, 222));
                PenformfaceTop.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Releasing the mouse capture and faking a caption click lets the user drag the window by
        /// pressing anywhere on its background.
        /// </summary>
        private void AdoptPC_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                Forms.AdoptPCHome.ReleaseCapture();
                Forms.AdoptPCHome.SendMessage(this.Handle, Forms.AdoptPCHome.WM_NCLBUTTONDOWN, Forms.AdoptPCHome.HT_CAPTION, 0);
            }
            catch
            {
            }
        }

        private void AdoptPC_Resize(object sender, EventArgs e)
        {
        }

        private void cancelConfirm_CreateNewLocationEvent(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// The designer assigns DialogResult values to both buttons, so a click can request a close
        /// when this form is shown as a dialog. This check refuses that close, and any other close,
        /// until code sets isValidClosing. Clearing the flag afterwards means the next close is
        /// refused again.
        /// </summary>
        private void AdoptPC_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!isValidClosing)
            {
                e.Cancel = true;
                return;
            }
            isValidClosing = false;

        }

        private void btnOk_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disabling both buttons first stops a second click from calling RunWorkerAsync while the
        /// worker is still busy, which would throw. The stored name is used if present, otherwise
        /// the host name. For example, an empty stored name and host "desk-01" send "DESK-01".
        /// </summary>
        private void btnCreateNewLocation_Click(object sender, EventArgs e)
        {
            DisableButtons();
            picProcessing.Show();
            {
                string strCompName = objUtil.GetCompName(objOper.sUsername);

                strCompName = (string.IsNullOrEmpty(strCompName)) ? System.Net.Dns.GetHostName() : strCompName;
                bgWorker.RunWorkerAsync(strCompName.ToUpperInvariant());
            }
        }

        /// <summary>
        /// Stores the caller's list reference. The list is read only when Replace Existing opens
        /// AdoptPC.
        /// </summary>
        public void FillPCDetails(List<ComboBoxItemDeviceID> listDeviceID)
        {
            ListDeviceID = listDeviceID;
        }

        /// <summary>
        /// Hides this form, then shows AdoptPC modally with the stored device list. If an AdoptPC
        /// form is already open, it is brought forward instead and this form stays hidden.
        /// </summary>
        private void btnLinkComputer_Click(object sender, EventArgs e)
        {
            this.Hide();
            AdoptPC adoptPCForm = (AdoptPC)Application.OpenForms["AdoptPC"];
            if (adoptPCForm != null)
            {
                adoptPCForm.BringToFront();
                return;
            }
            adoptPCForm = new AdoptPC();
            adoptPCForm.SetAdoptionDescription("Select one of the computer from the below list to replace:");
            adoptPCForm.FillPCDetails(ListDeviceID);
            adoptPCForm.BringToFront();
            DialogResult diaRes = adoptPCForm.ShowDialog(this);

            // Cancel clears any dialog result the button click left on this form and shows it
            // again.
            if (diaRes == DialogResult.Cancel)
            {
                this.DialogResult = DialogResult.None;
                this.Show();
            }

            // Yes means the replacement finished, so this form is allowed to close. Other results
            // leave it hidden.
            if (diaRes == DialogResult.Yes)
            {
                isValidClosing = true;
                this.Close();
            }
        }

        private void picProcessing_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on the worker thread and returns the enum boxed in e.Result for
        /// bgWorker_RunWorkerCompleted.
        /// </summary>
        void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            IDComponent.BackupRestore.BucketCreationError status = CreateNewLocation(e.Argument.ToString());
            e.Result = status;
        }

        /// <summary>
        /// Runs on the worker thread. The API may overwrite ErrorKind through its ref parameter.
        /// For the verification and network failures, the API outcome is handled here first: for
        /// verification failure a private-key screen is opened, then the adoption forms are hidden.
        /// Any exception escaping the outer try turns the result into Failed, whatever the API had
        /// set.
        /// </summary>
        IDComponent.BackupRestore.BucketCreationError CreateNewLocation(string nickName)
        {
            IDComponent.BackupRestore.BucketInfo objBInfo = default(IDComponent.BackupRestore.BucketInfo);

            // Starts as Error. An exception before or inside CreateNewBucket_API returns Failed.
            // The completion handler treats Error with a success screen ("create"), not an error
            // screen.
            IDComponent.BackupRestore.BucketCreationError ErrorKind = IDComponent.BackupRestore.BucketCreationError.Error;
            
            try
            {
                // The bucket manager is built from the Windows logon name, while the API call
                // below is given the account name from GlobalOperation.
                IDComponent.BackupRestore.BucketManagement m_objBMgt = new IDComponent.BackupRestore.BucketManagement(Environment.UserName);

                // A fresh GlobalOperation is created here and hides the field of the same name.
                Client.Utility.GlobalOperation objOper = new Client.Utility.GlobalOperation();

                // Used to get the OS version
                string strDeviceOsVersion = Util.GetOperatingSystem();

                // On success the name is saved trimmed and upper-cased, and the server is told the
                // new nickname. For example, " DESK-01 " is stored and sent as "DESK-01".
                if (m_objBMgt.CreateNewBucket_API(objOper.sUsername, nickName, strDeviceOsVersion, objOper.sprofilename, ref objBInfo, ref ErrorKind))
                {
                    objUtil.SetCompName(objOper.sUsername, nickName.Trim().ToUpperInvariant(), false);
                    TCPClientWrapper.Instance.SendMessage(new UpdateNickName(objOper.sUsername, nickName.Trim().ToUpperInvariant(),string.Empty));
                }

                // Checked whether the API call returned true or false.
                if (ErrorKind == IDComponent.BackupRestore.BucketCreationError.Verificationfailed)
                {
                    Client.Forms.Main_UI objMainUI = (Client.Forms.Main_UI)Application.OpenForms["Main_UI"];
                    Client.Forms.Login objNLogin = new Client.Forms.Login();
                    string profileAvailable = string.Empty;
                    objUtil.ReadUserProfile(objOper.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref profileAvailable);
                    objUtil.Write_Trace("CreateNewLocation:Pvt Key Verification Failed");
                    // A StatusKey of "1", empty or missing passes true as the first flag to
                    // ShowPrivateKeyScreen; any other value passes false.
                    if (profileAvailable == "1" || profileAvailable == "" || profileAvailable == null)
                    {
                        objMainUI.ShowPrivateKeyScreen(objNLogin, objOper.sUsername, objOper.sPassword, true, true);
                    }
                    else
                    {
                        objMainUI.ShowPrivateKeyScreen(objNLogin, objOper.sUsername, objOper.sPassword, false, true);
                    }
                    try
                    {

                        // The forms are found by their Name in Application.OpenForms, which can
                        // match this instance. Each Hide goes through Invoke when needed, because
                        // this code runs off the UI thread.
                        AdoptPCHome oldAdoptPCForm = (AdoptPCHome)Application.OpenForms["AdoptPCHome"];

                        if (oldAdoptPCForm != null)
                        {
                            if (oldAdoptPCForm.InvokeRequired)
                            {
                                oldAdoptPCForm.Invoke(new MethodInvoker(delegate
                                {
                                    oldAdoptPCForm.Hide();
                                }));
                            }
                            else
                            {
                                oldAdoptPCForm.Hide();
                            }
                        }

                        AdoptPCRename adoptPCNickname = (AdoptPCRename)Application.OpenForms["AdoptPCRename"];

                        if (adoptPCNickname != null)
                        {
                            if (adoptPCNickname.InvokeRequired)
                            {
                                adoptPCNickname.Invoke(new MethodInvoker(delegate
                                {
                                    HideAdoptPCForm(adoptPCNickname);
                                }));
                            }
                            else
                            {
                                HideAdoptPCForm(adoptPCNickname);
                            }
                        }

                        AdoptPC adoptPCForm = (AdoptPC)Application.OpenForms["AdoptPC"];
                        if (adoptPCForm != null)
                        {
                            if (adoptPCForm.InvokeRequired)
                            {
                                adoptPCForm.Invoke(new MethodInvoker(delegate
                                {
                                adoptPCForm.Hide();
                                }));
                            }
                            else
                            {
                                adoptPCForm.Hide();
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("Error in CreateNewLocation" + ex.ToString());

                    }
                }
                // Network failure hides the same three forms but opens no private-key screen.
                if (ErrorKind == IDComponent.BackupRestore.BucketCreationError.NetworkFailed)
                {
                    try
                    {
                        AdoptPCHome oldAdoptPCForm = (AdoptPCHome)Application.OpenForms["AdoptPCHome"];

                        if (oldAdoptPCForm != null)
                        {
                            if (oldAdoptPCForm.InvokeRequired)
                            {
                                oldAdoptPCForm.Invoke(new MethodInvoker(delegate
                                {
                                    oldAdoptPCForm.Hide();
                                }));
                            }
                            else
                            {
                                oldAdoptPCForm.Hide();
                            }
                        }

                        AdoptPCRename adoptPCNickname = (AdoptPCRename)Application.OpenForms["AdoptPCRename"];

                        if (adoptPCNickname != null)
                        {
                            if (adoptPCNickname.InvokeRequired)
                            {
                                adoptPCNickname.Invoke(new MethodInvoker(delegate
                                {
                                    HideAdoptPCForm(adoptPCNickname);
                                }));
                            }
                            else
                            {
                                HideAdoptPCForm(adoptPCNickname);
                            }
                        }

                        AdoptPC adoptPCForm = (AdoptPC)Application.OpenForms["AdoptPC"];
                        if (adoptPCForm != null)
                        {
                            if (adoptPCForm.InvokeRequired)
                            {
                                adoptPCForm.Invoke(new MethodInvoker(delegate
                                {
                                    adoptPCForm.Hide();
                                }));
                            }
                            else
                            {
                                adoptPCForm.Hide();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("Error in CreateNewLocation" + ex.ToString());

                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in CreateNewLocation" + ex.ToString());
                // Failed is what the completion handler turns into its generic "could not be
                // created" message.
                ErrorKind = IDComponent.BackupRestore.BucketCreationError.Failed;
            }
            return ErrorKind;
        }

        /// <summary>
        /// Hides the given AdoptPCRename form. Called directly or through Invoke from
        /// CreateNewLocation.
        /// </summary>
        void HideAdoptPCForm(AdoptPCRename adoptPCNickname)
        {
            adoptPCNickname.Hide();
        }

        /// <summary>
        /// Runs on the UI thread after the worker ends. The name is read again because a successful
        /// call in CreateNewLocation stored the new name with SetCompName. A result that matches
        /// none of the branches below only hides the spinner, and the buttons stay disabled.
        /// </summary>
        void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            picProcessing.Hide();
            IDComponent.BackupRestore.BucketCreationError res = (IDComponent.BackupRestore.BucketCreationError)e.Result;
            string strCompName = objUtil.GetCompName(objOper.sUsername);
            strCompName = (string.IsNullOrEmpty(strCompName)) ? System.Net.Dns.GetHostName().ToUpperInvariant() : strCompName.ToUpperInvariant();

            // This branch records the new name in the local database XML and empties the
            // AdoptLogout profile value before showing AdoptPCResult in "create" mode.
            if (res == IDComponent.BackupRestore.BucketCreationError.Error)
            {
                Client.Utility.GlobalOperation objOperation = new Client.Utility.GlobalOperation();

                String workingDirectory = objUtil.GetPortablePath(objUtil.APPDATA_PATH) + objOperation.sUsername + "\\";
                objUtil.UpdateMPCNameInLocalDBXML(objUtil.GetDeviceInfo(objOperation.sUsername).ServerRoot, workingDirectory, objOperation.sUsername, strCompName);
                objUtil.WriteUserProfile(objOperation.sAppPath + IBCOMMON + "\\" + objOperation.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "AdoptLogout", string.Empty);

                this.Hide();
                AdoptPCResult resultForm = (AdoptPCResult)Application.OpenForms["AdoptPCResult"];
                // If a result form is already open, the method returns here; this form stays
                // hidden and its buttons stay disabled.
                if (resultForm != null)
                {
                    resultForm.BringToFront();
                    return;
                }
                resultForm = new AdoptPCResult();
                resultForm.SetAdoptionDescription(objUtil.ProcessCompName(strCompName),"create");
                resultForm.BringToFront();
                DialogResult diaRes = resultForm.ShowDialog(this);

                if (diaRes == DialogResult.Cancel)
                {
                    this.DialogResult = DialogResult.None;
                    this.Show();
                }

                if (diaRes == DialogResult.Yes)
                {
                    isValidClosing = true;
                    this.Close();
                }
                // Runs after the result dialog whatever it returned, and leaves Yes as this form's
                // dialog result.
                EnableButtons();
                this.DialogResult = DialogResult.Yes;
            }
            else if (res == IDComponent.BackupRestore.BucketCreationError.None)
            {
                this.Hide();
                AdoptPCRename adoptPCRename = (AdoptPCRename)Application.OpenForms["AdoptPCRename"];
                if (adoptPCRename != null)
                {
                    adoptPCRename.BringToFront();
                    return;
                }
                adoptPCRename = new AdoptPCRename();
                adoptPCRename.SetAdoptionDescription();
                adoptPCRename.BringToFront();
                DialogResult diaRes = adoptPCRename.ShowDialog(this);

                if (diaRes == DialogResult.Cancel)
                {
                    this.DialogResult = DialogResult.None;
                    EnableButtons();
                    this.Show();
                }

                if (diaRes == DialogResult.Yes)
                {
                    isValidClosing = true;
                    this.Close();
                    return;
                }
            }
            else if (res == IDComponent.BackupRestore.BucketCreationError.Verificationfailed)
            {
                try
                {
                    this.Hide();
                    AdoptPCRename adoptPCErrorForm = (AdoptPCRename)Application.OpenForms["AdoptPCRename"];
                    if (adoptPCErrorForm != null)
                    {
                        adoptPCErrorForm.BringToFront();
                        return;
                    }
                    adoptPCErrorForm = new AdoptPCRename();
                    adoptPCErrorForm.SetErrorDescription("Your computer '" + objUtil.ProcessCompName(strCompName.Trim().ToUpperInvariant()) + "' could not be created due to\n          encryption verification failure. Please try again.");
                    adoptPCErrorForm.BringToFront();
                    DialogResult diaRes = adoptPCErrorForm.ShowDialog();

                    if (diaRes == DialogResult.Yes)
                    {
                        isValidClosing = true;
                        this.Close();
                    }

                    AdoptPCHome oldAdoptPC = (AdoptPCHome)Application.OpenForms["AdoptPCHome"];

                    if (oldAdoptPC != null)
                    {
                        if (oldAdoptPC.InvokeRequired)
                        {
                            oldAdoptPC.Invoke(new MethodInvoker(delegate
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
                    objUtil.Write_Trace("Error in bgWorker_RunWorkerCompleted:" + ex.ToString());
                }
            }
            else if (res == IDComponent.BackupRestore.BucketCreationError.NetworkFailed)
            {
                this.Hide();
                AdoptPCRename adoptPCErrorForm = (AdoptPCRename)Application.OpenForms["AdoptPCRename"];
                if (adoptPCErrorForm != null)
                {
                    adoptPCErrorForm.BringToFront();
                    return;
                }
                adoptPCErrorForm = new AdoptPCRename();
                adoptPCErrorForm.SetErrorDescription("Your computer '" + objUtil.ProcessCompName(strCompName.Trim().ToUpperInvariant()) + "' could not be created due to\n           unreachable network. Please try again.");
                adoptPCErrorForm.BringToFront();
                DialogResult diaRes = adoptPCErrorForm.ShowDialog();

                if (diaRes == DialogResult.Cancel)
                {
                    this.DialogResult = DialogResult.None;
                    EnableButtons();
                    this.Show();
                }

                if (diaRes == DialogResult.Yes)
                {
                    isValidClosing = true;
                    this.Close();
                    return;
                }
            }
            else if (res == IDComponent.BackupRestore.BucketCreationError.Failed)
            {
                this.Hide();
                AdoptPCRename adoptPCErrorForm = (AdoptPCRename)Application.OpenForms["AdoptPCRename"];
                if (adoptPCErrorForm != null)
                {
                    adoptPCErrorForm.BringToFront();
                    return;
                }
                adoptPCErrorForm = new AdoptPCRename();
                adoptPCErrorForm.SetErrorDescription("Your computer '" + objUtil.ProcessCompName(strCompName.Trim().ToUpperInvariant()) + "' could not be created,\n                       Please try again.");
                adoptPCErrorForm.BringToFront();
                DialogResult diaRes = adoptPCErrorForm.ShowDialog(this);

                if (diaRes == DialogResult.Cancel)
                {
                    this.DialogResult = DialogResult.None;
                    EnableButtons();
                    this.Show();
                }

                if (diaRes == DialogResult.Yes)
                {
                    isValidClosing = true;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Swaps in the hover icon and sets the tooltip text, which appears after the designer's
        /// 200 ms initial delay.
        /// </summary>
        private void pict_Help_MouseHover(object sender, EventArgs e)
        {
            try
            {
                pict_Help.Image = Backup.Properties.Resources.ide_ico_helpsm_ovr;

                toolTip1.SetToolTip(pict_Help, "Help");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Restores the normal icon, then opens the add-new-device help page under Util.HelpURL
        /// through the shell. A failure to start it is logged with the exception message.
        /// </summary>
        private void pict_Help_Click(object sender, EventArgs e)
        {
            try
            {
                pict_Help.Image = Backup.Properties.Resources.ide_ico_helpsm_nor;

                try
                {
                    System.Diagnostics.Process.Start(Util.HelpURL + "add_new_device.htm");
                }
                catch (System.Exception objEx)
                {
                    objUtil.Write_Trace("Error in pictHelp_Click: " + objEx.Message);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Puts back the normal icon that pict_Help_MouseHover replaced.
        /// </summary>
        private void pict_Help_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                pict_Help.Image = Backup.Properties.Resources.ide_ico_helpsm_nor;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called before the worker starts. EnableButtons undoes it on the paths that show this
        /// form again.
        /// </summary>
        private void DisableButtons()
        {
            btnLinkComputer.Enabled = false;
            btnCreateNewLocation.Enabled = false;
        }

        private void EnableButtons()
        {
            btnLinkComputer.Enabled = true;
            btnCreateNewLocation.Enabled = true;
        }
    }
}
