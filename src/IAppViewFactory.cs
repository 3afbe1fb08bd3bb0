/*
 * Creates a document's tab view from settings, and settings from a view type or object type id.
 */
namespace CalroVex.Utils
{
    public interface IAppViewFactory
    {
        IDocTab CreateView(IAppDoc document, IAppViewSettings settings);
        IAppViewSettings CreateViewSettings(AppViewType type);
        IAppViewSettings CreateViewSettings(short objectTypeId);
    }
}
