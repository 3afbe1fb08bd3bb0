namespace CalroVex.PublicInterfaces.Guardian
{
    /// <summary>
    /// The host program's guardian service, handed in through IMainApp.Guardian.
    /// </summary>
    public interface IGuardian
    {
    }

    /// <summary>
    /// The kind of host program, read from IMainApp.AppType.
    /// </summary>
    public enum AppType
    {
    }
}
