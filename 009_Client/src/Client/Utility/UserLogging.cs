namespace Client.Utility
{
    /// <summary>
    /// Kinds of entries the function trace (Main_UI.inout) writes.
    /// </summary>
    public static class UserLogging
    {
        public enum FunctionType
        {
            Method
        }
    }
}
