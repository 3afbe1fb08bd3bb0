/*
 * Checks APNG parsing, building a single frame's image, the error text for broken files, and
 * playback in AnimatedPNGBox. The parse test reads each frame's fcTL fields and delay. The
 * broken-file theory cuts or corrupts a copy of the sample file. The box tests either drive one
 * tick by hand or show the box on a form and poll its drawing until a pixel changes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using CalroVex.Utils.PNGLib;
using Xunit;

namespace CalroVex.Utils.Tests
{
    public class AnimatedPNGTests
    {
        // 8x8: red 8x8 (None, Source), green 4x4 at (2,2) (Background, Over), blue 8x8 (Previous, Source).
        static readonly string File3 = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "ThreeFrames.png");

        [Fact]
        public void ParsesFramesAndBuildsTheirImages()
        {
            Frame[] frames = new APNG(File3).Frames;
            // Each line is width, height, x offset, y offset, MillisecondDelayTime, dispose op and
            // blend op.
            Assert.Equal(new[]
            {
                "8 8 0 0 5 APNGDisposeOpNone APNGBlendOpSource",
                "4 4 2 2 50 APNGDisposeOpBackground APNGBlendOpOver",
                "8 8 0 0 10 APNGDisposeOpPrevious APNGBlendOpSource",
            }, frames.Select(f => { var c = f.fcTLChunk; return $"{c.Width} {c.Height} {c.XOffset} {c.YOffset} {f.MillisecondDelayTime} {c.DisposeOp} {c.BlendOp}"; }));
            // GetImage sizes the image from fcTL, so frame 1 comes out 4x4 and holds only the
            // green sub-image, without the red frame beneath it.
            using (var image = new Bitmap(frames[1].GetImage()))
            {
                Assert.Equal(new Size(4, 4), image.Size);
                Assert.Equal(Color.Lime.ToArgb(), image.GetPixel(3, 3).ToArgb());
            }
        }

        /// <summary>
        /// Each case trims cut bytes from the end. Cutting 0 bytes instead overwrites a signature
        /// byte. Cutting 12 removes exactly the empty IEND chunk (4 bytes of length, 4 of type and
        /// 4 of CRC). Cutting 20 ends the file inside the chunk before IEND.
        /// </summary>
        [Theory]
        [InlineData(0, "APNG_APNG_File_signature_incorrect_")]
        [InlineData(12, "APNG_APNG_IEND_chunk_expected_")]
        [InlineData(20, "StreamExtensions_ReadBytes_End_reached_")]
        public void BrokenFilesThrowWithTheResourceText(int cut, string key)
        {
            byte[] bytes = File.ReadAllBytes(File3);
            bytes = bytes.Take(bytes.Length - cut).ToArray();
            if (cut == 0) bytes[1] = (byte)'Q';
            string path = Path.GetTempFileName();
            File.WriteAllBytes(path, bytes);
            // The expected text is read from the library's own resources, so the comparison holds
            // in the current UI culture.
            var text = new ResourceManager("CalroVex.Utils.utilResources", typeof(APNG).Assembly).GetString(key);
            Assert.Equal(text, Assert.ThrowsAny<Exception>(() => new APNG(path)).Message);
            File.Delete(path);
        }

        [Fact]
        public void BoxShowsTheFirstFrameFirst()
        {
            // The first tick is called here, not left to the timer, so no later tick can pass frame 0 before the shot.
            using (var box = new AnimatedPNGBox { Image = new APNG(File3) })
            using (var shot = new Bitmap(box.Width, box.Height))
            {
                box.AnimationTimerTick(box, EventArgs.Empty);
                box.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
                // Pixel (3,3) falls inside frame 1's green square at (2,2) to (5,5), so red there
                // shows that frame 0 is still on screen.
                Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(3, 3).ToArgb());
            }
        }

        [Fact]
        public void BoxOnAShownFormDrawsTheNextFrameAfterATick()
        {
            Play(File3, new Point(3, 3), Color.Lime, (box, shot) =>
            {
                // The box takes the animation's 8x8 size.
                Assert.Equal(new Size(8, 8), box.Size);
                Assert.Equal(Color.Lime.ToArgb(), shot.GetPixel(3, 3).ToArgb());
                // Pixel (0,0) lies outside frame 1's region, and frame 0 disposes None, so its red
                // stays there.
                Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(0, 0).ToArgb());
            });
        }

        [Fact]
        public void BoxPlaysAZeroDelayFrameAndRestoresTheClearedPixelsOnPrevious()
        {
            // 3x1: red (None), green 2x1 with delay 0 (Background), blue at (1,0) (Previous), blue at (2,0) (None); sub-frames Over.
            Play(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "DisposeFrames.png"), new Point(2, 0), Color.Blue, (box, shot) =>
            {
                // Blue at (2,0) comes only from the last frame, so the zero-delay frame must have
                // been played past.
                Assert.Equal(Color.Blue.ToArgb(), shot.GetPixel(2, 0).ToArgb());
                // The green frame's Background disposal cleared (1,0), and the blue frame there
                // disposes Previous, which brings back that cleared back colour.
                Assert.Equal(box.BackColor.ToArgb(), shot.GetPixel(1, 0).ToArgb());
            });
        }

        // Shows the file in a box on a form and draws the box until the pixel has the colour, or 3 s have passed.
        static void Play(string file, Point pixel, Color colour, Action<AnimatedPNGBox, Bitmap> check)
        {
            using (var form = new Form())
            {
                var box = new AnimatedPNGBox { Image = new APNG(file) };
                form.Controls.Add(box);
                form.Show();
                using (var shot = new Bitmap(box.Width, box.Height))
                {
                    // The new bitmap starts fully transparent, so at least one draw happens before
                    // the colour can match. The loop runs at most 300 times of 10 ms each.
                    for (int i = 0; i < 300 && shot.GetPixel(pixel.X, pixel.Y).ToArgb() != colour.ToArgb(); i++)
                    {
                        // DoEvents lets the form's timer ticks and painting run on this thread
                        // between draws.
                        Application.DoEvents();
                        Thread.Sleep(10);
                        box.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
                    }

                    // The check runs even after a timeout, so a frame that never arrives fails as
                    // an assertion on the last shot.
                    check(box, shot);
                }
            }
        }
    }
}
