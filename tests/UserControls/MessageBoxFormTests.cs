/*
 * Tests MessageBoxForm by answering its modal boxes from a timer. PressWhenShown starts the timer
 * and then calls show, which blocks while the timer keeps ticking inside the modal loop, finds the
 * visible box and clicks a button by name. The result test maps buttons to DialogResult values,
 * btnUpgrade to Yes and btnOpen to OK among them.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using UserControls;
using Xunit;

namespace Tests.UserControls
{
    public class MessageBoxFormTests
    {
        /// <summary>
        /// Runs show while a timer waits for the message box to open and presses the named button
        /// on it, as the user would.
        /// </summary>
        private static DialogResult PressWhenShown(string buttonName, Func<DialogResult> show, Action<MessageBoxForm> beforePress = null)
        {
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    MessageBoxForm form = Application.OpenForms.OfType<MessageBoxForm>().LastOrDefault(f => f.Visible);
                    if (form == null)
                    {
                        return;
                    }
                    // Stopping before the click keeps a later tick from pressing a button on
                    // another box, and beforePress runs first so a control can be set before the
                    // box closes.
                    timer.Stop();
                    beforePress?.Invoke(form);
                    ((Button)form.Controls.Find(buttonName, true).Single()).PerformClick();
                };
                timer.Start();
                return show();
            }
        }

        [Fact]
        public void ShowReturnsTheResultOfTheButtonPressed()
        {
            Assert.Equal(DialogResult.No, PressWhenShown("btnNo", () => MessageBoxForm.Show("Remove the selected items?", "", MessageBoxFormButtons.YesNo)));
            Assert.Equal(DialogResult.Yes, PressWhenShown("btnUpgrade", () => MessageBoxForm.Show("Upgrade your account.", string.Empty, MessageBoxFormButtons.UpgradeCancel)));
            Assert.Equal(DialogResult.OK, PressWhenShown("btnOpen", () => MessageBoxForm.Show("Restore completed.", MessageBoxFormButtons.OKOpen)));
        }

        [Fact]
        public void SetMessageAddsTheCheckBoxItNamesAndIsCheckedReadsIt()
        {
            using (MessageBoxForm box = new MessageBoxForm())
            {
                // This second argument makes SetMessage add the chkOption check box that the test
                // ticks below.
                box.SetMessage("Would you like to quit?", "YesNoCheckBox:Do not show this message again.");
                DialogResult result = PressWhenShown("btnYes", () => box.ShowDialog(), form => ((CheckBox)form.Controls.Find("chkOption", true).Single()).Checked = true);
                Assert.Equal(DialogResult.Yes, result);
                // IsChecked still reads the check box after the dialog has closed.
                Assert.True(box.IsChecked);
            }
        }
    }
}
