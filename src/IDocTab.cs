/*
 * A view hosted as a tab, adding image, key name, tab type, tooltip and deletion, plus sizing and
 * activation hooks; MakeActiveView takes the previous tab, null by default.
 */
namespace CalroVex.Utils
{
    public interface IDocTab : IAppView
    {
        System.Drawing.Image Image { get; set; }
        string KeyName { get;  }
        AppViewType TabType { get; }
        bool CanDeleteTab { get; }
        void DeleteTab();
        void SetSize();
        void MakeActiveView(IDocTab oldTab = null);
        void PostMakeActiveView();
        void OnViewActivated(bool viewTypeChanged);
        void OnViewDeactivated(bool viewTypeChanged);
        string ToolTipText { get; }
        bool IsModalFormShown { get; }
        bool NotYetInitialized { get; }
    }

}
