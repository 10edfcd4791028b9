using IDComponent.AppResource;
using IDComponent.Localization;
using Xunit;

namespace Tests.IDComponent
{
    /// <summary>The texts of the programs, looked up as the windows and messages ask for them.</summary>
    public class LocalizationTests
    {
        [Fact]
        public void MessagesTakeTheirArgumentsAndKeysAnyCase()
        {
            string text = string.Format(LocalizationResourceManager.GetLocalizedMessage("MSG_SERVICE_STOPPED"), "ElmeRa");
            Assert.Contains("ElmeRa", text);
            Assert.DoesNotContain("{0}", text);

            Assert.Equal("Searching in", ToolTips.GetLocalizationString("Searching_IN"));
            Assert.Equal(string.Empty, LocalizationResourceManager.GetLocalizedMessage("MSG_NO_SUCH_KEY"));
        }
    }
}
