// Stand-in for the third-party docking library's DockOperationType, which no package registry
// serves. It only lets IDockCntrl.DockPref compile; the host program does the docking.
namespace ActiproSoftware.UIStudio.Dock
{
    public enum DockOperationType
    {
    }
}
