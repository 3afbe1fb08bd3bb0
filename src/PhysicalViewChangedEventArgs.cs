using CalroVex.CommonComponents.General;

namespace CalroVex.Utils
{
    /// <summary>
    /// The event args passed to OnPhysicalViewChange.
    /// </summary>
    public class PhysicalViewChangedEventArgs : SingleEventArgs
    {
        /// <summary>
        /// SingleEventArgs constructor.
        /// </summary>
        public PhysicalViewChangedEventArgs()
            : base((int)BroadcastActions.PhysicalViewChanged)
        {
        }

        /// <summary>
        /// Gets or sets the Old physical view.
        /// </summary>
        public IAppView OldPhysicalView { get; set; }

        /// <summary>
        /// Gets or sets the New physical view.
        /// </summary>
        public IAppView NewPhysicalView { get; set; }
    }
}
