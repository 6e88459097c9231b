/*
 * Cuts the application's UI images out of several PNG sprite sheets found under PDA.Path and keeps
 * them in static fields shared by the whole program. Initialize must run first. For each region it
 * scales the sheet size by PDA.ScaleFactor, draws the region stretched into a new 32-bit Bitmap
 * and stores that bitmap at a fixed slot of bitmaps. Tiles of grid.png are also read back through
 * LockBits and packed into RGB565 ushort buffers in bitmapArrays, each paired with a colour key in
 * bitmapArraysTransparentColors. To565 and From565 convert between the 32-bit pixel layout and
 * RGB565, and DisposeStatic releases everything once and marks the provider disposed.
 */
using System.Drawing;
using System.Drawing.Imaging;
using SGTM.AppCode;

namespace SubiektGTMobile.AppCode
{
    /// <summary>
    /// All state is static, and the slot numbers chosen in Initialize are what readers of these
    /// arrays depend on. Moving an image to another index changes what any reader of that index
    /// gets, so sheet offsets and indices must be edited together.
    /// </summary>
    public static class BitmapProvider
    {
        /// <summary>
        /// Eighty slots, each holding one scaled region as Format32bppRgb. Initialize assigns every
        /// index from 0 to 79, not in index order, and after DisposeStatic the field is null.
        /// </summary>
        public static Bitmap[] bitmaps;
        /// <summary>
        /// Eleven RGB565 buffers, row-major with no row padding, built from grid.png tiles. Widths
        /// are not stored: the width of an entry is the scaled tile side, e.g. 90 with a length of
        /// 8100 at ScaleFactor 2. Index 6 is the exception, because its sides are bumped to odd
        /// numbers, giving 91 and 8281.
        /// </summary>
        public static ushort[][] bitmapArrays;
        /// <summary>
        /// Colour key for the buffer with the same index in bitmapArrays, held as a 16-bit RGB565
        /// value like the buffer elements themselves. Initialize sets 2016 for every index except
        /// 6, which gets 0.
        /// </summary>
        public static ushort[] bitmapArraysTransparentColors;

        /// <summary>
        /// Set to true by DisposeStatic once it has released the images. Initialize never reads or
        /// clears it, so once it is true, later DisposeStatic calls do nothing.
        /// </summary>
        public static bool disposed;

        // The bitmaps are kept 32-bit (Mono's System.Drawing can't draw into or lock 16-bit ones);
        // the arrays and the pixel arithmetic stay in the device's RGB565.
        public static ushort To565(uint rgb)
        {
            // Keeps the top 5 red, 6 green and 5 blue bits of a 0xAARRGGBB value and drops alpha
            // and the low bits. Red bits 23–19 move down 8 to bits 15–11, green bits 15–10 move
            // down 5 to bits 10–5, and blue bits 7–3 move down 3 to bits 4–0; each mask discards
            // whatever else the shift brings along. Example: 0xFF808080 gives 0x8000 | 0x0400 |
            // 0x0010 = 0x8410.
            return (ushort)(((rgb >> 8) & 0xF800) | ((rgb >> 5) & 0x07E0) | ((rgb >> 3) & 0x001F));
        }

        /// <summary>
        /// Inverse of To565 only as far as RGB565 allows, because the low bits dropped there cannot
        /// be recovered. For example, 0xFF808080 goes to 0x8410 and comes back as 0xFF848284.
        /// </summary>
        public static uint From565(ushort c)
        {
            // Splits the 16-bit value into its 5-bit red, 6-bit green and 5-bit blue fields. c >>
            // 11 needs no mask because a ushort has only 5 bits above bit 10.
            uint r = (uint)(c >> 11), g = (uint)(c >> 5) & 0x3F, b = (uint)c & 0x1F;
            // Widens each field by shifting it to the top of a byte and copying its highest bits
            // into the freed low bits, so full scale maps to 255 rather than 248 or 252. Alpha is
            // forced to 0xFF. Example: 0x8410 has r=16, g=32, b=16, which become 128|4=0x84,
            // 128|2=0x82 and 0x84, giving 0xFF848284.
            return 0xFF000000 | (((r << 3) | (r >> 2)) << 16) | (((g << 2) | (g >> 4)) << 8) | ((b << 3) | (b >> 2));
        }

        /// <summary>
        /// Opens one sheet at a time, draws each of its regions into a bitmap of its own, and
        /// disposes the sheet before opening the next one. PDA.Path and PDA.ScaleFactor are read
        /// throughout, so they must hold their values before this runs. A missing or unreadable PNG
        /// makes the Bitmap constructor throw part way through, leaving only the slots built so
        /// far.
        /// </summary>
        public static unsafe void Initialize()
        {
            // Sized to the highest slot used plus one. Slots are filled sheet by sheet rather than
            // by index, so to find where a slot comes from, search for its index below.
            bitmaps = new Bitmap[80];
            // One buffer and one colour key for each grid.png tile converted further down; the two
            // arrays share the same index.
            bitmapArrays = new ushort[11][];
            bitmapArraysTransparentColors = new ushort[11];
            int iW, iH;
            int px, py;
            // btn.png is read as one long strip. Its regions start at y 0 and are mostly 40 pixels
            // high, so each one is found by its x offset.
            Bitmap bmp = new Bitmap(System.IO.Path.Combine(PDA.Path, "btn.png"));

            px = 120;
            py = 40;
            // The destination size is the sheet size times PDA.ScaleFactor, truncated by the int
            // cast. For example, ScaleFactor 1.5 turns 120×40 into 180×60, and 1.33 turns it into
            // 159×53. px and py only feed this calculation, while the source rectangles below
            // repeat the size as literals, so both must change together.
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Each slot gets a bitmap of its own. Within this class only DisposeStatic disposes
            // these bitmaps.
            bitmaps[0] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            // A Graphics is created for the single DrawImage and disposed right after, so no
            // drawing surface stays attached to the stored bitmap.
            Graphics g = Graphics.FromImage(bitmaps[0]);
            // The source rectangle is in sheet pixels (GraphicsUnit.Pixel) and the destination is
            // in scaled pixels, so DrawImage stretches the 120×40 region to fill the whole target.
            // Slots 0 to 3 are four consecutive 120-wide regions at x 0, 120, 240 and 360.
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(0, 0, 120, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[1] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[1]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(120, 0, 120, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[2] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[2]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(240, 0, 120, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[3] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[3]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(360, 0, 120, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 240;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slots 4 and 5 are the two 240-wide regions that follow at x 480 and 720, so the
            // strip stays contiguous up to x 960, where slots 6 and 7 continue.
            bitmaps[4] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[4]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(480, 0, 240, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[5] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[5]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(720, 0, 240, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 120;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[6] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[6]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(960, 0, 120, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[7] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[7]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(1080, 0, 120, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 240;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slots 8 and 9 end the contiguous run at x 1680. The next region of this strip in x
            // order is slot 12 at x 2160, built much later in this method.
            bitmaps[8] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[8]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(1200, 0, 240, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[9] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[9]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(1440, 0, 240, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 60;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slots 18 and 19 sit at x 2968 and 3028, directly after slots 16 and 17, which are
            // built further down. The order of the code does not follow the order in the sheet.
            bitmaps[18] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[18]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(2968, 0, 60, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[19] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[19]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(3028, 0, 60, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 65;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slots 37 and 38 start at x 4464, right after slot 36 (40 wide at x 4424), and end at
            // x 4594. Slot 48 then begins 2 pixels further on, at x 4596.
            bitmaps[37] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[37]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(4464, 0, 65, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[38] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[38]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(4529, 0, 65, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 40;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[48] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[48]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(4596, 0, 40, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[49] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[49]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(4636, 0, 40, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 200;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slots 50 and 51 end at x 5076, and the next region read, slot 52, starts at x 5236,
            // so the 160 columns in between are not read by this method.
            bitmaps[50] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[50]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(4676, 0, 200, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[51] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[51]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(4876, 0, 200, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 240;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[52] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[52]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(5236, 0, 240, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[53] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[53]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(5476, 0, 240, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 122;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slots 54–57 interleave. Slot 54 (122 wide at x 5716) and slot 56 (118 wide at x
            // 5838) together cover the 240 columns up to x 5956. Slots 55 and 57 repeat that
            // layout from x 5956 to 6196, so each odd slot is the region exactly 240 pixels to the
            // right of the even slot before it.
            bitmaps[54] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[54]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(5716, 0, 122, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[55] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[55]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(5956, 0, 122, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 118;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[56] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[56]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(5838, 0, 118, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[57] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[57]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(6078, 0, 118, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 60;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slots 58–61 follow the same 240-column pairing. Slot 58 (60 wide) and slot 60 (180
            // wide) span x 6196–6436, and slots 59 and 61 sit 240 pixels to the right of them,
            // ending at x 6676.
            bitmaps[58] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[58]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(6196, 0, 60, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[59] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[59]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(6436, 0, 60, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 180;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[60] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[60]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(6256, 0, 180, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[61] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[61]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(6496, 0, 180, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 40;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slots 62 to 71 return to plain adjacent pairs: 40, 120, 40, 60 and 80 wide, running
            // contiguously from x 6676 to 7356.
            bitmaps[62] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[62]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(6676, 0, 40, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[63] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[63]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(6716, 0, 40, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 120;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[64] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[64]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(6756, 0, 120, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[65] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[65]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(6876, 0, 120, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 40;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[66] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[66]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(6996, 0, 40, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[67] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[67]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(7036, 0, 40, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 60;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[68] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[68]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(7076, 0, 60, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[69] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[69]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(7136, 0, 60, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 80;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[70] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[70]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(7196, 0, 80, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[71] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[71]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(7276, 0, 80, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 50;
            py = 30;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slots 72 and 73 are shorter, 50×30, so iH is recomputed from py 30. At ScaleFactor
            // 1.5 they become 75×45.
            bitmaps[72] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[72]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(7356, 0, 50, 30), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[73] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[73]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(7406, 0, 50, 30), GraphicsUnit.Pixel);
            g.Dispose();

            px = 130;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slots 75 and 76 follow at x 7456 and 7586. Slot 74 between them is not on this
            // strip; it comes from msgbox.png.
            bitmaps[75] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[75]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(7456, 0, 130, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[76] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[76]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(7586, 0, 130, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 130;
            py = 2;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slots 77 and 78 are thin 130×2 regions at the same x 7716, the second one starting
            // two rows lower at y 2. With ScaleFactor below 0.5 the height truncates to 0 (e.g. 2
            // × 0.4 = 0.8 becomes 0), and the Bitmap constructor rejects that size.
            bitmaps[77] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[77]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(7716, 0, 130, 2), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[78] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[78]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(7716, 2, 130, 2), GraphicsUnit.Pixel);
            g.Dispose();

            px = 120;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slots 12 to 17 come from earlier in the same strip (x 2160 to 2968), even though
            // their code follows slot 78. Each pair is again contiguous, 120, 240 and 44 pixels
            // wide.
            bitmaps[12] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[12]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(2160, 0, 120, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[13] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[13]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(2280, 0, 120, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 240;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[14] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[14]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(2400, 0, 240, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[15] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[15]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(2640, 0, 240, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 44;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[16] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[16]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(2880, 0, 44, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[17] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[17]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(2924, 0, 44, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 156;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slot 33 is a single 156-wide region at x 4188. It is followed directly by the three
            // 40×40 regions of slots 34, 35 and 36, which share the one size calculation below.
            bitmaps[33] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[33]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(4188, 0, 156, 40), GraphicsUnit.Pixel);
            g.Dispose();

            px = 40;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[34] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[34]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(4344, 0, 40, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[35] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[35]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(4384, 0, 40, 40), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[36] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[36]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(4424, 0, 40, 40), GraphicsUnit.Pixel);
            g.Dispose();

            // The sheet is disposed only after its last region has been drawn. Every slot holds
            // its own drawn pixels by then, so nothing refers to btn.png afterwards.
            bmp.Dispose();

            // kbd.png regions are 47 pixels high. Slots 22 and 24 (24 and 80 wide) cover x 0–104,
            // and slots 23 and 25 repeat that layout at x 104–208, so each odd slot is the region
            // 104 pixels to the right of its even partner.
            bmp = new Bitmap(System.IO.Path.Combine(PDA.Path, "kbd.png"));

            px = 24;
            py = 47;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[22] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[22]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(0, 0, 24, 47), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[23] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[23]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(104, 0, 24, 47), GraphicsUnit.Pixel);
            g.Dispose();

            px = 80;
            py = 47;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[24] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[24]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(24, 0, 80, 47), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[25] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[25]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(128, 0, 80, 47), GraphicsUnit.Pixel);
            g.Dispose();

            px = 50;
            py = 47;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slots 10 and 11 are two 50-wide regions of the same sheet, at x 352 and 402.
            bitmaps[10] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[10]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(352, 0, 50, 47), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[11] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[11]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(402, 0, 50, 47), GraphicsUnit.Pixel);
            g.Dispose();

            bmp.Dispose();

            // btn2.png is addressed in two dimensions. It holds a 240×4 band at the top (slot 27),
            // a 78×4 band below it (slot 26), two 51-high regions to the right of that band (slots
            // 28 and 29), a 32×32 square (slot 79) and two 240×48 regions at y 55 and 105 (slots
            // 20 and 21).
            bmp = new Bitmap(System.IO.Path.Combine(PDA.Path, "btn2.png"));

            px = 240;
            py = 48;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[20] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[20]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(0, 55, 240, 48), GraphicsUnit.Pixel);
            g.Dispose();
            bitmaps[21] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[21]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(0, 105, 240, 48), GraphicsUnit.Pixel);
            g.Dispose();

            px = 78;
            py = 4;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slot 26 comes from rows 4 to 7, directly under the rows 0 to 3 that slot 27 reads.
            bitmaps[26] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[26]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(0, 4, 78, 4), GraphicsUnit.Pixel);
            g.Dispose();

            px = 240;
            py = 4;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[27] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[27]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(0, 0, 240, 4), GraphicsUnit.Pixel);
            g.Dispose();

            px = 82;
            py = 51;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slot 28 (82 wide from x 78) and slot 29 (80 wide from x 160) together fill the 162
            // columns to the right of slot 26, up to the sheet width of 240 used elsewhere.
            bitmaps[28] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[28]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(78, 4, 82, 51), GraphicsUnit.Pixel);
            g.Dispose();

            px = 80;
            py = 51;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[29] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[29]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(160, 4, 80, 51), GraphicsUnit.Pixel);
            g.Dispose();

            px = 32;
            py = 32;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slot 79 is the 32×32 square at x 0, y 13, which lies under slot 26's band and to the
            // left of slot 28. It overlaps no other region read from this sheet.
            bitmaps[79] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[79]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(0, 13, 32, 32), GraphicsUnit.Pixel);
            g.Dispose();

            bmp.Dispose();

            // home_btn.png holds two 240-wide halves side by side. The left half gives slots 30,
            // 31, 39, 40 and 41, and the right half gives slots 42, 43, 44, 45 and 46 from the
            // same positions shifted right by 240.
            bmp = new Bitmap(System.IO.Path.Combine(PDA.Path, "home_btn.png"));

            px = 240;
            py = 63;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Each half is laid out as one 240×63 row, then a 60-high row split 118 + 122, then a
            // 68-high row split the same way, for 191 rows in all.
            bitmaps[30] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[30]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(0, 0, 240, 63), GraphicsUnit.Pixel);
            g.Dispose();

            bitmaps[42] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[42]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(240, 0, 240, 63), GraphicsUnit.Pixel);
            g.Dispose();

            px = 118;
            py = 60;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // 118 and 122 add up to 240, so slot 39 starts exactly where slot 31 ends at x 118,
            // and the two cover the whole width of the half.
            bitmaps[31] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[31]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(0, 63, 118, 60), GraphicsUnit.Pixel);
            g.Dispose();

            bitmaps[43] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[43]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(240, 63, 118, 60), GraphicsUnit.Pixel);
            g.Dispose();

            px = 122;
            py = 60;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[39] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[39]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(118, 63, 122, 60), GraphicsUnit.Pixel);
            g.Dispose();

            bitmaps[44] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[44]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(358, 63, 122, 60), GraphicsUnit.Pixel);
            g.Dispose();

            px = 118;
            py = 68;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // Slots 40, 45, 41 and 46 repeat the 118 + 122 split on the 68-high row that starts at
            // y 123, right under the 60-high row (63 + 60 = 123).
            bitmaps[40] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[40]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(0, 123, 118, 68), GraphicsUnit.Pixel);
            g.Dispose();

            bitmaps[45] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[45]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(240, 123, 118, 68), GraphicsUnit.Pixel);
            g.Dispose();

            px = 122;
            py = 68;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[41] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[41]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(118, 123, 122, 68), GraphicsUnit.Pixel);
            g.Dispose();

            bitmaps[46] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[46]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(358, 123, 122, 68), GraphicsUnit.Pixel);
            g.Dispose();

            bmp.Dispose();

            // home_bkg.png gives a single 240×320 image in slot 47. At ScaleFactor 2 it becomes
            // 480×640, the largest bitmap built here.
            bmp = new Bitmap(System.IO.Path.Combine(PDA.Path, "home_bkg.png"));

            px = 240;
            py = 320;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[47] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[47]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(0, 0, 240, 320), GraphicsUnit.Pixel);
            g.Dispose();

            bmp.Dispose();

            bmp = new Bitmap(System.IO.Path.Combine(PDA.Path, "msgbox.png"));

            px = 219;
            py = 165;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            // msgbox.png gives a single 219×165 image, stored in slot 74 between the btn.png slots
            // 73 and 75.
            bitmaps[74] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[74]);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(0, 0, 219, 165), GraphicsUnit.Pixel);
            g.Dispose();

            bmp.Dispose();



            // grid.png is handled differently. Each tile is drawn into a temporary bitmap, copied
            // out pixel by pixel as RGB565, and the temporary is disposed, so only the ushort
            // buffers remain. Slot 32 is the one ordinary bitmap taken from this sheet.
            bmp = new Bitmap(System.IO.Path.Combine(PDA.Path, "grid.png"));
            px = 45;
            py = 45;
            Bitmap bmpTEMP;
            BitmapData bd;
            int off;
            // iW and iH are computed once here and shared by all tiles up to the odd-size step
            // further down. The source rectangle uses px and py, so source and destination stay in
            // step.
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);
            bmpTEMP = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bmpTEMP);
            // Tile 0 is the 45×45 square at x 0. Tiles 0 to 5 lie at x 0, 45, …, 225, and tiles 7
            // to 10 lie at x 555, 600, 645 and 690.
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(0, 0, px, py), GraphicsUnit.Pixel);
            g.Dispose();
            // The lock uses Format32bppRgb, the bitmap's own format, so each pixel is one uint. On
            // a little-endian machine blue is in the low byte of that uint, which is the layout
            // To565 takes apart.
            bd = bmpTEMP.LockBits(new Rectangle(0, 0, iW, iH),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            // One element per destination pixel with no row padding, so row y starts at element y
            // * iW.
            bitmapArrays[0] = new ushort[iW * iH];
            // Stride is in bytes and can be larger than iW * 4. Shifting it right by 2 counts
            // uints, and subtracting iW leaves the padding, in pixels, to skip after each row. For
            // example, a stride of 184 with iW 45 would give off = 46 − 45 = 1.
            off = (bd.Stride >> 2) - iW;
            // fixed pins the managed buffer so the raw pointer stays valid even if the garbage
            // collector runs. It takes the address of element 0, so the array must not be empty.
            fixed (ushort* dst2 = &bitmapArrays[0][0])
            {
                // Scan0 points at the first locked row and is only valid until the UnlockBits call
                // below.
                uint* src = (uint*)bd.Scan0;
                ushort* dst = dst2;
                for (int y = 0; y < iH; y++)
                {
                    // Exactly iW pixels are converted per row, with both pointers advancing
                    // together, so dst ends each row on the first element of the next buffer row.
                    for (int x = 0; x < iW; x++)
                    {
                        *dst++ = To565(*src++);
                    }
                    // Skips the stride padding so src lands on the first pixel of the next row.
                    // dst needs no skip because the buffer has no padding.
                    src += off;
                }
            }
            // Unlocking happens after the fixed block has ended, so Scan0 is never read after it
            // is released. The temporary bitmap is then disposed because only the buffer is kept.
            bmpTEMP.UnlockBits(bd);
            bmpTEMP.Dispose();
            // The key is a 16-bit RGB565 value in the same form as the buffer elements, not a
            // 32-bit colour.
            bitmapArraysTransparentColors[0] = 2016;

            // Tiles 1 to 5 and 7 to 10 repeat the same steps, changing only the source x and the
            // target index. The locals g, bd, off and bmpTEMP are reused, so each block must
            // unlock and dispose before the next one starts.
            bmpTEMP = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bmpTEMP);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(45, 0, px, py), GraphicsUnit.Pixel);
            g.Dispose();
            bd = bmpTEMP.LockBits(new Rectangle(0, 0, iW, iH),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            bitmapArrays[1] = new ushort[iW * iH];
            off = (bd.Stride >> 2) - iW;
            fixed (ushort* dst2 = &bitmapArrays[1][0])
            {
                uint* src = (uint*)bd.Scan0;
                ushort* dst = dst2;
                for (int y = 0; y < iH; y++)
                {
                    for (int x = 0; x < iW; x++)
                    {
                        *dst++ = To565(*src++);
                    }
                    src += off;
                }
            }
            bmpTEMP.UnlockBits(bd);
            bmpTEMP.Dispose();
            bitmapArraysTransparentColors[1] = 2016;

            bmpTEMP = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bmpTEMP);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(90, 0, px, py), GraphicsUnit.Pixel);
            g.Dispose();
            bd = bmpTEMP.LockBits(new Rectangle(0, 0, iW, iH),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            bitmapArrays[2] = new ushort[iW * iH];
            off = (bd.Stride >> 2) - iW;
            fixed (ushort* dst2 = &bitmapArrays[2][0])
            {
                uint* src = (uint*)bd.Scan0;
                ushort* dst = dst2;
                for (int y = 0; y < iH; y++)
                {
                    for (int x = 0; x < iW; x++)
                    {
                        *dst++ = To565(*src++);
                    }
                    src += off;
                }
            }
            bmpTEMP.UnlockBits(bd);
            bmpTEMP.Dispose();
            bitmapArraysTransparentColors[2] = 2016;

            bmpTEMP = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bmpTEMP);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(135, 0, px, py), GraphicsUnit.Pixel);
            g.Dispose();
            bd = bmpTEMP.LockBits(new Rectangle(0, 0, iW, iH),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            bitmapArrays[3] = new ushort[iW * iH];
            off = (bd.Stride >> 2) - iW;
            fixed (ushort* dst2 = &bitmapArrays[3][0])
            {
                uint* src = (uint*)bd.Scan0;
                ushort* dst = dst2;
                for (int y = 0; y < iH; y++)
                {
                    for (int x = 0; x < iW; x++)
                    {
                        *dst++ = To565(*src++);
                    }
                    src += off;
                }
            }
            bmpTEMP.UnlockBits(bd);
            bmpTEMP.Dispose();
            bitmapArraysTransparentColors[3] = 2016;

            bmpTEMP = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bmpTEMP);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(180, 0, px, py), GraphicsUnit.Pixel);
            g.Dispose();
            bd = bmpTEMP.LockBits(new Rectangle(0, 0, iW, iH),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            bitmapArrays[4] = new ushort[iW * iH];
            off = (bd.Stride >> 2) - iW;
            fixed (ushort* dst2 = &bitmapArrays[4][0])
            {
                uint* src = (uint*)bd.Scan0;
                ushort* dst = dst2;
                for (int y = 0; y < iH; y++)
                {
                    for (int x = 0; x < iW; x++)
                    {
                        *dst++ = To565(*src++);
                    }
                    src += off;
                }
            }
            bmpTEMP.UnlockBits(bd);
            bmpTEMP.Dispose();
            bitmapArraysTransparentColors[4] = 2016;

            bmpTEMP = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bmpTEMP);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(225, 0, px, py), GraphicsUnit.Pixel);
            g.Dispose();
            bd = bmpTEMP.LockBits(new Rectangle(0, 0, iW, iH),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            bitmapArrays[5] = new ushort[iW * iH];
            off = (bd.Stride >> 2) - iW;
            fixed (ushort* dst2 = &bitmapArrays[5][0])
            {
                uint* src = (uint*)bd.Scan0;
                ushort* dst = dst2;
                for (int y = 0; y < iH; y++)
                {
                    for (int x = 0; x < iW; x++)
                    {
                        *dst++ = To565(*src++);
                    }
                    src += off;
                }
            }
            bmpTEMP.UnlockBits(bd);
            bmpTEMP.Dispose();
            bitmapArraysTransparentColors[5] = 2016;

            bmpTEMP = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bmpTEMP);
            // Tile 7 starts at x 555 rather than 270. The 45 columns at x 270 become tile 6, built
            // last, and x 315–555 is the 240-wide region that becomes slot 32.
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(555, 0, px, py), GraphicsUnit.Pixel);
            g.Dispose();
            bd = bmpTEMP.LockBits(new Rectangle(0, 0, iW, iH),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            bitmapArrays[7] = new ushort[iW * iH];
            off = (bd.Stride >> 2) - iW;
            fixed (ushort* dst2 = &bitmapArrays[7][0])
            {
                uint* src = (uint*)bd.Scan0;
                ushort* dst = dst2;
                for (int y = 0; y < iH; y++)
                {
                    for (int x = 0; x < iW; x++)
                    {
                        *dst++ = To565(*src++);
                    }
                    src += off;
                }
            }
            bmpTEMP.UnlockBits(bd);
            bmpTEMP.Dispose();
            bitmapArraysTransparentColors[7] = 2016;

            bmpTEMP = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bmpTEMP);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(600, 0, px, py), GraphicsUnit.Pixel);
            g.Dispose();
            bd = bmpTEMP.LockBits(new Rectangle(0, 0, iW, iH),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            bitmapArrays[8] = new ushort[iW * iH];
            off = (bd.Stride >> 2) - iW;
            fixed (ushort* dst2 = &bitmapArrays[8][0])
            {
                uint* src = (uint*)bd.Scan0;
                ushort* dst = dst2;
                for (int y = 0; y < iH; y++)
                {
                    for (int x = 0; x < iW; x++)
                    {
                        *dst++ = To565(*src++);
                    }
                    src += off;
                }
            }
            bmpTEMP.UnlockBits(bd);
            bmpTEMP.Dispose();
            bitmapArraysTransparentColors[8] = 2016;

            bmpTEMP = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bmpTEMP);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(645, 0, px, py), GraphicsUnit.Pixel);
            g.Dispose();
            bd = bmpTEMP.LockBits(new Rectangle(0, 0, iW, iH),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            bitmapArrays[9] = new ushort[iW * iH];
            off = (bd.Stride >> 2) - iW;
            fixed (ushort* dst2 = &bitmapArrays[9][0])
            {
                uint* src = (uint*)bd.Scan0;
                ushort* dst = dst2;
                for (int y = 0; y < iH; y++)
                {
                    for (int x = 0; x < iW; x++)
                    {
                        *dst++ = To565(*src++);
                    }
                    src += off;
                }
            }
            bmpTEMP.UnlockBits(bd);
            bmpTEMP.Dispose();
            bitmapArraysTransparentColors[9] = 2016;

            bmpTEMP = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bmpTEMP);
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(690, 0, px, py), GraphicsUnit.Pixel);
            g.Dispose();
            bd = bmpTEMP.LockBits(new Rectangle(0, 0, iW, iH),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            bitmapArrays[10] = new ushort[iW * iH];
            off = (bd.Stride >> 2) - iW;
            fixed (ushort* dst2 = &bitmapArrays[10][0])
            {
                uint* src = (uint*)bd.Scan0;
                ushort* dst = dst2;
                for (int y = 0; y < iH; y++)
                {
                    for (int x = 0; x < iW; x++)
                    {
                        *dst++ = To565(*src++);
                    }
                    src += off;
                }
            }
            bmpTEMP.UnlockBits(bd);
            bmpTEMP.Dispose();
            bitmapArraysTransparentColors[10] = 2016;


            // Tile 6 is built after all the others because this step changes iW and iH, which the
            // other tiles share. Each even side is bumped by one: ScaleFactor 2 gives 90, which
            // becomes 91, while ScaleFactor 1 leaves 45 unchanged. An odd side gives the tile a
            // single middle row and column.
            if ((iW & 1) == 0)
                iW++;
            if ((iH & 1) == 0)
                iH++;

            bmpTEMP = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bmpTEMP);
            // The 45×45 source at x 270 is stretched into the adjusted size, so at ScaleFactor 2
            // it fills 91×91 rather than 90×90, and the buffer length becomes 8281.
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(270, 0, px, py), GraphicsUnit.Pixel);
            g.Dispose();
            bd = bmpTEMP.LockBits(new Rectangle(0, 0, iW, iH),
                System.Drawing.Imaging.ImageLockMode.ReadOnly,
                System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            bitmapArrays[6] = new ushort[iW * iH];
            // off is recomputed from this bitmap's own stride, because the changed width can
            // change the row length.
            off = (bd.Stride >> 2) - iW;
            fixed (ushort* dst2 = &bitmapArrays[6][0])
            {
                uint* src = (uint*)bd.Scan0;
                ushort* dst = dst2;
                for (int y = 0; y < iH; y++)
                {
                    for (int x = 0; x < iW; x++)
                    {
                        *dst++ = To565(*src++);
                    }
                    src += off;
                }
            }
            bmpTEMP.UnlockBits(bd);
            bmpTEMP.Dispose();
            // Tile 6 is the only tile whose key is 0 instead of 2016.
            bitmapArraysTransparentColors[6] = 0;


            // px, py, iW and iH are reset here, which also discards the odd-size change made for
            // tile 6.
            px = 240;
            py = 40;
            iW = (int)(px * PDA.ScaleFactor);
            iH = (int)(py * PDA.ScaleFactor);

            bitmaps[32] = new Bitmap(iW, iH, PixelFormat.Format32bppRgb);
            g = Graphics.FromImage(bitmaps[32]);
            // Slot 32 is the 240×40 region of grid.png at x 315, which ends exactly at x 555,
            // where tile 7 begins.
            g.DrawImage(bmp, new Rectangle(0, 0, iW, iH), new Rectangle(315, 0, 240, 40), GraphicsUnit.Pixel);
            g.Dispose();


            // grid.png is disposed last because slot 32 is drawn from it after the tiles.
            bmp.Dispose();
        }

        /// <summary>
        /// Disposes every non-null bitmap and clears its slot, then drops all three arrays and sets
        /// disposed. Each array is checked for null first, so the call also works when Initialize
        /// never ran.
        /// </summary>
        public static void DisposeStatic()
        {
            if (!disposed)
            {
                if (bitmaps != null)
                {
                    // Entries are checked one by one so that a partly filled array is handled,
                    // e.g. after Initialize stopped on a missing sheet.
                    for (int i = 0; i < bitmaps.Length; i++)
                    {
                        if (bitmaps[i] != null)
                        {
                            bitmaps[i].Dispose();
                            // Clearing the slot means any code still holding a reference to the
                            // bitmaps array finds null rather than a disposed Bitmap.
                            bitmaps[i] = null;
                        }
                    }
                }
                // Cleared even when it was already null, so bitmaps is null after this call in
                // every case.
                bitmaps = null;

                if (bitmapArrays != null)
                {
                    // The RGB565 buffers are plain managed arrays with nothing to dispose. Nulling
                    // each entry, and then the field, leaves them to the garbage collector.
                    // GetLength(0) equals Length for this single-dimension jagged array.
                    for (int i = 0; i < bitmapArrays.GetLength(0); i++)
                    {
                        if (bitmapArrays[i] != null)
                        {
                            // Any code still holding the outer array sees null here instead of the
                            // old pixel data.
                            bitmapArrays[i] = null;
                        }
                    }
                    bitmapArrays = null;
                }
                // The colour keys are dropped together with the buffers because they are indexed
                // in parallel with them.
                bitmapArraysTransparentColors = null;
                // Set only after all three fields have been cleared; once it is true,
                // DisposeStatic returns without touching the fields.
                disposed = true;
            }
        }
    }
}
