namespace CalroVex.Utils
{
    /// <summary>
    /// Helper class for counting (Controller) forms shown modal with dialog host.
    /// </summary>
    public class ModalFormCounter
    {
        /// <summary>
        /// Not thread-safe; expected to be called on the UI thread.
        /// </summary>
        private int ActiveModalFormCount { get; set; }

        /// <summary>
        /// Gets a value indicating whether Is Modal Form Shown?.
        /// </summary>
        public bool IsModalFormShown
        {
            get
            {
                return this.ActiveModalFormCount > 0;
            }
        }

        /// <summary>
        /// On Show Modal Form.
        /// </summary>
        public void OnModalFormShown()
        {
            this.ActiveModalFormCount++;
        }

        /// <summary>
        /// On Modal Closed Form.
        /// </summary>
        public void OnModalFormClosed()
        {
            // Extra close calls stop at zero, so unbalanced show/close pairs cannot make the count
            // negative.
            if (this.ActiveModalFormCount > 0)
            {
                this.ActiveModalFormCount--;
            }
        }
    }
}
