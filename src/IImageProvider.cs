using System.Drawing;
using System.Windows.Forms;

namespace CalroVex.Utils
{
    /// <summary>
    /// Interface to get the capture image and info from a panel for live and stored images.  Live refers to the
    /// current image. Stored refers to the image is has been saved (be it as a receipe, or finish of a step).
    /// </summary>
    public interface IImageProvider
    {
        /// <summary>
        /// Panel hosting the live capture image.
        /// </summary>
        Panel ImageControlPanel { get; }

        Image CaptureImage { get; }

        /// <summary>
        /// Switches image capture on or off.
        /// </summary>
        bool CaptureEnabled { get; set; }
    }

    /// <summary>
    /// Also exposes the stored image and view titles.
    /// </summary>
    public interface IImageProviderExtended : IImageProvider
    {
        // Returns the stored image control panel
        IPointImageDisplayControl StoredImageControl { get; }

        // Title of the Native Control: Live View of sample video in the Subtitle, Laser adjustment, etc
        string LiveViewTitle { get; }

        // Title of the image if stored as a receipe 
        string StoredViewTitle { get; }

    }

}
