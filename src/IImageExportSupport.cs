/*
 * Renders a view to a bitmap or image file; width and height default to -1.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace CalroVex.Utils
{
    public interface IImageExportSupport
    {
        bool SaveToImageFile(string fileName, ImageFormat format, int width = -1, int height = -1);
        Bitmap GetBitmap(int width = -1, int height = -1);
    }

}
