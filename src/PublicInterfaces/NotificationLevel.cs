namespace CalroVex.PublicInterfaces.Utils.Enums
{
    /// <summary>
    /// Severity of a notification, from None to Error.
    /// </summary>
    public enum NotificationLevel
    {
        None,
        Debug,
        Information,
        Warning,
        Error
    }
}
