/*
 * Checks ResourceDictionary lookups after LoadResources for application id 4 and id 1. The
 * dictionary is a shared singleton, so the id 1 test reloads id 4 in finally and leaves the state
 * the other tests load.
 */
using IDComponent.AppResource;
using Xunit;

namespace Tests.IDComponent
{
    /// <summary>The resource lookups the programs make when they start.</summary>
    public class ResourceDictionaryTests
    {
        [Fact]
        public void StartUpLookupsGiveTheNamesOfThisInstallation()
        {
            ResourceDictionary resources = ResourceDictionary.Resources;
            resources.LoadResources(4);

            Assert.Equal("4", resources.GetResource("Id"));
            Assert.Equal("ElmeRa", resources.GetResource("ELMERAIDRIVE"));
            Assert.Equal("Client.exe", resources.GetResource("GUI_EXE_NAME"));
            Assert.Equal("BackupTray.exe", resources.GetResource("StrTrayExeName"));
            Assert.Equal("BrimeRel.exe", resources.GetResource("SERVICEEXE"));
            // An unknown key gives an empty string rather than throwing.
            Assert.Equal(string.Empty, resources.GetResource("NoSuchKey"));
            foreach (string key in new[] { "PnlSelectDriveVisible", "CmbBoxPortableDriveVisible", "LblStorageSpaceVisible", "LblQuotaVisible", "PnlUpgradeVisible", "PnlBandWidthVisible", "TimerSchStatusEnabled" })
            {
                // The parse calls are the check: each flag must read as a bool and LblVersionTop
                // as an int, or the test throws.
                bool.Parse(resources.GetResource(key));
            }
            int.Parse(resources.GetResource("LblVersionTop"));
        }

        [Fact]
        public void AnApplicationIdOverridesTheCommonValues()
        {
            ResourceDictionary resources = ResourceDictionary.Resources;
            try
            {
                resources.LoadResources(1);

                Assert.Equal("1", resources.GetResource("Id"));
                // Under id 1 the token address is a loopback URL, while common keys such as
                // IBCOMMON still resolve as before.
                Assert.StartsWith("http://127.0.0.1:", resources.GetResource("Gettoken"));
                Assert.Equal("IBCOMMON", resources.GetResource("IBCOMMON"));
            }
            finally
            {
                resources.LoadResources(4);
            }
        }
    }
}
