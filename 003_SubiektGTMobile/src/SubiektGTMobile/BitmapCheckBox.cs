/*
 * A user-drawn check box that picks one of two bitmaps from BitmapProvider.bitmaps by its checked
 * state and draws its caption over it. Every paint renders into a new off-screen bitmap and copies
 * it to the screen in one call, while the empty background override avoids a separate erase. A
 * mouse press flips the state and asks for a repaint. If the bitmap indexes were never assigned,
 * the bitmaps are looked up on the first enabled paint.
 */
using System.Windows.Forms;
using Microsoft.WindowsMobile.Status;
using System.Drawing;
using SubiektGTMobile.AppCode;
using SGTM.AppCode;
using Imaging = System.Drawing.Imaging;

namespace SubiektGTMobile
{
    public class BitmapCheckBox : UserControl
    {
        private Bitmap bufor;
        
        private Bitmap checkChecked;
        private Bitmap checkNotChecked;

        private Rectangle checkCheckedRect;
        private Rectangle checkNotCheckedRect;
        private Rectangle wholeRect;

        private Graphics gr;
        private SolidBrush textBrush;
        private RectangleF textArea;
        private StringFormat textFormat;
        private string text;

        private bool isChecked;

        private bool disposed;

        /// <summary>
        /// Set after the first paint, so wholeRect and textArea keep the size the control had at
        /// that paint.
        /// </summary>
        private bool wasPainted;
        public bool Checked
        {
            get { return isChecked; }
            set {
                    isChecked = value;
                    Invalidate();
                }
        }
        
        private SolidBrush backBrush;

        /// <summary>
        /// Default indexes into BitmapProvider.bitmaps; the bitmaps themselves are fetched only
        /// when the setters run.
        /// </summary>
        private uint checkCheckedInt = 5;
        private uint checkNotCheckedInt = 4;
        
        public BitmapCheckBox():base()
        {
            BackColor = Color.Lavender;
        }

        public uint CheckChecked
        {
            get { return checkCheckedInt; }
            set
            {
                // Setting loads the bitmap at once and records its full size as the source
                // rectangle later stretched over the whole control.
                checkChecked = BitmapProvider.bitmaps[value];
                checkCheckedRect = new Rectangle(
                    0,
                    0,
                    checkChecked.Width,
                    checkChecked.Height);
                checkCheckedInt = value;
            }
        } 

        public uint CheckNotChecked
        {
            get { return checkNotCheckedInt; }
            set
            {
                checkNotChecked = BitmapProvider.bitmaps[value];
                checkNotCheckedRect = new Rectangle(
                    0,
                    0,
                    checkNotChecked.Width,
                    checkNotChecked.Height);
                checkNotCheckedInt = value;
            }
        }

        public string CheckBoxText
        {
            get { return text; }
            set { text = value; }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            if (!this.wasPainted)
            {
                wholeRect = new Rectangle(0, 0, this.Width, this.Height);

                // The check bitmap is stretched over the whole control and the caption is drawn on
                // top of it, starting 40 * PDA.ScaleFactor pixels from the left, e.g. 80 at a
                // factor of 2.
                textArea = new RectangleF(
                    (int)(40f * PDA.ScaleFactor),
                    0,
                    this.Width - (int)(40f * PDA.ScaleFactor),
                    this.Height);
                this.wasPainted = true;
            }

            // The buffer, brushes and format are recreated on every paint and disposed at its end,
            // so nothing carries over between paints.
            bufor = new Bitmap(this.Width, this.Height, Imaging.PixelFormat.Format32bppRgb);
            gr = Graphics.FromImage(bufor);

            textBrush = new SolidBrush(Color.Black);
            textFormat = new StringFormat();
            textFormat.Alignment = StringAlignment.Near;
            textFormat.LineAlignment = StringAlignment.Center;
            backBrush = new SolidBrush(BackColor);


            if (Enabled)
            {
                // Routes through the setters so the source rectangles are filled too, using the
                // defaults 5 and 4 when nothing was assigned.
                if (checkChecked == null) CheckChecked = checkCheckedInt;
                if (checkNotChecked == null) CheckNotChecked = checkNotCheckedInt;
                if (isChecked)
                {
                    gr.DrawImage(
                        checkChecked,
                        wholeRect,
                        checkCheckedRect,
                        GraphicsUnit.Pixel);
                }
                else
                {
                    gr.DrawImage(
                        checkNotChecked,
                        wholeRect,
                        checkNotCheckedRect,
                        GraphicsUnit.Pixel);
                }
            }
            else
            {
                // When disabled no check image is shown; the buffer is only filled with BackColor
                // before the caption.
                gr.FillRectangle(backBrush, 0, 0, Width, Height);
            }

            gr.DrawString(text, Font, textBrush, textArea, textFormat);

            Graphics graph = e.Graphics;
            // Copying the finished buffer in one call keeps the control from flickering, since
            // OnPaintBackground does not erase first.
            graph.DrawImage(bufor, 0, 0);
            graph = null;
            gr.Dispose();
            gr = null;
            bufor.Dispose();
            bufor = null;
            textBrush.
                Dispose();
            textBrush = null;
            textFormat.Dispose();
            textFormat = null;
            backBrush.Dispose();
            backBrush = null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The state flips on press, not release; Invalidate schedules the repaint that shows
            // the other bitmap.
            isChecked = !isChecked;
            Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            
            base.OnMouseUp(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // overriden to do nothing
        }

        /// <summary>
        /// Releases any GDI objects still held, e.g. when a paint threw before its cleanup. The
        /// check bitmaps are only dereferenced, not disposed. The disposed flag makes repeated
        /// calls do nothing, and base.Dispose runs even if a release throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                try
                {
                    if (gr != null) gr.Dispose();
                    if (bufor != null) bufor.Dispose();
                    if (textBrush != null) textBrush.Dispose();
                    if (textFormat != null) textFormat.Dispose();
                    if (backBrush != null) backBrush.Dispose();

                    gr = null;
                    bufor = null;
                    textBrush = null;
                    textFormat = null;
                    checkChecked = null;
                    checkNotChecked = null;
                    backBrush = null;

                    disposed = true;         
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }

        }
    }
}
