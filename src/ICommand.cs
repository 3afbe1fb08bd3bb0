/*
 * A single action run by calling Execute with no arguments.
 */
namespace CalroVex.Utils
{
    public interface ICommand
    {
        void Execute();
    }

}
