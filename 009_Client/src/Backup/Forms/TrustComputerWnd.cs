/*
 * A modal dialog that checks a one-time code sent by e-mail. SendOtp requests a code and is the
 * only place the note text is set. Verify posts the typed code. Every request goes through
 * PostToServer, which adds the encrypted user name and password from GlobalOperation to the given
 * fields and posts them as JSON. IsSuccess then reads the server's message field. A match sets
 * validationSucess and closes with OK, while Cancel clears it and closes with Cancel. Errors
 * raised during requests are caught, traced and reported as a plain failure.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Client.Utility;
using IDComponent.AppResource;
using IDComponent.Utility;
using Newtonsoft.Json.Linq;

namespace Backup.Forms
{
    /// <summary>
    /// Makes this computer a trusted device of the account before a restore from the cloud: a
    /// verification code is sent to the account's e-mail address and the user types it in. The
    /// account server is asked the same way as for the trusted-IP check, with the credentials
    /// AES-encrypted in a JSON body, and answers {"message":"SUCCESS", "desc":...} on success.
    /// </summary>
    public class TrustComputerWnd : Form
    {
        /// <summary>
        /// True once the server accepted the code typed in.
        /// </summary>
        public bool validationSucess = false;

        /// <summary>
        /// Both paths are relative; PostToServer sends them to the server named by the
        /// TomcatServerName resource.
        /// </summary>
        private const string SEND_OTP_URL = "/newvault/login/trusted/otp/send";
        private const string VERIFY_OTP_URL = "/newvault/login/trusted/otp/verify";

        private GlobalOperation objOper;
        private Util objUtil;

        public TrustComputerWnd()
        {
            InitializeComponent();
            objOper = new GlobalOperation();
            // Util gets the log and executable paths from GlobalOperation and is used here only
            // for Write_Trace.
            objUtil = new Util(objOper.sLogPath, objOper.sEXEPath);
        }

        /// <summary>
        /// Asks the server to mail a verification code; bResend only changes the note shown.
        /// Returns false when the server could not be reached or refused.
        /// </summary>
        public bool SendOtp(bool bResend)
        {
            try
            {
                string strOutVal = PostToServer(SEND_OTP_URL, new Dictionary<string, string>());
                // A null or empty reply, a message other than SUCCESS, or unparsable JSON all
                // return false. Unparsable JSON reaches that result through the catch below. In
                // each case the note keeps its previous text.
                if (!IsSuccess(strOutVal))
                {
                    return false;
                }
                lblNote.Text = bResend ? "A new verification code has been sent to your registered e-mail address." : "A verification code has been sent to your registered e-mail address.";
                return true;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("error in TrustComputerWnd.SendOtp: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Posts the encrypted user name and password, plus the given fields, to the account server.
        /// </summary>
        private string PostToServer(string serviceUrl, Dictionary<string, string> dicInput)
        {
            string strOutVal = string.Empty;
            byte[] audit_key = null;
            // The caller's dictionary is changed in place and must not already hold username or
            // password, because Add throws on a duplicate key. Each credential is encrypted
            // separately with the same key bytes, the UTF-8 bytes of the literal. audit_key is
            // passed by ref and set back to null before the second call, so both calls start from
            // null.
            dicInput.Add("username", Util.AESEncrypt(Encoding.UTF8.GetBytes(objOper.sUsername), Encoding.UTF8.GetBytes("YOUR_16_BYTE_KEY"), ref audit_key));
            audit_key = null;
            dicInput.Add("password", Util.AESEncrypt(Encoding.UTF8.GetBytes(objOper.sPassword), Encoding.UTF8.GetBytes("YOUR_16_BYTE_KEY"), ref audit_key));
            IDComponent.Connect.HttpConnect httpCls = new IDComponent.Connect.HttpConnect(objOper.sAppPath, objOper.sEXEPath);
            // The dictionary is serialized as one flat JSON object, for example
            // {"otp":"123456","username":...,"password":...}, and posted as application/json with
            // the proxy setting from GlobalOperation. The response body comes back through the out
            // parameter.
            httpCls.ExecutePost(ResourceDictionary.Resources.GetResource("TomcatServerName"), serviceUrl, JObject.FromObject(dicInput).ToString(), objOper.GetProxyStatus(), "POST", out strOutVal, "application/json");
            return strOutVal;
        }

        private bool IsSuccess(string strOutVal)
        {
            // An empty reply counts as failure without being parsed.
            if (string.IsNullOrEmpty(strOutVal))
            {
                return false;
            }
            JObject response = JObject.Parse(strOutVal);
            // The comparison is exact and case-sensitive. A missing message field gives null and
            // falls to the failure branch, where desc is traced, or an empty text if it is absent.
            if ((string)response["message"] == "SUCCESS")
            {
                return true;
            }
            objUtil.Write_Trace("TrustComputerWnd: server answered " + (string)response["desc"]);
            return false;
        }

        private void btnVerify_Click(object sender, EventArgs e)
        {
            string code = txtCode.Text.Trim();
            // Spaces are trimmed first, so a code made only of spaces counts as empty and no
            // request is sent.
            if (code.Length == 0)
            {
                lblError.Text = "Enter the verification code.";
                lblError.Visible = true;
                return;
            }
            try
            {
                Dictionary<string, string> dicInput = new Dictionary<string, string>();
                dicInput.Add("otp", code);
                // Any exception from the post or the parse is caught below and ends in the same
                // message as a rejected code.
                if (IsSuccess(PostToServer(VERIFY_OTP_URL, dicInput)))
                {
                    validationSucess = true;
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    return;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("error in TrustComputerWnd.Verify: " + ex.Message);
            }
            lblError.Text = "The verification code is not valid.";
            lblError.Visible = true;
            // The box is cleared after every failure so the next attempt starts empty.
            txtCode.Text = string.Empty;
        }

        private void lnkResend_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The old error is hidden first, so after a successful resend only the new note is
            // shown.
            lblError.Visible = false;
            if (!SendOtp(true))
            {
                lblError.Text = "The verification code could not be sent. Try again.";
                lblError.Visible = true;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel always leaves validationSucess false, whatever an earlier verification set.
            validationSucess = false;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label lblTrustTitle;
        private Label lblNote;
        private TextBox txtCode;
        private Label lblError;
        private LinkLabel lnkResend;
        private UserControls.CustomButton btnVerify;
        private UserControls.CustomButton btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblTrustTitle = new System.Windows.Forms.Label();
            this.lblNote = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.lblError = new System.Windows.Forms.Label();
            this.lnkResend = new System.Windows.Forms.LinkLabel();
            this.btnVerify = new UserControls.CustomButton();
            this.btnCancel = new UserControls.CustomButton();
            this.SuspendLayout();
            // 
            // lblTrustTitle
            // 
            this.lblTrustTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTrustTitle.Font = new System.Drawing.Font("Arial", 17F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblTrustTitle.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblTrustTitle.Location = new System.Drawing.Point(20, 15);
            this.lblTrustTitle.Name = "lblTrustTitle";
            this.lblTrustTitle.Size = new System.Drawing.Size(400, 25);
            this.lblTrustTitle.TabIndex = 0;
            this.lblTrustTitle.Text = "Trust this computer";
            // 
            // lblNote
            // 
            this.lblNote.BackColor = System.Drawing.Color.Transparent;
            this.lblNote.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblNote.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblNote.Location = new System.Drawing.Point(20, 50);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(400, 35);
            this.lblNote.TabIndex = 1;
            // 
            // txtCode
            // 
            this.txtCode.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.txtCode.Location = new System.Drawing.Point(20, 95);
            this.txtCode.MaxLength = 10;
            this.txtCode.Name = "txtCode";
            this.txtCode.Size = new System.Drawing.Size(200, 22);
            this.txtCode.TabIndex = 2;
            // 
            // lblError
            // 
            this.lblError.BackColor = System.Drawing.Color.Transparent;
            this.lblError.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblError.ForeColor = System.Drawing.Color.FromArgb(226, 41, 41);
            this.lblError.Location = new System.Drawing.Point(20, 125);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(400, 20);
            this.lblError.TabIndex = 3;
            this.lblError.Visible = false;
            // 
            // lnkResend
            // 
            this.lnkResend.AutoSize = true;
            this.lnkResend.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lnkResend.Location = new System.Drawing.Point(235, 99);
            this.lnkResend.Name = "lnkResend";
            this.lnkResend.TabIndex = 4;
            this.lnkResend.TabStop = true;
            this.lnkResend.Text = "Resend code";
            this.lnkResend.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkResend_LinkClicked);
            // 
            // btnVerify
            // 
            this.btnVerify.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnVerify.Location = new System.Drawing.Point(230, 155);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(90, 30);
            this.btnVerify.TabIndex = 5;
            this.btnVerify.Text = "Verify";
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnCancel.Location = new System.Drawing.Point(330, 155);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 30);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // TrustComputerWnd
            // 
            this.AcceptButton = this.btnVerify;
            this.BackColor = System.Drawing.Color.FromArgb(251, 253, 254);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(440, 200);
            this.Controls.Add(this.lblTrustTitle);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.lnkResend);
            this.Controls.Add(this.btnVerify);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrustComputerWnd";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Trust this computer";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
