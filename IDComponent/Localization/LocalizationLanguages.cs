using System.Collections.Generic;

namespace IDComponent.Localization
{
    /// <summary>The languages the product's texts come in: culture name to display name.</summary>
    public static class LocalizationLanguages
    {
        public static Dictionary<string, string> dictLanguages = new Dictionary<string, string>
        {
            { "en-US", "English" }
        };
    }
}
