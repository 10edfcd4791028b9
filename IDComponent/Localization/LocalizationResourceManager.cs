using System.Resources;
using IDComponent.Utility;

namespace IDComponent.Localization
{
    /// <summary>
    /// The product's texts (Strings.resx: messages, tool tips, control captions, keys in upper
    /// case) and the language the user chose, which is kept as "CurrentLanguage" in the machine
    /// INI.
    /// </summary>
    public class LocalizationResourceManager
    {
        /// <summary>The language used when the user chose none.</summary>
        private const string DefaultLanguage = "en-US";

        private static readonly LocalizationResourceManager instance = new LocalizationResourceManager();

        private LocalizationResourceManager()
        {
            resourceManager = new ResourceManager("IDComponent.Localization.Strings", typeof(LocalizationResourceManager).Assembly);
            UserChosenLanguage = DefaultLanguage;
        }

        /// <summary>The one manager of the program.</summary>
        public static LocalizationResourceManager Instance
        {
            get { return instance; }
        }

        /// <summary>The texts; the language follows the thread's UI culture.</summary>
        public ResourceManager resourceManager { get; private set; }

        /// <summary>The language the user chose, e.g. "en-US".</summary>
        public string UserChosenLanguage { get; set; }

        /// <summary>The language chosen before the last change.</summary>
        public string UserChosenPrevLanguage { get; set; }

        /// <summary>Set once the main window has put its texts in place.</summary>
        public bool IsFormLoaded { get; set; }

        /// <summary>Takes the user's language from the machine INI ("en-US" when none is set).</summary>
        public void ConfigureLocalizationLanguage()
        {
            string language = string.Empty;
            try
            {
                Util util = new Util(Util.GetLocalPath(), null);
                util.ReadUserProfile(Util.GetLocalPath() + Util.IBCOMMON + "\\", Util.IBWINIDRIVEINI, Util.ELMERAIDRIVE, "CurrentLanguage", ref language);
            }
            catch
            {
                // Without the INI the default language stays.
            }
            UserChosenLanguage = string.IsNullOrEmpty(language) ? DefaultLanguage : language.Trim();
        }

        /// <summary>The text of a message key (looked up in upper case); empty when there is none.</summary>
        public static string GetLocalizedMessage(string key)
        {
            string text = null;
            try
            {
                if (!string.IsNullOrEmpty(key))
                {
                    text = Instance.resourceManager.GetString(key.ToUpperInvariant());
                }
            }
            catch (MissingManifestResourceException)
            {
            }
            return text == null ? string.Empty : text.Replace(@"\r", "\r").Replace(@"\n", "\n");
        }
    }
}
