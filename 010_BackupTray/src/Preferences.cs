/*
 * Connects the tray to a background service over a shared TCP client, keeps that link checked with
 * a ping and timeout cycle, and turns progress messages into progress-form and tray-balloon
 * updates. CreateClient subscribes the handlers and starts servicetestertimer; each tick sends a
 * Ping and starts waittimer, which rebuilds the subscriptions on a new thread if the ping is still
 * pending while the service executable runs. Incoming messages are routed by runtime type to
 * progress, command or pause handling, and progress text of the form optype::data is handled on
 * the UI thread. ServiceStopped is set by the stop, close and timeout paths and cleared on
 * connect, and while it is set progress messages are dropped. The remaining code draws the
 * borderless window, gives it resize and drag behaviour through hit-testing, and loads user
 * settings and exclusion lists from files.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Text;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Drawing;
using System.Xml;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Linq;

using UserControls;
using UserControls.Utility;


using IDComponent;
using IDComponent.Log;
using IDComponent.Utility;
using IDComponent.Localization;
using IDComponent.AppResource;
using IDComponent.TCP;

namespace BackupTray
{
    public partial class Preferences : Form
    {
        #region EventsRegion

        /// <summary>
        /// Subscribes the tray's handlers to the shared TCPClientWrapper instance and to both
        /// timers. It runs again on a new thread after waittimer_Elapsed has removed the connect,
        /// message, server-stopped and close-app handlers and both timer handlers, so those are not
        /// attached twice.
        /// </summary>
        private void CreateClient()
        {
            try
            {
                TCPClientWrapper.Instance.clientConnected += new EventHandler<EventArgs>(client_clientConnected);
                TCPClientWrapper.Instance.clientDisconnected += new EventHandler<EventArgs>(Instance_clientDisconnected);
                TCPClientWrapper.Instance.MessageReceived += new MessageReceivedEventHandler(client_MessageReceived);
                TCPClientWrapper.Instance.ServerStopped += new EventHandler<EventArgs>(Instance_ServerStopped);
                TCPClientWrapper.Instance.CloseApp += new EventHandler<EventArgs>(Instance_CloseApp);
                quotatimer.Elapsed += quotatimer_Elapsed;
                servicetestertimer.Elapsed += servicetestertimer_Elapsed;
                // Only servicetestertimer is started here; waittimer is just subscribed, and each
                // ping starts it.
                servicetestertimer.Start();
                waittimer.Elapsed += waittimer_Elapsed;
                // ServiceStopped starts true so ProgressRecieved ignores progress until
                // client_clientConnected clears it; an exception on any earlier line is swallowed
                // and leaves the flag as it was.
                ServiceStopped = true;
            }
            catch { }
        }

        /// <summary>
        /// When raised from the client's thread it re-invokes itself through Invoke with the same
        /// arguments and returns, so the progress form is only touched by the thread that owns it.
        /// </summary>
        void Instance_CloseApp(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<EventArgs>(Instance_CloseApp), new object[] { sender, e });
                return;
            }
            ServiceStopped = true;
            this.frmProgress.Visible = false;
            this.frmProgress.Hide();
            this.frmProgress.EnableDisableTimer(false);
        }

        /// <summary>
        /// Uses the same UI-thread re-entry as Instance_CloseApp, then, besides hiding the progress
        /// form, records the stop in files under LOCALPATH.
        /// </summary>
        void Instance_ServerStopped(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler<EventArgs>(Instance_ServerStopped), new object[] { sender, e });
                return;
            }
            string sEmailID = string.Empty;
            try
            {
                ServiceStopped = true;
                this.frmProgress.Visible = false;
                this.frmProgress.Hide();
                this.frmProgress.EnableDisableTimer(false);
                // Writes the marker 3 into the scheduler termination file. The per-user files
                // below are written only when the ini yields a user name, because their names
                // embed it; user name jo gives backup_term_jo.txt.
                objUtil.WriteintoUTF8file(LOCALPATH, SCH_TERM_FILE, "3", true);
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sEmailID);
                if (!string.IsNullOrEmpty(sEmailID))
                {
                    objUtil.WriteintoUTF8file(LOCALPATH, "backup_term_" + sEmailID + ".txt", "3", true);
                    objUtil.WriteintoUTF8file(LOCALPATH, "Localbackup_term_" + sEmailID + ".txt", "3", true);
                    objUtil.WriteintoUTF8file(LOCALPATH, "restore_term_" + sEmailID + ".txt", "3", true);
                }
                // The same abort reason code 31 is recorded for all four operation kinds: backup,
                // scheduled backup, restore and scheduled restore.
                objUtil.WriteAbortReason("backup", "31");
                objUtil.WriteAbortReason("schbackup", "31");
                objUtil.WriteAbortReason("restore", "31");
                objUtil.WriteAbortReason("schrestore", "31");
            }
            catch
            {
            }
        }

        #region timer evt

        /// <summary>
        /// On each heartbeat tick while the service runs, the current long time string is both
        /// remembered in serveractivecalls and sent as the Ping payload. waittimer then checks
        /// later whether that entry is still outstanding.
        /// </summary>
        void servicetestertimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {

            if (IDComponent.Utility.Util.IsServiceStopped() == false)
            {
                string strtempdatetime = System.DateTime.Now.ToLongTimeString();
                serveractivecalls.Add(strtempdatetime); TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.Ping, strtempdatetime));
                waittimer.Start();
            }
            else
            {
                // With the service stopped no ping is sent; the schedule file data is reset to 0
                // and the termination marker is written again on every tick until the service
                // returns.
                objUtil.ChangeSchFileData("0", "");
                objUtil.WriteintoUTF8file(LOCALPATH, SCH_TERM_FILE, "3", true);
            }

        }

        void waittimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopped first so that each started wait produces one check.
            waittimer.Stop();
            // A non-empty serveractivecalls while the service executable is still running counts
            // as a missed reply. For example, a Ping sent at 10:00:01 leaves that string in the
            // list, and if it is still there when this fires the connection is rebuilt.
            if (serveractivecalls.Count > 0 && (IDComponent.Utility.Util.IsExeRunning(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("SERVICEEXE"), false) == true))
            {
                serveractivecalls.Clear();
                this.ServiceStopped = true;
                TCPServer.WriteLog("Tray no reply from service" + Environment.NewLine);
                // Handlers are removed before CreateClient runs again; otherwise each reconnection
                // would add another subscription and each such event would be handled several
                // times.
                TCPClientWrapper.Instance.clientConnected -= new EventHandler<EventArgs>(client_clientConnected);
                TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(client_MessageReceived);
                TCPClientWrapper.Instance.ServerStopped -= new EventHandler<EventArgs>(Instance_ServerStopped);
                TCPClientWrapper.Instance.CloseApp -= new EventHandler<EventArgs>(Instance_CloseApp);
                servicetestertimer.Elapsed -= servicetestertimer_Elapsed;
                waittimer.Elapsed -= waittimer_Elapsed;
                TCPClientWrapper.Instance.StopListening();

                System.Threading.Thread th = new Thread(new ThreadStart(CreateClient));
                th.Start();
            }

            else
            {
                // Reached when no ping is pending or the service executable is not running; only a
                // stopped service triggers the same reset that the tick handler performs.
                if (IDComponent.Utility.Util.IsServiceStopped() == true)
                {
                    serveractivecalls.Clear();
                    objUtil.ChangeSchFileData("0", "");
                    objUtil.WriteintoUTF8file(LOCALPATH, SCH_TERM_FILE, "3", true);
                }
            }
        }

        #endregion

        #region client region

        /// <summary>
        /// A disconnect discards the cached ini values; client_clientConnected calls LoadIniDetails
        /// on the next connect.
        /// </summary>
        void Instance_clientDisconnected(object sender, EventArgs e)
        {
            IniParams.Clear();
        }

        /// <summary>
        /// Registration as TRAY is sent before anything else. Clearing ServiceStopped lets
        /// ProgressRecieved act on progress again, and the UserName and Dirty commands, each
        /// carrying the name, follow only when a user name is known.
        /// </summary>
        void client_clientConnected(object sender, EventArgs e)
        {
            TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.Register, "TRAY"));
            LoadIniDetails();
            ServiceStopped = false;

            if (!string.IsNullOrEmpty(sUserName))
            {
                TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.UserName, sUserName));
                TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.Dirty, sUserName));
            }
            TCPServer.WriteTrace("Tray Registered");
        }

        /// <summary>
        /// Dispatch is by runtime type and the first matching test wins; a message of any other
        /// type is ignored.
        /// </summary>
        void client_MessageReceived(object sender, TCPMessage message)
        {
            if (message is ProgressResponse)
            {
                ProgressRecieved(message as ProgressResponse);
            }
            else if (message is TCPCommand)
            {
                RemoteLoadMethod(message as TCPCommand);
            }
            else if (message is PauseCommand)
            {
                ProcessPauseCommand(message as PauseCommand);
            }
        }

        /// <summary>
        /// The raw contents are cached under PauseStatus whatever they are; only 1 and 0 change the
        /// progress form, setting and clearing its pause state.
        /// </summary>
        private void ProcessPauseCommand(PauseCommand message)
        {
            AddToIniParams("PauseStatus", message.Contents);
            if (message.Contents == "1")
            {
                frmProgress.SetRestPauseStatus(true);
            }
            else if (message.Contents == "0")
            {
                frmProgress.SetRestPauseStatus(false);
            }
        }

        /// <summary>
        /// Turns a progress message into progress-form and tray updates. The content is text of the
        /// form optype::data, where data is read by Parser.XMLParser.
        /// </summary>
        void ProgressRecieved(ProgressResponse response)
        {
            #region ServiceStop

            // While ServiceStopped is set, progress is not shown. The hide runs through Invoke
            // only when this call came from another thread, and the message is dropped either way.
            if (ServiceStopped)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke((MethodInvoker)delegate
                        {
                            this.frmProgress.Visible = false;
                            this.frmProgress.Hide();
                            this.frmProgress.EnableDisableTimer(false);
                        });
                }
                return;
            }

            #endregion

            #region IfData Recived

            // Re-enters itself on the UI thread, so everything below runs on the thread that owns
            // the forms.
            if (this.InvokeRequired)
            {
                this.Invoke(new DataReceiveHandler(ProgressRecieved), response);
                return;
            }

            #region MessageParser

            // The split and Int16.Parse sit outside the try, so content with no :: or a
            // non-numeric prefix throws to the caller. Only the first two parts are used: 1::abc
            // gives optype 1 and strData abc, and 1::a::b keeps only a.
            String[] RemoteData = response.Contents.Split(new string[] { "::" }, StringSplitOptions.None);
            optype = Int16.Parse(RemoteData[0]);
            strData = RemoteData[1];
            Parser p = new Parser();
            AttributeDetails attributeDetails = new AttributeDetails();
            String sTypeOfProgress = String.Empty; 

            #endregion

            #region Interactive and Mail Recipt View

            // This test uses the OpType property, not the parsed prefix; these two kinds only set
            // InteractiveRunning and skip all parsing.
            if (response.OpType == OpType.OpInteractivestatus || response.OpType == OpType.OpShowMailreceipt)
            {
                AddToIniParams("InteractiveRunning", "1");
                return;
            }

            #endregion

            try
            {
                // When bCallfromThread is true the message is parsed no further and nothing
                // changes.
                if (bCallfromThread == false)
                {
                    #region Parse Xml

                    p.XMLParser(strData, ref attributeDetails);
                    // A user is added to UserList at most once. When a ClientID is present, the
                    // user is added only if they are the logged-in user and the
                    // BRIVEDOR_GUI_EXE_NAME process is not running. When there is no ClientID, any
                    // named user is added. displayusername is set only while exactly one user is
                    // listed.
                    if (!UserList.Contains(attributeDetails.fUserName) && (!string.IsNullOrEmpty(attributeDetails.fUserName)))
                    {
                        if (!string.IsNullOrEmpty(response.ClientID))
                        {
                            if (attributeDetails.fUserName == sUserName && IDComponent.Utility.Util.IsExeRunning(BRIVEDOR_GUI_EXE_NAME, false) == false)
                            {
                                UserList.Add(attributeDetails.fUserName);
                            }

                        }
                        else
                            if (string.IsNullOrEmpty(response.ClientID))
                            {
                                UserList.Add(attributeDetails.fUserName);
                            }
                    }

                    if (UserList.Count == 1)
                    {
                        displayusername = UserList[0];
                    }

                    #endregion

                    #region ProgressParser

                    // Codes 1, 2 and 5 are progress for backup, restore and local backup. The
                    // title is set before the stop test, so it changes even for a stop message.
                    if (optype == 1 || optype == 2 ||
                        optype == 5)
                    {
                        if (optype == 1)
                            sTypeOfProgress = "Backup";
                        if (optype == 2)
                            sTypeOfProgress = "Restore";
                        if (optype == 5)
                            sTypeOfProgress = "Local Backup";

                        frmProgress.SetTitle(sTypeOfProgress);

                        #region StopKeyword

                        // The stop check compares the whole data while ignoring case, so STOP
                        // matches but a longer text containing stop does not. It clears the tray
                        // text and balloon, marks no scheduled job as running, and resets the bar
                        // and pause state before returning.
                        if (strData.ToLowerInvariant().Equals("stop"))
                        {
                            bShowBallon = true;
                            bBallonVisible = false;
                            notifyIconTray.Text = String.Empty;
                            strBalloonTipText = String.Empty;
                            notifyIconTray.BalloonTipText = String.Empty;
                            IniParams["SCHJOBSTARTED"] = "0";
                            frmProgress.Hide();
                            frmProgress.SetProgressBarValue(0);
                            frmProgress.SetRestPauseStatus(false);
                            attributeDetails.fBkupstart = String.Empty;
                            return;
                        }

                        #endregion

                        // The progress form's user name changes only when the message names a
                        // user.
                        if (!String.IsNullOrEmpty(attributeDetails.fUserName)) frmProgress.UserName = attributeDetails.fUserName;

                        // Any non-stop progress message marks a scheduled job as started.
                        IniParams["SCHJOBSTARTED"] = "1";

                        // The branches are tried in order. A named item with fBkupstart 0 is
                        // running progress; otherwise a description, if any, is shown; otherwise
                        // fBkupstart 1 shows the name and hides the form; anything else clears the
                        // label and the balloon text.
                        if (attributeDetails.fBkupstart == "0" && attributeDetails.fName != null && attributeDetails.fName != "")
                        {
                            // For fTotpercentage 42 the balloon joins the operation type,
                            // MSG_STAT, 42%, MSG_COMPL and MSG_CLICK_DETAILS; an empty value or 0
                            // gives only MSG_CLICK_DETAILS.
                            if (!string.IsNullOrEmpty(attributeDetails.fTotpercentage) && attributeDetails.fTotpercentage != "0")
                            {
                                this.strBalloonTipText = sTypeOfProgress + LocalizationUtility.GetLocalizedMessage("MSG_STAT") +
                                     attributeDetails.fTotpercentage + "%" + LocalizationUtility.GetLocalizedMessage("MSG_COMPL") +
                                     LocalizationUtility.GetLocalizedMessage("MSG_CLICK_DETAILS");
                            }
                            else
                            {
                                this.strBalloonTipText = LocalizationUtility.GetLocalizedMessage("MSG_CLICK_DETAILS");
                            }

                            bShowBallon = false;
                            frmProgress.SetResetBkpProgressctl(true);
                            frmProgress.UpdateProgressBar(attributeDetails, optype);
                        }
                        else if (!String.IsNullOrEmpty(attributeDetails.fDesc))
                        {
                            // The description is tried as a localization key first; when the
                            // lookup is empty the text is shown as received.
                            string sFileSummery = LocalizationUtility.GetLocalizationString(attributeDetails.fDesc);
                            if (string.IsNullOrEmpty(sFileSummery))
                            {
                                sFileSummery = attributeDetails.fDesc;
                            }
                            frmProgress.SetLablebox(sFileSummery);
                            frmProgress.SetResetBkpProgressctl(false);
                        }
                        else if (attributeDetails.fBkupstart == "1")
                        {
                            frmProgress.SetLablebox(attributeDetails.fName);
                            frmProgress.SetResetBkpProgressctl(false);
                            this.strBalloonTipText = attributeDetails.fName;
                            frmProgress.Hide();
                        }
                        else
                        {
                            frmProgress.SetLablebox("");
                            frmProgress.SetResetBkpProgressctl(false);
                            this.strBalloonTipText = "";
                        }
                    }
                    #endregion

                    // Code 15 passes its non-empty raw data to SetBWValue instead of any parsed
                    // field.
                    if (optype == 15 && strData != "")
                    {
                        frmProgress.SetBWValue(strData);
                    }
                    System.Threading.Thread.Sleep(1);

                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in pipeServer_DataReceived: " + ex.Message);
            }

            #endregion
        }

        /// <summary>
        /// Handles progress text with the order reversed, as data::type, and compares the type as a
        /// string. Only types 1 and 2 are handled here, and this path does no Invoke, no user
        /// tracking and no SCHJOBSTARTED update.
        /// </summary>
        private void pipeServer_DataReceived(String message)
        {
            #region MessageParser

            // Example: <x/>::2 gives strData <x/> and the type Restore. The split is outside the
            // try but the index 1 read is inside it, so a message with no :: is traced as an error
            // rather than thrown.
            String[] remoteData = message.Split(new string[] { "::" }, StringSplitOptions.None);
            strData = remoteData[0];
            Parser p = new Parser();
            AttributeDetails attributeDetails = new AttributeDetails();
            String sTypeOfProgress = String.Empty;

            #endregion

            try
            {
                if (bCallfromThread == false)
                {
                    #region ProgressParser

                    if (remoteData[1] == "1" || remoteData[1] == "2")
                    {
                        if (remoteData[1] == "1")
                            sTypeOfProgress = "Backup";
                        else if (remoteData[1] == "2")
                            sTypeOfProgress = "Restore";

                        frmProgress.SetTitle(sTypeOfProgress);

                        #region StopKeyword

                        // Unlike ProgressRecieved, this looks for ?stop anywhere in the lowered
                        // data and runs before XML parsing, so a stop message is never parsed.
                        if (strData.ToLowerInvariant().IndexOf("?stop") >= 0)
                        {
                            bShowBallon = true;
                            bBallonVisible = false;
                            notifyIconTray.Text = String.Empty;
                            strBalloonTipText = String.Empty;
                            notifyIconTray.BalloonTipText = String.Empty;
                            frmProgress.Hide();
                            frmProgress.SetProgressBarValue(0);
                            frmProgress.SetRestPauseStatus(false);
                            attributeDetails.fBkupstart = String.Empty;
                            return;
                        }

                        #endregion

                        #region Parse Xml

                        p.XMLParser(strData, ref attributeDetails);

                        #endregion

                        if (attributeDetails.fBkupstart == "0" && attributeDetails.fName != null && attributeDetails.fName != "")
                        {
                            if (!string.IsNullOrEmpty(attributeDetails.fTotpercentage) && attributeDetails.fTotpercentage != "0")
                            {
                                this.strBalloonTipText = sTypeOfProgress + LocalizationUtility.GetLocalizedMessage("MSG_STAT") +
                                     attributeDetails.fTotpercentage + "%" + LocalizationUtility.GetLocalizedMessage("MSG_COMPL") +
                                     LocalizationUtility.GetLocalizedMessage("MSG_CLICK_DETAILS");
                            }
                            else
                            {
                                this.strBalloonTipText = LocalizationUtility.GetLocalizedMessage("MSG_CLICK_DETAILS");
                            }
                            // notifyIconTray_Progress receives bShowBallon before it is cleared.
                            // After a stop has set it to true, the next running-progress message
                            // passes true and the later ones pass false.
                            notifyIconTray_Progress(bShowBallon);

                            bShowBallon = false;
                            frmProgress.SetResetBkpProgressctl(true);
                            // The type is 1 or 2 here, so Convert.ToInt32 gets a plain number.
                            frmProgress.UpdateProgressBar(attributeDetails, Convert.ToInt32(remoteData[1]));
                        }
                        else if (attributeDetails.fBkupstart == "1")
                        {
                            frmProgress.SetLablebox(attributeDetails.fName);
                            frmProgress.SetResetBkpProgressctl(false);
                            frmProgress.Hide();
                            this.strBalloonTipText = attributeDetails.fName;
                        }
                        else
                        {
                            // The description is shown raw here, without the localization lookup
                            // used in ProgressRecieved.
                            frmProgress.SetLablebox(attributeDetails.fDesc);
                            frmProgress.SetResetBkpProgressctl(false);
                            this.strBalloonTipText = String.Empty;
                        }
                    }
                    #endregion

                    // Type 15 is compared as text: 15 matches and 015 does not.
                    if (remoteData[1] == "15" && strData != "")
                    {
                        frmProgress.SetBWValue(strData);
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in pipeServer_DataReceived: " + ex.Message);
            }
        }

        #endregion

        #region WndProc

        /// <summary>
        /// Performs one-time setup on the first message of any kind, then either passes messages
        /// through or answers hit-tests itself. While maximized every message goes to the base
        /// handler, so the custom borders do not resize a maximized window.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                if (!bLoadCalled)
                {
                    bLoadCalled = true;
                    // For application values 1 and 4, a notification thread is started with the
                    // user's chosen UI culture; for any other value the tray tooltip shows
                    // strPortable instead.
                    if (IDRIVEAPPLICATION == 1 || IDRIVEAPPLICATION == 4)
                    {
                        System.Threading.Thread threadnotification = new System.Threading.Thread(ThreadNotifyMethod);
                        threadnotification.CurrentUICulture = new CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);
                        threadnotification.Start();
                    }
                    else
                    {
                        notifyIconTray.Text = strPortable;
                    }
                    // The window-procedure delegate is created once, here, before pHook runs.
                    newWndProc = new Win32WndProc(fWindowProc);
                    pHook();
                }
                if (m_WindowMaximized)
                {
                    base.WndProc(ref m);
                }
                else if (m.Msg == 0x84)
                {
                    // WM_NCHITTEST packs screen coordinates in LParam: the low 16 bits are X and
                    // the high 16 bits are Y. Each half is read as a signed 16-bit value, so a
                    // monitor placed left of or above the primary screen keeps its negative
                    // coordinates. The point is converted to client coordinates before it
                    // is tested against the 8-pixel borders.
                    Point p = new Point((short)((int)m.LParam & 0xFFFF), (short)(((int)m.LParam >> 16) & 0xFFFF));
                    p = PointToClient(p);

                    // Corners are tested before edges, so a point near two borders resolves to the
                    // corner. The results are the standard hit-test codes: 17 bottom-right, 14
                    // top-right, 13 top-left, 16 bottom-left, 11 right, 10 left, 12 top and 15
                    // bottom. With ClientSize 800 by 600, point 795,597 meets X >= 792 and Y >=
                    // 592 and returns 17.
                    if (p.X >= this.ClientSize.Width - 8)
                        if (p.Y >= this.ClientSize.Height - 8)
                        { m.Result = (IntPtr)17; return; }
                    if (p.X >= this.ClientSize.Width - 8 && p.Y <= 8)
                    { m.Result = (IntPtr)14; return; }
                    if (p.X <= 8 && p.Y <= 8)
                    { m.Result = (IntPtr)13; return; }
                    if (p.X <= 8)
                        if (p.Y >= this.ClientSize.Height - 8)
                        { m.Result = (IntPtr)16; return; }

                    if (p.X >= this.ClientSize.Width - 8) { m.Result = (IntPtr)11; return; }
                    if (p.X <= 8) { m.Result = (IntPtr)10; return; }

                    if (p.Y <= 8) { m.Result = (IntPtr)12; return; }
                    if (p.Y >= this.ClientSize.Height - 8) { m.Result = (IntPtr)15; return; }
                    else
                    {
                        // Points more than 8 pixels inside every border fall through to default
                        // handling.
                        base.WndProc(ref m);
                    }
                }
                else
                {
                    base.WndProc(ref m);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.: " + ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Puts the header controls back at fixed pixel positions. The password label is
        /// right-aligned against the upgrade button: with btnUpgrade.Left 662 and a label 80 wide
        /// it sits at 572, leaving a 10-pixel gap. When the button is hidden, the label's right
        /// edge lines up with the button's right edge instead.
        /// </summary>
        private void AlignCtrlDefault()
        {
            pnl_TopRight.Left = 712;
            btnUpgrade.Left = 662;
            pictHelp.Left = 751;
            
                if (btnUpgrade.Visible == true)
                    lblChangePswd.Left = btnUpgrade.Left - lblChangePswd.Width - 10;
                else
                    lblChangePswd.Left = btnUpgrade.Right - lblChangePswd.Width;
            lblAppUsername.Left = 432;
            pic_TopSeparator.Left = 400;
        }

        #region Events

        /// <summary>
        /// Starts a native window drag: capture is released and a non-client left-button-down with
        /// code 2, the caption area, is sent, so the borderless form moves as a captioned one
        /// would. This does nothing while maximized.
        /// </summary>
        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (!m_WindowMaximized)
                {
                    ReleaseCapture();
                    SendMessage(this.Handle, WM_NCLBUTTONDOWN, 2, 0);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.Form1_MouseDown: " + ex.Message);
            }
        }

        /// <summary>
        /// Keeps the top-right panel 6 pixels in from the right edge and 5 from the top, and puts
        /// the separator flush with the right edge 6 pixels below the panel. A form 800 wide and a
        /// panel 80 wide place the panel at x 714.
        /// </summary>
        private void MoveTopRightPanel()
        {
            try
            {
                pnl_TopRight.Location = new Point((this.Width - (pnl_TopRight.Width + 6)), 5);
                pic_TopSeparator.Location = new Point((this.Width - pic_TopSeparator.Width), (pnl_TopRight.Bottom + 6));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.MoveTopRightPanel: " + ex.Message);
            }
        }

        #endregion

        #region OnPaint

        /// <summary>
        /// Paints the whole client area near-white, then a 1-pixel grey frame along all four edges.
        /// The frame uses the form's Width and Height, while the fill uses ClientSize and is
        /// skipped when that has no area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            try
            {
                Rectangle rect = new Rectangle(0, 0, ClientSize.Width, ClientSize.Height);
                Rectangle recBottom = new Rectangle(0, this.Height - 1, this.Width, 1);
                Rectangle recLeft = new Rectangle(0, 0, 1, this.Height);
                Rectangle recTop = new Rectangle(0, 0, this.Width, 1);
                Rectangle recRight = new Rectangle(this.Width - 1, 0, 1, this.Height);

                if (rect.Width > 0 && rect.Height > 0)
                {
                    SolidBrush brush1 = new SolidBrush(Color.FromArgb(251, 253, 254));
                    e.Graphics.FillRectangle(brush1, rect);
                }
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(255, 144, 144, 144)), recBottom);
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(255, 144, 144, 144)), recLeft);
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(255, 144, 144, 144)), recTop);
                e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(255, 144, 144, 144)), recRight);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.OnPaintBackground: " + ex.Message);
            }
        }

        /// <summary>
        /// Draws the logo at 50,10 at its natural size, then the window-button image 50 pixels in
        /// from a right edge computed as Location.X plus Width.
        /// </summary>
        private void DrawImages(Graphics g)
        {
            try
            {
                g.DrawImage(m_BriveDorLogo, 50, 10, m_BriveDorLogo.Width, m_BriveDorLogo.Height);
                g.DrawImage(BackupTray.Properties.Resources.ide_MinMaxClose, new Point(Location.X + Width - (BackupTray.Properties.Resources.ide_MinMaxClose.Width + 50), 5));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.DrawImages: " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the blue header band in three parts. The centre texture is tiled from the left
        /// cap's width plus 5, across the strip width minus the right cap width minus 17; the left
        /// cap is then drawn at x 5 and the right cap flush with the strip's right edge. Each cap
        /// bitmap is disposed right after it is drawn.
        /// </summary>
        private void lbl_BlueStrip_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                //draw wall paper texture in blue color in a band area
                Image image1 = BackupTray.Properties.Resources.pref_strip_topcenter;
                TextureBrush myBrush = new TextureBrush(image1, System.Drawing.Drawing2D.WrapMode.Tile);
                Rectangle prefRect = new Rectangle((BackupTray.Properties.Resources.pref_strip_topleft.Width + 5), 0, (lbl_BlueStrip.Width - BackupTray.Properties.Resources.pref_strip_topright.Width - 17), image1.Height);
                g.FillRectangle(myBrush, prefRect);
                //load patches in left side
                MyBitmap = BackupTray.Properties.Resources.pref_strip_topleft;
                if (MyBitmap != null)
                {
                    g.DrawImage(MyBitmap, 5, 0, MyBitmap.Width, MyBitmap.Height);
                    MyBitmap.Dispose();
                }
                MyBitmap = BackupTray.Properties.Resources.pref_strip_topright;
                if (MyBitmap != null)
                {
                    g.DrawImage(MyBitmap, (lbl_BlueStrip.Width - MyBitmap.Width), 0, MyBitmap.Width, MyBitmap.Height);
                    MyBitmap.Dispose();
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.lbl_BlueStrip_Paint: " + ex.Message);
            }
        }

        /// <summary>
        /// Forces the custom tab control to repaint after every selection change.
        /// </summary>
        private void tab_MainTabCntrl_Selected(object sender, TabControlEventArgs e)
        {
            try
            {
                (sender as TabControlEx).Invalidate();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.tab_MainTabCntrl_Selected: " + ex.Message);
            }
        }

        /// <summary>
        /// Keeps the thin patch directly under the blue strip, 9 pixels in from its left, 13 pixels
        /// narrower and 5 pixels high.
        /// </summary>
        private void lbl_TabControlPatch_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                lbl_TabControlPatch.Size = new Size(lbl_BlueStrip.Width - 13, 5);
                lbl_TabControlPatch.Location = new Point(lbl_BlueStrip.Left + 9, lbl_BlueStrip.Bottom);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.lbl_TabControlPatch_Paint: " + ex.Message);
            }
        }

        /// <summary>
        /// The hand cursor set here stays until Preferences_MouseMove or Panel_MouseMove put back
        /// the default, so it lasts while the pointer is over the label and ends on the form or on
        /// a panel that uses those handlers.
        /// </summary>
        private void lblChangePswd_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.Hand;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.lblChangePswd_MouseMove: " + ex.Message);
            }
        }
        /// <summary>
        /// Resets the cursor and clears every tooltip of toolTip1 whenever the pointer moves over
        /// the form itself.
        /// </summary>
        private void Preferences_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                toolTip1.RemoveAll();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.Preferences_MouseMove: " + ex.Message);
            }
        }

        private void panelGeneral_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                SolidBrush brush1 = new SolidBrush(Color.FromArgb(251, 251, 251));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.panelGeneral_Paint: " + ex.Message);
            }
        }

        private void panelAdvanced_Paint(object sender, PaintEventArgs e)
        {
        }

        private void panelNetwork_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Performs the same reset as Preferences_MouseMove, for the panels wired to it.
        /// </summary>
        private void Panel_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                toolTip1.RemoveAll();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.Panel_MouseMove: " + ex.Message);
            }
        }

        #endregion

        #endregion

        #region StringOperation

        /// <summary>
        /// Moves the content of one file to another in the same folder and writes it as UTF-16
        /// (Encoding.Unicode). The old file is deleted only when its content was non-empty and the
        /// write reported success. Returns true even when nothing was moved, such as for a missing
        /// or empty old file, and false only when an exception is thrown.
        /// </summary>
        private bool ReadEncFromOldFileAndWriteToNewFile(string sFolderPath, string sOldEncFileName, string sNewEncFileName)
        {
            string sEncryptKey = String.Empty;
            try
            {
                //get the old enc string and write to the new file
                this.objUtil.Read_File(sFolderPath, sOldEncFileName, ref sEncryptKey);
                if (!String.IsNullOrEmpty(sEncryptKey) && this.objUtil.WriteFile(sFolderPath, sNewEncFileName, sEncryptKey, System.Text.Encoding.Unicode))
                {
                    //delete the old file
                    IDComponent.Utility.Util.Delete(false, sFolderPath + sOldEncFileName);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }



        /// <summary>
        /// Fills the user-dependent parts of the window on the UI thread. The local sUserName
        /// shadows the field; the name read from the ini is copied into the field, which
        /// client_clientConnected sends to the service, and into the header label. The upgrade
        /// button state and the window position are set last.
        /// </summary>
        private void LoadPreferences()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new delegateLoadPref(LoadPreferences));
                return;
            }
            string sUserName = String.Empty;
            string sInstall = String.Empty;
            try
            {
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sUserName);
                this.sUserName = sUserName;
                this.lblAppUsername.Text = sUserName;
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "Install", ref sInstall);
                ShowNotificMsg();
                #region Open Files

                sInstall = String.Empty;
                objUtil.Read_File(LOCALPATH + IBCOMMON + @"\" + sUserName + @"\", OPENFILEPATH, ref sInstall);

                #endregion

                // IsLoadComplete is set before the remaining steps, so it stays true even if one
                // of them throws.
                IsLoadComplete = true;
                string sKey = string.Empty;
                if (sUserName != "")
                {
                    objUtil.Read_File(LOCALPATH + IBCOMMON + @"\" + sUserName.Trim() + @"\", sUserName.Trim() + ".txt", ref sKey);
                    sKey = IDComponent.Utility.Util.DecryptPwd(sKey);
                }

                IsShowUpgrade();
                SetWindowLocation();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.LoadPreferences: " + ex.Message);
            }
        }

        /// <summary>
        /// Docks the window beside the taskbar with a 5-pixel gap, taking the far coordinate from
        /// the taskbar's own Size. A bottom taskbar at Y 1040 that is 1920 wide puts a 400 by 300
        /// form at 1515, 735. Any other position leaves Location unchanged.
        /// </summary>
        private void SetWindowLocation()
        {
            this.StartPosition = FormStartPosition.Manual;
            Taskbar taskbar = new Taskbar();
            if (taskbar.Position == TaskbarPosition.Top)
            {
                this.Location = new System.Drawing.Point(taskbar.Size.Width - this.Width - 5, taskbar.Size.Height + 5);
            }
            else if (taskbar.Position == TaskbarPosition.Bottom)
            {
                this.Location = new System.Drawing.Point(taskbar.Size.Width - this.Width - 5, taskbar.Location.Y - this.Height - 5);
            }
            else if (taskbar.Position == TaskbarPosition.Right)
            {
                this.Location = new System.Drawing.Point(taskbar.Location.X - this.Width - 5, taskbar.Size.Height - this.Height - 5);
            }
            else if (taskbar.Position == TaskbarPosition.Left)
            {
                this.Location = new System.Drawing.Point(taskbar.Size.Width + 5, taskbar.Size.Height - this.Height - 5);
            }
        }

        /// <summary>
        /// Loads one exclusion file into the list, one entry per line. The last character of each
        /// line is its checked flag and the rest is the path: C:\Temp1 gives item C:\Temp checked,
        /// and C:\Temp0 gives it unchecked. Items use the path as both text and key, with image 1
        /// for folders and 0 for files.
        /// </summary>
        private void ReadAndLoadNonDefExData(String sFileName, ref ListView lstExclude, bool bFolder)
        {
            char[] delimiterChar = { '\r', '\n' };

            string strTempString = String.Empty;
            string strTempArray = String.Empty;
            try
            {
                if (objUtil.Read_File(LOCALPATH + IBCOMMON + @"\", sFileName, ref strTempArray))
                {
                    string[] arSplit = strTempArray.Split(delimiterChar, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string sArraytemp in arSplit)
                    {
                        if ((!string.IsNullOrEmpty(sArraytemp)) && sArraytemp.Length > 0)
                        {

                            // A one-character line yields an empty path, since only the flag
                            // remains.
                            strTempString = sArraytemp.Substring(0, sArraytemp.Length - 1);
                            // A path not yet listed is added. If an item with that key exists but
                            // is of the other kind, a second item is added so that a file and a
                            // folder with the same path both appear; otherwise only its checked
                            // state is updated, so repeated lines keep the last flag.
                            if (!lstExclude.Items.Cast<ListViewItem>().Any(item => item.Text == strTempString))
                            {
                                ListViewItem li = lstExclude.Items.Add(strTempString, strTempString, bFolder == true ? 1 : 0);
                                li.Checked = sArraytemp.Substring(sArraytemp.Length - 1, 1) == "1" ? true : false;
                            }
                            else if ((lstExclude.Items[strTempString].ImageIndex == 1 && bFolder == false) || (lstExclude.Items[strTempString].ImageIndex == 0 && bFolder == true))
                            {
                                ListViewItem li = lstExclude.Items.Add(strTempString, strTempString, bFolder == true ? 1 : 0);
                                li.Checked = sArraytemp.Substring(sArraytemp.Length - 1, 1) == "1" ? true : false;
                            }
                            else
                            {
                                lstExclude.Items[strTempString].Checked = sArraytemp.Substring(sArraytemp.Length - 1, 1) == "1" ? true : false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preferences.ReadAndLoadNonDefExData: " + ex.Message);
            }
        }
        #endregion
    }
}
