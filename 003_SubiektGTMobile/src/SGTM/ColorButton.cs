/*
 * Owner-drawn button that paints one of two bitmaps from BitmapProvider.bitmaps, picked by the
 * Pressed and NotPressed indices, with centred text on one or two lines. Mouse down and mouse up
 * flip isPressed and repaint at once. Each paint draws into a fresh off-screen bitmap, copies it
 * to the screen and disposes the per-paint objects. Background painting is skipped because the
 * buffer covers the whole control.
 */
using System.Windows.Forms;
using SubiektGTMobile.AppCode;
using System.Drawing;

namespace SGTM
{
	public class ColorButton : UserControl
	{
		Bitmap bufor;

		Bitmap pressed;
		Bitmap notPressed;
		Rectangle pressedRect;
		Rectangle notPressedRect;
		Rectangle wholeRect;
		Graphics gr;
		SolidBrush textBrush;
		SolidBrush textDisabledBrush;
		RectangleF textArea;
		RectangleF halfTextarea1;
		RectangleF halfTextarea2;
		StringFormat textFormat;

		bool isPressed;
		bool disposed;
		/// <summary>
		/// While this is true, the first paint derives textArea and both half areas from the
		/// control size. A non-null array passed to SetButtonTextArea clears it.
		/// </summary>
		bool textAreaNotSet = true;
		bool wasPainted;
		Font boldfont;



		public string ButtonText
		{
			get { return textt; }
			set { textt = value; Invalidate(); }
		}
		string texttSl;
		/// <summary>
		/// A null value is ignored, so the second line can only be cleared with an empty string. An
		/// empty second line makes OnPaint draw ButtonText alone, centred.
		/// </summary>
		public string ButtonTextSecondLine
		{
			get
			{
				if (texttSl != null)
					return texttSl;
				return "";
			}
			set
			{
				if (value != null)
				{
					texttSl = value;
					Invalidate();
				}
			}
		}

		public float[] GetButtonTextArea()
		{
			return new float[] { 
			textArea.X, 
			textArea.Y,
			textArea.Width,
			textArea.Height};
		}

		/// <summary>
		/// Expects X, Y, width and height in that order, the same order GetButtonTextArea returns.
		/// Only textArea is set here; the half areas are left as they are.
		/// </summary>
		public void SetButtonTextArea(float[] value)
		{
			if (value != null)
			{
				textArea = new RectangleF((float)value[0], (float)value[1], (float)value[2], (float)value[3]);
				textAreaNotSet = false;
			}
			else
				textAreaNotSet = true;
		}


		/// <summary>
		/// The default index is never looked up, so pressed stays null and no image is drawn until
		/// this setter runs.
		/// </summary>
		uint pressedInt=8;
		/// <summary>
		/// Pressed button image (bitmap 8).
		/// </summary>
		public uint Pressed
		{
			get { return pressedInt; }
			// If the lookup throws, the exception is swallowed. The index is still stored, and the
			// previous bitmap and source rectangle stay in use.
			set
			{
				try
				{
					pressed = BitmapProvider.bitmaps[value];
					pressedRect = new Rectangle(0, 0, pressed.Width, pressed.Height);
				}
				catch { }
				pressedInt = value;
			}
		}


		uint notPressedInt=9;
		/// <summary>
		/// Not pressed button image (bitmap 9).
		/// </summary>
		public uint NotPressed
		{
			get { return notPressedInt; }
			set
			{
				try
				{
					notPressed = BitmapProvider.bitmaps[value];
					notPressedRect = new Rectangle(0, 0, notPressed.Width, notPressed.Height);
				}
				catch { }
				notPressedInt = value;
			}
		}


		string textt = "";
		public ColorButton()
		{
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			isPressed = true;
			Invalidate();
			// Update paints at once, so the pressed image shows before the base handler raises
			// MouseDown.
			Update();
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			isPressed = false;
			Invalidate();
			Update();
			base.OnMouseUp(e);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// Layout is fixed at the first paint, so later size changes do not move the text
			// areas.
			if (!wasPainted)
			{
				wholeRect = new Rectangle(0, 0, Width, Height);
				if (textAreaNotSet)
				{
					textArea = new RectangleF(0, 0, (float)Width, (float)Height);
					// These use integer division. For Height 50, the upper area is 50/5*2 = 20
					// pixels high, and the lower area starts at 20 and is 30 high.
					halfTextarea1 = new RectangleF(0, 0, (float)Width, (float)(Height / 5 * 2));
					halfTextarea2 = new RectangleF(0, (float)(Height / 5 * 2), (float)Width, (float)(Height / 5 * 3));
				}
					boldfont = new Font(this.Font.Name, 11, FontStyle.Bold);
				wasPainted = true;
			}

			bufor = new Bitmap(Width, Height);
			gr = Graphics.FromImage(bufor);
			textBrush = new SolidBrush(Color.Black);
			textDisabledBrush = new SolidBrush(Color.LightGray);
			textFormat = new StringFormat();
			textFormat.Alignment = StringAlignment.Center;
			textFormat.LineAlignment = StringAlignment.Center;
			 
			if (pressed != null)
			{
				if (isPressed)
					gr.DrawImage(pressed, wholeRect, pressedRect, GraphicsUnit.Pixel);
				else
					gr.DrawImage(notPressed, wholeRect, notPressedRect, GraphicsUnit.Pixel);

			}

			if (Enabled)
			{
				if (texttSl==null || texttSl.Length==0)
				{
					textFormat.LineAlignment = StringAlignment.Center;
					gr.DrawString(textt, Font, textBrush, textArea, textFormat);
				}
				else
				{
					// In the two-line layout, the first line sits at the bottom of the upper area
					// and the bold second line at the top of the lower area. The two lines meet at
					// the 2/5 split.
					textFormat.LineAlignment = StringAlignment.Far;
					gr.DrawString(textt , Font, textBrush, halfTextarea1, textFormat);
					textFormat.LineAlignment = StringAlignment.Near;
					gr.DrawString(texttSl, boldfont, textBrush, halfTextarea2, textFormat);
				}
			}
			else
			{
				if (texttSl == null || texttSl.Length == 0)
				{
					textFormat.LineAlignment = StringAlignment.Center;
					gr.DrawString(textt, Font, textDisabledBrush, textArea, textFormat);
				}
				else
				{
					textFormat.LineAlignment = StringAlignment.Far;
					gr.DrawString(textt , Font, textDisabledBrush, halfTextarea1, textFormat);
					textFormat.LineAlignment = StringAlignment.Near;
					gr.DrawString(texttSl, boldfont, textDisabledBrush, halfTextarea2, textFormat);
				}
			}

			Graphics graphics = e.Graphics;
			graphics.DrawImage(bufor, 0, 0);
			graphics = null;
			gr.Dispose();
			gr = null;
			bufor.Dispose();
			bufor = null;
			textBrush.Dispose();
			textBrush = null;
			textDisabledBrush.Dispose();
			textDisabledBrush = null;
			textFormat.Dispose();
			textFormat = null;
		}

		protected override void Dispose(bool disposing)
		{
			// The disposed flag turns repeated Dispose calls into no-ops, including the base call.
			if (!disposed)
			{
				try
				{
					if (gr != null)
						gr.Dispose();
					if (bufor != null)
						bufor.Dispose();
					if (textBrush != null)
						textBrush.Dispose();
					if (textDisabledBrush != null)
						textDisabledBrush.Dispose();
					if (textFormat != null)
						textFormat.Dispose();

					gr = null;
					bufor = null;
					textBrush = null;
					textDisabledBrush = null;
					textFormat = null;
					pressed = null;
					notPressed = null;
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
