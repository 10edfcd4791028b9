using IDComponent.Localization;

namespace IDComponent.AppResource
{
    /// <summary>The texts of tool tips and help notes, in the language the user chose.</summary>
    public static class ToolTips
    {
        /// <summary>
        /// The text of a key (looked up in upper case), with "\r" and "\n" written out turned into
        /// line breaks; empty when there is none.
        /// </summary>
        public static string GetLocalizationString(string key)
        {
            return LocalizationResourceManager.GetLocalizedMessage(key);
        }
    }
}
