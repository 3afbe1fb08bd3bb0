/*
 * An equation editor exposing its text and underlying edit control.
 */
namespace CalroVex.Utils
{ 
    public interface IEquationEdit
    {
        string Text { get; set; }
        object EditControl { get; }
    }
}
