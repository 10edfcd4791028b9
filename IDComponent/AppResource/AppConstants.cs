namespace IDComponent.AppResource
{
    /// <summary>The names of the product's data folder, common folder and machine INI.</summary>
    public static class AppConstants
    {
        /// <summary>The product's folder name, also the section of the machine INI.</summary>
        public static string ELMERAIDRIVE
        {
            get { return ResourceDictionary.Resources.GetResource("ELMERAIDRIVE"); }
        }

        /// <summary>The common folder under the data folder.</summary>
        public static string IBCOMMON
        {
            get { return ResourceDictionary.Resources.GetResource("IBCOMMON"); }
        }

        /// <summary>The machine INI in the common folder.</summary>
        public static string IBWINIDRIVEINI
        {
            get { return ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI"); }
        }
    }
}
