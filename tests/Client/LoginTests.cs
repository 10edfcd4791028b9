/*
 * Exercises the Login form and the two-factor window in-process, reaching private fields, methods
 * and event handlers through reflection instead of real user input. Each test first loads the
 * resource dictionary so that localized messages and server names resolve. The two-factor test
 * captures the request body with a local HttpListener bound to the configured server name, then
 * compares the first 16 bytes of the Base64 name and password fields. Tests that change the shared
 * UserDetails singleton or the static IDGlobal.CopyMigrate flag restore them in finally blocks, so
 * later tests start signed out.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Backup.Forms;
using Client;
using Client.Forms;
using Client.Utility;
using IDComponent.AppResource;
using IDComponent.Utility;
using UserControls.Utility;
using Xunit;

namespace Tests.Client
{
    public class LoginTests
    {
        /// <summary>
        /// Checks that the two missing-field cases produce different messages: the empty-email
        /// message embeds the product name and the Server resource, while the empty-password
        /// message must match exactly.
        /// </summary>
        [Fact]
        public void LoginRejectsAnEmptyEmailOrPasswordWithItsOwnMessage()
        {
            ResourceDictionary.Resources.LoadResources(4);
            using (Login login = new Login())
            {
                // The message label is private, so reflection fetches it once; the same instance
                // is read after each click, so its Text always holds the latest validation result.
                LinkLabel message = (LinkLabel)typeof(Login).GetField("lblMessage_Loginfrm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(login);
                // Gives the form the "Login" window type before it is shown; the clicks below call
                // Login_Click directly with the login-button source instead of clicking a button.
                login.InitialPanelSettings("Login", string.Empty);
                login.Show();

                login.textBox_Username.Text = string.Empty;
                login.textBox_Password.Text = "secret";
                login.Login_Click(Login.LoginSource.FROM_LOGIN_BUTTON);
                // Kept so the second check can show that the password case replaced the text
                // rather than leaving the email message in place.
                string noEmail = message.Text;
                Assert.True(message.Visible);
                // Contains rather than Equal: the formatted email message, with product name and
                // server filled in, only has to appear somewhere in the label text.
                Assert.Contains(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_ENTER_UNAME_EMAIL"), Util.ProductName, ResourceDictionary.Resources.GetResource("Server")), noEmail);

                login.textBox_Username.Text = "user@example.com";
                login.textBox_Password.Text = string.Empty;
                login.Login_Click(Login.LoginSource.FROM_LOGIN_BUTTON);
                Assert.Equal(LocalizationUtility.GetLocalizedMessage("MSG_ENTER_PWD"), message.Text);
                Assert.NotEqual(noEmail, message.Text);
            }
        }

        [Fact]
        public void TheTwoFactorRequestEncryptsTheNameAndThePasswordEachUnderItsOwnIV()
        {
            ResourceDictionary.Resources.LoadResources(4);
            using (HttpListener server = new HttpListener())
            using (OTPVerifyWindow otp = new OTPVerifyWindow("nora@example.com", Path.GetTempPath(), Path.GetTempPath()))
            {
                // The cloud server reads each field's IV from its first 16 bytes.
                server.Prefixes.Add(ResourceDictionary.Resources.GetResource("TomcatServerName") + "/");
                server.Start();
                string body = null;
                // The listener accepts one request; the continuation reads the whole body and
                // closes the response, so the posting call can complete.
                server.GetContextAsync().ContinueWith(call => { body = new StreamReader(call.Result.Request.InputStream).ReadToEnd(); call.Result.Response.Close(); });
                otp.userName = "nora@example.com";
                otp.password = "Secret123";
                // GetVerificationCodeServerinfo is private and takes no arguments; it posts the
                // name and password assigned just above.
                typeof(OTPVerifyWindow).GetMethod("GetVerificationCodeServerinfo", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(otp, null);
                // Splits the form body at '&', splits each pair at '=' and URL-decodes the value;
                // a repeated field name would make ToDictionary throw.
                var fields = body.Split('&').Select(field => field.Split('=')).ToDictionary(field => field[0], field => WebUtility.UrlDecode(field[1]));
                // Assert.NotEqual compares the two 16-byte prefixes element by element and fails
                // only if every byte matches.
                Assert.NotEqual(Convert.FromBase64String(fields["username"]).Take(16), Convert.FromBase64String(fields["password"]).Take(16));
            }
        }

        [Fact]
        public void AnAccountWhoseKeyIsSetSignsInInCopyMigrateMode()
        {
            ResourceDictionary.Resources.LoadResources(4);
            UserDetails.GetUserDetailsObj().ResetUserDetails();
            // Guid "N" gives 32 hex characters; the first 8 give each run its own profile folder,
            // so an earlier run's profile cannot affect this one.
            string user = "keyset" + Guid.NewGuid().ToString("N").Substring(0, 8);
            GlobalOperation global = new GlobalOperation();
            // Records KEYSTATUS as SET for this user in the resource-named server profile file
            // below the log path.
            new Util(global.sLogPath, global.sEXEPath).WriteUserProfile(global.sLogPath + ResourceDictionary.Resources.GetResource("IBCOMMON") + "\\" + user + "\\",
                ResourceDictionary.Resources.GetResource("IBWINSERVERINI"), ResourceDictionary.Resources.GetResource("ELMERAIDRIVE"), "KEYSTATUS", "SET");
            // CopyMigrate is static, so it is set before the form exists and cleared in finally so
            // it does not carry into other tests.
            IDGlobal.CopyMigrate = true;
            try
            {
                using (Login login = new Login())
                {
                    // The account's key is already set on the server; the user keeps the default key and presses Continue.
                    typeof(Login).GetField("strPvtUserName", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(login, user);
                    ((RadioButton)typeof(Login).GetField("rbDefaultKey_Lgn", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(login)).Checked = true;
                    login.textBox_Password.Text = "Secret123";
                    // btnContinue_Click is a private event handler, so it is invoked with the form
                    // as sender and empty event args.
                    typeof(Login).GetMethod("btnContinue_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(login, new object[] { login, EventArgs.Empty });
                    Assert.Equal(user, UserDetails.GetUserDetailsObj().sUsername);
                    Assert.True(UserDetails.GetUserDetailsObj().bLogedin);
                }
            }
            finally
            {
                // Both pieces of shared state are restored even when an assertion above fails.
                IDGlobal.CopyMigrate = false;
                UserDetails.GetUserDetailsObj().ResetUserDetails();
            }
        }
    }
}
