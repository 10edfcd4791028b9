using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Client.Forms;
using Client.Utility;
using IDComponent.AppResource;
using IDComponent.Utility;
using Xunit;

namespace Tests.Client
{
    public class MainUITests
    {
        [Fact]
        public void MainWindowShowsTheLoginPanelWhenNoLoginIsSaved()
        {
            // Start-up as Program.Main does it, with no successful login recorded (StatusKey not "1").
            ResourceDictionary.Resources.LoadResources(4);
            Util.SetCurrentProfileUser(Util.GetCurrentProfilename());
            GlobalOperation global = new GlobalOperation();
            new Util(global.sLogPath, global.sEXEPath).WriteUserProfile(global.sLogPath + ResourceDictionary.Resources.GetResource("IBCOMMON") + "\\",
                ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI"), ResourceDictionary.Resources.GetResource("ELMERAIDRIVE"), "StatusKey", "0");

            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = new Main_UI(string.Empty, mutex))
            {
                main.Show();
                Application.DoEvents();

                Login login = Application.OpenForms.OfType<Login>().Single(form => form.Visible);
                Panel loginPanel = (Panel)typeof(Login).GetField("panel_Login_Lgn", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(login);
                Assert.Equal("Login", login.g_strWindowType);
                Assert.True(loginPanel.Visible);
                login.Hide();
                main.Hide();
            }
        }
    }
}
