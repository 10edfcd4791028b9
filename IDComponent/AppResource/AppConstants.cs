using IDComponent.Utility;

namespace IDComponent.AppResource
{
    /// <summary>The names of the product's data folder, common folder and machine INI.</summary>
    public static class AppConstants
    {
        /// <summary>The product's folder name, also the section of the machine INI.</summary>
        public static string ELMERAIDRIVE
        {
            get { return Util.ELMERAIDRIVE; }
        }

        /// <summary>The common folder under the data folder.</summary>
        public static string IBCOMMON
        {
            get { return Util.IBCOMMON; }
        }

        /// <summary>The machine INI in the common folder.</summary>
        public static string IBWINIDRIVEINI
        {
            get { return Util.IBWINIDRIVEINI; }
        }
    }
}
