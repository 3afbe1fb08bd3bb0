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
                void Wheel(int delta) => onWheel.Invoke(box, new object[] { new MouseEventArgs(MouseButtons.None, 0, 50, 40, delta) });

                Wheel(-120);
                Assert.Equal(0, box.ZoomFactor);
                Wheel(120);
                Assert.Equal(2, box.ZoomFactor);
                for (int i = 0; i < 250; i++) Wheel(120);
                Assert.Equal(400, box.ZoomFactor);
            }
        }
    }
}
