/*
 * Chooses the short or long form of a document's displayed file name.
 */
namespace CalroVex.Utils
{
    public enum DisplayFileNameType
    {
        Short,
        Long
    }

}
