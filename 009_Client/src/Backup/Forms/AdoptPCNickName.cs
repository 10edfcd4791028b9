/*
 * Collects a name for this computer and asks the backend, on a background worker, to create a new
 * backup location (bucket) under that name. A Proceed click shows a spinner and starts the worker
 * with the text box contents. CreateNewLocation runs on the worker thread and calls the bucket
 * API. On success it stores the upper-cased name locally and sends it over TCP. On
 * key-verification or authorization failures it hides the related open adoption forms. The
 * completed handler runs back on the UI thread and turns the returned error code into the next
 * screen or a message, re-showing this form for retryable failures.
 */
using IDComponent.BackupRestore;
using System;
using System.Drawing;
using System.Windows.Forms;
using Backup;

namespace Backup.Forms
{
    public class AdoptPCNickName : UserControls.RoundEdgedForm
    {
        #region Constants
        const int WM_NCLBUTTONDOWN = 0xA1;
        const int HT_CAPTION = 0x2;
        #endregion
        IDComponent.Utility.Util objUtil;
        /// <summary>
        /// Set to true only through HideAdoptPCForm, when bucket creation reports encryption key
        /// verification failure; code holding this form can read it after the form is hidden.
        /// </summary>
        private bool isPvtKeyVerFailed = false;
        /// <summary>
        /// Runs CreateNewLocation off the UI thread so the form stays responsive during the API
        /// call; created in the constructor, after InitializeComponent.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgWorker;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblWifiLoginHeader;
        private System.Windows.Forms.Label label1;
        private UserControls.CustomButton csbtnCreateNewLocation;
        private System.Windows.Forms.PictureBox pic_Close;
        private System.Windows.Forms.Label lblTitleNickName;
        private System.Windows.Forms.TextBox txtMPCName;
        private System.Windows.Forms.PictureBox picProcessing;
        public bool IsPvtKeyVerFailed
        {
            get { return isPvtKeyVerFailed; }
            set { isPvtKeyVerFailed = value; }
        }
        /// <summary>
        /// Filled from the resource dictionary by SetMemberVariables and then passed to
        /// ReadUserProfile and WriteUserProfile; IBCOMMON is also spliced between backslashes into
        /// profile folder paths.
        /// </summary>
        string strPath = string.Empty, IBWINSERVERINI = string.Empty, IBWINIDRIVEINI = string.Empty, ELMERAIDRIVE = string.Empty, IBCOMMON = string.Empty;
        /// <summary>
        /// Order matters: controls exist before anything else, the resource values are loaded
        /// before any profile read or write, and objUtil is built from the global log and exe paths
        /// before the Load handler uses it.
        /// </summary>
        public AdoptPCNickName()
        {
            InitializeComponent();
            SetMemberVariables();
            bgWorker = new System.ComponentModel.BackgroundWorker();
            bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            Client.Utility.GlobalOperation objGlobalOper = new Client.Utility.GlobalOperation();
            objUtil = new IDComponent.Utility.Util(objGlobalOper.sLogPath, objGlobalOper.sEXEPath);
            BackColor = IDComponent.AppResource.AppColors.APP_BACKGRND;
        }
        #region InitializeMemberVariables
        /// <summary>
        /// Method To Set Member Variables
        /// </summary>
        void SetMemberVariables()
        {
            // Each value is fetched only while still null or empty, so a repeated call keeps
            // values already loaded.
            if (string.IsNullOrEmpty(IBWINSERVERINI))
                IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            if (string.IsNullOrEmpty(IBWINIDRIVEINI))
                IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            if (string.IsNullOrEmpty(ELMERAIDRIVE))
                ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            if (string.IsNullOrEmpty(IBCOMMON))
                IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
        }
        #endregion
        #region csbtnCreateNewLocation_Click
        /// <summary>
        /// Method to Create New Bucket
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void csbtnCreateNewLocation_Click(object sender, EventArgs e)
        {
            // The spinner stays visible until bgWorker_RunWorkerCompleted hides it.
            picProcessing.Show();
            // The Proceed button's DialogResult is Yes, set in InitializeComponent, so a click
            // would otherwise end a modal showing at once; resetting to None keeps the form open
            // until the worker reports back.
            DialogResult = DialogResult.None;
            // A click while the worker is busy starts nothing new. The text is passed as the
            // worker argument, so the worker thread never reads the control.
            if (!bgWorker.IsBusy)
                bgWorker.RunWorkerAsync(txtMPCName.Text);
            
            
        }

        /// <summary>
        /// Method to Create New Bucket
        /// </summary>
        /// <param name="nickName"></param>
        private BucketCreationError CreateNewLocation(string nickName)
        {
            BucketInfo bucketInfForNewPC = new BucketInfo();
            // Starts as InternalError. The outer empty catch returns whatever this holds when an
            // exception occurs, which is InternalError if the API threw before filling it.
            BucketCreationError bucketCreationError = BucketCreationError.InternalError;
            try
            {
                BucketManagement bucketManagement = new BucketManagement(Environment.UserName);
                Client.Utility.GlobalOperation objGlobalOper = new Client.Utility.GlobalOperation();
                string strOperatingSystem = IDComponent.Utility.Util.GetOperatingSystem();
                // The API fills bucketInfForNewPC and bucketCreationError by reference and returns
                // true on success. Only then is the name saved and broadcast, trimmed and
                // upper-cased, e.g. " office-pc " becomes "OFFICE-PC".
                if (bucketManagement.CreateNewBucket_API(objGlobalOper.sUsername, nickName, strOperatingSystem, objGlobalOper.sprofilename, ref bucketInfForNewPC, ref bucketCreationError))
                {
                    objUtil.SetCompName(objGlobalOper.sUsername, nickName.Trim().ToUpper(), false);
                    IDComponent.TCP.TCPMessage updateNickNameMessage = new IDComponent.TCP.UpdateNickName(objGlobalOper.sUsername, nickName.Trim().ToUpper(),string.Empty);
                    // Goes through the shared TCP client instance so other parts of the program
                    // receive the new name.
                    IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(updateNickNameMessage);
                }
                // Checked separately from the API's boolean result, so the error code alone
                // decides this branch.
                if (bucketCreationError == BucketCreationError.EncryptionKeyVerificationFailed)
                {
                    Client.Forms.Main_UI objMainUI = (Client.Forms.Main_UI)System.Windows.Forms.Application.OpenForms["Main_UI"];
                    Client.Forms.Login objLogin = new Client.Forms.Login();
                    string strPackUpgradeStatus = string.Empty;

                    // Reads the "StatusKey" profile value from the log path plus IBCOMMON folder
                    // into strPackUpgradeStatus, which picks the flag passed to
                    // ShowPrivateKeyScreen below.
                    objUtil.ReadUserProfile(objGlobalOper.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref strPackUpgradeStatus);
                    objUtil.Write_Trace("CreateNewLocation:Pvt Key Verification Failed");
                    // "1", empty or null pass true as the fourth argument; any other stored value
                    // passes false.
                    if (strPackUpgradeStatus == "1" || strPackUpgradeStatus == "" || strPackUpgradeStatus == null)
                    {
                        objMainUI.ShowPrivateKeyScreen(objLogin, objGlobalOper.sUsername, objGlobalOper.sPassword, true, true);

                    }
                    else
                    {
                        objMainUI.ShowPrivateKeyScreen(objLogin, objGlobalOper.sUsername, objGlobalOper.sPassword, false, true);
                    }
                    // This method runs on the worker thread, so each form is hidden through Invoke
                    // when it reports InvokeRequired. Forms not currently open come back null from
                    // OpenForms and are skipped.
                    try
                    {
                        AdoptPCHome oldAdoptPCForm = (AdoptPCHome)Application.OpenForms["AdoptPCHome"];
                        if (oldAdoptPCForm != null)
                        {
                            if (oldAdoptPCForm.InvokeRequired)
                            {
                                // Marshal the call to the UI thread
                                oldAdoptPCForm.Invoke(new MethodInvoker(() => oldAdoptPCForm.Hide()));
                            }
                            else
                            {
                                oldAdoptPCForm.Hide();
                            }
                        }
                        // This form is looked up by name. HideAdoptPCForm also sets
                        // IsPvtKeyVerFailed, which the NotAuthorized branch below does not.
                        AdoptPCNickName adoptPCNickname = (AdoptPCNickName)Application.OpenForms["AdoptPCNickName"];
                        if (adoptPCNickname != null)
                        {
                            if (adoptPCNickname.InvokeRequired)
                            {
                                adoptPCNickname.Invoke(new MethodInvoker(() => HideAdoptPCForm(adoptPCNickname)));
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
                                    // Marshal the call to the UI thread
                                    adoptPCForm.Invoke(new MethodInvoker(() => adoptPCForm.Hide()));
                                }
                                else
                                {
                                    adoptPCForm.Hide();
                                }
                            }
                    }
                    catch (Exception ex)
                    {
                        // Failures while hiding forms are only traced; the error code already set
                        // is still returned.
                        objUtil.Write_Trace("Error in CreateNewLocation"+ex.ToString());
                    }
                }
                else if (bucketCreationError == BucketCreationError.NotAuthorized)
                {
                    // Hides the same three forms as the key-verification branch, but leaves
                    // IsPvtKeyVerFailed unchanged and does not open the private key screen.
                    try
                    {
                        AdoptPCHome oldAdoptPCForm = (AdoptPCHome)Application.OpenForms["AdoptPCHome"];
                        if (oldAdoptPCForm != null)
                        {
                            if (oldAdoptPCForm.InvokeRequired)
                            {
                                // Marshal the call to the UI thread
                                oldAdoptPCForm.Invoke(new MethodInvoker(() => oldAdoptPCForm.Hide()));
                            }
                            else
                            {
                                oldAdoptPCForm.Hide();
                            }
                        }
                        AdoptPCNickName adoptPCNickname = (AdoptPCNickName)Application.OpenForms["AdoptPCNickName"];
                        if (adoptPCNickname != null)
                        {
                            if (adoptPCNickname.InvokeRequired)
                            {
                                adoptPCNickname.Invoke(new MethodInvoker(() => adoptPCNickname.Hide()));
                            }
                            else
                            {
                                adoptPCNickname.Hide();
                            }
                        }
                        AdoptPC adoptPCForm = (AdoptPC)Application.OpenForms["AdoptPC"];
                        if (adoptPCForm != null)
                        {
                            if (adoptPCForm.InvokeRequired)
                            {
                                // Marshal the call to the UI thread
                                adoptPCForm.Invoke(new MethodInvoker(() => adoptPCForm.Hide()));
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
            catch
            {
            }
            // Returned to bgWorker_DoWork, which stores it as the worker result.
            return bucketCreationError;
        }

        /// <summary>
        /// Touches the form directly, so it must run on the UI thread; CreateNewLocation marshals
        /// it with Invoke when needed.
        /// </summary>
        private void HideAdoptPCForm(AdoptPCNickName adoptPCNickname)
        {
            adoptPCNickname.Hide();
            adoptPCNickname.IsPvtKeyVerFailed = true;
        }

        #endregion
        #region CloseButton_Click
        /// <summary>
        /// Method to Close Controls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cstbtnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void pic_Close_Click(object sender, EventArgs e)
        {
            // Setting Cancel before closing lets code that showed this form modally see Cancel as
            // the result.
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }
        #endregion
        #region txtKeyPress
        /// <summary>
        /// Method to allow only letters, digits, control keys, '_' and '-'
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtMPCName_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Marking the key Handled drops it from the text box. For example, 'a', '7', '_',
                // '-' and Backspace (a control character) pass, while a space or '.' is rejected.
                e.Handled = !(Char.IsLetterOrDigit(e.KeyChar) || Char.IsControl(e.KeyChar) || e.KeyChar == '_' || e.KeyChar == '-');
            }
            catch
            {

            }
        }

        private void txtMPCName_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // If the box is empty after a key is released, for example after deleting every
                // character, it is refilled with the machine name in upper case, so the field
                // never stays blank.
                if (string.IsNullOrEmpty(txtMPCName.Text.Trim().ToUpper()))
                {
                    txtMPCName.Text = Environment.MachineName.ToUpper();
                }
            }
            catch
            {

            }
        }

        #endregion
        /// <summary>
        /// Method to load AdoptPCNickName Form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdoptPCNickName_Load(object sender, EventArgs e)
        {
            Client.Utility.GlobalOperation objGlobalOper = new Client.Utility.GlobalOperation();
            // Prefills the box with the name already stored for the current user.
            txtMPCName.Text = objUtil.GetCompName(objGlobalOper.sUsername);
        }
        private void bgWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // e.Argument is the text box value passed by the click handler. The enum result
            // travels back to the UI thread through e.Result.
            BucketCreationError bucketCreationError = CreateNewLocation(e.Argument.ToString());
            e.Result = bucketCreationError;
        }

        private void bgWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs on the thread that started the worker, the UI thread here, so controls and
            // forms can be used directly.
            picProcessing.Hide();
            BucketCreationError bucketCreationError = (BucketCreationError)e.Result;
            if (bucketCreationError == BucketCreationError.NoError)
            {
                Client.Utility.GlobalOperation objGlobalOper = new Client.Utility.GlobalOperation();
                // Folder for the user's local data: portable APPDATA path, then the username and a
                // trailing backslash.
                string strBucketUploadBrivedorPath = objUtil.GetPortablePath(objUtil.APPDATA_PATH) + objGlobalOper.sUsername + "\\";
                // Uses the current text box value, not the worker argument, together with the
                // device's server root for this user.
                objUtil.UpdateMPCNameInLocalDBXML(objUtil.GetDeviceInfo(objGlobalOper.sUsername).ServerRoot, strBucketUploadBrivedorPath, objGlobalOper.sUsername, txtMPCName.Text);
                // Writes an empty "AdoptLogout" value into the user's profile under the app path,
                // IBCOMMON and username folders.
                objUtil.WriteUserProfile(objGlobalOper.sAppPath + IBCOMMON + "\\" + objGlobalOper.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "AdoptLogout", string.Empty);
                Hide();
                // If a result form is already open it is only brought forward; this form stays
                // hidden and its DialogResult is left as is.
                AdoptPCResult adoptPCResult = (AdoptPCResult)Application.OpenForms["AdoptPCResult"];
                if (adoptPCResult != null)
                {
                    adoptPCResult.BringToFront();
                }
                else
                {
                    AdoptPCResult adoptPCAccountCreation = new AdoptPCResult();
                    // The new result dialog is told the entered name and the "create" action, then
                    // shown modally with this form as owner.
                    adoptPCAccountCreation.SetAdoptionDescription(txtMPCName.Text,"create");
                    adoptPCAccountCreation.BringToFront();
                    var adoptionResult = adoptPCAccountCreation.ShowDialog(this);
                    // Cancel from the result dialog returns the user here: DialogResult is cleared
                    // and the form is shown again for another try.
                    if (adoptionResult == DialogResult.Cancel)
                    {
                        DialogResult = DialogResult.None;
                        Show();
                    }
                    if (adoptionResult == DialogResult.Yes)
                    {
                        Close();
                    }
                    // Any result other than Cancel sets Yes. For example, No leaves the form open
                    // after the Close check, and this assignment then reports Yes to the caller.
                    if (adoptionResult != DialogResult.Cancel)
                        DialogResult = DialogResult.Yes;
                }
            }
            else if (bucketCreationError == BucketCreationError.BucketNameAlreadyExists)
            {
                // Hides the form while the message box is up, then re-shows it with DialogResult
                // None so the user can enter a different name.
                Hide();
                UserControls.MessageBoxForm.Show("Location creation failed as the nickname already exists. Change the nickname and proceed.");
                DialogResult = DialogResult.None;
                Show();
            }
            else if (bucketCreationError == BucketCreationError.EncryptionKeyVerificationFailed)
            {
                // Unlike the other failure branches, this one does not re-show the form; it stays
                // hidden along with AdoptPCHome.
                Hide();
                UserControls.MessageBoxForm.Show("Location creation failed as encryption verification failed. try again.");
                DialogResult = DialogResult.None;
                try
                {
                    AdoptPCHome oldAdoptPCForm = (AdoptPCHome)Application.OpenForms["AdoptPCHome"];
                    if (oldAdoptPCForm != null)
                    {
                        // Already on the UI thread here, so InvokeRequired is normally false, but
                        // both paths are kept.
                        if (oldAdoptPCForm.InvokeRequired)
                        {
                            // Marshal the call to the UI thread
                            oldAdoptPCForm.Invoke(new MethodInvoker(() => oldAdoptPCForm.Hide()));
                        }
                        else
                        {
                            oldAdoptPCForm.Hide();
                        }
                    }
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace("Error in bgWorker_RunWorkerCompleted:" + ex.ToString());
                }
            }
            else if (bucketCreationError == BucketCreationError.NotAuthorized)
            {
                // NotAuthorized is reported to the user as a network problem; the form is re-shown
                // for a retry.
                Hide();
                UserControls.MessageBoxForm.Show("Location creation failed due to unreachable network.try again.");
                DialogResult = DialogResult.None;
                Show();
            }
            else if (bucketCreationError == BucketCreationError.InternalError)
            {
                // Any error code not matched by these branches leaves the form as it is, with only
                // the spinner hidden.
                Hide();
                UserControls.MessageBoxForm.Show("Location creation failed. try again.");
                DialogResult = DialogResult.None;
                Show();
            }
        }

        /// <summary>
        /// Disposes the designer component container only when called from Dispose rather than a
        /// finalizer, then the base form.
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
        /// Designer layout. The fields that affect behaviour: Proceed has DialogResult Yes, the
        /// name box is forced to upper case with at most 64 characters and shortcuts disabled, and
        /// the spinner starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdoptPCNickName));
            this.lblWifiLoginHeader = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.csbtnCreateNewLocation = new UserControls.CustomButton();
            this.pic_Close = new System.Windows.Forms.PictureBox();
            this.lblTitleNickName = new System.Windows.Forms.Label();
            this.txtMPCName = new System.Windows.Forms.TextBox();
            this.picProcessing = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picProcessing)).BeginInit();
            this.SuspendLayout();
            // 
            // lblWifiLoginHeader
            // 
            this.lblWifiLoginHeader.AutoSize = true;
            this.lblWifiLoginHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblWifiLoginHeader.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblWifiLoginHeader.ForeColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.lblWifiLoginHeader.Location = new System.Drawing.Point(8, 13);
            this.lblWifiLoginHeader.Name = "lblWifiLoginHeader";
            this.lblWifiLoginHeader.Size = new System.Drawing.Size(0, 19);
            this.lblWifiLoginHeader.TabIndex = 44;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.label1.Location = new System.Drawing.Point(25, 70);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(173, 15);
            this.label1.TabIndex = 46;
            this.label1.Text = "Your computer / location name";
            // 
            // csbtnCreateNewLocation
            // 
            this.csbtnCreateNewLocation.AutoSize = true;
            this.csbtnCreateNewLocation.BackColor = System.Drawing.Color.Transparent;
            this.csbtnCreateNewLocation.BorderThicknes = 0;
            this.csbtnCreateNewLocation.CornerRadius.All = 4;
            this.csbtnCreateNewLocation.CornerRadius.BottomLeft = 4;
            this.csbtnCreateNewLocation.CornerRadius.BottomRight = 4;
            this.csbtnCreateNewLocation.CornerRadius.TopLeft = 4;
            this.csbtnCreateNewLocation.CornerRadius.TopRight = 4;
            this.csbtnCreateNewLocation.CustomStyle.BorderColor = System.Drawing.Color.Empty;
            this.csbtnCreateNewLocation.CustomStyle.ClickColor = System.Drawing.Color.FromArgb(9, 114, 159);
            this.csbtnCreateNewLocation.CustomStyle.Color1 = System.Drawing.Color.Empty;
            this.csbtnCreateNewLocation.CustomStyle.Color2 = System.Drawing.Color.Empty;
            this.csbtnCreateNewLocation.CustomStyle.EndPoint1 = 0;
            this.csbtnCreateNewLocation.CustomStyle.EndPoint2 = 0;
            this.csbtnCreateNewLocation.CustomStyle.HasMultiColor = false;
            this.csbtnCreateNewLocation.CustomStyle.MouseHoverBorderColor = System.Drawing.Color.FromArgb(234, 183, 28);
            this.csbtnCreateNewLocation.CustomStyle.NormalColor = System.Drawing.Color.FromArgb(22, 144, 196);
            this.csbtnCreateNewLocation.CustomStyle.SelectionColor = System.Drawing.Color.FromArgb(15, 119, 177);
            this.csbtnCreateNewLocation.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.csbtnCreateNewLocation.FlatAppearance.BorderSize = 0;
            this.csbtnCreateNewLocation.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.csbtnCreateNewLocation.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.csbtnCreateNewLocation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.csbtnCreateNewLocation.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.csbtnCreateNewLocation.ForeColor = System.Drawing.SystemColors.Window;
            this.csbtnCreateNewLocation.ImageStyle.ImageSize = new System.Drawing.Size(0, 0);
            this.csbtnCreateNewLocation.ImageStyle.Padding = new System.Windows.Forms.Padding(0);
            this.csbtnCreateNewLocation.ImageStyle.ShowImage = false;
            this.csbtnCreateNewLocation.Location = new System.Drawing.Point(299, 100);
            this.csbtnCreateNewLocation.Name = "csbtnCreateNewLocation";
            this.csbtnCreateNewLocation.Size = new System.Drawing.Size(85, 26);
            this.csbtnCreateNewLocation.TabIndex = 47;
            this.csbtnCreateNewLocation.Text = "&Proceed";
            this.csbtnCreateNewLocation.UseVisualStyleBackColor = false;
            this.csbtnCreateNewLocation.Click += new System.EventHandler(this.csbtnCreateNewLocation_Click);
            // 
            // pic_Close
            // 
            this.pic_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pic_Close.BackColor = System.Drawing.Color.Transparent;
            this.pic_Close.Image = ((System.Drawing.Image)(resources.GetObject("pic_Close.Image")));
            this.pic_Close.Location = new System.Drawing.Point(389, 7);
            this.pic_Close.Name = "pic_Close";
            this.pic_Close.Size = new System.Drawing.Size(9, 10);
            this.pic_Close.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_Close.TabIndex = 49;
            this.pic_Close.TabStop = false;
            this.pic_Close.Click += new System.EventHandler(this.pic_Close_Click);
            // 
            // lblTitleNickName
            // 
            this.lblTitleNickName.AutoSize = true;
            this.lblTitleNickName.BackColor = System.Drawing.Color.Transparent;
            this.lblTitleNickName.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitleNickName.ForeColor = System.Drawing.Color.FromArgb(0, 113, 188);
            this.lblTitleNickName.Location = new System.Drawing.Point(8, 13);
            this.lblTitleNickName.Name = "lblTitleNickName";
            this.lblTitleNickName.Size = new System.Drawing.Size(124, 19);
            this.lblTitleNickName.TabIndex = 50;
            this.lblTitleNickName.Text = "Location Name";
            // 
            // txtMPCName
            // 
            this.txtMPCName.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.txtMPCName.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.txtMPCName.BackColor = System.Drawing.SystemColors.Window;
            this.txtMPCName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtMPCName.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.txtMPCName.Location = new System.Drawing.Point(207, 67);
            this.txtMPCName.Margin = new System.Windows.Forms.Padding(3, 5, 0, 0);
            this.txtMPCName.MaxLength = 64;
            this.txtMPCName.Name = "txtMPCName";
            this.txtMPCName.ShortcutsEnabled = false;
            this.txtMPCName.Size = new System.Drawing.Size(179, 21);
            this.txtMPCName.TabIndex = 132;
            this.txtMPCName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMPCName_KeyPress);
            this.txtMPCName.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtMPCName_KeyUp);
            // 
            // picProcessing
            // 
            this.picProcessing.BackColor = System.Drawing.Color.Transparent;
            this.picProcessing.Image = Backup.Properties.Resources.process2;
            this.picProcessing.Location = new System.Drawing.Point(272, 104);
            this.picProcessing.Name = "picProcessing";
            this.picProcessing.Size = new System.Drawing.Size(18, 18);
            this.picProcessing.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picProcessing.TabIndex = 133;
            this.picProcessing.TabStop = false;
            this.picProcessing.Visible = false;
            // 
            // AdoptPCNickName
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(407, 138);
            this.Controls.Add(this.picProcessing);
            this.Controls.Add(this.txtMPCName);
            this.Controls.Add(this.lblTitleNickName);
            this.Controls.Add(this.pic_Close);
            this.Controls.Add(this.csbtnCreateNewLocation);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblWifiLoginHeader);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdoptPCNickName";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.AdoptPCNickName_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Close)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picProcessing)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Event data carrying a single nickname string, set through the constructor.
    /// </summary>
    public class AdoptPCEventArgs : EventArgs
    {
        public string Nickname { get; set; }
        public AdoptPCEventArgs(string nickname)
        {
            Nickname = nickname;
        }
    }
}
