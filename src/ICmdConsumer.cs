/*
 * Lets an object adjust a menu item's state and handle its command, each returning a bool.
 */
namespace CalroVex.Utils
{
    public interface ICmdConsumer
    {
        bool TweakMenuItem(MenuItemWrapper mi);
        bool HandleCmd(MenuItemWrapper mi);
    }
}
