/*
 * Shows a message over a form: it copies the form's screen, tints everything outside the message
 * rectangle, draws a frame bitmap and the text, and shows either one button or a pair.
 * ShowMessageBox returns at once. ShowDialogMessageBox pumps messages until a button sets
 * DialogResult, then hides itself. Calls from other threads go through the form's Invoke, using
 * static delegates that the constructor points at the newest instance. bufor and buforGr are
 * created on show and disposed on hide or by a dialog button.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using SGTM.AppCode;
using SubiektGTMobile.AppCode;


namespace SGTM
{
	public class TransparentMsgBox : Panel
	{
		private delegate void MessageDelegate(Form parent, string message, bool buttonVisible, string buttonTxt);
		public delegate DialogResult MessageDlgDelegate(Form parent, string message, uint buttons,
			string button1txt, string button2txt, StringAlignment sa);
		private delegate void HideDelegate();

		public static MessageDlgDelegate dlgMsgDel;

		private Bitmap bufor;
		private Bitmap textAreaBitmap;
		/// <summary>
		/// Index of textAreaBitmap in BitmapProvider.bitmaps.
		/// </summary>
		private uint textAreaBitmapInt;
		private Rectangle buforRect;
		private Rectangle textAreaBitmapRect;
		private Graphics buforGr;
		private IntPtr buforHdc;
		private ColorButton b1;
		private ColorButton b2;
		private ColorButton b3;

		/// <summary>
		/// Message rectangle in scaled pixels; the snapshot is tinted only outside it.
		/// </summary>
		private ushort messageLeft;
		private ushort messageRight;
		private ushort messageTop;
		private ushort messageBottom;

		private bool disposed;
		/// <summary>
		/// Cleared by the DialogResult setter; this ends the wait loop in _ShowDialogMessageBox.
		/// </summary>
		private bool dialogResultNotSet;

		/// <summary>
		/// Chooses how b1Click behaves: in dialog mode it only ends the wait, otherwise it hides
		/// the box and notifies the MasterForm.
		/// </summary>
		private bool dialog;
		private DialogResult dialogResult;

		private Font font;
		private RectangleF textArea;
		private Rectangle textBorderRectangle;
		private SolidBrush textBrush;
		private StringFormat textFormat;

		/// <summary>
		/// Form from the last Show call; HideMessageBox uses it to reach the UI thread.
		/// </summary>
		private Form callingForm;

		private static MessageDelegate msgDel;
		private static HideDelegate hideDel;

		[DllImport("coredll.dll")]
		public static extern bool BitBlt
				(IntPtr hdc, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

		/// <summary>
		/// Layout is a 240x320 design scaled by PDA.ScaleFactor. b1 is the single centred button,
		/// and b2/b3 are the left and right pair on the same row. The static delegates are
		/// replaced, so they always target the last instance built.
		/// </summary>
		public TransparentMsgBox()
		{
			this.Bounds = new Rectangle(0, 0, (int)(240 * PDA.ScaleFactor), (int)(320 * PDA.ScaleFactor));
			buforRect = new Rectangle(0, 0, (int)(240 * PDA.ScaleFactor), (int)(320 * PDA.ScaleFactor));

			messageLeft = (ushort)(10 * PDA.ScaleFactor);
			messageRight = (ushort)(229 * PDA.ScaleFactor);
			messageTop = (ushort)(77 * PDA.ScaleFactor);
			messageBottom = (ushort)(242 * PDA.ScaleFactor);

			textArea = new RectangleF(
					20 * PDA.ScaleFactor,
					87 * PDA.ScaleFactor,
					199 * PDA.ScaleFactor,
					113 * PDA.ScaleFactor);

			textBorderRectangle = new Rectangle((int)messageLeft, (int)messageTop,
				messageRight - messageLeft, messageBottom - messageTop);

			font = new Font("Tahoma", 9, FontStyle.Bold);
			textBrush = new SolidBrush(Color.Black);

			textFormat = new StringFormat();
			textFormat.Alignment = StringAlignment.Center;
			textFormat.LineAlignment = StringAlignment.Near;

			b1 = new ColorButton();
			b1.Parent = this;
			b1.Font = font;
			b1.Click += new EventHandler(b1Click);
			b1.Pressed = 6;
			b1.NotPressed = 7;
			b1.Bounds = new Rectangle(
				(int)(60 * PDA.ScaleFactor),
				(int)(190 * PDA.ScaleFactor),
				(int)(120 * PDA.ScaleFactor),
				(int)(40 * PDA.ScaleFactor));

			b2 = new ColorButton();
			b2.Parent = this;
			b2.Font = font;
			b2.Pressed = 19;
			b2.NotPressed = 18;
			b2.Click += new EventHandler(b2Click);
			b2.Bounds = new Rectangle(
				(int)(40 * PDA.ScaleFactor),
				(int)(190 * PDA.ScaleFactor),
				(int)(60 * PDA.ScaleFactor),
				(int)(40 * PDA.ScaleFactor));

			b3 = new ColorButton();
			b3.Parent = this;
			b3.Font = font;
			b3.Pressed = 19;
			b3.NotPressed = 18;
			b3.Click += new EventHandler(b3Click);
			b3.Bounds = new Rectangle(
				(int)(140 * PDA.ScaleFactor),
				(int)(190 * PDA.ScaleFactor),
				(int)(60 * PDA.ScaleFactor),
				(int)(40 * PDA.ScaleFactor));

			msgDel = new MessageDelegate(_ShowMessageBox);
			dlgMsgDel = new MessageDlgDelegate(_ShowDialogMessageBox);
			hideDel = new HideDelegate(_HideMessageBox);
		}

		/// <summary>
		/// Must be set before either Show method, both of which draw this bitmap into
		/// textBorderRectangle.
		/// </summary>
		public uint TextAreaBitmap
		{
			get
			{
				return textAreaBitmapInt;
			}
			set
			{
				textAreaBitmap = BitmapProvider.bitmaps[value];
				textAreaBitmapRect = new Rectangle(0, 0,
					textAreaBitmap.Width, textAreaBitmap.Height);
				textAreaBitmapInt = value;
			}
		}
		
		public DialogResult DialogResult
		{
			get
			{
				return dialogResult;
			}
			set
			{        
				// Clearing the flag is what lets a waiting dialog return.
				dialogResult = value;
				dialogResultNotSet = false;
			}
		}

		/// <summary>
		/// In dialog mode the wait loop does the hiding. Otherwise the parent is read before
		/// HideMessageBox, because hiding sets Parent to null; a non-dialog box must therefore sit
		/// on a MasterForm.
		/// </summary>
		private void b1Click(object sender, EventArgs e)
		{
			if (dialog)
			{
				if (bufor != null)
					bufor.Dispose();
				bufor = null;
            }
            else
            {
                MasterForm mf = (MasterForm)this.Parent;
                this.HideMessageBox();
                mf.MessageBoxButtonClicked();
            }
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Left button of the two-button dialog: returns OK.
		/// </summary>
		private void b2Click(object sender, EventArgs e)
		{
			
			if (bufor != null)
				bufor.Dispose();
			bufor = null;
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Right button of the two-button dialog: returns Cancel.
		/// </summary>
		private void b3Click(object sender, EventArgs e)
		{
			if (bufor != null)
				bufor.Dispose();
			bufor = null;
			DialogResult = DialogResult.Cancel;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
            Graphics g = e.Graphics;
			g.DrawImage(this.bufor, 0, 0);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                try
                {
                    if (buforGr != null)
                        buforGr.Dispose();
                    if (bufor != null)
                        bufor.Dispose();
                    if (b1 != null)
                        b1.Dispose();
                    if (b2 != null)
                        b2.Dispose();
                    if (b3 != null)
                        b3.Dispose();
                    if (font != null)
                        font.Dispose();
                    if (textBrush != null)
                        textBrush.Dispose();
                    if (textFormat != null)
                        textFormat.Dispose();

                    buforHdc = IntPtr.Zero;
                    bufor = null;
                    textAreaBitmap = null;
                    buforGr = null;
                    font = null;
                    b1 = null;
                    b2 = null;
                    b3 = null;
                    textBrush = null;
                    textFormat = null;

                    disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

		/// <summary>
		/// Remembers the form for a later hide and runs the show on the form's thread; it does not
		/// wait for a click.
		/// </summary>
		public void ShowMessageBox(Form parent, string message, bool buttonVisible, string buttonTxt)
		{
			this.callingForm = parent;
			if (!parent.InvokeRequired)
				_ShowMessageBox(parent, message, buttonVisible, buttonTxt);
			else
				parent.Invoke(msgDel, parent, message, buttonVisible, buttonTxt);
		}

		/// <summary>
		/// A new snapshot and tint happen only when the box is not already on this parent, so a
		/// repeat call on the same form draws the new text over the existing buffer.
		/// </summary>
		private unsafe void _ShowMessageBox(Form parent, string message, bool buttonVisible, string buttonText)
		{
			dialog = false;
			textFormat.Alignment = StringAlignment.Center;

			if (bufor == null)
			{
				bufor = new Bitmap((int)(240 * PDA.ScaleFactor), (int)(320 * PDA.ScaleFactor), System.Drawing.Imaging.PixelFormat.Format32bppRgb);
				buforGr = Graphics.FromImage(bufor);
			}


			if (this.Parent != parent)
			{
				Graphics parentGr = parent.CreateGraphics();
				IntPtr parentHdc = parentGr.GetHdc();

				buforHdc = buforGr.GetHdc();
				BitBlt(buforHdc, 0, 0, bufor.Width, bufor.Height, parentHdc, 0, 0, 0xCC0020 /* SRCCOPY */);
 
				buforGr.ReleaseHdc(buforHdc);
				parentGr.ReleaseHdc(parentHdc);
				parentGr.Dispose();

				System.Drawing.Imaging.BitmapData bufData;

				bufData = bufor.LockBits(this.buforRect, System.Drawing.Imaging.ImageLockMode.ReadWrite,
					System.Drawing.Imaging.PixelFormat.Format32bppRgb);

				int offset = (bufData.Stride >> 2) - bufor.Width;
				uint* bufPtr = (uint*)bufData.Scan0;

				for (int j = 0; j < bufor.Height; ++j)
				{
					for (int i = 0; i < bufor.Width; ++i)
					{
						if (i < messageLeft || i >= messageRight || j < messageTop || j >= messageBottom)
						{
							// Quarters red and blue, then adds a fixed tint and masks to keep each
							// field in place; green gets the same treatment. For example, white
							// 0xFFFF becomes red 19, green 45 and blue 25 in 565 fields, and black
							// becomes red 12, green 30 and blue 18.
							uint tmpR = (uint)(((BitmapProvider.To565(*bufPtr) & 0xF81F) >> 2) & 0xF81F) + 0x6012;
							tmpR &= 0xF81F;
							uint tmpG = (uint)(((BitmapProvider.To565(*bufPtr) & 0x07E0) >> 2) & 0x07E0) + 0x03C0;
							tmpG &= 0x07E0;
							*bufPtr = BitmapProvider.From565((ushort)(tmpR + tmpG));
						}
						++bufPtr;
					}
					bufPtr += offset;
					bufPtr += offset;
				}

				bufor.UnlockBits(bufData);
			}

			buforGr.DrawImage(textAreaBitmap, textBorderRectangle, textAreaBitmapRect, GraphicsUnit.Pixel);
			buforGr.DrawString(message, font, textBrush, textArea, textFormat);
			b2.Visible = false;
			b3.Visible = false;
			if (buttonVisible)
			{
				b1.ButtonText = buttonText;
				b1.Visible = true;
			}
			else
			{
				b1.Visible = false;
			}

			// Attaches and raises the box only on a new parent; on the same parent the invalidate
			// alone is enough.
			if (this.Parent != parent)
			{
				this.Parent = parent;
				this.BringToFront();
			}

			this.Invalidate();

			// Lets the queued paint run so the box appears before control returns.
			Application.DoEvents();
		}


		

		public DialogResult ShowDialogMessageBox(Form parent, string message, uint buttons, string b1Text, string b2Text)
		{
			return ShowDialogMessageBox(parent, message, buttons, b1Text, b2Text, StringAlignment.Center);
		}

		public DialogResult ShowDialogMessageBox(Form parent, string message, uint buttons, string button1txt, string button2txt, StringAlignment sa)
		{
			this.callingForm = parent;
			if (!parent.InvokeRequired)
				return _ShowDialogMessageBox(parent, message, buttons, button1txt, button2txt, sa);
			else
				return (DialogResult)parent.Invoke(dlgMsgDel, parent, message, buttons, button1txt, button2txt, sa);
		}

		/// <summary>
		/// Invalidating the parent and pumping events first lets pending repaints finish before its
		/// screen is copied.
		/// </summary>
		private unsafe DialogResult _ShowDialogMessageBox(Form parent, string message, uint buttons, string b1Text, string b2Text, StringAlignment sa)
		{
			dialog = true;
			if (bufor == null)
			{
				bufor = new Bitmap((int)(240 * PDA.ScaleFactor), (int)(320 * PDA.ScaleFactor), System.Drawing.Imaging.PixelFormat.Format32bppRgb);
				buforGr = Graphics.FromImage(bufor);
			}
			textFormat.Alignment = sa;
			textFormat.FormatFlags = StringFormatFlags.NoClip;
			parent.Invalidate();
			Application.DoEvents();

			if (this.Parent != parent)
			{
				Graphics parentGr = parent.CreateGraphics();
				IntPtr parentHdc = parentGr.GetHdc();

				buforHdc = buforGr.GetHdc();
				BitBlt(buforHdc, 0, 0, bufor.Width, bufor.Height, parentHdc, 0, 0, 0xCC0020 /* SRCCOPY */);

				buforGr.ReleaseHdc(buforHdc);
				parentGr.ReleaseHdc(parentHdc);
				parentGr.Dispose();

				System.Drawing.Imaging.BitmapData bufData;

				bufData = bufor.LockBits(this.buforRect, System.Drawing.Imaging.ImageLockMode.ReadWrite,
					System.Drawing.Imaging.PixelFormat.Format32bppRgb);

				int offset = (bufData.Stride >> 2) - bufor.Width;
				uint* bufPtr = (uint*)bufData.Scan0;

                for (int j = 0; j < bufor.Height; ++j)
                {
                    for (int i = 0; i < bufor.Width; ++i)
                    {
                        if (i < messageLeft || i >= messageRight || j < messageTop || j >= messageBottom)
                        {
                            uint tmpR = (uint)(((BitmapProvider.To565(*bufPtr) & 0xF81F) >> 2) & 0xF81F) + 0x6012;
                            
                            tmpR &= 0xF81F;
                            
                            uint tmpG = (uint)(((BitmapProvider.To565(*bufPtr) & 0x07E0) >> 2) & 0x07E0) + 0x03C0;
                            
                            tmpG &= 0x07E0;
                            *bufPtr = BitmapProvider.From565((ushort)(tmpR + tmpG));
                        }
                        ++bufPtr;
                    }
                    bufPtr += offset;
                    bufPtr += offset;
                }

				bufor.UnlockBits(bufData);
			}

			buforGr.DrawImage(textAreaBitmap, textBorderRectangle, textAreaBitmapRect, GraphicsUnit.Pixel);
			buforGr.DrawString(message, font, textBrush, textArea, textFormat);

			b1.Visible = false;
			b2.Visible = false;
			b3.Visible = false;
			// 0 returns Retry at once without attaching or waiting. 1 shows b1, which returns OK.
			// Any other value shows b2 with b1Text (OK) and b3 with b2Text (Cancel).
			switch (buttons)
			{
				case 0: return DialogResult.Retry;
				case 1:
					b1.Visible = true;
					b1.ButtonText = b1Text;
					break;
				default:
					b2.ButtonText = b1Text;
					b3.ButtonText = b2Text;
					b2.Visible = true;
					b3.Visible = true;
					break;
			}

			if (this.Parent != parent)
			{
				this.Parent = parent;
				this.BringToFront();
			}

			// Reset before waiting so a result left from an earlier dialog cannot end this one.
			dialogResultNotSet = true;
			dialogResult = DialogResult.None;
			// Mono releases the mouse capture only after the Click handler returns; the button that opened this box would keep every click
			foreach (Control c in parent.Controls)
				c.Capture = false;

			this.Invalidate();

			// Nested message loop: the rest of the application keeps handling events until a
			// button click sets DialogResult.
			while (dialogResultNotSet)
				Application.DoEvents();

			HideMessageBox();

			return dialogResult;
		}

		/// <summary>
		/// Frees the buffers so the next show takes a fresh snapshot. ContainsFocus must be read
		/// before Parent is cleared, and the parent is invalidated to repaint the area the box
		/// covered.
		/// </summary>
		private void _HideMessageBox()
		{
			if (buforGr != null)
				buforGr.Dispose();
			buforGr = null;
			if (bufor != null)
				bufor.Dispose();
			bufor = null;

			bool fokus = this.ContainsFocus;
			Form f = (Form)this.Parent;
			this.Parent = null;
			if (f != null)
				f.Invalidate();
			if (f != null && fokus)
				f.Focus(); // przycisk komunikatu miał fokus: czytnik kodów pisze do okna z fokusem
		}

        /// <summary>
        /// callingForm is null if no Show method has run; the resulting NullReferenceException
        /// falls back to hiding on the current thread.
        /// </summary>
        public void HideMessageBox()
        {            
            try
            {
                if (!callingForm.InvokeRequired)
                    _HideMessageBox();
                else
                    callingForm.Invoke(hideDel);
            }
            catch (NullReferenceException)
            {
                _HideMessageBox(); 
            }
        }
	}
}
