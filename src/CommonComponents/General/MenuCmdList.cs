namespace CalroVex.CommonComponents.General
{
    /// <summary>
    /// Menu commands numbered by a suffix, such as the MRU list's "FileMRU1".
    /// </summary>
    public static class MenuCmdList
    {
        /// <summary>
        /// Gives the number n of a command "menuName + n"; false for any other command.
        /// </summary>
        public static bool CmdStringToNumber(string menuName, string menuCmd, out int number)
        {
            number = 0;
            return menuCmd != null && menuCmd.Length > menuName.Length && menuCmd.StartsWith(menuName)
                && int.TryParse(menuCmd.Substring(menuName.Length), out number);
        }
    }
}
