/*
 * Shows the rows of a DataTable as a paged list that the control draws itself. SetRows or
 * RefreshData wraps the table in a sorted DataView, and calculate splits that view into pages that
 * fit the control height. OnPaint redraws everything into a bitmap in three layers (cell frames,
 * row text laid out by Typ, alpha-blended arrow and function icons) and then copies that bitmap to
 * the screen. Taps, arrow keys and Enter change the selection index and the page, which the next
 * paint picks up, and the grid reports these changes through its events. Holding a tap runs a
 * TAHPanel animation; if the hold lasts to the end, the selection is reported as a double click.
 * Fonts, brushes, the StringFormat, the blend tables and the icon pixel arrays are static and
 * shared by every grid.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using SubiektGTMobile.AppCode;
using SGTM.AppCode;

namespace SGTM
{
    /// <summary>
    /// The selection is kept as an index into the sorted view (selectedRowNr) plus cached copies of
    /// that row. Every method that changes rows or the page updates these together and then
    /// repaints, or invalidates for a later paint.
    /// </summary>
    public class Grid : UserControl
    {
        /// <summary>
        /// borderPen draws the one-pixel frame on screen after the buffer is copied. gridPen draws
        /// the header, cell and row frames inside the buffer.
        /// </summary>
        private static Pen borderPen = new Pen(Color.Gray);
        private static Pen gridPen = new Pen(Color.LightGray);
        private static SolidBrush headerBrush = new SolidBrush(Color.LightGray);
        /// <summary>
        /// Created by the first DrawKratki call from the BackColor set just before it, then reused
        /// by every grid.
        /// </summary>
        private static SolidBrush gridBrush;
        private static SolidBrush stringBrush = new SolidBrush(Color.Black);
        private static SolidBrush grayBrush = new SolidBrush(Color.LightGray);
        private static SolidBrush redBrush = new SolidBrush(Color.Red);
        private static SolidBrush selectedBrush = new SolidBrush(Color.Gainsboro);

        #region fonty

        /// <summary>
        /// fHeader draws column names and keeps the size set in the static constructor. f is the
        /// main row font, fS the smaller second-line font and fB the bold form of f; SetWyglad
        /// replaces these three for all grids at once.
        /// </summary>
        private static Font fHeader;
        private static Font f;
        private static Font fS;
        private static Font fB;

        #endregion fonty

        private static bool nazwaNaGorze = true;

        /// <summary>
        /// Column definition used by AddColumn and by both drawing passes. Width is already
        /// multiplied by PDA.ScaleFactor when the column is created.
        /// </summary>
        private class GridColumn
        {
            private string name;
            private int width;
            private StringAlignment alignment;

            public StringAlignment Alignment
            {
                get { return alignment; }
                set { alignment = value; }
            }

            public int Width
            {
                get { return width; }
                set { width = value; }
            }

            public string Name
            {
                get { return name; }
                set { name = value; }
            }

            public GridColumn(string name, int width, StringAlignment alignment)
            {
                this.name = name;
                this.width = width;
                this.alignment = alignment;
            }
        }

        /// <summary>
        /// Shared by every draw call. Each cell sets Alignment, and often LineAlignment, just
        /// before it draws, so any call that doesn't set them uses whatever the previous cell left.
        /// </summary>
        private static StringFormat strf;

        /// <summary>
        /// Index of the icon shown in the top-right square (into functionTab) and in the square
        /// below it (into functionSettingsTab). The value -1 hides that icon and turns off its tap
        /// area.
        /// </summary>
        private int visible1Function = -1;
        private int visible2Function = -1;

        /// <summary>
        /// Last tap position, kept so that StartClick and RowSelected, which run later, can map it
        /// to a row. OnKeyDown also writes it to fake a tap on the selected row.
        /// </summary>
        private int X, Y;
        /// <summary>
        /// Cleared by OnMouseUp and OnKeyUp. The hold loop in StartClick polls this flag to learn
        /// that the tap has been released.
        /// </summary>
        private bool mouseDown = false;

        private bool disposed = false;
        /// <summary>
        /// Makes OnPaint compute emptyTextArea only once, from the size the control has at its
        /// first paint.
        /// </summary>
        private bool wasPainted = false;

        /// <summary>
        /// One-based number of the page shown. DrawStrings draws view rows from (page - 1) *
        /// maxRowsOnPage up to, but not including, page * maxRowsOnPage.
        /// </summary>
        private int page = 1;

        /// <summary>
        /// The selection is an index into the sorted view (-1 for none) plus the DataRow at that
        /// index and that row's ItemArray. Methods that move the selection set all three together.
        /// </summary>
        private object[] selectedRow;
        private DataRow selectedDataRow;
        private int selectedRowNr = -1;

        /// <summary>
        /// GridColumn entries added by AddColumn. columnsCount mirrors the entry count and bounds
        /// the loops of the Common layout.
        /// </summary>
        private System.Collections.ArrayList columns = new System.Collections.ArrayList();
        /// <summary>
        /// Sorted view over rowsTable. Every row index in this class (selectedRowNr, page ranges,
        /// tapped rows) counts positions in this view, not in the table.
        /// </summary>
        private DataView rows = new DataView();
        /// <summary>
        /// The table passed to SetRows or RefreshData itself, so edits and removals made here
        /// change the caller's table.
        /// </summary>
        private DataTable rowsTable = new DataTable();

        /// <summary>
        /// Static, so a single bitmap serves every grid. OnPaint replaces it on each paint with one
        /// the size of the control, and tahPanel copies its background from it.
        /// </summary>
        private static Bitmap bufor;
        /// <summary>
        /// Child panel that shows the hold animation; created on the first paint from the tahTab
        /// image.
        /// </summary>
        private TAHPanel tahPanel;
        /// <summary>
        /// Graphics over bufor for the paint in progress; released at the end of OnPaint.
        /// </summary>
        private Graphics buforGr;

        /// <summary>
        /// Image stretched over the selected row's slot by DrawKratki; the rectangle is the whole
        /// source image.
        /// </summary>
        private static Bitmap selectedItemBitmap;
        private static Rectangle selectedItemBitmapRect;

        #region bitmapy
        /// <summary>
        /// Shift and mask tables used by the 16-bit blend in drawSuwak. Entry alpha scales the icon
        /// pixel and entry 4 - alpha scales the background pixel, so each table needs five entries
        /// to cover alpha from 0 to 4.
        /// </summary>
        private static ushort[] shlm;
        private static ushort[] shrm;
        private static ushort[] andm;

        /// <summary>
        /// Icon pixels as 16-bit values, itemWidth * itemHeight of them, stored row by row. Pixels
        /// equal to the icon's transparent color are skipped when drawing.
        /// </summary>
        private static ushort[] leftArrowTab;
        private static ushort[] rightArrowTab;
        private static ushort[] tahTab;
        /// <summary>
        /// functionTab holds the seven icons selectable by visible1Function; functionSettingsTab
        /// holds the single icon selectable by visible2Function, so only 0 is a valid index there.
        /// </summary>
        private static ushort[][] functionTab;
        private static ushort[][] functionSettingsTab;
        #endregion bitmapy

        //rozmiary
        private Rectangle buforRect;

        /// <summary>
        /// Blend level shared by all grids, kept between 0 and 4; it indexes the blend tables for
        /// the icon, and 4 - alpha indexes them for the background.
        /// </summary>
        private static ushort alpha;

        #region transpTab

        /// <summary>
        /// Color keys for each icon, stored in the same order as the icon arrays they belong to.
        /// </summary>
        private static ushort[] functionTabTransparentColors;
        private static ushort[] functionSettingsTabTransparentColors;
        private static ushort leftArrowTabTransparentColor;
        private static ushort rightArrowTabTransparentColor;

        #endregion transpTab

        /// <summary>
        /// itemWidth and itemHeight size each icon and its tap square at 45 pixels times
        /// PDA.ScaleFactor. tahWidth and tahHeight size the hold animation, rounded up to odd
        /// values.
        /// </summary>
        private static int itemHeight, itemWidth, tahHeight, tahWidth;

        /// <summary>
        /// Set only by the six-argument SetRows. They keep an arrow drawn and tappable on the first
        /// or last page, so that the owner can be asked through NextOrPrevPartNeeded to load
        /// another part of the data.
        /// </summary>
        private bool hasNext = false;
        private bool hasPrev = false;

        /// <summary>
        /// When false, taps never start a selection and DrawKratki draws no highlight.
        /// </summary>
        private bool underlineSelected = true;
        /// <summary>
        /// Defaults in unscaled pixels; the setters multiply new values by PDA.ScaleFactor.
        /// </summary>
        private int headerHeight = 20;
        private int rowHeight = 15;
        /// <summary>
        /// Column shown at the right of the second line in the Podglad layout. It is reset to 3 on
        /// each load and cycled by ShowNextColumn and ShowPrevColumn.
        /// </summary>
        private int visibleColumn = 1;

        /// <summary>
        /// Raised by RowSelected after a tap, a finished hold or Enter.
        /// </summary>
        public event SelectDelegate Select;

        /// <summary>
        /// Raised on every mouse down, with the page and page count current once any arrow in the
        /// tap has taken effect.
        /// </summary>
        public event GridAreaClick ClickArea;

        /// <summary>
        /// Raised by Refresh and by the page and item moves that change the page, with the new page
        /// and page count.
        /// </summary>
        public event VisiblePageChanged visiblePageChanged;

        /// <summary>
        /// Raised with 0 for a tap on the first function icon and 1 for the second.
        /// </summary>
        public event FunctionDelegate FunctionEvent;

        /// <summary>
        /// Raised with true when the next arrow is tapped on the last page while hasNext is set,
        /// and with false for the previous arrow on the first page while hasPrev is set.
        /// </summary>
        public event NeedsNextOrPrevPart NextOrPrevPartNeeded;

        /// <summary>
        /// The setter stores the value without checking its range, recounting pages or repainting;
        /// callers keep it between 1 and PageCount.
        /// </summary>
        public int Page
        {
            get { return page; }
            set
            {
                page = value;
            }
        }

        /// <summary>
        /// Ustawia czcionki wyświetlane na liście widoku.
        /// </summary>
        /// <param name="font1Size">Wielkość czcionki dla Form 1 - tj. ciąg znaków od 3 pozycji w dół</param>
        /// <param name="font2Size">Wielkość czcionki dla Form 2 - tj. ciąg znaków leżący na 2 pozycji</param>
        public static void SetWyglad(int font1Size, int font2Size, bool nazwaNaGorze)
        {
            // The fonts are static, so the new sizes reach every grid at its next paint; fHeader
            // keeps its size. The old f, fS and fB are disposed first, so they must still exist,
            // which holds until DisposeStatic runs.
            Grid.nazwaNaGorze = nazwaNaGorze;

            f.Dispose();
            fS.Dispose();
            fB.Dispose();

            f = new Font(FontFamily.GenericSansSerif, font1Size, FontStyle.Regular);
            fS = new Font(FontFamily.GenericSansSerif, font2Size, FontStyle.Regular);
            fB = new Font(FontFamily.GenericSansSerif, font1Size, FontStyle.Bold);

        }

        /// <summary>
        /// Unlike Show1Icon, the setter doesn't invalidate, so the change appears only at the next
        /// paint.
        /// </summary>
        public int Visible1Fun
        {
            set { visible1Function = value; }
            get { return visible1Function; }
        }

        public int Visible2Fun
        {
            set { visible2Function = value; }
            get { return visible2Function; }
        }

        /// <summary>
        /// Clamping to 0 to 4 keeps both alpha and 4 - alpha valid indexes into the five-entry
        /// blend tables; setting 7 stores 4. The value is static, so it changes every grid.
        /// </summary>
        public ushort Alpha
        {
            get { return alpha; }
            set
            {
                if (value < 0)
                    alpha = 0;
                else
                    if (value > 4)
                    alpha = 4;
                else
                    alpha = value;
            }
        }

        /// <summary>
        /// Results of calculate. pageCount is 0 for an empty view, and maxRowsOnPage keeps its
        /// previous value in that case.
        /// </summary>
        int pageCount;
        int maxRowsOnPage;
        int columnsCount;

        public int PageCount
        {
            get { return pageCount; }
        }

        /// <summary>
        /// The setter repaints but doesn't check the index against the table's columns.
        /// </summary>
        public int VisibleColumn
        {
            get { return visibleColumn; }
            set
            {
                visibleColumn = value;
                this.Invalidate(new Rectangle(0, 0, Width - 1, Height - 1));
            }
        }

        /// <summary>
        /// Message drawn while emptyTextVisible is true, that is after a load with no rows. It is
        /// drawn inside emptyTextArea, which is fixed at the first paint.
        /// </summary>
        private string emptyText;
        private RectangleF emptyTextArea;
        private bool emptyTextVisible = true;

        public string EmptyText
        {
            get { return emptyText; }
            set { emptyText = value; }
        }

        private GridType typ = GridType.Common;

        /// <summary>
        /// Selects how DrawStrings lays out each row. In DrawKratki it also decides whether rows
        /// are split into column cells (Common) or framed as one strip.
        /// </summary>
        public GridType Typ
        {
            get { return typ; }
            set { typ = value; }
        }

        public bool UnderlineSelected
        {
            get { return underlineSelected; }
            set { underlineSelected = value; }
        }

        private bool combobox = false;

        /// <summary>
        /// When true, a tap selects the row at once as a single click, without the hold animation.
        /// </summary>
        public bool Combobox
        {
            get { return combobox; }
            set { combobox = value; }
        }

        /// <summary>
        /// The setter scales its input and recomputes pages, so reading the property and writing it
        /// back scales it again: with a factor of 2, setting 15 stores 30, and writing 30 back
        /// stores 60. The following Refresh repaints and raises visiblePageChanged.
        /// </summary>
        public int RowHeight
        {
            get { return rowHeight; }
            set
            {
                rowHeight = (int)(PDA.ScaleFactor * value);
                calculate();
                Refresh();

            }
        }

        /// <summary>
        /// The setter scales but doesn't call calculate. Set it before loading rows or setting
        /// RowHeight so that the page size takes it into account.
        /// </summary>
        public int HeaderHeight
        {
            get { return headerHeight; }
            set { headerHeight = (int)(PDA.ScaleFactor * value); }
        }

        /// <summary>
        /// Cached ItemArray of the selected row; null when nothing is loaded or after
        /// RemoveSelectedRow empties the view.
        /// </summary>
        public object[] SelectedRow
        {
            get { return selectedRow; }
        }

        public DataRow SelectedDataRow
        {
            get { return selectedDataRow; }
        }

        /// <summary>
        /// Vertical centre of the selected row's slot, measured from the top of the first slot
        /// below the header; -1 after an empty load. OnKeyDown adds headerHeight to turn it back
        /// into a tap position.
        /// </summary>
        private int yPos;

        public int YPos
        {
            get { return yPos; }
        }

        /// <summary>
        /// Runs before any instance exists. Fonts start at 7 points (10 bold for headers), and the
        /// flag makes the first grid constructed fetch the icons.
        /// </summary>
        static Grid()
        {
            #region fonty

            fHeader = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold);
            f = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Regular);
            fS = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Regular);
            fB = new Font(FontFamily.GenericSansSerif, 7, FontStyle.Bold);

            #endregion fonty

            nazwaNaGorze = true;

            strf = new StringFormat();
            shlm = new ushort[] { 0, 0, 0, 1, 0 };
            shrm = new ushort[] { 6, 2, 1, 2, 0 };
            andm = new ushort[] { 0, 0, 0, 65535, 0 };
            bitmapArraysNotCreated = true;
        }

        /// <summary>
        /// Pokazuje następne kolumny dokumentu w trybie Docs_kol
        /// </summary>
        public void ShowNextColumn()
        {
            // Cycles the Podglad value column from 3 up to the last table column and back: with 6
            // columns, 5 wraps to 3 and 3 becomes 4. Update paints immediately instead of waiting
            // for the message queue.
            visibleColumn = visibleColumn == rowsTable.Columns.Count - 1 ? 3 : visibleColumn + 1;
            this.Invalidate(new Rectangle(0, 0, Width - 1, Height - 1));
            this.Update();
        }

        /// <summary>
        /// Pokazuje poprzednie kolumny dokumentu w trybie Docs_kol
        /// </summary>
        public void ShowPrevColumn()
        {
            // Reverse of ShowNextColumn: 3 wraps to the last column index, and any other value
            // steps down by one.
            visibleColumn = visibleColumn == 3 ? rowsTable.Columns.Count - 1 : visibleColumn - 1;
            this.Invalidate(new Rectangle(0, 0, Width - 1, Height - 1));
            this.Update();
        }

        /// <summary>
        /// Odświeża zawartość widoku.
        /// </summary>
        private void Refresh()
        {
            // Raises visiblePageChanged first, so listeners see the page numbers before the
            // redraw, then invalidates and paints at once. This private method hides
            // Control.Refresh, so calls inside this class land here.
            FireVisiblePagechanged(page, pageCount);
            this.Invalidate(new Rectangle(0, 0, Width - 1, Height - 1));
            this.Update();
        }

        /// <summary>
        /// Tworzy potrzebne tablice bitmap zawierające wyświetlane na widoku ikony.
        /// </summary>
        private static void createBitmapArrays()
        {
            // Takes the icon arrays and their color keys from BitmapProvider at fixed indexes and
            // packs them into functionTab slots 0 to 6 and functionSettingsTab slot 0. That slot
            // order is what visible1Function and visible2Function select. Each array must hold
            // itemWidth * itemHeight values, because drawSuwak copies exactly that many.
            itemWidth = (int)(45 * PDA.ScaleFactor);
            itemHeight = (int)(45 * PDA.ScaleFactor);

            leftArrowTab = BitmapProvider.bitmapArrays[0];
            leftArrowTabTransparentColor = BitmapProvider.bitmapArraysTransparentColors[0];

            rightArrowTab = BitmapProvider.bitmapArrays[1];
            rightArrowTabTransparentColor = BitmapProvider.bitmapArraysTransparentColors[1];

            functionTab = new ushort[7][];
            functionTabTransparentColors = new ushort[7];

            functionTab[0] = BitmapProvider.bitmapArrays[3];
            functionTabTransparentColors[0] = BitmapProvider.bitmapArraysTransparentColors[3];

            functionTab[1] = BitmapProvider.bitmapArrays[4];
            functionTabTransparentColors[1] = BitmapProvider.bitmapArraysTransparentColors[4];

            functionTab[2] = BitmapProvider.bitmapArrays[5];
            functionTabTransparentColors[2] = BitmapProvider.bitmapArraysTransparentColors[5];

            functionTab[3] = BitmapProvider.bitmapArrays[10];
            functionTabTransparentColors[3] = BitmapProvider.bitmapArraysTransparentColors[10];

            functionTab[4] = BitmapProvider.bitmapArrays[7];
            functionTabTransparentColors[4] = BitmapProvider.bitmapArraysTransparentColors[7];

            functionTab[5] = BitmapProvider.bitmapArrays[8];
            functionTabTransparentColors[5] = BitmapProvider.bitmapArraysTransparentColors[8];

            functionTab[6] = BitmapProvider.bitmapArrays[9];
            functionTabTransparentColors[6] = BitmapProvider.bitmapArraysTransparentColors[9];

            functionSettingsTab = new ushort[1][];
            functionSettingsTabTransparentColors = new ushort[1];
            functionSettingsTab[0] = BitmapProvider.bitmapArrays[2];
            functionSettingsTabTransparentColors[0] = BitmapProvider.bitmapArraysTransparentColors[2];

            // Rounded up to an odd size: with a scale factor of 2, 90 becomes 91.
            tahWidth = (int)(45 * PDA.ScaleFactor);
            if ((tahWidth % 2) == 0)
                tahWidth++;
            tahHeight = (int)(45 * PDA.ScaleFactor);
            if ((tahHeight % 2) == 0)
                tahHeight++;
            tahTab = BitmapProvider.bitmapArrays[6];

            selectedItemBitmap = BitmapProvider.bitmaps[32];
            selectedItemBitmapRect = new Rectangle(0, 0, selectedItemBitmap.Width, selectedItemBitmap.Height);

            // The starting blend level is 2. Clearing the flag makes this run once, for the first
            // grid constructed.
            alpha = 2;
            bitmapArraysNotCreated = false;
        }

        private static bool bitmapArraysNotCreated;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public Grid()
        {
            // Every new grid resets the shared StringFormat to left-aligned, vertically centred
            // text. This also affects existing grids until their next cell sets it again.
            mouseDown = false;
            if (bitmapArraysNotCreated)
                createBitmapArrays();

            strf.Alignment = StringAlignment.Near;
            strf.LineAlignment = StringAlignment.Center;
        }

        /// <summary>
        /// Oblicza potrzebne w pomocniczych funkcjach rozmiary
        /// </summary>
        private void calculate()
        {
            // Derives page layout from the control height. With Height 200, headerHeight 20,
            // rowHeight 15 and 30 rows there are 180 / 15 = 12 slots; 30 / 12 gives 2 full pages
            // with 6 rows left over, so pageCount is 3. When all rows fit, maxRowsOnPage is the
            // row count rather than the slot count. Call again after the row count, RowHeight or
            // Height changes.
            int len = this.Height;

            if (rows.Count == 0)
            {
                pageCount = 0;
                return;
            }

            if (((len - headerHeight) / rowHeight) >= rows.Count)
            {
                pageCount = 1;
                maxRowsOnPage = rows.Count;
                return;
            }

            len = len - headerHeight;
            maxRowsOnPage = len / rowHeight;

            pageCount = rows.Count / maxRowsOnPage;
            if (rows.Count % maxRowsOnPage > 0)
                pageCount++;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Converts the tap to a one-based row. Y = 50 with a 20-pixel header and 15-pixel rows
            // gives 30 / 15 + 1 = 3; on page 2 with 12 slots this becomes 12 + 3 = 15, the 15th
            // row of the view.
            X = e.X;
            Y = e.Y;
            int row = (Y - headerHeight) / RowHeight + 1;
            row = (page - 1) * maxRowsOnPage + row;

            // The arrow check runs first and may change the page itself; ClickArea then reports
            // the page after that change.
            bool buttonClick = buttonClicked();

            FireGridAreaClicked(page, pageCount);

            // A selection starts only when the tap missed both the arrows and the function icons,
            // landed below the header and hit a slot that holds a row. Any other tap only raises
            // events.
            if (!buttonClick && underlineSelected && !functionButtonClicked() && Y >= headerHeight && row <= rows.Count)
                StartClick();
        }

        /// <summary>
        /// Symulacja mechaniki klikania na listę - przeciąganie wybrarnie pionowe, trzymanie wybranie poziome.
        /// </summary>
        private void StartClick()
        {
            // In combobox mode the tap is reported at once as a single click.
            if (combobox)
            {
                RowSelected(false);
                return;
            }

            if (tahPanel == null)
                return;

            // Repaints first so that bufor holds this grid's image before the panel copies its
            // background from it.
            this.Refresh(); // bufor jest wspólny dla wszystkich list: tło z tej listy
            tahPanel.SetPosition(X, Y);
            tahPanel.CopyBackground();
            tahPanel.SetAlfa(0);
            tahPanel.Visible = true;

            // The loop reads the performance counter and turns the time past startDelayTime into
            // an angle from 0 to 360 spread over drawTime counts; halfway through drawTime the
            // angle is 180. Application.DoEvents lets OnMouseUp or OnKeyUp clear mouseDown while
            // the loop runs.
            long Counter = 0;
            long firstCounter = 0;
            double alfa = 0;
            mouseDown = true;

            PDA.QueryPerformanceCounter(ref firstCounter);

            while (mouseDown && alfa <= 360)
            {
                PDA.QueryPerformanceCounter(ref Counter);
                Counter -= firstCounter;

                if (Counter >= tahPanel.startDelayTime)
                {
                    alfa = (double)(Counter - tahPanel.startDelayTime) / tahPanel.drawTime * 360;
                    // Going past 360 sets 361, which both ends the loop and marks the hold as
                    // complete. Releasing earlier reports a single click; holding to the end
                    // reports a double click.
                    if (alfa > 360)
                        alfa = 361;
                    else
                    {
                        tahPanel.SetAlfa((int)alfa);
                        tahPanel.CopyBackground();
                        tahPanel.Invalidate();
                    }
                }

                Application.DoEvents();
            }
            tahPanel.Visible = false;

            if (alfa == 361)
                RowSelected(true);
            else
                RowSelected(false);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            mouseDown = false;
        }

        /// <summary>
        /// Emituje zdarzenia charakterystyczne dla selekcji elementu
        /// </summary>
        private void RowSelected(bool doubleClick)
        {
            // Recomputes the row from X and Y the same way OnMouseDown does, and ignores positions
            // past the last row. The view index is row - 1. It caches that row, repaints
            // synchronously, sets yPos to the slot centre and raises Select with the index and the
            // tap point.
            int row = (Y - headerHeight) / RowHeight + 1;
            row = (page - 1) * maxRowsOnPage + row;
            if (row <= rows.Count)
            {
                selectedRowNr = row - 1;
                selectedDataRow = rows[selectedRowNr].Row;
                selectedRow = selectedDataRow.ItemArray;
                int realY = (Y - headerHeight) % rowHeight;
                this.Invalidate(new Rectangle(0, 0, Width - 1, Height - 1));
                this.Update();
                // With rowHeight 15, index 14 and 12 slots, the row is in slot 2, so yPos = 30 + 7
                // = 37.
                yPos = rowHeight * (selectedRowNr % maxRowsOnPage) + rowHeight / 2;


                SelectEventArgs e = new SelectEventArgs(selectedRow, selectedRowNr, X, Y, doubleClick);
                FireSelectEvent(e);
            }

        }

        /// <summary>
        /// Pokazuje następny podział listy 
        /// </summary>
        public void ShowNextPage()
        {
            // Moves the selection down by one page of rows, clamped to the last row: with 12 slots
            // and 30 rows, index 20 on page 2 becomes 29 on page 3 rather than 32. This only
            // invalidates, so the repaint comes later, but visiblePageChanged is raised at once.
            if (page + 1 <= pageCount)
            {

                page++;
                selectedRowNr += maxRowsOnPage;
                if (selectedRowNr > rows.Count - 1)
                    selectedRowNr = rows.Count - 1;
                selectedDataRow = rows[selectedRowNr].Row;
                selectedRow = selectedDataRow.ItemArray;

                this.Invalidate();
                yPos = rowHeight * (selectedRowNr % maxRowsOnPage) + rowHeight / 2;
                FireVisiblePagechanged(page, pageCount);

            }
        }

        /// <summary>
        /// Pokazuje poprzedni podział listy 
        /// </summary>
        public void ShowPrevPage()
        {
            // Mirror of ShowNextPage: the selection moves up by one page of rows and is clamped at
            // index 0.
            if (page - 1 > 0)
            {

                page--;
                selectedRowNr -= maxRowsOnPage;
                if (selectedRowNr < 0)
                    selectedRowNr = 0;
                selectedDataRow = rows[selectedRowNr].Row;
                selectedRow = selectedDataRow.ItemArray;

                this.Invalidate();
                yPos = rowHeight * (selectedRowNr % maxRowsOnPage) + rowHeight / 2;
                FireVisiblePagechanged(page, pageCount);
            }
        }

        /// <summary>
        /// Pokazuje poprzedni wiersz 
        /// </summary>
        public void ShowPrevItem()
        {
            // Steps back one row. If the new index falls in the last slot of a page, the selection
            // has crossed a page boundary, so the page drops by one: with 12 slots, 12 becomes 11,
            // 11 % 12 = 11, and page 2 becomes page 1.
            if (selectedRowNr > 0)
            {
                selectedRowNr--;

                selectedDataRow = rows[selectedRowNr].Row;
                selectedRow = selectedDataRow.ItemArray;

                if (selectedRowNr % maxRowsOnPage == (maxRowsOnPage - 1))
                {
                    page--;
                    this.Invalidate();
                    yPos = rowHeight * (selectedRowNr % maxRowsOnPage) + rowHeight / 2;
                    FireVisiblePagechanged(page, pageCount);
                }
                else
                {
                    this.Invalidate();
                    yPos = rowHeight * (selectedRowNr % maxRowsOnPage) + rowHeight / 2;
                }
            }
        }

        /// <summary>
        /// Pokazuje wiersz 
        /// </summary>
        public void ShowNextItem()
        {
            // Steps forward one row. If the new index is a multiple of maxRowsOnPage, it is the
            // first slot of the next page, so the page rises: 11 to 12 moves from page 1 to page
            // 2.
            if (selectedRowNr < rows.Count - 1)
            {
                selectedRowNr++;
                selectedDataRow = rows[selectedRowNr].Row;
                selectedRow = selectedDataRow.ItemArray;

                if (selectedRowNr % maxRowsOnPage == 0)
                {
                    page++;
                    this.Invalidate();
                    yPos = rowHeight * (selectedRowNr % maxRowsOnPage) + rowHeight / 2;
                    FireVisiblePagechanged(page, pageCount);
                }
                else
                {
                    this.Invalidate();
                    yPos = rowHeight * (selectedRowNr % maxRowsOnPage) + rowHeight / 2;
                }
            }
        }

        /// <summary>
        /// Zaznacza (wybiera) wiersz zawierający po wartości identyfikatora w zadanej kolumnie.
        /// </summary>
        /// <param name="item">Wartość identyfikatora</param>
        /// <param name="columnNo">Kolumna w której będzie poszukiwany identyfikator</param>
        public void ShowItem(object item, int columnNo)
        {
            // Searches the view for the first row whose column columnNo Equals item. The
            // comparison is the boxed value's Equals, so the types must match; an int item never
            // equals a long column value. The page follows the index (index 14 with 12 slots is
            // page 2). No event is raised, and nothing changes when no row matches.
            int row = -1;
            for (int i = 0; i < rows.Count; i++)
            {
                if (rows[i].Row[columnNo].Equals(item))
                {
                    row = i;
                    break;
                }
            }
            if (row != -1)
            {

                selectedRowNr = row;
                selectedDataRow = rows[row].Row;
                selectedRow = selectedDataRow.ItemArray;
                page = row / maxRowsOnPage + 1;
                this.Invalidate();
                yPos = rowHeight * (selectedRowNr % maxRowsOnPage) + rowHeight / 2;
            }
        }

        /// <summary>
        /// Sprawdza, czy wciśnięto jeden z przycisków umożliwiających nawigacje po stronicach.
        /// </summary>
        private bool buttonClicked()
        {
            // The bottom strip, itemHeight tall, holds two squares at the right edge: the
            // rightmost is next and the one to its left is previous. With a width of 240 and
            // itemWidth 45, X above 195 means next and X above 150 means previous. A tap in either
            // square is consumed even when there is nowhere to move.
            if (Y > this.Height - itemHeight)
            {
                if (X > this.Width - itemWidth)
                {
                    if (pageCount > 1 && page != pageCount)
                        ShowNextPage();
                    else
                        if (hasNext)
                        FireNeedsNextOrPrevPart(true);
                    return true;
                }
                else
                    if (X > this.Width - itemWidth * 2)
                {
                    if (pageCount > 1 && page != 1)
                        ShowPrevPage();
                    else
                        if (hasPrev)
                        FireNeedsNextOrPrevPart(false);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sprawdza, czy wciśnięto jedną z ikon funkcyjnych.
        /// </summary>
        private bool functionButtonClicked()
        {
            // The rightmost strip, itemWidth wide, holds the first function icon in its top square
            // and the second in the square below it. A tap there raises FunctionEvent with 0 or 1
            // when the matching icon is set.
            if (X > this.Width - itemWidth)
            {
                if (visible1Function != -1 || visible2Function != -1)
                {
                    if (Y < itemHeight && visible1Function != -1 && visible1Function != -1)
                    {
                        FireFunctionEvent(0);
                        return true;
                    }
                    else
                        if (Y < 2 * itemHeight && visible2Function != -1 && visible2Function != -1)
                    {
                        FireFunctionEvent(1);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Pokazuje ikonę w buforze klawiszy. Nie wyświetla.
        /// </summary>
        /// <param name="nr">Numer ikony</param>
        public void Show1Icon(int nr)
        {
            // Only records the icon and invalidates; drawSuwak draws it at the next paint.
            visible1Function = nr;
            this.Invalidate();
        }

        /// <summary>
        /// Pokazuje ikonę w buforze klawiszy. Nie wyświetla.
        /// </summary>
        /// <param name="nr">Numer ikony</param>
        public void Show2Icon(int nr)
        {
            // Index into functionSettingsTab, which holds a single icon, so only 0 or -1 can be
            // drawn.
            visible2Function = nr;
            this.Invalidate();
        }

        /// <summary>
        /// Obsługuje wybranie elementu z listy.
        /// </summary>
        private void FireSelectEvent(SelectEventArgs e)
        {
            // Each Fire helper checks for subscribers first, so raising an event with no handlers
            // does nothing.
            if (Select != null)
                Select(this, e);
        }

        private void FireFunctionEvent(int functionNr)
        {
            if (FunctionEvent != null)
                FunctionEvent(this, functionNr);
        }

        private void FireGridAreaClicked(int page, int pageCount)
        {
            if (ClickArea != null)
                ClickArea(this, page, pageCount);
        }

        private void FireVisiblePagechanged(int page, int pageCount)
        {
            if (visiblePageChanged != null)
                visiblePageChanged(this, page, pageCount);
        }

        private void FireNeedsNextOrPrevPart(bool next)
        {
            if (NextOrPrevPartNeeded != null)
                NextOrPrevPartNeeded(this, next);
        }

        /// <summary>
        /// hasPrev and hasNext let the owner page through data it loads in parts. odTylu starts at
        /// the last row and last page instead of the first.
        /// </summary>
        public void SetRows(DataTable table, int sortBy, bool ascending, bool hasPrev, bool hasNext, bool odTylu)
        {
            this.hasNext = hasNext;
            this.hasPrev = hasPrev;
            setRows(table, sortBy, odTylu, ascending);
        }

        /// <summary>
        /// Loads a complete table, so the arrows for other parts are turned off.
        /// </summary>
        public void SetRows(DataTable table, int sortBy, bool ascending)
        {
            hasPrev = false;
            hasNext = false;
            setRows(table, sortBy, false, ascending);
        }

        /// <summary>
        /// Same as the three-argument form with an ascending sort.
        /// </summary>
        public void SetRows(DataTable table, int sortBy)
        {
            hasPrev = false;
            hasNext = false;
            setRows(table, sortBy, false, true);
        }

        /// <summary>
        /// Borderuje dane.
        /// </summary>
        /// <param name="table">Źródło danych</param>
        /// <param name="sortBy">Numer kolumny, po której sortować. -1 wyłącza sortowanie</param>
        /// <param name="asc">Czy rosnąco czy malejąco</param>
        private void setRows(DataTable table, int sortBy, bool odTylu, bool asc)
        {
            // Null or empty input resets to an empty view with no selection, page 1 and emptyText
            // shown. Otherwise the view sorts by the named column, with " DESC" appended for a
            // descending sort, and the first or last view row is selected. The index is chosen
            // before sorting but read afterwards, so it is a position in the sorted view.
            // calculate must run before page can be set to pageCount.
            if (table == null || table.Rows.Count == 0)
            {
                rowsTable = new DataTable();
                selectedRowNr = -1;
                selectedRow = null; selectedDataRow = null;
                rows = new DataView(rowsTable);
                yPos = -1;
                page = 1;
                pageCount = 0;
                calculate();
                emptyTextVisible = true;
                Refresh();
                return;
            }
            yPos = RowHeight / 2;
            rowsTable = table;
            if (odTylu)
                selectedRowNr = table.Rows.Count - 1;
            else
                selectedRowNr = 0;

            rows = new DataView(rowsTable);
            if (sortBy != -1)
            {
                string col = table.Columns[sortBy].ColumnName;
                if (!asc)
                    col += " DESC";
                rows.Sort = col;
            }
            selectedDataRow = rows[selectedRowNr].Row;
            selectedRow = selectedDataRow.ItemArray;
            visibleColumn = 3;
            calculate();
            if (odTylu)
                page = pageCount;
            else
                page = 1;
            emptyTextVisible = false;
            Refresh();
        }

        /// <summary>
        /// Reloads data while keeping the selection index and page if that index still fits the new
        /// table; otherwise both return to the start. This sort is always ascending, visibleColumn
        /// is reset to 3, and the page isn't recomputed from the kept index.
        /// </summary>
        public void RefreshData(DataTable table, int sortBy)
        {
            if (table == null || table.Rows.Count == 0)
            {
                rowsTable = new DataTable();
                selectedRowNr = -1;
                selectedRow = null; selectedDataRow = null;
                rows = new DataView(rowsTable);
                yPos = -1;
                page = 1;
                pageCount = 0;
                calculate();
                emptyTextVisible = true;
                Refresh();
                return;
            }
            yPos = RowHeight / 2;
            rowsTable = table;
            if (table.Rows.Count - 1 < selectedRowNr || selectedRowNr == -1)
            {
                page = 1;
                selectedRowNr = 0;
            }

            rows = new DataView(rowsTable);
            if (sortBy != -1)
                rows.Sort = table.Columns[sortBy].ColumnName;
            selectedDataRow = rows[selectedRowNr].Row;
            selectedRow = selectedDataRow.ItemArray;
            visibleColumn = 3;
            calculate();
            emptyTextVisible = false;
            Refresh();
        }

        /// <summary>
        /// Writes value into the cached ItemArray, builds a new row from it and puts it into the
        /// table where the old DataRow was. selectedDataRow and selectedRow are then reread from
        /// the view at the unchanged index selectedRowNr.
        /// </summary>
        public void EditSelectedRow(object value, int column)
        {
            if (selectedRowNr != -1)
            {
                DataRow row = rows.Table.NewRow();
                selectedRow[column] = value;
                row.ItemArray = selectedRow;
                int n = 0;
                for (int i = 0; i < rows.Count; i++)
                {
                    if (rows.Table.Rows[i] == selectedDataRow)
                    {
                        n = i;
                        break;
                    }
                }

                rows.Table.Rows.RemoveAt(n);
                rows.Table.Rows.InsertAt(row, n);

                selectedDataRow = rows[selectedRowNr].Row;
                selectedRow = selectedDataRow.ItemArray;
                calculate();
                Refresh();
            }
        }

        /// <summary>
        /// Applies each key-to-value pair in colVal to column, matching keys against keyColumn, and
        /// repaints once at the end instead of once per row. Keys must be boxed ints, because the
        /// loop variable casts each one.
        /// </summary>
        public void EditRows(System.Collections.Hashtable colVal, int column, int keyColumn)
        {
            foreach (int key in colVal.Keys)
            {
                EditRow(colVal[key], column, key, keyColumn, false);
            }

            calculate();
            Refresh();
        }

        public void EditRow(object value, int column, int key, int keyColumn)
        {
            EditRow(value, column, key, keyColumn, true);
        }

        /// <summary>
        /// Finds the first table row whose keyColumn value, cast to int, equals key; unknown keys
        /// are ignored. The row is changed in place, then a new row with its values replaces it at
        /// the same table position. The selection is reread at index selectedRowNr, and the repaint
        /// is skipped when EditRows batches the calls.
        /// </summary>
        private void EditRow(object value, int column, int key, int keyColumn, bool invalidate)
        {
            DataRow row = null;
            int nr = 0;
            for (int i = 0; i < rows.Count; i++)
            {
                if ((int)rows.Table.Rows[i][keyColumn] == key)
                {
                    row = rows.Table.Rows[i];
                    nr = i;
                    break;
                }
            }
            if (row == null)
                return;
            DataRow t = rows.Table.NewRow();

            row[column] = value;
            t.ItemArray = row.ItemArray;

            rows.Table.Rows.RemoveAt(nr);
            rows.Table.Rows.InsertAt(t, nr);

            selectedDataRow = rows[selectedRowNr].Row;
            selectedRow = selectedDataRow.ItemArray;
            if (invalidate)
            {
                calculate();
                Refresh();
            }
        }

        /// <summary>
        /// A table without columns gets one column per value, named "0", "1" and so on by position
        /// and typed from the values given. The new row is then found in the sorted view and
        /// selected, and the page is set to show it: view index 13 with 12 slots is page 2.
        /// </summary>
        public void AddRow(object[] itemArray)
        {

            if (rows.Table.Columns.Count == 0)
                for (int i = 0; i < itemArray.Length; i++)
                {
                    rows.Table.Columns.Add(i.ToString(), itemArray[i].GetType());
                }
            DataRow r = rows.Table.NewRow();
            r.ItemArray = itemArray;
            rows.Table.Rows.Add(r);

            int selectedRowNr = 0;
            for (int i = 0; i < rows.Count; i++)
            {
                if (rows[i].Row == r)
                {
                    selectedRowNr = i;
                    break;
                }
            }

            this.selectedRowNr = selectedRowNr;
            selectedDataRow = rows[this.selectedRowNr].Row;
            selectedRow = selectedDataRow.ItemArray;
            calculate();
            if (maxRowsOnPage != 0)
                page = this.selectedRowNr / maxRowsOnPage + 1;
            Refresh();
        }

        /// <summary>
        /// Removes the selected row, then selects the row before it. If index 0 was removed, the
        /// row that moved up into index 0 is selected; an empty view leaves no selection. The page
        /// follows the new index.
        /// </summary>
        public void RemoveSelectedRow()
        {
            if (selectedRowNr != -1)
            {
                rows.Table.Rows.Remove(rows[selectedRowNr].Row);
            }

            if (selectedRowNr > 0)
                selectedRowNr--;
            else
                if (rows.Count == 0)
                selectedRowNr = -1;

            if (selectedRowNr != -1)
            {
                selectedDataRow = rows[selectedRowNr].Row;
                selectedRow = selectedDataRow.ItemArray;
            }
            else
            {
                selectedRow = null;
                selectedDataRow = null;
            }

            calculate();
            if (selectedRowNr != -1 && maxRowsOnPage != 0)
                page = selectedRowNr / maxRowsOnPage + 1;
            Refresh();
        }

        /// <summary>
        /// Clears only the index and leaves the cached row. DrawKratki then highlights no slot,
        /// because -1 % n is -1 and slot numbers start at 0.
        /// </summary>
        public void ClearSelection()
        {
            selectedRowNr = -1;
        }

        /// <summary>
        /// Width is scaled by PDA.ScaleFactor. Columns are drawn left to right in the order they
        /// were added.
        /// </summary>
        public void AddColumn(string columnName, int width, StringAlignment alignment)
        {
            columns.Add(new GridColumn(columnName, (int)(PDA.ScaleFactor * width), alignment));
            columnsCount++;
        }

        public void removeColumns()
        {
            // Removes only the column definitions; loaded rows stay as they are.
            columns.Clear(); columnsCount = 0;
        }

        /// <summary>
        /// Rysuje kratki tabeli. Nie wypełnia ich zawartością
        /// </summary>
        private void DrawKratki()
        {
            //rysuj listę
            this.BackColor = Color.White;
            // Fills the buffer, then draws a header cell for each column with its name inset by 4
            // scaled pixels, then a frame for each row slot of the page, up to maxRowsOnPage and
            // no more than rows.Count. Slot numbers start at 0 on every page, so the highlight
            // goes on slot selectedRowNr % maxRowsOnPage: index 14 with 12 slots lights slot 2.
            if (gridBrush == null)
                gridBrush = new SolidBrush(this.BackColor);
            buforGr.FillRectangle(gridBrush, 0, 0, this.Width, this.Height);
            int width = this.Width;
            int height = this.Height;
            int x = 0;
            int y = 0;
            foreach (GridColumn col in columns)
            {
                Rectangle r = new Rectangle(x, y, col.Width, headerHeight);
                buforGr.FillRectangle(headerBrush, r);
                buforGr.DrawRectangle(gridPen, r);
                Rectangle r1 = new Rectangle(x + (int)(4 * PDA.ScaleFactor), y, col.Width - (int)(8 * PDA.ScaleFactor), headerHeight);
                buforGr.DrawString(col.Name, fHeader, stringBrush, r1, strf);

                x += col.Width;
            }
            x = 0;
            y += headerHeight;

            for (int row = 0 * maxRowsOnPage, rowEnd = 1 * maxRowsOnPage; (row < rowEnd) && (row < rows.Count); row++)
            {
                Rectangle rrow = new Rectangle(0, y, Width, rowHeight);
                if (underlineSelected)
                {
                    if ((selectedRowNr % maxRowsOnPage) == row)
                    {
                        buforGr.DrawImage(selectedItemBitmap, rrow, selectedItemBitmapRect, GraphicsUnit.Pixel);
                    }
                }
                // Common rows are split into column cells; every other type gets one frame across
                // the full width.
                switch (typ)
                {
                    case GridType.Common:
                        x = 0;
                        for (int colNr = 0; colNr < columnsCount; colNr++)
                        {
                            GridColumn col = (GridColumn)columns[colNr];
                            Rectangle r = new Rectangle(x, y, col.Width, rowHeight);
                            buforGr.DrawRectangle(gridPen, r);
                            x += col.Width;
                        }
                        break;
                    default:
                        buforGr.DrawRectangle(gridPen, rrow);
                        break;
                }
                y += rowHeight;
            }
            buforGr.DrawRectangle(gridPen, 0, 0, this.Width, this.Height - 1);
        }

        /// <summary>
        /// Formats a value for the Wydruki layout: a date as day-month-year with hours and minutes,
        /// a decimal with two places in the Globals.ci culture, and anything else through its own
        /// ToString.
        /// </summary>
        private string ToString(object obj)
        {
            if (obj is DateTime)
                return ((DateTime)obj).ToString("d-MM-yyyy H:mm");
            if (obj is decimal)
                return string.Format(Globals.ci, "{0,0:N2}", obj);
            return obj.ToString();

        }

        /// <summary>
        /// Rysuje zawartość tabeli. Zawartość jest rysowana względem aktualnej strony wyświetlania
        /// </summary>
        private void DrawStrings()
        {
            // Draws only the current page's rows, one slot each, starting just below the header.
            // Every layout except Common splits the slot into an upper and a lower half with 8
            // scaled pixels of margin at each side, and some split the lower half further into two
            // or three columns. Each layout reads fixed ItemArray positions and casts some of them
            // to DateTime, decimal, int or bool, so the table loaded for a given Typ must hold
            // those types in those positions.
            int width = this.Width;
            int height =this.Height;

            Font f_tmp;
            int x = 0;
            int y = headerHeight;
            for (int i = ((page - 1) * maxRowsOnPage); (i < page * maxRowsOnPage) && (i < rows.Count); i++)
            {
                object[] itemArray = rows[i].Row.ItemArray;
                // stringBrush is shared, so its color is set back to black for every row.
                stringBrush.Color = Color.Black;
                x = 0;
                f_tmp = f;
                switch (typ)
                {
                    case GridType.Common:
                        // One string per defined column, taken from the same position in the row
                        // and aligned as that column specifies.
                        for (int colNr = 0; colNr < columnsCount; colNr++)
                        {
                            GridColumn col = (GridColumn)columns[colNr];
                            strf.Alignment = col.Alignment;
                            Rectangle r = new Rectangle(x + (int)(PDA.ScaleFactor * 4), y, col.Width - (int)(PDA.ScaleFactor * 8), rowHeight);
                            buforGr.DrawString(itemArray[colNr].ToString(), f_tmp, stringBrush, r, strf);
                            x += col.Width;
                        }
                        break;
                    // Column 1 is on the upper line in the main font; column 0 (left) and column 2
                    // (right) are on the lower line in the small font.
                    case GridType.Skladniki:
                        strf.Alignment = StringAlignment.Near;
                        strf.LineAlignment = StringAlignment.Center;
                        Rectangle rskl1;
                        Rectangle rskl2;
                        rskl1 = new Rectangle((int)(PDA.ScaleFactor * 8), y + (int)(PDA.ScaleFactor * 2), Width - (int)(PDA.ScaleFactor * 16), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        rskl2 = new Rectangle((int)(PDA.ScaleFactor * 8), y + rowHeight / 2 + (int)(PDA.ScaleFactor * 2), Width - (int)(PDA.ScaleFactor * 16), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        buforGr.DrawString(itemArray[1].ToString(), f_tmp, stringBrush, rskl1, strf);
                        buforGr.DrawString(itemArray[0].ToString(), fS, stringBrush, rskl2, strf);
                        strf.Alignment = StringAlignment.Far;
                        buforGr.DrawString(itemArray[2].ToString(), fS, stringBrush, rskl2, strf);
                        break;
                    // Column 0 is on the upper line, aligned left; column 1 is on the lower line,
                    // aligned right.
                    case GridType.Telefony:
                        strf.Alignment = StringAlignment.Near;
                        strf.LineAlignment = StringAlignment.Center;
                        Rectangle rtelat = new Rectangle((int)(PDA.ScaleFactor * 8), y + (int)(PDA.ScaleFactor * 2), Width - (int)(PDA.ScaleFactor * 16), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        Rectangle rteln = new Rectangle((int)(PDA.ScaleFactor * 8), y + rowHeight / 2 + (int)(PDA.ScaleFactor * 2), Width - (int)(PDA.ScaleFactor * 16), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        buforGr.DrawString(itemArray[0].ToString(), f, stringBrush, rtelat, strf);
                        strf.Alignment = StringAlignment.Far;
                        buforGr.DrawString(itemArray[1].ToString(), f, stringBrush, rteln, strf);
                        break;
                    // The upper line is bold when column 3 holds true; DBNull counts as false.
                    // Settings.Grid_naGorzeNazwa decides which of columns 0 and 1 goes on top.
                    case GridType.KontrahenciMain:
                        {
                            object aktywny = itemArray[3];
                            if ((aktywny != DBNull.Value) && ((bool)aktywny))
                                f_tmp = fB;
                            else
                                f_tmp = f;

                            strf.Alignment = StringAlignment.Near;
                            strf.LineAlignment = StringAlignment.Center;
                            RectangleF rkontrah1 = new Rectangle((int)(PDA.ScaleFactor * 8), y + (int)(PDA.ScaleFactor * 2), Width - (int)(PDA.ScaleFactor * 16), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                            RectangleF rkontrah2 = new Rectangle((int)(PDA.ScaleFactor * 8), y + rowHeight / 2 + (int)(PDA.ScaleFactor * 2), Width - (int)(PDA.ScaleFactor * 16), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                            buforGr.DrawString(itemArray[Settings.Grid_naGorzeNazwa?1:0].ToString(), f_tmp, stringBrush, rkontrah1, strf);
                            buforGr.DrawString(itemArray[Settings.Grid_naGorzeNazwa ? 0 : 1].ToString(), fS, stringBrush, rkontrah2, strf);
                        }
                        break;
                    // Columns 0 and 1 are placed as in KontrahenciMain. The lower right shows
                    // column 2 followed by column 3 in parentheses, both decimals with three
                    // places.
                    case GridType.TowarMain:
                        strf.Alignment = StringAlignment.Near;
                        strf.LineAlignment = StringAlignment.Center;
                        Rectangle rtowarmain1 = new Rectangle((int)(PDA.ScaleFactor * 8), y + (int)(PDA.ScaleFactor * 2), Width - (int)(PDA.ScaleFactor * 16), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        Rectangle rtowarmain2 = new Rectangle((int)(PDA.ScaleFactor * 8), y + rowHeight / 2 + (int)(PDA.ScaleFactor * 2), Width / 2 - (int)(PDA.ScaleFactor * 8), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        Rectangle rtowarmain3 = new Rectangle((int)(PDA.ScaleFactor * 4) + Width / 2, y + rowHeight / 2 + (int)(PDA.ScaleFactor * 2), Width / 2 - (int)(PDA.ScaleFactor * 8), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        buforGr.DrawString(itemArray[Settings.Grid_naGorzeNazwa ? 1 : 0].ToString(), f_tmp, stringBrush, rtowarmain1, strf);
                        buforGr.DrawString(itemArray[Settings.Grid_naGorzeNazwa ? 0 : 1].ToString(), fS, stringBrush, rtowarmain2, strf);
                        strf.Alignment = StringAlignment.Far;
                        string ilosc = string.Format(Globals.ci, "{0,0:N3}", (decimal)itemArray[2]);
                        string iloscMag = string.Format(Globals.ci, "{0,0:N3}", (decimal)itemArray[3]);

                        buforGr.DrawString(ilosc + " (" + iloscMag + ")", fS, stringBrush, rtowarmain3, strf);
                        break;
                    // The upper line is column 1 with the date from column 2, black when column 8
                    // equals 1 and light gray otherwise. The lower left is column 3 with line
                    // breaks turned into spaces. The lower right is column 4, drawn red when
                    // column 5 is above zero.
                    case GridType.DokumentyList:
                        strf.Alignment = StringAlignment.Near;
                        strf.LineAlignment = StringAlignment.Center;
                        Rectangle rdokmain1 = new Rectangle((int)(PDA.ScaleFactor * 8), y + (int)(PDA.ScaleFactor * 2), Width - (int)(PDA.ScaleFactor * 16), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        Rectangle rdokmain2 = new Rectangle((int)(PDA.ScaleFactor * 8), y + rowHeight / 2 + (int)(PDA.ScaleFactor * 2), Width / 2 - (int)(PDA.ScaleFactor * 8), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        Rectangle rdokmain3 = new Rectangle((int)(PDA.ScaleFactor * 4) + Width / 2, y + rowHeight / 2 + (int)(PDA.ScaleFactor * 2), Width / 2 - (int)(PDA.ScaleFactor * 8), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));

                        string s = itemArray[1].ToString() + " (" + ((DateTime)itemArray[2]).ToString("d-MM-yyyy") + ")";

                        if ((int)itemArray[8] == 1)
                            buforGr.DrawString(s, f, stringBrush, rdokmain1, strf);
                        else
                            buforGr.DrawString(s, f, grayBrush, rdokmain1, strf);
                        buforGr.DrawString(itemArray[3].ToString().Replace("\r\n", " "), fS, stringBrush, rdokmain2, strf);
                        strf.Alignment = StringAlignment.Far;
                        decimal wartbru = (decimal)itemArray[4];
                        decimal wartnetto = (decimal)itemArray[5];
                        if (wartnetto > 0)
                            buforGr.DrawString(string.Format(Globals.ci, "{0,0:N2}", wartbru), fS, redBrush, rdokmain3, strf);
                        else
                            buforGr.DrawString(string.Format(Globals.ci, "{0,0:N2}", wartbru), fS, stringBrush, rdokmain3, strf);
                        break;
                    // Column 1 goes through the local ToString, so dates and decimals get fixed
                    // formats.
                    case GridType.Wydruki:
                        strf.Alignment = StringAlignment.Near;
                        strf.LineAlignment = StringAlignment.Center;
                        Rectangle rwydmain1 = new Rectangle((int)(PDA.ScaleFactor * 8), y + (int)(PDA.ScaleFactor * 2), Width - (int)(PDA.ScaleFactor * 16), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        Rectangle rwydmain2 = new Rectangle((int)(PDA.ScaleFactor * 8), y + rowHeight / 2 + (int)(PDA.ScaleFactor * 2), Width / 2 - (int)(PDA.ScaleFactor * 8), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        Rectangle rwydmain3 = new Rectangle((int)(PDA.ScaleFactor * 4) + Width / 2, y + rowHeight / 2 + (int)(PDA.ScaleFactor * 2), Width / 2 - (int)(PDA.ScaleFactor * 8), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        buforGr.DrawString(itemArray[0].ToString(), f, stringBrush, rwydmain1, strf);
                        buforGr.DrawString(ToString(itemArray[1]), fS, stringBrush, rwydmain2, strf);
                        strf.Alignment = StringAlignment.Far;
                        buforGr.DrawString(itemArray[2].ToString(), fS, stringBrush, rwydmain3, strf);

                        break;
                    // The lower left is column 3 with line breaks turned into spaces. The upper
                    // line is column 1 with the date from column 2, and the lower right is column
                    // 4 with two decimal places.
                    case GridType.BuforKP:
                        strf.Alignment = StringAlignment.Near;
                        strf.LineAlignment = StringAlignment.Center;
                        Rectangle rbufmain1 = new Rectangle((int)(PDA.ScaleFactor * 8), y + (int)(PDA.ScaleFactor * 2), Width - (int)(PDA.ScaleFactor * 16), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        Rectangle rbufmain2 = new Rectangle((int)(PDA.ScaleFactor * 8), y + rowHeight / 2 + (int)(PDA.ScaleFactor * 2), Width / 2 - (int)(PDA.ScaleFactor * 8), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        Rectangle rbufmain3 = new Rectangle((int)(PDA.ScaleFactor * 4) + Width / 2, y + rowHeight / 2 + (int)(PDA.ScaleFactor * 2), Width / 2 - (int)(PDA.ScaleFactor * 8), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));

                        string tytul = itemArray[3].ToString().Replace("\r\n", " ");


                        buforGr.DrawString(tytul, fS, stringBrush, rbufmain2, strf);

                        if (itemArray[1].ToString().Length > 0)
                            itemArray[1].ToString();

                        buforGr.DrawString(itemArray[1].ToString() + " (" + ((DateTime)itemArray[2]).ToString("d-MM-yyyy") + ")", f_tmp, stringBrush, rbufmain1, strf);
                        strf.Alignment = StringAlignment.Far;
                        decimal wart = (decimal)itemArray[4];
                        buforGr.DrawString(string.Format(Globals.ci, "{0,0:N2}", wart), f, stringBrush, rbufmain3, strf);
                        break;
                    // The lower line is split into thirds: due date (column 6), remaining amount
                    // (column 5) and column 4. The due date turns red when it is before today and
                    // something remains; the remaining amount is red whenever it is above zero.
                    case GridType.Naleznosci:
                        strf.Alignment = StringAlignment.Near;
                        strf.LineAlignment = StringAlignment.Center;
                        Rectangle rtekstall1 = new Rectangle((int)(PDA.ScaleFactor * 8), y + (int)(PDA.ScaleFactor * 2), Width - (int)(PDA.ScaleFactor * 16), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        Rectangle rzaplatall2 = new Rectangle(0, y + rowHeight / 2 + (int)(PDA.ScaleFactor * 2), Width / 3 - (int)(PDA.ScaleFactor * 8), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        Rectangle rzaplatallb2 = new Rectangle(Width / 3, y + rowHeight / 2 + (int)(PDA.ScaleFactor * 2), Width / 3 - (int)(PDA.ScaleFactor * 8), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        Rectangle rzaplatallb3 = new Rectangle(Width * 2 / 3, y + rowHeight / 2 + (int)(PDA.ScaleFactor * 2), Width / 3 - (int)(PDA.ScaleFactor * 8), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));

                        s = itemArray[1].ToString() + " (" + ((DateTime)itemArray[2]).ToString("d-MM-yyyy") + ")";

                        if ((int)itemArray[8] == 1)
                            buforGr.DrawString(s, f, stringBrush, rtekstall1, strf);
                        else
                            buforGr.DrawString(s, f, grayBrush, rtekstall1, strf);

                        strf.Alignment = StringAlignment.Far;
                        decimal pozostala = (decimal)itemArray[5];
                        DateTime termin = (DateTime)itemArray[6];

                        if ((termin.CompareTo(DateTime.Today) == -1) && (pozostala > 0))
                            buforGr.DrawString(((DateTime)itemArray[6]).ToString("d-MM-yyyy"), fS, redBrush, rzaplatall2, strf);
                        else
                            buforGr.DrawString(((DateTime)itemArray[6]).ToString("d-MM-yyyy"), fS, stringBrush, rzaplatall2, strf);
                        buforGr.DrawString(string.Format(Globals.ci, "{0,0:N2}", pozostala), fS, pozostala>0 ? redBrush : stringBrush, rzaplatallb2, strf);

                        buforGr.DrawString(string.Format(Globals.ci, "{0,0:N2}", (decimal)itemArray[4]), fS, stringBrush, rzaplatallb3, strf);
                        break;
                    // The lower right shows column visibleColumn, so ShowNextColumn and
                    // ShowPrevColumn change which value appears there.
                    case GridType.Podglad:
                        strf.Alignment = StringAlignment.Near;
                        strf.LineAlignment = StringAlignment.Center;
                        Rectangle rlicz1 = new Rectangle((int)(PDA.ScaleFactor * 8), y + (int)(PDA.ScaleFactor * 2), Width - (int)(PDA.ScaleFactor * 16), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        Rectangle rliczkol2 = new Rectangle((int)(PDA.ScaleFactor * 8), y + rowHeight / 2 + (int)(PDA.ScaleFactor * 2), Width / 2 - (int)(PDA.ScaleFactor * 8), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        Rectangle rliczkol3 = new Rectangle((int)(PDA.ScaleFactor * 4) + Width / 2, y + rowHeight / 2 + (int)(PDA.ScaleFactor * 2), Width / 2 - (int)(PDA.ScaleFactor * 8), rowHeight / 2 - (int)(PDA.ScaleFactor * 4));
                        buforGr.DrawString(itemArray[1].ToString(), f, stringBrush, rlicz1, strf);
                        buforGr.DrawString(itemArray[2].ToString(), fS, stringBrush, rliczkol2, strf);
                        strf.Alignment = StringAlignment.Far;
                        buforGr.DrawString(itemArray[visibleColumn].ToString(), fS, stringBrush, rliczkol3, strf);
                        break;
                }
                y += rowHeight;
            }

            // The message uses whatever alignment the last drawn cell left in the shared
            // StringFormat.
            if (emptyTextVisible)
                buforGr.DrawString(emptyText, fS, stringBrush, emptyTextArea, strf);
        }

        /// <summary>
        /// Rysuje na buforze pomocnicze ikony graficzne.
        /// </summary>
        private unsafe void drawSuwak()
        {
            // Locks the whole buffer as 32-bit pixels and blends up to four icons into it: the
            // previous and next arrows at the bottom right and the two function icons at the top
            // right. Each icon is copied row by row; after itemWidth pixels the pointer moves on
            // by Stride / 4 - itemWidth to the same column of the next line. Icon pixels equal to
            // the icon's transparent color leave the buffer unchanged.
            BitmapData bufordata = bufor.LockBits(buforRect, ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppRgb);

            // Arrows appear only when there is more than one page or an earlier part. The previous
            // arrow also needs a page before this one or hasPrev; the next arrow needs a later
            // page or hasNext.
            if (pageCount > 1 || hasPrev)
            {
                if (page != 1 || hasPrev)
                {
                    int pr = bufordata.Stride / 4 - itemWidth;
                    fixed (ushort* leftArrow = leftArrowTab)
                    {
                        ushort* strzalL = leftArrow;
                        uint* dr = (uint*)((uint*)bufordata.Scan0 + bufor.Width - (itemWidth + itemWidth) + (bufor.Width) * (bufor.Height - itemHeight - 1));
                        for (int i = 0; i < itemHeight; i++)
                        {
                            for (int j = 0; j < itemWidth; j++)
                            {
                                if (*(strzalL) != leftArrowTabTransparentColor)
                                {
                                    // Both pixels are reduced to 16 bits and split by two masks
                                    // into the outer fields and the middle field, so that a shift
                                    // in one group can't carry into the other. The background is
                                    // scaled through the tables at 4 - alpha and the icon at
                                    // alpha, and the two results are added and converted back to
                                    // 32 bits.
                                    ushort dr1 = (ushort)(BitmapProvider.To565(*dr) & 0b1111100000011111);
                                    ushort dr2 = (ushort)(BitmapProvider.To565(*dr) & 0b0000011111100000);
                                    ushort stra1 = (ushort)(*strzalL & 0b1111100000011111);
                                    ushort stra2 = (ushort)(*strzalL & 0b0000011111100000);

                                    ushort d565 = (ushort)((((dr1 + ((dr1 & andm[4 - alpha]) << shlm[4 - alpha])) >> shrm[4 - alpha]) & 0b1111100000011111) + (((dr2 + ((dr2 & andm[4 - alpha]) << shlm[4 - alpha])) >> shrm[4 - alpha]) & 0b0000011111100000));
                                    *dr = BitmapProvider.From565((ushort)(d565 + (ushort)((((stra1 + ((stra1 & andm[alpha]) << shlm[alpha])) >> shrm[alpha]) & 0b1111100000011111) + (((stra2 + ((stra2 & andm[alpha]) << shlm[alpha])) >> shrm[alpha]) & 0b0000011111100000))));
                                }

                                dr++;
                                strzalL++;
                            }
                            dr += pr;
                        }
                    }
                }

                if (page < pageCount || hasNext)
                {
                    int pr = bufordata.Stride / 4 - itemWidth;

                    fixed (ushort* rightArrow = rightArrowTab)
                    {
                        ushort* strzalP = rightArrow;
                        // The next arrow occupies the last itemWidth columns, on the same lines as
                        // the previous arrow.
                        uint* dr = (uint*)((uint*)bufordata.Scan0 + (bufor.Width - (itemWidth)) + (bufor.Width) * (bufor.Height - itemHeight - 1));
                        for (int i = 0; i < itemHeight; i++)
                        {
                            for (int j = 0; j < itemWidth; j++)
                            {
                                if (*(strzalP) != rightArrowTabTransparentColor)
                                {
                                    ushort dr1 = (ushort)(BitmapProvider.To565(*dr) & 0b1111100000011111);
                                    ushort dr2 = (ushort)(BitmapProvider.To565(*dr) & 0b0000011111100000);
                                    ushort stra1 = (ushort)(*strzalP & 0b1111100000011111);
                                    ushort stra2 = (ushort)(*strzalP & 0b0000011111100000);

                                    ushort d565 = (ushort)((((dr1 + ((dr1 & andm[4 - alpha]) << shlm[4 - alpha])) >> shrm[4 - alpha]) & 0b1111100000011111) + (((dr2 + ((dr2 & andm[4 - alpha]) << shlm[4 - alpha])) >> shrm[4 - alpha]) & 0b0000011111100000));
                                    *dr = BitmapProvider.From565((ushort)(d565 + (ushort)((((stra1 + ((stra1 & andm[alpha]) << shlm[alpha])) >> shrm[alpha]) & 0b1111100000011111) + (((stra2 + ((stra2 & andm[alpha]) << shlm[alpha])) >> shrm[alpha]) & 0b0000011111100000))));
                                }

                                dr++;
                                strzalP++;
                            }
                            dr += pr;
                        }
                    }

                }
            }

            int pri;

            if (visible1Function != -1)
            {
                pri = bufordata.Stride / 4 - itemWidth;

                fixed (ushort* func1 = &functionTab[visible1Function][0])
                {
                    ushort func1TC = functionTabTransparentColors[visible1Function];
                    ushort* strzalU = func1;
                    uint* dr = (uint*)((uint*)bufordata.Scan0 + (bufor.Width - itemWidth));
                    for (int i = 0; i < itemHeight; i++)
                    {
                        for (int j = 0; j < itemWidth; j++)
                        {
                            if (*(strzalU) != func1TC)
                            {
                                ushort dr1 = (ushort)(BitmapProvider.To565(*dr) & 0b1111100000011111);
                                ushort dr2 = (ushort)(BitmapProvider.To565(*dr) & 0b0000011111100000);
                                ushort stra1 = (ushort)(*strzalU & 0b1111100000011111);
                                ushort stra2 = (ushort)(*strzalU & 0b0000011111100000);

                                ushort d565 = (ushort)((((dr1 + ((dr1 & andm[4 - alpha]) << shlm[4 - alpha])) >> shrm[4 - alpha]) & 0b1111100000011111) + (((dr2 + ((dr2 & andm[4 - alpha]) << shlm[4 - alpha])) >> shrm[4 - alpha]) & 0b0000011111100000));
                                *dr = BitmapProvider.From565((ushort)(d565 + (ushort)((((stra1 + ((stra1 & andm[alpha]) << shlm[alpha])) >> shrm[alpha]) & 0b1111100000011111) + (((stra2 + ((stra2 & andm[alpha]) << shlm[alpha])) >> shrm[alpha]) & 0b0000011111100000))));
                            }

                            dr++;
                            strzalU++;
                        }
                        dr += pri;
                    }
                }

            }

            if (visible2Function != -1)
            {
                pri = bufordata.Stride / 4 - itemWidth;

                fixed (ushort* func2 = &functionSettingsTab[visible2Function][0])
                {
                    ushort func2TC = functionSettingsTabTransparentColors[visible2Function];
                    ushort* strzalU = func2;
                    // The second function icon starts itemHeight lines down, in the square below
                    // the first one.
                    uint* dr = (uint*)((uint*)bufordata.Scan0 + (bufor.Width - itemWidth) + (bufor.Width) * (itemHeight));
                    for (int i = 0; i < itemHeight; i++)
                    {
                        for (int j = 0; j < itemWidth; j++)
                        {
                            if (*(strzalU) != func2TC)
                            {
                                ushort dr1 = (ushort)(BitmapProvider.To565(*dr) & 0b1111100000011111);
                                ushort dr2 = (ushort)(BitmapProvider.To565(*dr) & 0b0000011111100000);
                                ushort stra1 = (ushort)(*strzalU & 0b1111100000011111);
                                ushort stra2 = (ushort)(*strzalU & 0b0000011111100000);

                                ushort d565 = (ushort)((((dr1 + ((dr1 & andm[4 - alpha]) << shlm[4 - alpha])) >> shrm[4 - alpha]) & 0b1111100000011111) + (((dr2 + ((dr2 & andm[4 - alpha]) << shlm[4 - alpha])) >> shrm[4 - alpha]) & 0b0000011111100000));
                                *dr = BitmapProvider.From565((ushort)(d565 + (ushort)((((stra1 + ((stra1 & andm[alpha]) << shlm[alpha])) >> shrm[alpha]) & 0b1111100000011111) + (((stra2 + ((stra2 & andm[alpha]) << shlm[alpha])) >> shrm[alpha]) & 0b0000011111100000))));
                            }

                            dr++;
                            strzalU++;
                        }
                        dr += pri;
                    }
                }

            }

            // Unlocking writes the blended pixels back into the bitmap before OnPaint copies it to
            // the screen.
            bufor.UnlockBits(bufordata);
        }

        /// <summary>
        /// Disposes the previous buffer and creates one the size of the control, so a resize takes
        /// effect at the next paint. The layers are drawn in order (frames and highlight, then
        /// text, then icons) because each one paints over the last. tahPanel receives the new
        /// bitmap before drawing, so it always refers to the current buffer.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (buforGr != null)
                buforGr.Dispose();
            if (bufor != null)
                bufor.Dispose();


            buforRect = new Rectangle(0, 0, Width, Height);
            if (!wasPainted)
            {
                // Starts 10 scaled pixels from the top and left and leaves 60 on the right, where
                // the icons sit.
                emptyTextArea = new RectangleF(10 * PDA.ScaleFactor, 10 * PDA.ScaleFactor, Width - 60 * PDA.ScaleFactor, Height - 10 * PDA.ScaleFactor);
                wasPainted = true;
            }

            bufor = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            buforGr = Graphics.FromImage(bufor);
            if (tahPanel == null)
            {
                // Created on the first paint, hidden and placed above the grid, with a 0.1 start
                // delay and a 0.3 drawing time in TAHPanel's own units.
                tahPanel = new TAHPanel(tahTab, tahWidth, tahHeight, Color.Black);
                tahPanel.StartDelayTime = 0.1;
                tahPanel.DrawTime = 0.3;
                tahPanel.Visible = false;
                tahPanel.Parent = this;
                tahPanel.BringToFront();
            }

            tahPanel.SetBackground(bufor);
            DrawKratki();
            DrawStrings();
            drawSuwak();
            Graphics gr = e.Graphics;
            gr.DrawImage(bufor, 0, 0);
            gr.DrawRectangle(borderPen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
            // Only the Graphics is released; bufor stays until the next paint so that tahPanel can
            // copy from it during a hold.
            if (buforGr != null)
                buforGr.Dispose();
        }

        /// <summary>
        /// Left empty so that nothing clears the control before OnPaint, which covers every pixel
        /// from the buffer.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {

        }

        /// <summary>
        /// Disposes the shared drawing objects and drops the icon arrays and blend tables for all
        /// grids. Nothing in this class recreates them, so call it only when no Grid will be
        /// painted or constructed again.
        /// </summary>
        public static void DisposeStatic()
        {
            if (headerBrush != null)
                headerBrush.Dispose();
            if (gridBrush != null)
                gridBrush.Dispose();
            if (stringBrush != null)
                stringBrush.Dispose();
            if (redBrush != null)
                redBrush.Dispose();

            if (selectedBrush != null)
                selectedBrush.Dispose();
            if (fHeader != null)
                fHeader.Dispose();
            if (f != null)
                f.Dispose();
            if (fS != null)
                fS.Dispose();
            if (fB != null)
                fB.Dispose();
            if (strf != null)
                strf.Dispose();

            headerBrush = null;
            gridBrush = null;
            stringBrush = null;
            redBrush = null;
            selectedBrush = null;
            fHeader = null;
            f = null;
            fS = null;
            fB = null;
            strf = null;

            shlm = null;
            shrm = null;
            andm = null;

            leftArrowTab = null;
            rightArrowTab = null;
            tahTab = null;
            functionTab = null;
            functionSettingsTab = null;
        }

        protected override void Dispose(bool disposing)
        {
            // The disposed flag limits this to one run, and finally always calls the base Dispose,
            // even if releasing one of the fields throws.
            if (!disposed)
            {
                try
                {
                    if (bufor != null) bufor.Dispose();
                    if (buforGr != null) buforGr.Dispose();
                    if (tahPanel != null) tahPanel.Dispose();
                    if (columns != null) columns.Clear();
                    if (rows != null) rows.Dispose();
                    if (rowsTable != null) rowsTable.Dispose();
                    // The cached values are cleared one by one before the array itself is dropped.
                    if (selectedRow != null)
                        for (int i = 0; i < selectedRow.Length; i++)
                        {
                            selectedRow[i] = null;
                        }

                    bufor = null;
                    buforGr = null;
                    tahPanel = null;
                    columns = null;
                    rows = null;
                    rowsTable = null;
                    selectedRow = null; selectedDataRow = null;
                    disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Up and Down move one row, Left and Right move one page.
            if (e.KeyCode == Keys.Up)
                ShowPrevItem();
            if (e.KeyCode == Keys.Down)
                ShowNextItem();
            if (e.KeyCode == Keys.Left)
                ShowPrevPage();
            if (e.KeyCode == Keys.Right)
                ShowNextPage();
            if (e.KeyCode == Keys.Enter)
            {
                // Enter fakes a completed hold on the selected row: Y = yPos + headerHeight maps
                // back to the same slot in RowSelected. For example, yPos 37 with rowHeight 15
                // gives 37 / 15 + 1 = 3, the third slot of the page.
                X = 30;
                Y = yPos + headerHeight;
                RowSelected(true);
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Clears mouseDown so that a hold loop running in StartClick ends.
            mouseDown = false;
        }

        /// <summary>
        /// Carries the selected row's values, its index in the sorted view, the tap point, and
        /// DoubleClick, which is true for a completed hold or Enter and false for a plain tap.
        /// </summary>
        public class SelectEventArgs : EventArgs
        {
            private object[] row;
            private int rowNr;
            private int x;
            private int y;
            private bool doubleClick;

            public bool DoubleClick
            {
                get { return doubleClick; }
                set { doubleClick = value; }
            }

            public int Y
            {
                get { return y; }
                set { y = value; }
            }

            public int X
            {
                get { return x; }
                set { x = value; }
            }

            public object[] Row
            {
                get { return row; }
                set { row = value; }
            }

            public int RowNr
            {
                get { return rowNr; }
                set { rowNr = value; }
            }

            public SelectEventArgs(object[] row, int rowNr, int X, int Y, bool dbClick)
            {
                this.row = row;
                this.rowNr = rowNr;
                x = X;
                y = Y;
                doubleClick = dbClick;
            }
        }

        /// <summary>
        /// Handler for Select.
        /// </summary>
        public delegate void SelectDelegate(object sender, SelectEventArgs e);

        /// <summary>
        /// Handler for ClickArea, given the page and page count as they stand after the tap.
        /// </summary>
        public delegate void GridAreaClick(object sender, int page, int pageCount);

        public delegate void VisiblePageChanged(object sender, int page, int pageCount);

        public delegate void FunctionDelegate(object sender, int functionNr);

        /// <summary>
        /// Handler for NextOrPrevPartNeeded; next is true for the next arrow and false for the
        /// previous arrow.
        /// </summary>
        public delegate void NeedsNextOrPrevPart(object sender, bool next);
    }
}
