/*
 * Draws a radio button from two bitmaps looked up by number in BitmapProvider.bitmaps, with
 * centered text on top. The RadioChecked and RadioNotChecked indexes must be set before the
 * control first paints, since OnPaint draws whichever bitmap matches the current state. Pressing
 * the mouse sets Checked, which first clears every BitmapRadioButton sharing the same parent, so
 * one per parent stays selected. Each paint builds the picture in an off-screen bitmap, copies it
 * to the screen and releases its drawing objects.
 */
namespace SubiektGTMobile
{
    using SubiektGTMobile.AppCode;
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;

    public class BitmapRadioButton : UserControl
    {
        private Bitmap bufor;
        private Bitmap radioChecked;
        private Bitmap radioNotChecked;
        /// <summary>
        /// Index into BitmapProvider.bitmaps, kept so the getter can return the number rather than
        /// the bitmap.
        /// </summary>
        private uint radioCheckedInt;
        private uint radioUnCheckedInt;
        private Graphics gr;
        private Rectangle radioCheckedRect;
        private Rectangle radioNotCheckedRect;
        private Rectangle wholeRect;
        private RectangleF textArea;
        private Brush textBrush;
        private StringFormat textFormat;
        private String text;
        private bool check;
        private bool disposed;
        /// <summary>
        /// Set on the first paint so textArea and wholeRect are computed only once, from the size
        /// the control has at that moment.
        /// </summary>
        private bool wasPainted;

        public BitmapRadioButton()
        {
        }

        public uint RadioChecked
        {
            get { return this.radioCheckedInt; }
            set
            {
                // The bitmap and its full-size source rectangle are both cached so OnPaint can
                // scale the whole image into the control.
                this.radioChecked = BitmapProvider.bitmaps[value];
                this.radioCheckedRect = new Rectangle(0, 0, this.radioChecked.Width, this.radioChecked.Height);
                this.radioCheckedInt = value;
            }
        }

        public uint RadioNotChecked
        {
            get { return this.radioUnCheckedInt; }
            set
            {
                this.radioNotChecked = BitmapProvider.bitmaps[value];
                this.radioNotCheckedRect = new Rectangle(0, 0, this.radioNotChecked.Width, this.radioNotChecked.Height);
                this.radioUnCheckedInt = value;
            }
        }

        public bool Checked
        {
            get { return this.check; }
            set
            {
                // The loop also reaches this control, so it is briefly unchecked before check is
                // set below; with three buttons in one panel, clicking the second clears all
                // three, then checks the second. Setting false skips the loop, so the nested calls
                // do not recurse further.
                if (value && this.Parent != null)
                {
                    foreach (Control c in this.Parent.Controls)
                    {
                        if (c is BitmapRadioButton)
                        {
                            ((BitmapRadioButton)c).Checked = false;
                        }
                    }
                }
                this.check = value;
                this.Invalidate();
            }
        }

        public String RadioButtonText
        {
            get { return this.text; }
            set
            {
                // No Invalidate here, so new text appears at the next repaint.
                this.text = value;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics c = e.Graphics;

            if (!this.wasPainted)
            {
                this.textArea = new RectangleF(0, 0, this.Width, this.Height);
                this.wholeRect = new Rectangle(0, 0, this.Width, this.Height);
                this.wasPainted = true;
            }

            this.bufor = new Bitmap(this.Width, this.Height, PixelFormat.Format32bppRgb);
            gr = Graphics.FromImage(this.bufor);
            this.textBrush = new SolidBrush(Color.Black);
            this.textFormat = new StringFormat();
            this.textFormat.Alignment = StringAlignment.Center;
            this.textFormat.LineAlignment = StringAlignment.Center;

           
            if (this.check)
            {
                // The source rectangle covers the whole bitmap and the destination the whole
                // control, so a 16x16 image on a 100x20 control is stretched to 100x20.
                gr.DrawImage(this.radioChecked, this.wholeRect, this.radioCheckedRect, GraphicsUnit.Pixel);
            }
            else
            {
                gr.DrawImage(this.radioNotChecked, this.wholeRect, this.radioNotCheckedRect, GraphicsUnit.Pixel);
            }

            gr.DrawString(this.text, this.Font, this.textBrush, this.textArea, this.textFormat);
            // Copying one finished bitmap to the screen shows the image and text in a single draw
            // rather than two separate ones.
            c.DrawImage(this.bufor, 0,0);

            c = null;
            // Fields are nulled after release so Dispose will not release them a second time.
            gr.Dispose();
            gr = null;
            this.bufor.Dispose();
            this.bufor = null;
            this.textBrush.Dispose();
            this.textBrush = null;
            this.textFormat.Dispose();
            this.textFormat = null;

        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.Checked = true;
            base.OnMouseDown(e);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls do nothing.
            if (!this.disposed)
            {
                try
                {
                    if (this.gr != null)
                    {
                        this.gr.Dispose();
                    }

                    if (this.bufor != null)
                    {
                        this.bufor.Dispose();
                    }

                    if (this.textBrush != null)
                    {
                        this.textBrush.Dispose();
                    }

                    if (this.textFormat != null)
                    {
                        this.textFormat.Dispose();
                    }

                    this.gr = null;
                    this.bufor = null;
                    this.textBrush = null;
                    this.textFormat = null;
                    // The provider's bitmaps are only dereferenced here, not disposed.
                    this.radioChecked = null;
                    this.radioNotChecked = null;
                    this.disposed = true;
                }

                finally
                {
                    // Runs even if releasing one of the objects above throws.
                    base.Dispose(disposing);
                }
            }
        }
    }
}
