using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using CalroVex.Utils.PNGLib;
using CalroVex.Utils.PNGLib.Chunks;

namespace CalroVex.Utils
{
    /// <summary>
    /// A control for animating APNG single file animations.
    /// </summary>
    public class AnimatedPNGBox : UserControl
    {
        /// <summary>
        /// Null until an image is assigned; the timer tick and UpdateUI only run after the setter
        /// has seen a non-null image.
        /// </summary>
        private APNG _image;
        private Timer _animationTimer;
        private int _frameCounter;
        private Bitmap _previousBuffer;
        private Bitmap _currentBuffer;
        private bool _parentFound;
        private bool _closing;
        private Brush _backgroundBrush;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnimatedPNGBox"/> class.
        /// </summary>
        public AnimatedPNGBox()
        {
            this.InitializeComponent();
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Sets the image pointed to as an <see cref="APNG"/>.
        /// </summary>
        public APNG Image
        {
            set
            {
                // Assigning null keeps the current buffer and timer, so the last drawn frame stays
                // on screen.
                this._image = value;
                if (this._image != null)
                {
                    // Frame 0 sets the control size, so an image with no frames throws here before
                    // the animation starts.
                    System.Drawing.Image frameOne = this._image.Frames[0].GetImage();
                    this.Size = new Size(frameOne.Width, frameOne.Height);
                    this._frameCounter = 0;
                    // Both buffers are dropped so UpdateUI rebuilds the canvas from frame 0 of the
                    // new image rather than drawing over the old one.
                    this.DisposeCurrentBuffer();
                    this._currentBuffer = null;
                    this.DisposePreviousBuffer();
                    this._previousBuffer = null;
                    // An already running timer is left alone, so a new image set mid-animation
                    // continues on the same tick cycle.
                    if (this._animationTimer == null || !this._animationTimer.Enabled)
                    {
                        this.Animate();
                    }
                }
            }
        }

        private void Animate()
        {
            if (this._animationTimer == null)
            {
                // The first tick comes after about 1 ms; later intervals are taken from each
                // frame's delay.
                this._animationTimer = new Timer
                    {
                        Interval = 1
                    };
                this._animationTimer.Tick += new EventHandler(this.AnimationTimerTick);
            }

            this._animationTimer.Start();
        }

        /// <summary>
        /// Advances the animation by one frame.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event arguments.</param>
        public void AnimationTimerTick(object sender, EventArgs e)
        {
            // The form is looked up on the tick, not in the constructor, because the control may
            // not be parented yet when it is created.
            if (!this._parentFound)
            {
                Form parentForm = this.FindForm();
                if (parentForm != null)
                {
                    parentForm.FormClosed += new FormClosedEventHandler(this.AnimatedPNGBoxFormClosed);
                    this._parentFound = true;
                }
            }

            // A hidden control does not advance frames, but the timer keeps ticking so the
            // animation resumes when it is shown again.
            if (this._image != null && this._image.Frames.Length != 0 && this.Visible)
            {
                this.UpdateUI();
                // The delay is multiplied by 10 to get milliseconds; a delay of 5 gives an
                // interval of 50 ms. The delay is never below 1, as Interval must be at least 1.
                this._animationTimer.Interval = this._image.Frames[this._frameCounter].MillisecondDelayTime * 10;
            }

            if (!this._closing)
            {
                // Ensure that while the ticker is still in the tick event handler, if the form has been closed we haven't restarted it.
                this._animationTimer.Start();
            }
        }

        private void AnimatedPNGBoxFormClosed(object sender, FormClosedEventArgs e)
        {
            // Set before stopping so a tick already in progress does not restart the timer.
            this._closing = true;
            if (this._animationTimer != null) this._animationTimer.Stop();
        }

        private void UpdateUI()
        {
            // A null buffer marks a fresh start after a new image: the canvas is seeded from the
            // current frame, frame 0, which this tick shows.
            if (this._currentBuffer == null)
            {
                this._currentBuffer = new Bitmap(this._image.Frames[this._frameCounter].GetImage());
            }
            // The last frame wraps to frame 0 in the else branch, so the index never goes past the
            // end of Frames.
            else if (this._frameCounter != this._image.Frames.Length - 1)
            {
                Frame currentFrame = this._image.Frames[this._frameCounter];
                // The outgoing frame's dispose op is applied to its own region before the next
                // frame is drawn over the canvas.
                this.DisposeBuffer(
                    this._currentBuffer,
                    new Rectangle(
                        (int)currentFrame.fcTLChunk.XOffset,
                        (int)currentFrame.fcTLChunk.YOffset,
                        (int)currentFrame.fcTLChunk.Width,
                        (int)currentFrame.fcTLChunk.Height),
                    currentFrame.fcTLChunk.DisposeOp,
                    this._previousBuffer);

                // The snapshot a later "previous" restores is the canvas just before the incoming
                // frame is drawn; after a "previous" dispose the canvas already equals it.
                if (currentFrame.fcTLChunk.DisposeOp != DisposeOps.APNGDisposeOpPrevious)
                {
                    this.DisposePreviousBuffer();
                    this._previousBuffer = new Bitmap(this._currentBuffer);
                }

                this._frameCounter++;

                Frame nextFrame = this._image.Frames[this._frameCounter];
                using (System.Drawing.Image frameImage = nextFrame.GetImage())
                using (Bitmap nextBitmap = new Bitmap(frameImage))
                {
                    this.RenderNextFrame(
                        this._currentBuffer,
                        new Point(
                            (int)nextFrame.fcTLChunk.XOffset,
                            (int)nextFrame.fcTLChunk.YOffset),
                        nextBitmap,
                        nextFrame.fcTLChunk.BlendOp);
                }
            }
            else
            {
                // On wrap the canvas is cleared and frame 0 is copied in with Source, so nothing
                // from the last loop shows through.
                this._frameCounter = 0;
                this.DisposePreviousBuffer();
                this.ClearFrame(this._currentBuffer);
                using (System.Drawing.Image frameImage = this._image.Frames[this._frameCounter].GetImage())
                using (Bitmap nextBitmap = new Bitmap(frameImage))
                {
                    this.RenderNextFrame(
                        this._currentBuffer,
                        Point.Empty,
                        nextBitmap,
                        BlendOps.APNGBlendOpSource);
                }
            }

            this.Invalidate();
        }

        private void DisposeBuffer(Bitmap buffer, Rectangle region, DisposeOps dispose, Bitmap prevBuffer)
        {
            using (Graphics bufferGraphics = Graphics.FromImage(buffer))
            {
                // SourceCopy lets the transparent fill replace pixels instead of blending with no
                // effect.
                bufferGraphics.CompositingMode = CompositingMode.SourceCopy;
                using (Brush transparentBrush = new SolidBrush(Color.Transparent))
                {
                    switch (dispose)
                    {
                        case DisposeOps.APNGDisposeOpNone:
                            // Do nothing..
                            break;
                        case DisposeOps.APNGDisposeOpBackground:
                            bufferGraphics.FillRectangle(transparentBrush, region);
                            break;
                        case DisposeOps.APNGDisposeOpPrevious:
                            // With no snapshot yet, a "previous" dispose leaves the region
                            // unchanged.
                            if (prevBuffer != null)
                            {
                                bufferGraphics.FillRectangle(transparentBrush, region);
                                bufferGraphics.DrawImage(prevBuffer, region, region, GraphicsUnit.Pixel);
                            }

                            break;
                    }
                }
            }
        }

        private void RenderNextFrame(Bitmap buffer, Point point, Bitmap nextFrame, BlendOps blend)
        {
            using (Graphics bufferGraphics = Graphics.FromImage(buffer))
            {
                switch (blend)
                {
                    case BlendOps.APNGBlendOpOver:
                        bufferGraphics.CompositingMode = CompositingMode.SourceOver;
                        break;
                    case BlendOps.APNGBlendOpSource:
                        bufferGraphics.CompositingMode = CompositingMode.SourceCopy;
                        break;
                }

                bufferGraphics.DrawImage(nextFrame, point);
            }
        }

        private void ClearFrame(Bitmap buffer)
        {
            using (Graphics bufferGraphics = Graphics.FromImage(buffer))
            {
                bufferGraphics.Clear(Color.Transparent);
            }
        }

        private void DisposeCurrentBuffer()
        {
            if (this._currentBuffer != null)
            {
                this._currentBuffer.Dispose();
                this._currentBuffer = null;
            }
        }

        private void DisposePreviousBuffer()
        {
            if (this._previousBuffer != null)
            {
                this._previousBuffer.Dispose();
                this._previousBuffer = null;
            }
        }

        /// <summary>
        /// On paint override - draws to the picturebox with the correct bit map based on the animation timer.
        /// </summary>
        /// <param name="e">PaintEventHandler.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (this._currentBuffer != null)
            {
                // Locks on the bitmap itself; this keeps out only code that locks the same
                // instance.
                lock (this._currentBuffer)
                {
                    // The brush is created once from BackColor, so later BackColor changes are not
                    // shown behind the image.
                    if (this._backgroundBrush == null) this._backgroundBrush = new SolidBrush(this.BackColor);
                    e.Graphics.FillRectangle(this._backgroundBrush, new Rectangle(0, 0, this._currentBuffer.Width, this._currentBuffer.Height));
                    e.Graphics.DrawImage(this._currentBuffer, new Rectangle(0, 0, this._currentBuffer.Width, this._currentBuffer.Height));
                }
            }
        }

        /// <summary>
        /// Free up parts of this class in a way that can be used by the main Dispose code and the non-native Dispose method.
        /// </summary>
        private void DisposeMain()
        {
            // Stopping before Dispose ensures no tick runs against the buffers released below.
            if (this._animationTimer != null)
            {
                this._animationTimer.Stop();
                this._animationTimer.Dispose();
                this._animationTimer = null;
            }

            this.DisposeCurrentBuffer();
            this.DisposePreviousBuffer();

            if (this._backgroundBrush != null)
            {
                this._backgroundBrush.Dispose();
                this._backgroundBrush = null;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            // Runs whether disposing or not, so the timer and bitmaps are released on both paths.
            this.DisposeMain();
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AnimatedPNGBox));
            this.SuspendLayout();
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "AnimatedPNGBox";
            this.ResumeLayout(false);
        }
        #endregion
    }

}
