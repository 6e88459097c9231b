/*
 * A self-drawn field control that shows a caption and a value, in two rows (caption above value)
 * or one row (caption left of value). Each paint builds an off-screen bitmap and copies it to the
 * screen. Layout rectangles are computed once, on the first paint. splitValue depends on them, so
 * a Value set before that is kept in tempValue and split during the first paint. When the control
 * is scrollable, a long value is cut into pieces that fit the width, and taps on the left or right
 * quarter page through them. Gestures from the installed GesturePlugin are passed on through
 * GestureEvent.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using SGTM.AppCode;
using SubiektGTMobile.AppCode;

namespace SGTM
{

    public class BitmapTextBox : UserControl
    {
        public event Cleared TextBoxCleared;
        private Bitmap bufor;
        private Bitmap pressed = null;
        private Bitmap notPressed = null;
        private Bitmap valueLeftArrow = null;
        private Bitmap valueRightArrow = null;
        private uint valueLeftArrowInt = 0;
        private uint valueRightArrowInt = 0;
        /// <summary>
        /// Default bitmap indices reported by the getters. The matching bitmaps stay null until the
        /// Pressed and NotPressed setters run, so until then OnPaint takes the plain
        /// filled-rectangle branch.
        /// </summary>
        private uint pressedInt = 14;
        private uint notPressedInt = 15;
        /// <summary>
        /// Index into value of the piece being shown. splitValue resets it to zero for non-empty
        /// text, and OnMouseDown moves it by one.
        /// </summary>
        private uint valuePos = 0;

        private Rectangle pressedRect;
        private Rectangle notPressedRect;
        private Rectangle wholeRect;
        private Rectangle oneRowValueRect;
        private Rectangle oneRowNameRect;
        private Rectangle twoRowsValueRect;
        private Rectangle twoRowsValueRect2;
        private Rectangle twoRowsNameRect;
        private Rectangle valueLeftArrowRect;
        private Rectangle valueRightArrowRect;
        private Rectangle valueLeftArrowPositionRect;
        private Rectangle valueRightArrowPositionRect;
        private Graphics gr;
        private string name = "";
        /// <summary>
        /// Stored already multiplied by the screen scale factor. The one-row rectangles read it
        /// only on the first paint, so a later change does not move the layout.
        /// </summary>
        private int nameWidth = (int)(100 * PDA.ScaleFactor);
        private bool twoRows = true;
        private bool scrollable = true;

        private SolidBrush textBrush;
        private SolidBrush emptyTextBrush;
        private SolidBrush textInActiveBrush;
        private SolidBrush backBrush;
        private SolidBrush redBrush;

        private string tempValue;
        private string[] value;
        private StringAlignment stringAlignment;
        private StringFormat sf;
        private StringFormat sf2;
        private Font nameFont;
        private Font valueFont;
        private Font emptyFont;
        private Pen blackPen;
        private string initVal;
        private bool isPressed = false;
        private bool disposed = false;
        private bool wasPainted = false;
        /// <summary>
        /// Cleared when a Value is stored before layout exists, so the next OnPaint knows it must
        /// run splitValue itself.
        /// </summary>
        private bool valueWasSplit = false;

        private SubiektGTMobile.GesturePlugin m_plugin;
        public event SubiektGTMobile.GesturePlugin.GestureDelegate GestureEvent;

        public bool Scrollable
        {
            get
            {
                return scrollable;
            }
            set
            {
                scrollable = value;
            }
        }

        //----------------------------------------------------

        public BitmapTextBox()
        {
            // Both fonts start as the control's own Font. emptyFont is an italic copy of it, used
            // to draw the InitValue placeholder.
            nameFont = this.Font;
            valueFont = this.Font;
            emptyFont = new Font(valueFont.Name, valueFont.Size, FontStyle.Italic);
            this.BackColor = Color.Lavender;

            // Rejestracja obsługi gestu w komponencie
            this.m_plugin = new SubiektGTMobile.GesturePlugin();
            // Hooks the gesture plugin to this control and routes its callbacks through
            // GPDelegate.
            this.m_plugin.Install(this);
            this.m_plugin.m_delegate += new SubiektGTMobile.GesturePlugin.GestureDelegate(GPDelegate);
        }

        private void GPDelegate(object sender, SubiektGTMobile.GesturePlugin.GestureEnum eGesture)
        {
            // Re-raises the plugin's gesture with this control as sender, and only when something
            // subscribed.
            if (GestureEvent != null)
                GestureEvent(this, eGesture);
        }

        public uint Pressed
        {
            get
            {
                return pressedInt;
            }
            set
            {
                // If the index is not in BitmapProvider.bitmaps the exception is swallowed. The
                // previous bitmap and rectangle stay in use, but the new index is still stored and
                // returned by the getter.
                try
                {
                    pressed = BitmapProvider.bitmaps[value];
                    pressedRect = new Rectangle(0, 0, pressed.Width, pressed.Height);
                }
                catch
                {
                }
                pressedInt = value;
            }
        }

        public uint NotPressed
        {
            get
            {
                return notPressedInt;
            }
            set
            {
                try
                {
                    notPressed = BitmapProvider.bitmaps[value];
                    notPressedRect = new Rectangle(0, 0, notPressed.Width, notPressed.Height);
                }
                catch
                {
                }
                notPressedInt = value;
            }
        }

        public uint ValueLeftArrow
        {
            get
            {
                return valueLeftArrowInt;
            }
            set
            {
                try
                {
                    valueLeftArrow = BitmapProvider.bitmaps[value];
                    valueLeftArrowRect = new Rectangle(0, 0, valueLeftArrow.Width, valueLeftArrow.Height);
                }
                catch
                {
                }
                valueLeftArrowInt = value;
            }
        }

        public uint ValueRightArrow
        {
            get
            {
                return valueRightArrowInt;
            }
            set
            {
                try
                {
                    valueRightArrow = BitmapProvider.bitmaps[value];
                    valueRightArrowRect = new Rectangle(0, 0, valueRightArrow.Width, valueRightArrow.Height);
                }
                catch
                {
                }
                valueRightArrowInt = value;
            }
        }

        public int NameWidth
        {
            get
            {
                return nameWidth;
            }
            set
            {
                // Multiplies the value by the scale factor while the getter returns the stored
                // value. With a factor of 2, setting 100 stores 200, and writing that 200 back
                // stores 400.
                nameWidth = (int)(value * PDA.ScaleFactor); ;
            }
        }

        public bool TwoRows
        {
            get
            {
                return twoRows;
            }
            set
            {
                // splitValue reads this flag when it picks how to cut the text. Changing it after
                // a value was split leaves the existing pieces as they are.
                twoRows = value;
            }
        }

        public string FieldName
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                Invalidate();
            }
        }

        public string Value
        {
            get
            {
                // Until the first paint has split a value, value is still null, so this returns ""
                // even when text is waiting in tempValue.
                if (value == null) return "";
                else
                {
                    System.Text.StringBuilder ret = new System.Text.StringBuilder();      
                // Joins the pieces back into one string. splitValue cuts by position without
                // dropping characters, so this gives back the text as it was set.
                for (int i = 0; i < value.Length; i++) { ret.Append(value[i]); }
                    return ret.ToString();
                }
            }
            set
            {
                // Splitting needs the rectangles that only exist after the first paint, so before
                // then the text is parked and splitting is left to OnPaint.
                if (wasPainted)
                {
                    tempValue = value;
                    splitValue();
                }
                else
                {
                    tempValue = value;
                    valueWasSplit = false;
                }
                Invalidate();
            }
        }

        private void splitValue()
        {
            // When not scrollable the text is kept whole as one piece. tempValue is not cleared
            // and valuePos is not reset here.
            if (!scrollable)
            {
                this.value = new string[1];
                this.value[0] = tempValue;
                return;
            }
            if (tempValue == null || tempValue.Length == 0)
            {
                this.value = new string[1];
                this.value[0] = "";
            }
            else
            {

                valuePos = 0;
                Graphics gr = CreateGraphics();
                // The whole text is first measured against the wide value rectangle, in both
                // modes. If it fits, it stays as a single piece.
                SizeF textSize = gr.MeasureString(tempValue, valueFont);
                if (textSize.Width > this.twoRowsValueRect.Width)
                {
                    List<int> chars = new List<int>();
                    int charsListLength = 0;
                    int length = 0;
                    int pos = 0;
                    int leftLength = tempValue.Length;
                    while (leftLength > 0)
                    {
                        if (twoRows)
                        {
                            // Two-row mode searches for the longest prefix that fits the narrower
                            // twoRowsValueRect2, which leaves room for the arrow marks. The step
                            // starts at up to 32 characters: it grows by the step while the prefix
                            // fits, halves the step, trims back to the remaining length, shrinks
                            // while the prefix is too wide, and halves again until the step
                            // reaches zero. Example with 50 characters left and 37 fitting: 32,
                            // 64, 48, 32, 40, 36, 38, 37.
                            int inc = leftLength > 32 ? 32 : leftLength;
                            length = inc;

                            while (inc > 0)
                            {
                                while ((length < leftLength) &&
                                    (gr.MeasureString(tempValue.Substring(pos, length), valueFont).Width
                                    <= twoRowsValueRect2.Width))
                                    length += inc;
                                // Keeps the step at least 1 for the shrink pass below, so a final
                                // single-character correction still happens before the next
                                // halving ends the loop.
                                if ((inc >>= 1) < 1)
                                    inc = 1;

                                while (length > leftLength)
                                    length -= inc;

                                while (length > 0
                                        && (gr.MeasureString(tempValue.Substring(pos, length), valueFont).Width
                                        > twoRowsValueRect2.Width))
                                    length -= inc;
                                inc >>= 1;
                            }
                        }
                        else
                        {
                            // One-row mode starts from an estimate, the rectangle width divided by
                            // the width of "M", capped at the remaining length. It then adds one
                            // character at a time while the measured width is below the rectangle
                            // width and text remains.
                            length = oneRowValueRect.Width / (int)gr.MeasureString("M", valueFont).Width;
                            if (length > leftLength)
                                length = leftLength;
                            while (gr.MeasureString(tempValue.Substring(pos, length), valueFont).Width
                                < oneRowValueRect.Width && length < leftLength)
                                length++;
                        }

                        // Each piece is recorded as a pair: its start position followed by its
                        // length.
                        chars.Add(pos);
                        chars.Add(length);
                        charsListLength++;
                        pos += length;
                        leftLength -= length;
                    }
                    gr.Dispose();
                    this.value = new string[charsListLength];
                    // Reads the recorded pairs back two at a time and cuts each piece. length is
                    // reused here as the write index into the new array.
                    IEnumerator<int> li = chars.GetEnumerator();
                    length = 0;
                    while (li.MoveNext())
                    {
                        pos = li.Current;
                        li.MoveNext();
                        leftLength = li.Current;

                        this.value[length] = tempValue.Substring(pos, leftLength);
                        length++;
                    }
                    chars.Clear();
                }
                else
                {
                    gr.Dispose();
                    this.value = new string[1];
                    this.value[0] = tempValue;
                }
                // The parked text is dropped once split, since value now holds all of it.
                tempValue = null;
            }
            valueWasSplit = true;
        }

        public string InitValue
        {
            get
            {
                return initVal;
            }
            set
            {
                initVal = value;
            }
        }

        public Font NameFont
        {
            get
            {
                return nameFont;
            }
            set
            {
                nameFont = value;
            }
        }

        public Font ValueFont
        {
            get
            {
                return valueFont;
            }
            set
            {
                valueFont = value;
                emptyFont = new Font(valueFont.Name, valueFont.Size, FontStyle.Italic);
            }
        }

        public StringAlignment StringAlignment
        {
            get
            {
                return stringAlignment;
            }
            set
            {
                stringAlignment = value;
            }
        }

        /// <summary>
        /// Left empty so the background is not erased on its own. OnPaint covers the whole control
        /// with the buffered bitmap.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!wasPainted)
            {
                // Runs on the first paint only, so a later resize does not change these
                // rectangles. With a scale factor of 1 and a width of 240, twoRowsValueRect starts
                // at x 6 with width 228, and twoRowsValueRect2 starts at x 20 with width 200.
                wholeRect = new Rectangle(0, 0, this.Width, this.Height);

                twoRowsNameRect = new Rectangle((int)(PDA.ScaleFactor * 6),
                    (int)(PDA.ScaleFactor * 3), this.Width - (int)(PDA.ScaleFactor * 12),
                    (int)(PDA.ScaleFactor * 15));
                twoRowsValueRect = new Rectangle((int)(PDA.ScaleFactor * 6),
                    (int)(PDA.ScaleFactor * 21), this.Width - (int)(PDA.ScaleFactor * 12), this.Height - (int)(PDA.ScaleFactor * 24));
                twoRowsValueRect2 = new Rectangle((int)(PDA.ScaleFactor * 20),
                    (int)(PDA.ScaleFactor * 21), this.Width - (int)(PDA.ScaleFactor * 40), this.Height - (int)(PDA.ScaleFactor * 24));


                oneRowNameRect = new Rectangle((int)(PDA.ScaleFactor * 6), 0, nameWidth - (int)(PDA.ScaleFactor * 12), this.Height);
                oneRowValueRect = new Rectangle(nameWidth, 0, this.Width - nameWidth - (int)(PDA.ScaleFactor * 12), this.Height);

                // Regions for the arrow marks along the bottom left and bottom right edges. Their
                // width is 20 pixels and is not scaled.
                valueLeftArrowPositionRect = new Rectangle(0, this.Height - (int)(PDA.ScaleFactor * 21), 20, this.Height - (int)(PDA.ScaleFactor * 24));
                valueRightArrowPositionRect = new Rectangle(this.Width - (int)(PDA.ScaleFactor * 20),
                    this.Height - (int)(PDA.ScaleFactor * 21), 20, this.Height - (int)(PDA.ScaleFactor * 24));
                wasPainted = true;
            }
            // Splits a value that was set before the layout existed, now that the rectangles are
            // known.
            if (!valueWasSplit)
                splitValue();

            // All drawing goes to this bitmap first. It is copied to the screen in one call near
            // the end.
            bufor = new Bitmap(this.Width, this.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            gr = Graphics.FromImage(bufor);
            textBrush = new SolidBrush(this.ForeColor);
            textInActiveBrush = new SolidBrush(Color.LightGray);
            emptyTextBrush = new SolidBrush(Color.Gray);
            backBrush = new SolidBrush(this.BackColor);
            blackPen = new Pen(Color.Black);
            redBrush = new SolidBrush(Color.Red);
            sf = new StringFormat();

            sf2 = new StringFormat();
            sf2.Alignment = StringAlignment.Center;
            sf2.LineAlignment = StringAlignment.Center;

            if (pressed != null)
            {
                if (isPressed)
                {
                    gr.DrawImage(pressed, wholeRect, pressedRect, GraphicsUnit.Pixel);
                }
                else
                {
                    gr.DrawImage(notPressed, wholeRect, notPressedRect, GraphicsUnit.Pixel);
                }
                // With skin bitmaps the arrow marks are red ellipses. valuePos above zero means
                // earlier pieces exist, and valuePos + 1 below the count means later ones do.
                if (valuePos > 0)
                    gr.DrawString("...", valueFont, redBrush, valueLeftArrowPositionRect, sf2);

                if (valuePos + 1 < value.Length)
                    gr.DrawString("...", valueFont, redBrush, valueRightArrowPositionRect, sf2);
            }
            else
            {
                gr.FillRectangle(backBrush, 0, 0, this.Width - 1, this.Height - 1);
                gr.DrawRectangle(blackPen, 0, 0, this.Width - 1, this.Height - 1);

                // Without skin bitmaps the same two conditions fill gray blocks in the arrow
                // regions instead.
                if (valuePos > 0)
                    gr.FillRectangle(emptyTextBrush, valueLeftArrowPositionRect);
                if (valuePos + 1 < value.Length)
                    gr.FillRectangle(emptyTextBrush, valueRightArrowPositionRect);
            }
            if (twoRows)
            {
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                gr.DrawString(name, nameFont, textBrush, twoRowsNameRect, sf);

                sf.LineAlignment = StringAlignment.Near;
                // An empty value shows the InitValue text as a right-aligned gray italic
                // placeholder.
                if (value == null || value[0] == "")
                {
                    sf.Alignment = StringAlignment.Far;
                    gr.DrawString(initVal, emptyFont, emptyTextBrush, twoRowsValueRect, sf);
                }
                else
                {
                    sf.Alignment = this.stringAlignment;
                    // When there is more than one piece, the text goes in the narrower rectangle
                    // so it does not overlap the arrow marks.
                    if (valuePos > 0 || valuePos + 1 < value.Length)
                        gr.DrawString(value[valuePos], valueFont, textBrush, twoRowsValueRect2, sf);
                    else
                        gr.DrawString(value[valuePos], valueFont, textBrush, twoRowsValueRect, sf);

                }
            }
            else
            {
                sf.Alignment = StringAlignment.Near;
                sf.LineAlignment = StringAlignment.Center;
                gr.DrawString(name, nameFont, textBrush, oneRowNameRect, sf);

                if (value == null || value[0] == "")
                {
                    sf.Alignment = StringAlignment.Far;
                    gr.DrawString(initVal, emptyFont, emptyTextBrush, oneRowValueRect, sf);
                }
                else
                {
                    sf.Alignment = this.stringAlignment;
                    gr.DrawString(value[valuePos], valueFont, textBrush, oneRowValueRect, sf);
                }
            }
            Graphics parentGr = e.Graphics;
            parentGr.DrawImage(bufor, 0, 0);

            // The brushes, pens, formats and bitmap are recreated on every paint, so each is
            // released here once the image has been copied.
            parentGr = null;
            gr.Dispose();
            gr = null;
            bufor.Dispose();
            bufor = null;
            textBrush.Dispose();
            textBrush = null;
            textInActiveBrush.Dispose();
            textInActiveBrush = null;
            emptyTextBrush.Dispose();
            emptyTextBrush = null;
            backBrush.Dispose();
            backBrush = null;
            blackPen.Dispose();
            blackPen = null;
            redBrush.Dispose();
            redBrush = null;
            sf.Dispose();
            sf = null;
            sf2.Dispose();
            sf2 = null;
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (scrollable)
            {
                isPressed = false;
                // The left and right quarters page through the pieces. With a width of 240, X
                // below 60 goes back and X at 180 or more goes forward. A paging tap does not set
                // the pressed look and is not passed to base, so MouseDown subscribers only see
                // other taps.
                if (e.X < (this.Width >> 2) && valuePos > 0)
                    valuePos--;
                else if (e.X >= this.Width - (this.Width >> 2) && valuePos + 1 < value.Length)
                    valuePos++;
                else
                    isPressed = true;
            }
            else
                isPressed = true;
            
            Invalidate();
            if (isPressed)
                base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Any release clears the pressed look, including after a paging tap.
            isPressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        private void FireCleared()
        {
            // Raises TextBoxCleared with this control as sender, and only when something
            // subscribed.
            if (this.TextBoxCleared != null)
                TextBoxCleared(this);
        }

        protected override void Dispose(bool disposing)
        {
            // The disposed flag makes repeated calls do nothing, including the base call.
            if (!this.disposed)
            {
                try
                {
                    if (gr != null)
                        gr.Dispose();

                    if (bufor != null)
                        bufor.Dispose();

                    if (textBrush != null)
                        textBrush.Dispose();

                    if (sf != null)
                        sf.Dispose();

                    if (emptyFont != null)
                        emptyFont.Dispose();

                    gr = null;
                    bufor = null;
                    textBrush = null;
                    sf = null;
                    pressed = null;
                    notPressed = null;
                    // The caption and value fonts are only dropped, not disposed. They come from
                    // the control's Font or from the caller, while emptyFont is created here and
                    // is disposed above.
                    nameFont = null;
                    valueFont = null;
                    emptyFont = null;
                    this.disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }
    }
}
