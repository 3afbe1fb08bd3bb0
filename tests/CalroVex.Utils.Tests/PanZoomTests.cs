using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class PanZoomTests
    {
        [Fact]
        public void WheelChangesZoomFactorWithinItsBounds()
        {
            using (var box = new TAPanZoomPictureBox { Image = new Bitmap(4, 3), Size = new Size(100, 75) })
            {
                MethodInfo onWheel = typeof(TAPanZoomPictureBox).GetMethod("OnMouseWheel", BindingFlags.NonPublic | BindingFlags.Instance);
                // OnMouseWheel is protected, so it is reached by reflection; each notch is 120.
                void Wheel(int delta) => onWheel.Invoke(box, new object[] { new MouseEventArgs(MouseButtons.None, 0, 50, 40, delta) });

                // From the start, one notch out gives 0 and one notch in gives 2. Any number of
                // notches in stops at 400.
                Wheel(-120);
                Assert.Equal(0, box.ZoomFactor);
                Wheel(120);
                Assert.Equal(2, box.ZoomFactor);
                for (int i = 0; i < 250; i++) Wheel(120);
                Assert.Equal(400, box.ZoomFactor);
            }
        }

        [Fact]
        public void ZoomingOutWithTheOverlayKeepsThePannedImageCoveringTheControl()
        {
            using (var box = new TAPanZoomPictureBox { Image = new Bitmap(4, 3), Size = new Size(100, 75) })
            {
                void Mouse(string name, int x, int y) => typeof(TAPanZoomPictureBox).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(box, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });

                Mouse("OnMouseDown", 5, 5);   // overlay's upper half: zoom in
                Mouse("OnMouseUp", 5, 5);
                Mouse("OnMouseDown", 90, 70); // drag the image up-left as far as it goes
                // Capture is held around the move so the box treats it as a drag with the button
                // down.
                box.Capture = true;
                Mouse("OnMouseMove", 0, 0);
                box.Capture = false;
                Mouse("OnMouseUp", 0, 0);
                Assert.Equal(new Point(-2, -1), box.OffsetPoint);
                // Invalidate raises Invalidated only once the handle exists, so the control is
                // created first.
                box.CreateControl();
                int invalidated = 0;
                box.Invalidated += (s, e) => invalidated++;
                Mouse("OnMouseDown", 5, 30);  // overlay's lower half: zoom out
                // Zooming out must invalidate exactly once.
                Assert.Equal(1, invalidated);
                Assert.Equal(0, box.ZoomFactor);
                // Zooming back out resets the pan offset to the origin.
                Assert.Equal(Point.Empty, box.OffsetPoint);
            }
        }
    }
}
