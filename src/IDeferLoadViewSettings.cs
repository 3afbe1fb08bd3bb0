/*
 * Flag telling view settings whether their loading is deferred.
 */
namespace CalroVex.Utils
{
    public interface IDeferLoadViewSettings
    {
        bool DeferLoad { get; set; }
    }

}
