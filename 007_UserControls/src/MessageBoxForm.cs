using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using IDComponent.AppResource;
using UserControls.Utility;

namespace UserControls
{
    /// <summary>
    /// The application's message box: a title, the message (optionally with a link), an optional
    /// check box and the buttons of a MessageBoxFormButtons set. Each button closes the box with
    /// its DialogResult.
    /// </summary>
    public class MessageBoxForm : RoundEdgedForm
    {
        /// <summary>
        /// Marks a button set given as text to SetMessage that also shows a check box, as in
        /// "YesNoCheckBox:Do not show this message again.".
        /// </summary>
        private const string CheckBoxMarker = "CheckBox:";

        private Label lblTitle;
        private LinkLabel lblMessage;
        private CheckBox chkOption;
        private FlowLayoutPanel pnlButtons;
        private MessageBoxLinkClickedHandler linkClickedHandler;

        public MessageBoxForm()
        {
            InitializeComponent();
            BackColor = AppColors.APP_BACKGRND;
            SetButtons(MessageBoxFormButtons.OK);
        }

        /// <summary>
        /// True when the check box was ticked as the box closed.
        /// </summary>
        public bool IsChecked
        {
            get { return chkOption.Checked; }
        }

        /// <summary>
        /// Sets the message and the buttons. The buttons are named as a MessageBoxFormButtons
        /// member; "CheckBox:" and a text after the name add a check box with that text. Text
        /// that names no member gives an OK button.
        /// </summary>
        public void SetMessage(string message, string buttons)
        {
            SetText(message, string.Empty);
            string buttonName = buttons ?? string.Empty;
            int marker = buttonName.IndexOf(CheckBoxMarker, StringComparison.OrdinalIgnoreCase);
            if (marker >= 0)
            {
                chkOption.Text = buttonName.Substring(marker + CheckBoxMarker.Length);
                chkOption.Visible = true;
                buttonName = buttonName.Substring(0, marker);
            }
            MessageBoxFormButtons buttonSet;
            if (!Enum.TryParse(buttonName.Trim(), true, out buttonSet))
            {
                buttonSet = MessageBoxFormButtons.OK;
            }
            SetButtons(buttonSet);
        }

        public static DialogResult Show(string message)
        {
            return Show(message, string.Empty, MessageBoxFormButtons.OK);
        }

        public static DialogResult Show(string message, string caption)
        {
            return Show(message, caption, MessageBoxFormButtons.OK);
        }

        public static DialogResult Show(string message, MessageBoxFormButtons buttons)
        {
            return Show(message, string.Empty, buttons);
        }

        public static DialogResult Show(string message, string caption, MessageBoxFormButtons buttons)
        {
            using (MessageBoxForm form = new MessageBoxForm())
            {
                form.SetText(message, caption);
                form.SetButtons(buttons);
                return form.ShowDialog();
            }
        }

        /// <summary>
        /// Shows the message with an OK button; when isLink is set, the first occurrence of
        /// linkText in the message (the whole message if it has none) is a link that calls
        /// linkClicked.
        /// </summary>
        public static DialogResult Show(string message, string linkText, bool isLink, MessageBoxLinkClickedHandler linkClicked)
        {
            using (MessageBoxForm form = new MessageBoxForm())
            {
                form.SetText(message, string.Empty);
                if (isLink && !string.IsNullOrEmpty(message))
                {
                    int start = string.IsNullOrEmpty(linkText) ? -1 : message.IndexOf(linkText, StringComparison.Ordinal);
                    form.lblMessage.LinkArea = start >= 0 ? new LinkArea(start, linkText.Length) : new LinkArea(0, message.Length);
                    form.linkClickedHandler = linkClicked;
                }
                form.SetButtons(MessageBoxFormButtons.OK);
                return form.ShowDialog();
            }
        }

        /// <summary>
        /// The buttons of each set, from the left, with the result each one closes the box with.
        /// </summary>
        private static KeyValuePair<string, DialogResult>[] GetButtons(MessageBoxFormButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxFormButtons.OKCancel:
                case MessageBoxFormButtons.OkCancel:
                    return Buttons("OK", DialogResult.OK, "Cancel", DialogResult.Cancel);
                case MessageBoxFormButtons.AbortRetryIgnore:
                    return Buttons("Abort", DialogResult.Abort, "Retry", DialogResult.Retry, "Ignore", DialogResult.Ignore);
                case MessageBoxFormButtons.YesNoCancel:
                    return Buttons("Yes", DialogResult.Yes, "No", DialogResult.No, "Cancel", DialogResult.Cancel);
                case MessageBoxFormButtons.YesNo:
                    return Buttons("Yes", DialogResult.Yes, "No", DialogResult.No);
                case MessageBoxFormButtons.RetryCancel:
                    return Buttons("Retry", DialogResult.Retry, "Cancel", DialogResult.Cancel);
                case MessageBoxFormButtons.Close:
                    return Buttons("Close", DialogResult.Cancel);
                case MessageBoxFormButtons.UpgradeContinue:
                    return Buttons("Upgrade", DialogResult.Yes, "Continue", DialogResult.No);
                case MessageBoxFormButtons.LocateLogOpenClose:
                    return Buttons("Locate", DialogResult.OK, "Open Log", DialogResult.Yes, "Close", DialogResult.Cancel);
                case MessageBoxFormButtons.LogOpenClose:
                case MessageBoxFormButtons.LogOpenCloseRTO:
                    return Buttons("Open Log", DialogResult.Yes, "Close", DialogResult.Cancel);
                case MessageBoxFormButtons.UpgradeClose:
                    return Buttons("Upgrade", DialogResult.Yes, "Close", DialogResult.Cancel);
                case MessageBoxFormButtons.RunStopExitCancel:
                    return Buttons("Run", DialogResult.Yes, "Stop", DialogResult.No, "Exit", DialogResult.Abort, "Cancel", DialogResult.Cancel);
                case MessageBoxFormButtons.ContinueCancel:
                    return Buttons("Continue", DialogResult.OK, "Cancel", DialogResult.Cancel);
                case MessageBoxFormButtons.LocateClose:
                    return Buttons("Locate", DialogResult.OK, "Close", DialogResult.Cancel);
                case MessageBoxFormButtons.Modifyandtryagain:
                    return Buttons("Modify and try again", DialogResult.Retry);
                case MessageBoxFormButtons.UpgradeCancel:
                    return Buttons("Upgrade", DialogResult.Yes, "Cancel", DialogResult.Cancel);
                case MessageBoxFormButtons.OKOpen:
                    return Buttons("OK", DialogResult.Cancel, "Open", DialogResult.OK);
                case MessageBoxFormButtons.OkOverwriteCancel:
                    return Buttons("OK", DialogResult.OK, "Overwrite", DialogResult.Retry, "Cancel", DialogResult.Cancel);
                default:
                    return Buttons("OK", DialogResult.OK);
            }
        }

        private static KeyValuePair<string, DialogResult>[] Buttons(params object[] textAndResult)
        {
            KeyValuePair<string, DialogResult>[] buttons = new KeyValuePair<string, DialogResult>[textAndResult.Length / 2];
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i] = new KeyValuePair<string, DialogResult>((string)textAndResult[2 * i], (DialogResult)textAndResult[2 * i + 1]);
            }
            return buttons;
        }

        /// <summary>
        /// Shows the message, and the caption as title (the product name when it is empty).
        /// </summary>
        private void SetText(string message, string caption)
        {
            lblMessage.Text = message ?? string.Empty;
            lblMessage.LinkArea = new LinkArea(0, 0);
            lblTitle.Text = string.IsNullOrEmpty(caption) ? IDComponent.Utility.Util.ProductName : caption;
            Text = lblTitle.Text;
        }

        /// <summary>
        /// Puts one button per entry of the set; the first is the default button and the one with
        /// the Cancel or No result (else the last) answers the Escape key.
        /// </summary>
        private void SetButtons(MessageBoxFormButtons buttons)
        {
            pnlButtons.Controls.Clear();
            AcceptButton = null;
            CancelButton = null;
            KeyValuePair<string, DialogResult>[] set = GetButtons(buttons);
            for (int i = set.Length - 1; i >= 0; i--)
            {
                CustomButton button = new CustomButton();
                button.Name = "btn" + set[i].Key.Replace(" ", string.Empty);
                button.Text = set[i].Key;
                button.DialogResult = set[i].Value;
                button.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Pixel);
                button.Size = new Size(Math.Max(75, TextRenderer.MeasureText(set[i].Key, button.Font).Width + 24), 27);
                button.Margin = new Padding(6, 0, 0, 0);
                pnlButtons.Controls.Add(button);
                if (i == 0)
                {
                    AcceptButton = button;
                }
                if (CancelButton == null && (set[i].Value == DialogResult.Cancel || set[i].Value == DialogResult.No))
                {
                    CancelButton = button;
                }
            }
            if (CancelButton == null)
            {
                CancelButton = (IButtonControl)pnlButtons.Controls[0];
            }
        }

        private void lblMessage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (linkClickedHandler != null)
            {
                linkClickedHandler(e);
            }
        }

        private void MessageBoxForm_Paint(object sender, PaintEventArgs e)
        {
            using (Pen borderPen = new Pen(AppColors.POPUP_BORDER))
            {
                e.Graphics.DrawRectangle(borderPen, 0, 0, Width - 1, Height - 1);
            }
        }

        private void MessageBoxForm_Shown(object sender, EventArgs e)
        {
            if (AcceptButton is Control)
            {
                ((Control)AcceptButton).Focus();
            }
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblMessage = new LinkLabel();
            this.chkOption = new CheckBox();
            this.pnlButtons = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font("Arial", 16F, FontStyle.Bold, GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTitle.ForeColor = Color.FromArgb(0, 113, 188);
            this.lblTitle.Location = new Point(20, 16);
            this.lblTitle.Name = "lblTitle";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.BackColor = Color.Transparent;
            this.lblMessage.Font = new Font("Arial", 13F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.lblMessage.Location = new Point(20, 52);
            this.lblMessage.MaximumSize = new Size(420, 0);
            this.lblMessage.MinimumSize = new Size(300, 40);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblMessage_LinkClicked);
            // 
            // chkOption
            // 
            this.chkOption.AutoSize = true;
            this.chkOption.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.chkOption.Margin = new Padding(20, 10, 3, 3);
            this.chkOption.Name = "chkOption";
            this.chkOption.Visible = false;
            // 
            // pnlButtons
            // 
            this.pnlButtons.AutoSize = true;
            this.pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Padding = new Padding(0, 10, 20, 16);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.WrapContents = false;
            // 
            // MessageBoxForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(460, 150);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.chkOption);
            this.Controls.Add(this.pnlButtons);
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(460, 150);
            this.Name = "MessageBoxForm";
            this.Padding = new Padding(0, 0, 20, 0);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Paint += new PaintEventHandler(this.MessageBoxForm_Paint);
            this.Shown += new EventHandler(this.MessageBoxForm_Shown);
            this.Layout += new LayoutEventHandler(this.MessageBoxForm_Layout);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Places the check box under the message; the buttons sit docked at the bottom.
        /// </summary>
        private void MessageBoxForm_Layout(object sender, LayoutEventArgs e)
        {
            chkOption.Location = new Point(20, lblMessage.Bottom + 10);
            int contentBottom = chkOption.Visible ? chkOption.Bottom : lblMessage.Bottom;
            int height = contentBottom + 10 + pnlButtons.Height;
            if (ClientSize.Height < height)
            {
                ClientSize = new Size(ClientSize.Width, height);
            }
        }
    }
}
