using System.Drawing;

// Holds position related information about a tool.
namespace CalroVex.Utils
{
    /// <summary>
    /// This class is just a container for holding display related information.
    /// </summary>
    public class ToolWindowPosition
    {
        /// <summary>
        /// Identifies the tool window that the stored sizes and location belong to.
        /// </summary>
        public string Key { get; set; }
        public Size DockedSize { get; set; }
        public Point FloatingLocation { get; set; }
        public Size FloatingSize { get; set; }
        public object State { get; set; }
    } // End of a class
} // End of a namespace
