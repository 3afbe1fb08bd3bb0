namespace CalroVex.PublicInterfaces.Utils.Enums
{
    /// <summary>
    /// File menu commands, matched against MenuItemWrapper.MenuCmd.
    /// </summary>
    public static class FileCommands
    {
        public const string FilePrint = "FilePrint";
    }
}
