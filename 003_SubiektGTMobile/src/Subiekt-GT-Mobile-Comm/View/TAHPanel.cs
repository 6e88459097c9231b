/*
 * Draws an RGB565 image over a copy of the background area under the panel, showing only the
 * pixels whose mask byte is non-zero. SetBackground gives the full background, SetPosition places
 * the panel inside it, and CopyBackground then copies the area under the panel into tmpbkg.
 * SetAlfa rebuilds the mask from rectangles and triangles around the centre point (c, c). Each
 * paint merges bitmap, mask and tmpbkg into bufor and draws it. SetAlfa does not repaint, so a
 * caller must invalidate the panel to see a new angle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SGTM.AppCode;

namespace SGTM
{
  public class TAHPanel : Panel
  {
    /// <summary>
    /// Frame built by copyMaskedBitmap on each paint and drawn whole by OnPaint.
    /// </summary>
    private Bitmap bufor;
    /// <summary>
    /// Background area under the panel, filled by CopyBackground; copyMaskedBitmap uses it wherever
    /// the image is hidden or transparent.
    /// </summary>
    private Bitmap tmpbkg;
    /// <summary>
    /// Supplied by the caller; Dispose drops the reference but does not dispose it.
    /// </summary>
    private Bitmap bkg;

    private ushort bitmapTransparentColor;
    /// <summary>
    /// Row-major RGB565 pixels with no row padding, width*height long, walked in step with mask.
    /// </summary>
    private ushort[] bitmap;

    /// <summary>
    /// Whole-degree tables, indexed by the 0..359 angle that SetAlfa works out.
    /// </summary>
    private static double[] sin;
    private static double[] cos;


    static TAHPanel()
    {
        sin = new double[360];
        cos = new double[360];

        for (int i = 0; i < 360; ++i)
        {
            sin[i] = Math.Sin(i * Math.PI / 180);
            cos[i] = Math.Cos(i * Math.PI / 180);
        }
    }


    /// <summary>
    /// Must run before SetPosition and CopyBackground, which read bkgWidth, bkgHeight and bkg.
    /// </summary>
    public void SetBackground(Bitmap backGround)
    {
      bkg = backGround;
      bkgWidth = bkg.Width;
      bkgHeight = bkg.Height;
    }


    /// <summary>
    /// c is half the width and serves as both column and row of the sweep centre; cw = c + 1 covers
    /// the centre pixel as well, e.g. width 41 gives c = 20, cw = 21.
    /// </summary>
    private int c,cw;
    private int width;
    private int height;
    private int bkgWidth;
    private int bkgHeight;
    private Rectangle buforRect;
    /// <summary>
    /// One byte per pixel in the same order as bitmap; non-zero shows the image pixel. A new array
    /// is all zero, so nothing shows until SetAlfa runs.
    /// </summary>
    private byte[] mask;

    /// <summary>
    /// Stored in PDA.Frequency units; the properties below divide by PDA.Frequency to read and
    /// multiply to set, truncating to long.
    /// </summary>
    public long startDelayTime;
    public long drawTime;

    private bool disposed;

    public TAHPanel(ushort[] bmp, int wdth, int hght, Color transparentColor)
		{
      bitmap = bmp;
			c = wdth >> 1;
      cw = c + 1;
			width = wdth;
			height = hght;
			bufor = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
			tmpbkg = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
			Graphics g = Graphics.FromImage(bufor);
			// bufor starts filled with the transparent colour until the first paint.
			g.Clear(transparentColor);
			g.Dispose();
      buforRect = new Rectangle(0,0,width,height);
      // Packs the colour into RGB565 so it can be compared directly with bitmap entries: top 5 red
      // bits to bits 11-15, top 6 green bits to 5-10, top 5 blue bits to 0-4. For example, (255,
      // 0, 255) gives 0xF800 | 0x001F = 0xF81F.
      bitmapTransparentColor = (ushort)(
        ((transparentColor.R & 0xF8) << 8) | ((transparentColor.G & 0xFC) << 3) | ((transparentColor.B & 0xF8) >> 3));

			this.Width = width;
			this.Height = height;
      mask = new byte[width * height];
		}

		public double StartDelayTime
		{
			get
      {
        return ((double)startDelayTime / (double)PDA.Frequency);
			}
			set
      {
				startDelayTime = (long)(value * PDA.Frequency);
			}
		}

		public double DrawTime
    {
      get
      {
        return ((double)drawTime / (double)PDA.Frequency);
      }
			set
      {
				drawTime = (long)(value * PDA.Frequency);
			}
		}

		/// <summary>
		/// Centres the panel on (x, y), then clamps it inside the background. For example, with
		/// bkgWidth 240, width 40 and x 230: x becomes 210 and is clamped to 200.
		/// </summary>
		public void SetPosition(int x, int y)
		{
			x -= width >> 1;
			y -= height >> 1;
			if (x < 0) x = 0;
			else if (x > bkgWidth - width) x = bkgWidth - width;
			if (y < 0) y = 0;
			else if (y > bkgHeight - height) y = bkgHeight - height;
			this.Left = x;
			this.Top = y;
		}

    /// <summary>
    /// Reads bkg at the current Location, so call it after SetPosition and whenever the panel
    /// moves.
    /// </summary>
    public unsafe void CopyBackground()
    {
      System.Drawing.Imaging.BitmapData bkgData;

			bkgData = bkg.LockBits(new Rectangle(0, 0, bkg.Width, bkg.Height), 
				System.Drawing.Imaging.ImageLockMode.ReadOnly,
				System.Drawing.Imaging.PixelFormat.Format32bppRgb);
      
			System.Drawing.Imaging.BitmapData tmpData;
      
			tmpData = tmpbkg.LockBits(buforRect, 
				System.Drawing.Imaging.ImageLockMode.WriteOnly,
        System.Drawing.Imaging.PixelFormat.Format32bppRgb);

      // Row start is worked out as Location.Y full background rows of bkg.Width pixels, plus
      // Location.X.
      uint* bkgPtr = (uint*)((uint*)bkgData.Scan0 + Location.X + Location.Y * bkg.Width);
      uint* tmpPtr = (uint*)tmpData.Scan0;

			int offset = bkg.Width - width;
      // Adds up to stride/4 - width. After copying one row of width pixels, this lands on the same
      // column in the next row. For example, stride 960 bytes and width 40 gives 240 - 240 + 200 =
      // 200.
      int bkgOffset = (bkgData.Stride >> 2) - bkg.Width + offset;
      int tmpOffset = (tmpData.Stride >> 2) - width;


      for (int j = 0; j < height; ++j)
      {
        for (int i = 0; i < width; ++i)
        {
          *tmpPtr = *bkgPtr;
          ++tmpPtr;
          ++bkgPtr;
        }

        bkgPtr += bkgOffset;
        tmpPtr += tmpOffset;
      }
      bkg.UnlockBits(bkgData);
      tmpbkg.UnlockBits(tmpData);
    }

    /// <summary>
    /// Per pixel, shows the converted image pixel only when it is not the transparent colour and
    /// its mask byte is non-zero; otherwise shows the saved background. Both locked bitmaps are
    /// width x height 32bpp, so they share one row padding offset. mask and bitmap have no padding
    /// and just advance.
    /// </summary>
    private unsafe void copyMaskedBitmap()
    {
      System.Drawing.Imaging.BitmapData bmp = bufor.LockBits(buforRect,
        System.Drawing.Imaging.ImageLockMode.WriteOnly,
        System.Drawing.Imaging.PixelFormat.Format32bppRgb);
      System.Drawing.Imaging.BitmapData tmp = tmpbkg.LockBits(buforRect,
        System.Drawing.Imaging.ImageLockMode.ReadOnly,
        System.Drawing.Imaging.PixelFormat.Format32bppRgb);

      int offset = (bmp.Stride >> 2) - width;

      fixed(byte * fixedMask = &mask[0])
      {
        fixed(ushort * fixedBmp = &bitmap[0])
        {
          byte * maskPtr = fixedMask;
          ushort * bmpPtr = fixedBmp;
          uint * outPtr = (uint *)bmp.Scan0;
          uint * tmpPtr = (uint *)tmp.Scan0;

          for (int j = 0; j < height; ++j)
          {
            for (int i = 0; i < width; ++i)
            {
              if (* bmpPtr != bitmapTransparentColor && *maskPtr != 0)
              {
                *outPtr = SubiektGTMobile.AppCode.BitmapProvider.From565(*bmpPtr);
              }
              else
              {
                *outPtr = *tmpPtr;
              }
              ++bmpPtr;
              ++outPtr;
              ++maskPtr;
              ++tmpPtr;
          }
            outPtr += offset;
            tmpPtr += offset;
          }
        }
      }

      bufor.UnlockBits(bmp);
      tmpbkg.UnlockBits(tmp);      
    }

    /// <summary>
    /// Fills the mask four bytes at a time, then any leftover bytes. For example, val 1 gives
    /// 0x01010101, and a 41x41 mask (1681 bytes) takes 420 words plus 1 tail byte.
    /// </summary>
    private unsafe void clearMask(byte val)
    {
      ushort val2 = (ushort)((val << 8) | val);
      uint val4 = (((uint)val2) << 16) | val2;
      int longIndex = mask.Length >> 2;
      int byteIndex = mask.Length & 3;

      fixed(byte * ptrMask = &mask[0])
      {

        uint * ptr1 = (uint *)ptrMask;
        for(int i = 0; i < longIndex;)
        {
          ptr1[i] = val4;
          ++i;
        }

        if (byteIndex > 0)
        {
          fixed(byte * ptr2 = &mask[mask.Length - byteIndex])
          {
            for(int i = 0; i < byteIndex; ++i)
            {
              ptr2[i] = val;
            }
          }
        }
      }

    }

    /// <summary>
    /// Fills a wdth x hght block whose top-left is (x, y); offs jumps from the block's right edge
    /// to its left edge on the next row. Callers keep the block inside the panel.
    /// </summary>
    private unsafe void drawMaskRectangle(int x, int y, int wdth, int hght, byte val)
    {
		int offs = width - wdth;
      fixed (byte * pmask = &mask[x + width * y])
      {
        for (int i = 0, index = 0; i < hght; ++i)
        {
          for (int j = 0; j < wdth; ++j, ++index)
          {
            pmask[index] = val;
          }
          index += offs;
        }
      }
    }

    /// <summary>
    /// The three swaps sort the vertices by y. Rows y1..y2-1 are filled between edges 1-2 and 1-3,
    /// and rows y2..y3 between edges 2-3 and 1-3, each span inclusive. An equal pair of y values
    /// gives an infinite or NaN slope, but the loop that would use it then runs zero times, or once
    /// before the slope is added.
    /// </summary>
    private unsafe void drawMaskTriangle(int x1, int y1, int x2, int y2, int x3, int y3, byte val)
    {
      int tmp;

      if (y1 > y2)
      {
        tmp = y1;
        y1 = y2;
        y2 = tmp;

        tmp = x1;
        x1 = x2;
        x2 = tmp;
      }

      if (y2 > y3)
      {
        tmp = y2;
        y2 = y3;
        y3 = tmp;

        tmp = x2;
        x2 = x3;
        x3 = tmp;
      }

      if (y1 > y2)
      {
        tmp = y1;
        y1 = y2;
        y2 = tmp;

        tmp = x1;
        x1 = x2;
        x2 = tmp;
      }


      float dx1 = (float)(x2 - x1) / (y2 - y1);
      float dx2 = (float)(x3 - x1) / (y3 - y1);
      float dx3 = (float)(x3 - x2) / (y3 - y2);

      float posLeft = x1;
      float posRight = x1;

      int i = y1, index = i * width;
      for (; i < y2; ++i, posLeft += dx1, posRight += dx2, index += width)
      {
        int left, right, length;

        if (posLeft > posRight)
        {
          left = (int)posRight;
          right = (int)posLeft;
        }
        else
        {
          left = (int)posLeft;
          right = (int)posRight;
        }
        length = right - left;

        fixed (byte * fixedMask = &mask[left + index])
        {
          for (int j = 0; j <= length; ++j)
          {
            fixedMask[j] = val;
          }
        }
      }

      posLeft = x2;
      for (; i <= y3; ++i, posLeft += dx3, posRight += dx2, index += width)
      {
        int left, right, length;

        if (posLeft > posRight)
        {
          left = (int)posRight;
          right = (int)posLeft;
        }
        else
        {
          left = (int)posLeft;
          right = (int)posRight;
        }
        length = right - left;

        fixed (byte * fixedMask = &mask[left + index])
        {
          for (int j = 0; j <= length; ++j)
          {
            fixedMask[j] = val;
          }
        }
      }
    }

    /// <summary>
    /// Argument is in degrees: 360 shows everything, and 0 gives 270 after the shift and hides
    /// everything. Checked at 45, 90, 180 and 270, the shown area grows clockwise from straight
    /// above the centre. For example, 45 becomes 315 and shows the triangle between the top centre,
    /// the top right corner and the centre. The mask is rebuilt from a clear each time, so earlier
    /// calls have no effect.
    /// </summary>
    public void SetAlfa(int alfa)
		{
      if (alfa == 360)
      {
        clearMask(1);
        return;
      }

			alfa -= 90;
			alfa %= 360;
      if (alfa < 0) 
        alfa += 360;

      if (alfa == 270)
      {
        clearMask(0);
        return;
      }

			// Inputs 181..359: more than half is shown, so start fully shown and hide the part the
			// sweep has not reached yet.
			if (alfa < 270 && alfa > 90)
			{
        clearMask(1);

        if (alfa <= 135)
				{
          drawMaskRectangle(0, 0, cw, cw, 0);
					// Column where the sweep edge meets the bottom row, found from cot(alfa) over
					// the height-1-c rows below the centre.
					int x = (int)(((height - 1 - c) * cos[alfa] / sin[alfa]) + c);
          if (alfa < 135)
					{
						drawMaskRectangle(0, c, x, cw, 0);
          }
          drawMaskTriangle(c, c, x, c, x, height - 1, 0);
				}
				else if (alfa > 135 && alfa <= 180)
				{
					drawMaskRectangle(0, 0, cw, cw, 0);
          if (alfa < 180)
					{
            drawMaskTriangle(0, c, c, c, 0, (int)(c - (c * sin[alfa] / cos[alfa])), 0);
          }
				}
				else if (alfa > 180 && alfa <= 225)
				{
					// Row where the sweep edge meets the left column, c - c*tan(alfa); at 225 it
					// reaches row 0, so the rectangle is skipped.
					int y = (int)(c - (c * sin[alfa] / cos[alfa]));
          if (alfa < 225)
					{
						drawMaskRectangle(0, 0, cw, y, 0);
          }
          drawMaskTriangle(0, y, c, y, c, c, 0);
				}
				else
				{
          drawMaskTriangle((int)(c - (c * cos[alfa] / sin[alfa])), 0, c, 0, c, c, 0);
        }
      }
			else
			{
        // Inputs 1..180: start hidden and mark the reached sectors as shown.
        clearMask(0);

				if (alfa > 270 && alfa <= 315)
				{
          drawMaskTriangle(c, 0, (int)(c - (c * cos[alfa] / sin[alfa])), 0, c, c, 1);
				}
				else if (alfa > 315 && alfa <= 359)
				{
					// Row where the sweep edge meets the right side; the rectangle shows the upper
					// right block above it, and the triangle fills the wedge down to the centre.
					int bok = (int)((sin[alfa] / cos[alfa]) * (width - c) + c);
          drawMaskRectangle(c, 0, cw, bok, 1);
          drawMaskTriangle(c, bok, width - 1, bok, c, c, 1);
				}
				else if (alfa >= 0 && alfa <= 45)
				{
					drawMaskRectangle(c, 0, cw, cw, 1);
          if (alfa > 0)
					{
            drawMaskTriangle(c, c, width - 1, c, width - 1, (int)((sin[alfa] / cos[alfa]) * (width - 1 - c) + c), 1);
          }
				}
				else if (alfa == 90)
				{
					// Input 180: exactly the right half from column c.
					drawMaskRectangle(c, 0, width - c, height, 1);
				}
				else
				{
					int x = (int)(((height - 1 - c) * cos[alfa] / sin[alfa]) + c);
          drawMaskRectangle(c, 0, cw, cw, 1);
					drawMaskRectangle(x, c, width - x, cw, 1);
          drawMaskTriangle(c, c, x, c, x, height - 1, 1);
        }
      }
    }

    /// <summary>
    /// Merges on every paint, so tmpbkg must already hold the background at the current position.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      Graphics gr = e.Graphics;
      copyMaskedBitmap();
      gr.DrawImage(bufor, 0, 0);
    }

		/// <summary>
		/// Left empty because bufor covers the whole client area on each paint.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

    /// <summary>
    /// Disposes only the two bitmaps made in the constructor; bkg and bitmap came from the caller
    /// and are just released.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (!disposed)
      {
        try
        {
          if (bufor != null)
            bufor.Dispose();
          if (tmpbkg != null)
            tmpbkg.Dispose();

          bufor = null;
          tmpbkg = null;
          bkg = null;
          mask = null;
          bitmap = null;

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
