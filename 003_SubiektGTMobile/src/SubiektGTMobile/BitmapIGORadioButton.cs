/*
 * Draws a control split into two bitmap halves with the current string from Items centred over
 * them. A tap on the left half steps to the previous item and a tap on the right half steps to the
 * next, wrapping at both ends. The four uint image properties choose bitmaps from
 * BitmapProvider.bitmaps by index and cache each bitmap's source rectangle. Mouse down sets a
 * pressed flag for the tapped half and mouse up clears both flags, and each change triggers a
 * repaint. Every paint is composed in a fresh off-screen bitmap, and the half-split geometry is
 * computed only on the first paint.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SubiektGTMobile.AppCode;

namespace SubiektGTMobile
{
	public class BitmapIGORadioButton : System.Windows.Forms.UserControl
	{
		private Bitmap bufor;

		private Bitmap leftNotPressed;
		private Bitmap rightNotPressed;

		private Bitmap leftPressed;
		private Bitmap rightPressed;

		private uint leftNotPressedInt;
		private uint rightNotPressedInt;
		private uint leftPressedInt;
		private uint rightPressedInt;

		private Graphics gr;

		private Rectangle leftRect;
		private Rectangle rightRect;

		private Rectangle leftNotPressedRect;
		private Rectangle leftPressedRect;
		private Rectangle rightNotPressedRect;
		private Rectangle rightPressedRect;

		private SolidBrush textBrush;
		private RectangleF textArea;
		private StringFormat textFormat;
		private int half;

		private int currentItem = 0;
		private string[] items = null;

		private bool leftDown = false;
		private bool rightDown = false;
		private bool disposed = false;

		private bool wasPainted = false;

		public BitmapIGORadioButton()
		{
		}

		public uint LeftNotPressed
		{
			get { return this.leftNotPressedInt; }
			set
			{
				// All four image properties must be set before the first paint, because OnPaint
				// draws each of them without checking for null.
				this.leftNotPressed = BitmapProvider.bitmaps[value];
				this.leftNotPressedRect = new Rectangle(0, 0, this.leftNotPressed.Width, this.leftNotPressed.Height);
				this.leftNotPressedInt = value;
			}
		}

		public uint RightNotPressed
		{
			get { return this.rightNotPressedInt; }
			set
			{
				this.rightNotPressed = BitmapProvider.bitmaps[value];
				this.rightNotPressedRect = new Rectangle(0, 0, this.rightNotPressed.Width, this.rightNotPressed.Height);
				this.rightNotPressedInt = value;
			}
		}

		public uint LeftPressed
		{
			get { return this.leftPressedInt; }
			set
			{
				this.leftPressed = BitmapProvider.bitmaps[value];
				this.leftPressedRect = new Rectangle(0, 0, this.leftPressed.Width, this.leftPressed.Height);
				this.leftPressedInt = value;
			}
		}

		public uint RightPressed
		{
			get { return this.rightPressedInt; }
			set
			{
				this.rightPressed = BitmapProvider.bitmaps[value];
				this.rightPressedRect = new Rectangle(0, 0, this.rightPressed.Width, this.rightPressed.Height);
				this.rightPressedInt = value;
			}
		}

		public string[] Items
		{
			get
			{
				return this.items;
			}
			set
			{
				this.items = value;
				// Assigning a new list always resets the selection to the first item.
				this.currentItem = 0;
				this.Invalidate();
			}
		}

		public string CurrentItem
		{
			get
			{
				if (this.items != null && this.items.Length > 0)
					return this.items[this.currentItem];

				return "";
			}
			set
			{
				// Matching is exact and case-sensitive. A value that is not in Items, or a null
				// list, leaves the selection unchanged.
				if (this.items != null)
				{
					for (int i = 0; i < this.items.Length; i++)
						if (this.items[i].Equals(value))
						{
							this.currentItem = i;
							this.Invalidate();
							break;
						}
				}
			}
		}

		public int CurrentItemId
		{
			get
			{
				if (this.items != null && this.items.Length > 0)
					return this.currentItem;

				// Returns -1 when there are no items, whereas CurrentItem returns "" in that case.
				return -1;
			}
			set
			{
				// An index at or beyond Items.Length is ignored.
				if (this.items != null && value < this.items.Length)
				{
					this.currentItem = value;
					this.Invalidate();
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (!this.wasPainted) //inicjalizacja zmiennych
			{
				// For a 240-wide control, half is 120 and each half is 120 wide. For a width of
				// 241, the right half starts at 120 and is 121 wide.
				this.half = this.Width / 2;
				this.leftRect = new Rectangle(0, 0, this.half, this.Height);
				this.rightRect = new Rectangle(this.Width / 2, 0, this.Width - this.half, this.Height);
				this.textArea = new RectangleF(0, 0, this.Width, this.Height);
				this.wasPainted = true;
			}

			// The buffer, brush and format are created fresh on each paint and disposed at its
			// end.
			this.bufor = new Bitmap(this.Width, this.Height);
			this.gr = Graphics.FromImage(this.bufor);
			this.textBrush = new SolidBrush(Color.Black);
			this.textFormat = new StringFormat();
			this.textFormat.Alignment = StringAlignment.Center;
			this.textFormat.LineAlignment = StringAlignment.Center;

			if (leftDown)
				gr.DrawImage(this.leftPressed, leftRect, leftPressedRect, GraphicsUnit.Pixel);
			else
				gr.DrawImage(this.leftNotPressed, leftRect, leftNotPressedRect, GraphicsUnit.Pixel);

			if (rightDown)
				gr.DrawImage(this.rightPressed, rightRect, rightPressedRect, GraphicsUnit.Pixel);
			else
				gr.DrawImage(this.rightNotPressed, rightRect, rightNotPressedRect, GraphicsUnit.Pixel);

			if (this.items != null && this.items.Length > 0)
				gr.DrawString(this.items[this.currentItem], this.Font, this.textBrush, this.textArea, this.textFormat);

			Graphics g = e.Graphics;
			g.DrawImage(this.bufor, 0, 0);
			g = null;
			gr.Dispose();
			gr = null;
			this.bufor.Dispose();
			this.bufor = null;
			this.textBrush.Dispose();
			this.textBrush = null;
			this.textFormat.Dispose();
			this.textFormat = null;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (this.items == null || this.items.Length == 0)
			{
				base.OnMouseDown(e);
				return;
			}

			// half is 0 until the first paint, so before that every tap counts as the right half.
			if (e.X < half)
			{
				this.leftDown = true;

				// With three items and the selection at 0, the index goes to -1 and wraps to 2.
				--this.currentItem;
				if (this.currentItem == -1)
					this.currentItem = this.items.Length - 1;

				this.Invalidate();
			}
			else
			{
				// With three items and the selection at 2, (2 + 1) % 3 gives 0.
				this.currentItem = (this.currentItem + 1) % this.items.Length;

				this.rightDown = true;
				this.Invalidate();
			}			

			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.leftDown = false;
			this.rightDown = false;
			this.Invalidate();

			base.OnMouseUp(e);
		}

		/// <summary>
		/// The background is left unpainted because the two halves drawn in OnPaint cover the whole
		/// control.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			//nic nie rysujemy
		}

		/// <summary>
		/// The disposed flag makes repeat calls no-ops, and base.Dispose runs even if releasing a
		/// field throws.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				try
				{
					if (this.gr != null)
						this.gr.Dispose();

					if (this.bufor != null)
						this.bufor.Dispose();

					if (this.textBrush != null)
						this.textBrush.Dispose();

					if (this.textFormat != null)
						this.textFormat.Dispose();

					this.gr = null;
					this.bufor = null;
					this.textBrush = null;
					this.textFormat = null;

					this.leftPressed = null;
					this.leftNotPressed = null;
					this.rightPressed = null;
					this.rightNotPressed = null;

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
