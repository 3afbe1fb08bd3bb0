/*
 * Displays an image scaled by ZoomFactor percent and moved by OffsetPoint. The user zooms with the
 * wheel or by left-clicking the top or bottom half of an overlay drawn at the top-left corner, and
 * pans by dragging with the left button. After every zoom, resize or drag, OffsetAdjust clamps the
 * offset so the scaled image always covers the control. The five overlay bitmaps are loaded from
 * embedded resources in the constructor and disposed with the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalroVex.Utils
{
    public class TAPanZoomPictureBox : PictureBox
    {
        /// <summary>
        /// Used only as the ImageAspectRatio fallback when there is no image or it has a zero side.
        /// 0.75 is height over width, as in 300 by 400.
        /// </summary>
        const float AspectRatio = 0.75f;             // only displayed aspect ratio
        /// <summary>
        /// Upper bound of ZoomFactor. At 400 the image is drawn at five times the control size.
        /// </summary>
        const int MaxZoom = 400;                    // +/- %
        /// <summary>
        /// Each wheel event or overlay click moves ZoomFactor by 2 points.
        /// </summary>
        const int ZoomPixelPercent = 2;             // changes to zoom apply this percent per mousewheel action                        
        /// <summary>
        /// Index 0 is the idle overlay. Indices 1 and 2 are the top and bottom half under the
        /// pointer, and 3 and 4 the same halves while the left button is held.
        /// </summary>
        Bitmap[] _zoomControls = new Bitmap[5];

        /// <summary>
        /// Top-left corner of the drawn image in client coordinates. OffsetAdjust keeps both
        /// coordinates at 0 or below.
        /// </summary>
        public Point OffsetPoint { get; set; }
        /// <summary>
        /// Extra size in percent on top of the control size. 0 draws the image exactly over the
        /// control.
        /// </summary>
        public int ZoomFactor { get; set; }

        /// <summary>
        /// Pointer position and offset recorded at the left press. A drag is measured from these,
        /// not step by step.
        /// </summary>
        private Point _mouseDownPoint = new Point(0, 0);
        private Point _mouseDownStartingOffset = new Point(0, 0);

        /// <summary>
        /// Height over width of the current image; for example an 800 by 600 image gives 0.75.
        /// </summary>
        public float ImageAspectRatio
        {
            get
            {
                float imageAspectRatio = TAPanZoomPictureBox.AspectRatio;
                if ((this.Image != null) && (this.Image.Height > 0) && (this.Image.Width > 0))
                    imageAspectRatio = (float)this.Image.Height / (float)this.Image.Width;
                return imageAspectRatio;
            }
        }
        public TAPanZoomPictureBox()
        {
            this.Cursor = Cursors.Hand;
            OffsetPoint = new Point();
            ZoomFactor = 0;
            this.SizeMode = PictureBoxSizeMode.StretchImage;

            // Each bitmap comes from a manifest resource stream by name, so a missing resource
            // makes construction fail.
            _zoomControls[0] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CalroVex.Utils.zoomControlsOff.png"));
            _zoomControls[1] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CalroVex.Utils.zoomControlsZIOver.png"));
            _zoomControls[2] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CalroVex.Utils.zoomControlsZOOver.png"));
            _zoomControls[3] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CalroVex.Utils.zoomControlsZIDown.png"));
            _zoomControls[4] = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CalroVex.Utils.zoomControlsZODown.png"));
        }
        /// <summary>
        /// With no image, only the base painting runs and no overlay is drawn.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            if (this.Image == null)
            {
                base.OnPaint(pe);
                return;
            }

            Graphics g = pe.Graphics;
            // Drawn at the offset and the zoomed size rather than by SizeMode.
            g.DrawImage(this.Image, new Rectangle(OffsetPoint, SizeImageScaled));

            Bitmap overlay = _zoomControls[0];

            // The pointer is read at paint time. Since OnMouseMove invalidates on every move, the
            // overlay follows the pointer.
            Point mLocation = this.PointToClient(Control.MousePosition);

            // Checks whether the pointer is inside the overlay's bounds at the origin. The top
            // half is the part that raises ZoomFactor on a click; the held-button images are
            // chosen while the left button is down.
            if (mLocation.Y < overlay.Height && mLocation.X < overlay.Width)
                if (mLocation.Y < overlay.Height / 2)
                    overlay = _zoomControls[Control.MouseButtons == MouseButtons.Left ? 3 : 1];
                else
                    overlay = _zoomControls[Control.MouseButtons == MouseButtons.Left ? 4 : 2];
            
            // Only a focused control shows the overlay; OnMouseDown gives it focus.
            if (this.Focused)
                g.DrawImage(overlay, new Point(0, 0));
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The allowed offset range depends on Size, so it must be clamped again after a
            // resize.
            OffsetAdjust();
            this.Invalidate();
        }
        /// <summary>
        /// Example: a 400x300 control at ZoomFactor 50 gives 400+200 by 300+150, that is 600x450. A
        /// zero or negative factor leaves the control size.
        /// </summary>
        private Size SizeImageScaled
        {
            get
            {
                Size size = this.Size;
                if (ZoomFactor > 0)
                {
                    size.Width += (int)(((float)this.Size.Width * (float)ZoomFactor) / 100f);
                    size.Height += (int)(((float)this.Size.Height * (float)ZoomFactor) / 100f);
                }

                return size;
            }
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // drag pic around code
            if ((this.Capture) && (this.Image != null))
            {
                if (e.Button == MouseButtons.Left)
                {
                    // compute offset from drag - offset hooked to mouse click and origin of drag
                    Point deltaPoint = new Point(e.X - _mouseDownPoint.X, e.Y - _mouseDownPoint.Y);
                    // Example: the offset at the press was (-50,-20) and the pointer has moved
                    // (+30,+10), giving (-20,-10) before clamping.
                    OffsetPoint = new Point(_mouseDownStartingOffset.X + deltaPoint.X, _mouseDownStartingOffset.Y + deltaPoint.Y);
                    OffsetAdjust();
                }
            }
            // Repaints even without a drag so the hover overlay updates.
            this.Invalidate();
        }
        private void OffsetAdjust()
        {
            // Both coordinates are first limited to 0 or below, then to minus the overflow.
            // Example: a 400-wide control at zoom 50 has a scaled width of 600, so X stays in
            // -200..0 and -250 becomes -200. At zoom 0 the only allowed offset is 0.
            if (OffsetPoint.X > 0)
                OffsetPoint = new Point(0, OffsetPoint.Y);
            if (OffsetPoint.Y > 0)
                OffsetPoint = new Point(OffsetPoint.X, 0);

            Size sizeScaled = SizeImageScaled;
            // width
            if (Math.Abs(OffsetPoint.X) > (sizeScaled.Width - this.Width))
                OffsetPoint = new Point((sizeScaled.Width - this.Width) * -1, OffsetPoint.Y);
            // height
            if (Math.Abs(OffsetPoint.Y) > (sizeScaled.Height - this.Height))
                OffsetPoint = new Point(OffsetPoint.X, (sizeScaled.Height - this.Height) * -1);
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.Focus();
            if (this.Image != null)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // find zoom button alpha'd region
                    if (e.Location.Y < _zoomControls[0].Height && e.Location.X < _zoomControls[0].Width)
                    {
                        if (e.Location.Y < _zoomControls[0].Height / 2)
                            ZoomFactor += ZoomPixelPercent;
                        else
                            ZoomFactor -= ZoomPixelPercent;

                        // Keeps ZoomFactor between 0 and MaxZoom.
                        if (ZoomFactor < 0) ZoomFactor = 0;
                        if (ZoomFactor > MaxZoom) ZoomFactor = MaxZoom;
                        OffsetAdjust();
                        this.Invalidate();
                    }

                    // drag pic around code
                    _mouseDownPoint = e.Location;
                    _mouseDownStartingOffset = this.OffsetPoint;
                }
            }
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);

            if (this.Image != null)
            {
                // Only the sign of Delta counts, so one event changes the zoom by one step of 2
                // whatever its size.
                ZoomFactor += e.Delta > 0 ? ZoomPixelPercent : -ZoomPixelPercent;

                if (ZoomFactor < 0) ZoomFactor = 0;
                if (ZoomFactor > MaxZoom) ZoomFactor = MaxZoom;

                OffsetAdjust();
                this.Invalidate();
            }
        }
        protected override void Dispose(bool disposing)
        {
            // The overlay bitmaps are freed only on an explicit Dispose, not from a finalizer.
            if (disposing)
                foreach (Bitmap zoomControl in _zoomControls)
                    zoomControl.Dispose();
            base.Dispose(disposing);
        }
    }
}
