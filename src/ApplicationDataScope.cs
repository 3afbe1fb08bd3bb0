/*
 * Selects current-user or all-users application data scope; CurrentUser is zero, AllUsers one.
 */
namespace CalroVex.Utils
{
    public enum ApplicationDataScope
    {
        CurrentUser = 0,
        AllUsers
    }
}
