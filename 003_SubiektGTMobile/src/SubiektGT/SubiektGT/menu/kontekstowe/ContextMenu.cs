/*
 * Custom-drawn pop-up list of text rows that starts hidden, is shown at a position, and reports
 * the chosen row through the itemSelected event. Each row is 40 units tall scaled by
 * PDA.ScaleFactor, and that height drives the control's Height, the paint layout and mouse
 * hit-testing alike. Skin bitmaps are picked by key from BitmapProvider.bitmaps through the *Bmp
 * properties. Arrow keys move the selection, Return or a tap fires it, and losing focus hides the
 * menu.
 */
namespace menuTest
{
    using SGTM.AppCode;
    using SubiektGTMobile.AppCode;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class ContextMenu : UserControl
    {
        /// <summary>
        /// Combined handler list behind itemSelected; it is null when nobody has subscribed, and
        /// the raise sites check for that.
        /// </summary>
        private ContextMenuDelegate h;
        private List<string> items;
        /// <summary>
        /// Zero-based index of the highlighted row; it is reset to 0 whenever the menu is shown or
        /// an item is fired.
        /// </summary>
        private int selected;
        private Graphics gr;
        /// <summary>
        /// The off-screen buffer, its Graphics, the brush and the string format exist only during
        /// one OnPaint call and are disposed and nulled at its end; Dispose releases any that are
        /// still set.
        /// </summary>
        private Bitmap bufor;
        private Bitmap selectedItemBitmap;
        private Bitmap notSelectedItemBitmap;
        private Bitmap separatorBitmap;
        private Bitmap upperBoundBitmap;
        private Bitmap lowerBoundBitmap;
        private uint selectedItemBitmapInt;
        private uint notSelectedItemBitmapInt;
        private uint separatorBitmapInt;
        private uint upperBoundBitmapInt;
        private uint lowerBoundBitmapInt;
        /// <summary>
        /// Source rectangles cover the whole bitmap, so each skin image is stretched to fit its
        /// destination rectangle.
        /// </summary>
        private Rectangle selectedItemBitmapRect;
        private Rectangle notSelectedItemBitmapRect;
        private Rectangle separatorBitmapRect;
        private Rectangle upperBoundBitmapRect;
        private Rectangle lowerBoundBitmapRect;
        private Rectangle wholeRect;
        private Rectangle wholeSeparatorRect;
        private Rectangle upperBoundDestRect;
        private Rectangle lowerBoundDestRect;
        private SolidBrush textBrush;
        private RectangleF textArea;
        private StringFormat textFormat;
        private ImageAttributes separatorAttributes;
        private bool disposed;
        private bool wasPainted;
        /// <summary>
        /// Row indexes after which a separator line is drawn; null means none.
        /// </summary>
        private int[] separators;

        /// <summary>
        /// The synchronized accessors lock on the instance while combining or removing handlers.
        /// </summary>
        public event ContextMenuDelegate itemSelected
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.h = (ContextMenuDelegate)Delegate.Combine(this.h, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.h = (ContextMenuDelegate)Delegate.Remove(this.h, value);
            }
        }

        /// <summary>
        /// Appends a row and grows Height by one scaled row. The bottom border strip is recomputed
        /// from the current Width, so later width changes do not move it. Example: ScaleFactor 2
        /// gives 80-pixel rows, so a third item sets Height to 240 and places the border at y 236,
        /// 4 pixels tall.
        /// </summary>
        public void AddItem(string item)
        {
            this.items.Add(item);
            base.Height = ((int)(40f * PDA.ScaleFactor)) * this.items.Count;
            this.lowerBoundDestRect = new Rectangle(0, base.Height - ((int)(2f * PDA.ScaleFactor)), base.Width, (int)(2f * PDA.ScaleFactor));
        }

        /// <summary>
        /// Replaces the list with a copy of the array and sizes the control to fit all rows, the
        /// same way AddItem does.
        /// </summary>
        public void SetItems(string[] items)
        {
            this.items = new List<string>(items);
            base.Height = ((int)(40f * PDA.ScaleFactor)) * items.Length;
            this.lowerBoundDestRect = new Rectangle(0, base.Height - ((int)(2f * PDA.ScaleFactor)), base.Width, (int)(2f * PDA.ScaleFactor));
        }

        public int[] Separators
        {
            get
            {
                return this.separators;
            }
            set
            {
                this.separators = value;
            }
        }

        /// <summary>
        /// Returns the live list, so edits through it change what is painted but do not resize the
        /// control.
        /// </summary>
        public List<string> GetItems()
        {
            return this.items;
        }

        /// <summary>
        /// Resets the highlight to the first row and takes focus before showing, so key presses
        /// arrive and a later loss of focus hides the menu.
        /// </summary>
        public void Show()
        {
            this.selected = 0;
            base.Focus();
            base.Show();
        }

        public void Show(int X, int Y)
        {
            base.Location = new Point(X, Y);
            this.Show();
        }

        /// <summary>
        /// Each bitmap property looks up the image by key, records its full-size source rectangle
        /// and keeps the key for the getter. All five must be set before the first paint, which
        /// draws with them directly.
        /// </summary>
        public uint SelectedItemBmp
        {
            get
            {
                return this.selectedItemBitmapInt;
            }
            set
            {
                this.selectedItemBitmap = BitmapProvider.bitmaps[value];
                this.selectedItemBitmapRect = new Rectangle(0, 0, this.selectedItemBitmap.Width, this.selectedItemBitmap.Height);
                this.selectedItemBitmapInt = value;
            }
        }

        public uint NotSelectedItemBmp
        {
            get
            {
                return this.notSelectedItemBitmapInt;
            }
            set
            {
                this.notSelectedItemBitmap = BitmapProvider.bitmaps[value];
                this.notSelectedItemBitmapRect = new Rectangle(0, 0, this.notSelectedItemBitmap.Width, this.notSelectedItemBitmap.Height);
                this.notSelectedItemBitmapInt = value;
            }
        }

        public uint SeparatorBmp
        {
            get
            {
                return this.separatorBitmapInt;
            }
            set
            {
                this.separatorBitmap = BitmapProvider.bitmaps[value];
                this.separatorBitmapRect = new Rectangle(0, 0, this.separatorBitmap.Width, this.separatorBitmap.Height);
                this.separatorBitmapInt = value;
            }
        }

        public uint UpperBoundBmp
        {
            get
            {
                return this.upperBoundBitmapInt;
            }
            set
            {
                this.upperBoundBitmap = BitmapProvider.bitmaps[value];
                this.upperBoundBitmapRect = new Rectangle(0, 0, this.upperBoundBitmap.Width, this.upperBoundBitmap.Height);
                this.upperBoundBitmapInt = value;
            }
        }

        public uint LowerBoundBmp
        {
            get
            {
                return this.lowerBoundBitmapInt;
            }
            set
            {
                this.lowerBoundBitmap = BitmapProvider.bitmaps[value];
                this.lowerBoundBitmapRect = new Rectangle(0, 0, this.lowerBoundBitmap.Width, this.lowerBoundBitmap.Height);
                this.lowerBoundBitmapInt = value;
            }
        }

        /// <summary>
        /// Starts hidden; Show, Show(X, Y) or ShowHide makes it visible.
        /// </summary>
        public ContextMenu()
        {
            this.items = new List<string>();
            this.Hide();
        }

        /// <summary>
        /// Hiding on focus loss closes the menu when the user taps anywhere else.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            this.Hide();
            base.OnLostFocus(e);
        }

        /// <summary>
        /// Hides first and pumps pending messages so the area under the menu can repaint before
        /// handlers run. The row index is the tap's Y divided by the scaled row height, e.g.
        /// ScaleFactor 1 and Y 95 give 95/40 = 2, the third row.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.Hide();
            System.Windows.Forms.Application.DoEvents();
            int nr = e.Y / ((int)(40f * PDA.ScaleFactor));
            if (this.h != null)
            {
                this.h(this, new ContextMenuEventArgs(this.items[nr], nr));
            }
            nr = 0;
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Up wraps from the first row to the last, and Down wraps from the last to the first, e.g.
        /// with 3 items Down on index 2 gives (2+1)%3 = 0. Return hides the menu, fires the event
        /// with the highlighted row and resets the highlight to 0. Every key ends with a repaint.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    this.Hide();
                    System.Windows.Forms.Application.DoEvents();
                    if (this.h != null)
                    {
                        this.h(this, new ContextMenuEventArgs(this.items[this.selected], this.selected));
                    }
                    this.selected = 0;
                    break;

                case Keys.Up:
                    this.selected--;
                    if (this.selected < 0)
                    {
                        this.selected = this.items.Count - 1;
                    }
                    break;

                case Keys.Down:
                    this.selected = (this.selected + 1) % this.items.Count;
                    break;
            }
            base.Invalidate();
            base.OnKeyDown(e);
        }

        /// <summary>
        /// Draws everything into an off-screen bitmap and copies it to the screen in one call, so
        /// rows never appear half drawn.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The layout rectangles depend on Width and on the separator height, and the color key
            // makes the pure green pixels of the separator image transparent.
            if (!this.wasPainted)
            {
                this.wholeRect = new Rectangle(0, 0, base.Width, (int)(40f * PDA.ScaleFactor));
                this.wholeSeparatorRect = new Rectangle(0, 0, base.Width, this.separatorBitmap.Height);
                this.upperBoundDestRect = new Rectangle(0, 0, base.Width, (int)(2f * PDA.ScaleFactor));
                this.textArea = new RectangleF((float)((int)(10f * PDA.ScaleFactor)), 0f, (float)(base.Width - ((int)(10f * PDA.ScaleFactor))), (float)((int)(40f * PDA.ScaleFactor)));
                this.separatorAttributes = new ImageAttributes();
                this.separatorAttributes.SetColorKey(Color.FromArgb(0, 0xff, 0), Color.FromArgb(0, 0xff, 0));
            }
            this.bufor = new Bitmap(base.Width, base.Height, PixelFormat.Format32bppRgb);
            this.gr = Graphics.FromImage(this.bufor);
            this.textBrush = new SolidBrush(Color.Black);
            this.textFormat = new StringFormat();
            this.textFormat.Alignment = StringAlignment.Near;
            this.textFormat.LineAlignment = StringAlignment.Center;
            for (int i = 0; i < this.items.Count; i++)
            {
                // Each row's background and text area move down one scaled row per index.
                this.wholeRect.Y = ((int)(40f * PDA.ScaleFactor)) * i;
                this.textArea.Y = this.wholeRect.Y;
                if (i == this.selected)
                {
                    this.gr.DrawImage(this.selectedItemBitmap, this.wholeRect, this.selectedItemBitmapRect, GraphicsUnit.Pixel);
                }
                else
                {
                    this.gr.DrawImage(this.notSelectedItemBitmap, this.wholeRect, this.notSelectedItemBitmapRect, GraphicsUnit.Pixel);
                }
                this.gr.DrawString(this.items[i], this.Font, this.textBrush, this.textArea, this.textFormat);
            }
            if (this.separators != null)
            {
                for (int j = 0; j < this.separators.Length; j++)
                {
                    // A separator sits on the bottom edge of the listed row: index 2 at
                    // ScaleFactor 1 gives y = 40*3 = 120, just below the third row.
                    this.wholeSeparatorRect.Y = (int)((40 * (this.separators[j] + 1)) * PDA.ScaleFactor);
                    this.gr.DrawImage(this.separatorBitmap, this.wholeSeparatorRect, 0, 0, this.separatorBitmap.Width, this.separatorBitmap.Height, GraphicsUnit.Pixel, this.separatorAttributes);
                }
            }
            // The border strips are drawn last so they lie on top of the row images.
            this.gr.DrawImage(this.upperBoundBitmap, this.upperBoundDestRect, this.upperBoundBitmapRect, GraphicsUnit.Pixel);
            this.gr.DrawImage(this.lowerBoundBitmap, this.lowerBoundDestRect, this.lowerBoundBitmapRect, GraphicsUnit.Pixel);
            Graphics graphics = e.Graphics;
            graphics.DrawImage(this.bufor, 0, 0);
            graphics = null;
            this.gr.Dispose();
            this.gr = null;
            this.bufor.Dispose();
            this.bufor = null;
            this.textBrush.Dispose();
            this.textBrush = null;
            this.textFormat.Dispose();
            this.textFormat = null;
        }

        /// <summary>
        /// Left empty because the buffered image covers the whole client area; erasing it first
        /// would only cause flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Toggles visibility; when the menu becomes visible, the highlight resets and it takes
        /// focus, as in Show.
        /// </summary>
        public void ShowHide()
        {
            base.Visible = !base.Visible;
            if (base.Visible)
            {
                this.selected = 0;
                base.Focus();
            }
        }

        /// <summary>
        /// The disposed flag makes repeat calls do nothing. Skin bitmap references are dropped but
        /// not disposed here, and base.Dispose runs in finally even if a release throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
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
                    this.selectedItemBitmap = null;
                    this.notSelectedItemBitmap = null;
                    this.separatorBitmap = null;
                    this.textBrush = null;
                    this.textFormat = null;
                    this.disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        /// <summary>
        /// Handler signature for itemSelected; the sender is the menu itself.
        /// </summary>
        public delegate void ContextMenuDelegate(object sender, ContextMenuEventArgs e);
    }
}
