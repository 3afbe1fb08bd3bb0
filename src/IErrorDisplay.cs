/*
 * Displays an error message through a settable Text property.
 */
namespace CalroVex.Utils
{
    public interface IErrorDisplay
    {
        string Text { get; set; }
    }
}
