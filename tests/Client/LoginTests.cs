using System.Reflection;
using System.Windows.Forms;
using Client.Forms;
using IDComponent.AppResource;
using IDComponent.Utility;
using UserControls.Utility;
using Xunit;

namespace Tests.Client
{
    public class LoginTests
    {
        [Fact]
        public void LoginRejectsAnEmptyEmailOrPasswordWithItsOwnMessage()
        {
            ResourceDictionary.Resources.LoadResources(4);
            using (Login login = new Login())
            {
                LinkLabel message = (LinkLabel)typeof(Login).GetField("lblMessage_Loginfrm", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(login);
                login.InitialPanelSettings("Login", string.Empty);
                login.Show();

                login.textBox_Username.Text = string.Empty;
                login.textBox_Password.Text = "secret";
                login.Login_Click(Login.LoginSource.FROM_LOGIN_BUTTON);
                string noEmail = message.Text;
                Assert.True(message.Visible);
                Assert.Contains(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_ENTER_UNAME_EMAIL"), Util.ProductName, ResourceDictionary.Resources.GetResource("Server")), noEmail);

                login.textBox_Username.Text = "user@example.com";
                login.textBox_Password.Text = string.Empty;
                login.Login_Click(Login.LoginSource.FROM_LOGIN_BUTTON);
                Assert.Equal(LocalizationUtility.GetLocalizedMessage("MSG_ENTER_PWD"), message.Text);
                Assert.NotEqual(noEmail, message.Text);
            }
        }
    }
}
