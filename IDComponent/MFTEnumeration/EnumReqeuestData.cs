namespace IDComponent.MFTEnumeration
{
    /// <summary>The backup set of a user and profile that an enumeration or check works on.</summary>
    public class EnumReqeuestData
    {
        public string UserName { get; set; }
        public string ProfileName { get; set; }
        public string BackupSetName { get; set; }
    }
}
