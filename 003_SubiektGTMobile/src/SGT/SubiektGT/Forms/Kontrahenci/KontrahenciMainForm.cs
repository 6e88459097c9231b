/*
 * Lets the user browse contractors in four switchable grid views (search results, recently used,
 * VIP and unsynchronized), pick one for the caller, or tick several ids into a list the caller
 * supplies. ShowDialog sets the mode and fills the grid through Find or SetGrid. Find queries the
 * online API in portions and falls back to a local search, and SetGrid renders whichever view
 * visibleGridNr selects. Grid events, keys, the two buttons and the two popup menus all lead back
 * to these methods, which share dataTableFind, the portion counters, the loaded contractor and the
 * keep flag.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using SubiektGTMobile.localDB;
using SGTM.AppCode;
using static SGTM.Forms;
using static SGTM.AppCode.DataProvider;

namespace SGTM
{
    /// <summary>
    /// Modal form that returns DialogResult.OK once a contractor has been chosen and its details
    /// loaded into Kontrahent, and Cancel from btPowrot; in multiselection mode the caller reads
    /// the ticks from Wybrane.
    /// </summary>
    public class KontrahenciMain : MasterForm
	{
		private System.ComponentModel.IContainer components;

		private ColorButton btInne;
		private Grid grid;
		#region {F1, F9, F7} MENU KONTEKSTOWE
		private menuTest.ContextMenu contextMenu;
		/// <summary>
		/// Context-menu labels for a contractor that is not yet VIP. contextMenu1_itemSelected
		/// matches these strings literally, so renaming one here needs the same change in that
		/// switch.
		/// </summary>
		private string[] cMenuItemsDodaj = new string[] { "Popraw", "Pokaż", "Zadzwoń", "Dodaj do VIP" };
		/// <summary>
		/// Variant that GridItemSelected picks when IsKeepKh returns 1; only the last entry
		/// differs.
		/// </summary>
		private string[] cMenuItemsUsun = new string[] { "Popraw", "Pokaż", "Zadzwoń", "Usuń z VIP" };
		#endregion
		
		private ColorButton btDokument;
		#region {F2} MENU Z OPCJAMI
		private menuTest.ContextMenu menu;
		/// <summary>
		/// Options menu shown by F2 or btInne; its labels are matched literally by
		/// contextMenu1_itemSelected, like those of the context menu.
		/// </summary>
		private string[] menuItemsDodaj = new string[] { "Informator", "Dodaj", "Popraw", "Pokaż", "Dodaj do VIP", "Parametry" };
		/// <summary>
		/// Variant chosen for a contractor already in VIP; only the fifth entry differs from the
		/// array above.
		/// </summary>
		private string[] menuItemsUsun = new string[] { "Informator", "Dodaj", "Popraw", "Pokaż", "Usuń z VIP", "Parametry" };
		#endregion

		private Obiekty.Kontrahent kontrahent; //kliknieto np pokaz - zaladowalismy dla niego dane

		/// <summary>
		/// Result of IsKeepKh for the contractor last selected in the grid, where 1 means already
		/// VIP. It decides which menu arrays are shown and whether the VIP action removes (1) or
		/// adds (any other value).
		/// </summary>
		private int keep = 0;

		private bool lookup = false;	//rodzaj wyswietlania formy: jako lookup, flaga okresla czy jestesmy w trybie lookup;
		private bool resFromOnline = false;	//true - when results from findkontrahent
											//false - when results from findkontrahentlocal
		private bool multiselection;
		/// <summary>
		/// Base view name for the title; SetGrid and grid_visiblePageChanged append the search key
		/// and a page counter to it.
		/// </summary>
		private string subtitle;
		/// <summary>
		/// Ids ticked in multiselection mode. It is the caller's own ArrayList reference, so every
		/// Add and Remove here is visible to the caller without copying.
		/// </summary>
		private ArrayList wybrane;
		/// <summary>
		/// The value 3 is also used, for the unsynchronized view reached by cycling with the filter
		/// function.
		/// </summary>
		private int visibleGridNr = 0; //0 : szukanie, 1 : historia, 2 : moi
		
		/// <summary>
		/// Number of portions the online search reported (counters[1]); 1 for local or empty
		/// results.
		/// </summary>
		private int liczbaPorcji;
		/// <summary>
		/// Zero-based portion currently loaded into dataTableFind.
		/// </summary>
		private int nrPorcji;
		/// <summary>
		/// Total page count shown after the slash in the title. In the search view it comes from
		/// Find; in the other views grid_visiblePageChanged overwrites it with grid.PageCount.
		/// </summary>
		private int liczbaStron;

		/// <summary>
		/// Rows of the loaded search portion: column 1 holds the name, column 2 the int id (made
		/// the primary key) and column 3 a bool flag that is toggled as a tick.
		/// </summary>
		private System.Data.DataTable dataTableFind;
		/// <summary>
		/// Set by MessageBoxButtonClicked to end the reconnect wait loop in
		/// grid_NextOrPrevPartNeeded early.
		/// </summary>
		private bool stop;

		#region Konstruktor i Dispose
		public KontrahenciMain()
		{
			InitializeComponent();			
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region initialize Component
		/// <summary>
		/// The grid is 240 high with 40-pixel rows and no header, so it holds six rows per page,
		/// which is the divisor Find uses for page counts. Both popup menus send their choices to
		/// contextMenu1_itemSelected. Each SetChildIndex(x, 0) moves x to the front, so the last
		/// call puts btPowrot on top and the menus end up above the grid.
		/// </summary>
		private void InitializeComponent()
		{
			this.btInne = new SGTM.ColorButton();
			this.grid = new SGTM.Grid();
			this.contextMenu = new menuTest.ContextMenu();
			this.btDokument = new SGTM.ColorButton();
			this.menu = new menuTest.ContextMenu();
			this.SuspendLayout();
	
			this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.btPowrot.Click += new System.EventHandler(this.button_Click);
			// 
			// btInne
			// 
			this.btInne.BackColor = System.Drawing.Color.White;
			this.btInne.ButtonText = "...";
			this.btInne.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.btInne.ForeColor = System.Drawing.SystemColors.Highlight;
			this.btInne.Location = new System.Drawing.Point(120, 280);
			this.btInne.Name = "btInne";
			this.btInne.NotPressed = ((uint)(7u));
			this.btInne.Pressed = ((uint)(6u));
			this.btInne.Size = new System.Drawing.Size(120, 40);
			this.btInne.TabIndex = 113;
			this.btInne.Click += new System.EventHandler(this.button_Click);
			// 
			// grid
			// 
            this.grid.Alpha = 1;
            this.grid.BackColor = System.Drawing.Color.Lavender;
            this.grid.Combobox = false;
            this.grid.EmptyText = "";
            this.grid.HeaderHeight = 0;
            this.grid.Location = new System.Drawing.Point(0, 40);
            this.grid.Name = "grid";
            this.grid.RowHeight = 40;
            this.grid.Size = new System.Drawing.Size(240, 240);
            this.grid.TabIndex = 132;
            this.grid.Typ = SGTM.GridType.KontrahenciMain;
            this.grid.UnderlineSelected = true;
            this.grid.Visible1Fun = 0;
            this.grid.Visible2Fun = 0;
            this.grid.VisibleColumn = 1;
            this.grid.Select += new Grid.SelectDelegate(this.grid_Select);
            this.grid.ClickArea += new Grid.GridAreaClick(this.grid_ClickArea);
            this.grid.visiblePageChanged += new Grid.VisiblePageChanged(this.grid_visiblePageChanged);
            this.grid.FunctionEvent += new Grid.FunctionDelegate(this.grid_FunctionEvent);
            this.grid.NextOrPrevPartNeeded += new Grid.NeedsNextOrPrevPart(this.grid_NextOrPrevPartNeeded);
            // 
            // contextMenu
            // 
            this.contextMenu.BackColor = System.Drawing.Color.White;
            this.contextMenu.Location = new System.Drawing.Point(23, 70);
            this.contextMenu.LowerBoundBmp = ((uint)(78u));
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.NotSelectedItemBmp = ((uint)(75u));
            this.contextMenu.SelectedItemBmp = ((uint)(76u));
            this.contextMenu.SeparatorBmp = ((uint)(77u));
            this.contextMenu.Size = new System.Drawing.Size(130, 200);
            this.contextMenu.TabIndex = 134;
            this.contextMenu.UpperBoundBmp = ((uint)(77u));
            this.contextMenu.Visible = false;
            this.contextMenu.itemSelected += new menuTest.ContextMenu.ContextMenuDelegate(this.contextMenu1_itemSelected);
            // 
            // btDokument
            // 
            this.btDokument.BackColor = System.Drawing.Color.White;
            this.btDokument.ButtonText = "Transakcja";
            this.btDokument.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.btDokument.ForeColor = System.Drawing.SystemColors.Highlight;
            this.btDokument.Location = new System.Drawing.Point(0, 280);
            this.btDokument.Name = "btDokument";
            this.btDokument.NotPressed = ((uint)(64u));
            this.btDokument.Pressed = ((uint)(65u));
            this.btDokument.Size = new System.Drawing.Size(120, 40);
            this.btDokument.TabIndex = 135;
            this.btDokument.Click += new System.EventHandler(this.button_Click);
            // 
            // menu
            // 
            this.menu.BackColor = System.Drawing.Color.White;
            this.menu.Location = new System.Drawing.Point(110, 40);
            this.menu.LowerBoundBmp = ((uint)(78u));
            this.menu.Name = "menu";
            this.menu.NotSelectedItemBmp = ((uint)(75u));
            this.menu.SelectedItemBmp = ((uint)(76u));
            this.menu.SeparatorBmp = ((uint)(77u));
            this.menu.Separators = new int[] {
        3,
        4};
            this.menu.Size = new System.Drawing.Size(130, 240);
            this.menu.TabIndex = 137;
            this.menu.UpperBoundBmp = ((uint)(77u));
            this.menu.Visible = false;
            this.menu.itemSelected += new menuTest.ContextMenu.ContextMenuDelegate(this.contextMenu1_itemSelected);
            // 
            // KontrahenciMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.contextMenu);
            this.Controls.Add(this.btInne);
            this.Controls.Add(this.menu);
            this.Controls.Add(this.btDokument);
            this.Controls.Add(this.grid);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.ForeColor = System.Drawing.SystemColors.Highlight;
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "KontrahenciMain";
            this.Text = "SubiektGT";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.KontrahenciMain_Activated);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KontrahenciMain_KeyDown);
			this.Controls.SetChildIndex(this.grid, 0);
			this.Controls.SetChildIndex(this.btDokument, 0);
			this.Controls.SetChildIndex(this.panelTytul, 0);
			this.Controls.SetChildIndex(this.menu, 0);
			this.Controls.SetChildIndex(this.btInne, 0);
			this.Controls.SetChildIndex(this.contextMenu, 0);
			this.Controls.SetChildIndex(this.btPowrot, 0);
            this.ResumeLayout(false);
		} 
		#endregion
		#region Modal
		/// <summary>
		/// The same list that was passed to ShowDialog, with the ticks made during this dialog
		/// applied.
		/// </summary>
		public ArrayList Wybrane
		{
			get
			{
				return this.wybrane;
			}
		}
        /// <summary>
        /// Details of the contractor last loaded by KontrahentDataAvaible. ShowDialog resets it to
        /// null, so after OK it holds the chosen contractor.
        /// </summary>
        public Obiekty.Kontrahent Kontrahent
        {
            get
            {
                return kontrahent;
            }
        }
        /// <summary>
        /// A non-null wybrane turns on multiselection, which starts in the search view with a fresh
        /// search; otherwise the view saved in Settings.KhMainGridNr is restored. When the form
        /// reopens in the search view without multiselection, an existing dataTableFind is kept and
        /// the grid is left as it was, so the previous search stays on screen. Only a null table
        /// triggers Find. Button captions are set for the mode before the form blocks in
        /// base.ShowDialog.
        /// </summary>
        public DialogResult ShowDialog(bool lookup, ArrayList wybrane)
        {
            grid.Focus();

            this.lookup = lookup;
            this.multiselection = (wybrane != null);
            this.wybrane = wybrane;
            visibleGridNr = (multiselection ? 0 : AppCode.Settings.KhMainGridNr);
            if (visibleGridNr == 0)
            {
                if (multiselection) dataTableFind = null;
                if (dataTableFind == null) Find(false, 0, false);
            }
            else
            {
                SetGrid(false, false);
            }
            // Resets the options menu to the non-VIP variant until a row is selected and IsKeepKh
            // is checked.
            menu.SetItems(menuItemsDodaj);
            kontrahent = null;
            this.btDokument.ButtonText = (lookup ? "Wybierz" : (multiselection ? "Zaznacz wszystko" : "Transakcja"));
            this.btInne.ButtonText = (multiselection ? "Parametry" : "...");
            Forms.tmgBox.HideMessageBox();
            return base.ShowDialog();
        }
        #endregion

        #region find
        private void SetFindGridParameters(int nrPorcji, int liczbaPorcji, int liczbaStron)
        {
            this.nrPorcji = nrPorcji;
            this.liczbaPorcji = liczbaPorcji;
            this.liczbaStron = liczbaStron;
        }

        /// <summary>
        /// Runs the search with the key and filters from Settings and loads the given portion into
        /// dataTableFind. The online call returns counters, where [0] is a row count and [1] the
        /// portion count. Local results form a single portion, so odTylu is forced false for them.
        /// The method ends in SetGrid, which renders the view.
        /// </summary>
        private void Find(bool refresh, int nrPorcji, bool odTylu)
        {
            ArrayList counters;
            // Instynkt mode passes only the key; the other path passes the key to the fields
            // enabled in Settings and null for the rest.
            if (AppCode.Settings.KontrahentFind_useInstynkt)
            {
                //funkcja SQL-owa
                counters = AppCode.DataProvider.KhAPI.FindKontrahentInstynkt(AppCode.Settings.KontrahentFind_key);
            }
            else
            {
                //procedura SQL-owa
                counters = AppCode.DataProvider.KhAPI.FindKontrahent(
                    (AppCode.Settings.KontrahentFind_useSymbol ? AppCode.Settings.KontrahentFind_key : null),
                    (AppCode.Settings.KontrahentFind_useUlica ? AppCode.Settings.KontrahentFind_key : null),
                    (AppCode.Settings.KontrahentFind_useMiejscowosc ? AppCode.Settings.KontrahentFind_key : null),
                    (AppCode.Settings.KontrahentFind_useNIP ? AppCode.Settings.KontrahentFind_key : null),
                    AppCode.Settings.KontrahentFind_grupa,
                    AppCode.Settings.KontrahentFind_cecha);
            }
            if (counters != null)
            {
                // Zero rows: the table is cleared and one empty portion with zero pages is set, so
                // the grid shows its empty text.
                if ((int)counters[0] == 0)
                {
                    this.resFromOnline = true;
                    this.dataTableFind = null;
                    SetFindGridParameters(0, 1, 0);
                }
                else
                {
                    // RefreshData is used only when the previous table also came from the online
                    // search; after local results the grid is reloaded in full with SetRows.
                    if (!this.resFromOnline) { refresh = false; }
                    try
                    {
                        // Any exception while fetching the portion falls through to the local
                        // search in the catch, and the results are then marked as local.
                        dataTableFind = AppCode.DataProvider.KhAPI.GetMoreKontrahents(nrPorcji, false);
                        this.resFromOnline = true;
                        int liczbaStron = (int)counters[0];
                        // Example: counters {13, 1} at portion 0 give nrPorcji 0, liczbaPorcji 1
                        // and 13 / 6 + 1 = 3 pages, since 13 % 6 is 1.
                        this.SetFindGridParameters(nrPorcji, (int)counters[1], liczbaStron / 6 + (liczbaStron % 6 > 0 ? 1 : 0));
                    }
                    catch (System.Exception)
                    {
                        dataTableFind = AppCode.DataProvider.KhAPI.FindKontrahentLocal(
                            (AppCode.Settings.KontrahentFind_useSymbol ? AppCode.Settings.KontrahentFind_key : null),
                            (AppCode.Settings.KontrahentFind_useUlica ? AppCode.Settings.KontrahentFind_key : null),
                            (AppCode.Settings.KontrahentFind_useMiejscowosc ? AppCode.Settings.KontrahentFind_key : null),
                            (AppCode.Settings.KontrahentFind_useNIP ? AppCode.Settings.KontrahentFind_key : null),
                            AppCode.Settings.KontrahentFind_grupa,
                            AppCode.Settings.KontrahentFind_cecha);
                        this.resFromOnline = false;
                        // Local page count comes from the returned rows: 6 rows give 1 page, 7
                        // give 2.
                        this.SetFindGridParameters(0, 1, dataTableFind.Rows.Count / 6 + (dataTableFind.Rows.Count % 6 > 0 ? 1 : 0));
                        odTylu = false;
                    }
                }
            }
            else
            {
                // Null counters mean the online search did not run, so results come from the local
                // search as one portion.
                dataTableFind = AppCode.DataProvider.KhAPI.FindKontrahentLocal(
                    (AppCode.Settings.KontrahentFind_useSymbol ? AppCode.Settings.KontrahentFind_key : null),
                    (AppCode.Settings.KontrahentFind_useUlica ? AppCode.Settings.KontrahentFind_key : null),
                    (AppCode.Settings.KontrahentFind_useMiejscowosc ? AppCode.Settings.KontrahentFind_key : null),
                    (AppCode.Settings.KontrahentFind_useNIP ? AppCode.Settings.KontrahentFind_key : null),
                    AppCode.Settings.KontrahentFind_grupa,
                    AppCode.Settings.KontrahentFind_cecha);
                this.resFromOnline = false;
                odTylu = false;
                this.SetFindGridParameters(0, 1, dataTableFind.Rows.Count / 6 + (dataTableFind.Rows.Count % 6 > 0 ? 1 : 0));
            }

            // The id column becomes the primary key so that Rows.Find(id) in the VIP toggle can
            // locate a row; a null table (no results) is skipped.
            if (dataTableFind != null)
                dataTableFind.PrimaryKey = new System.Data.DataColumn[] { this.dataTableFind.Columns[2] };
            SetGrid(refresh, odTylu);
        }
        #endregion

        /// <summary>
        /// Fills the grid for visibleGridNr and sets the title. Views 1–3 load fresh lists from
        /// KhAPI. The search view shows dataTableFind, refreshed in place when refresh is true;
        /// otherwise SetRows is told whether a previous portion (nrPorcji &gt; 0) and a next one
        /// (nrPorcji &lt; liczbaPorcji - 1) exist, so portion 2 of 3 gives true and false. odTylu
        /// is passed through unchanged. Any other value of visibleGridNr leaves the grid untouched.
        /// </summary>
        private void SetGrid(bool refresh, bool odTylu)
        {
            // The first icon follows the view, or 0 in multiselection; the second is hidden (-1)
            // except in the search view outside multiselection.
            grid.Show1Icon(multiselection ? 0 : visibleGridNr);
            grid.Show2Icon((visibleGridNr != 0 ? -1 : (multiselection ? -1 : 0)));
            switch (visibleGridNr)
            {
                case 2: // moi
                    grid.EmptyText = "Brak VIPów";
                    grid.SetRows(AppCode.DataProvider.KhAPI.GetKeepKontrahents(), AppCode.Settings.KontrahentFind_poleSortowane);
                    this.subtitle = "VIP";
                    this.SetTitle("Kontrahenci", (grid.PageCount > 0 ? (this.subtitle + " (1/" + this.grid.PageCount + ")") : this.subtitle));
                    break;
                case 1: // historia
                    grid.EmptyText = "Brak historii";
                    // History is passed -1 instead of the sort field from Settings.
                    grid.SetRows(AppCode.DataProvider.KhAPI.GetLastKontrahents(), -1);
                    this.subtitle = "Ostatni";
                    this.SetTitle("Kontrahenci", (grid.PageCount > 0 ? (this.subtitle + " (1/" + this.grid.PageCount + ")") : this.subtitle));
                    break;
                case 0: // szukanie     
                    // Column 3 is recomputed from wybrane before display, so ticks survive moving
                    // between portions and pick up a select-all made while other portions were
                    // loaded.
                    if (multiselection && dataTableFind != null)
                    {
                        foreach (System.Data.DataRow row in dataTableFind.Rows)
                        {
                            row[3] = wybrane.Contains(row[2]);
                        }
                    }
                    if (refresh)
                        grid.RefreshData(dataTableFind, AppCode.Settings.KontrahentFind_poleSortowane);
                    else
                        grid.SetRows(dataTableFind, AppCode.Settings.KontrahentFind_poleSortowane, true, nrPorcji > 0, nrPorcji < this.liczbaPorcji - 1, odTylu);

                    grid.EmptyText = "Aby wyszukać, kliknij filtr";
                    this.subtitle = "Lista";

                    string find = AppCode.Settings.KontrahentFind_key != null && AppCode.Settings.KontrahentFind_key.Length > 0 ? AppCode.Settings.KontrahentFind_key : "";
                    // With more than one page the counter is nrPorcji * liczbaStronWPorcji +
                    // grid.Page over liczbaStron, counting pages across portions; the key is
                    // appended after " -" when set. With one page or fewer only the subtitle is
                    // shown.
                    this.SetTitle((multiselection ? "Wybierz kontrahentów:" : "Kontrahenci"),
                                    (this.liczbaStron > 1 ?
                                    (this.subtitle + (find.Length > 0 ? " -" + find : "") +
                                    " (" + (this.nrPorcji * AppCode.Globals.liczbaStronWPorcji + this.grid.Page) + "/" + this.liczbaStron + ")") :
                                    this.subtitle));
                    break;

                case 3: // niezsynchornizowani
                    grid.EmptyText = "Brak kontrahentów";
                    grid.SetRows(AppCode.DataProvider.KhAPI.GetNiezsynchronizowani(), AppCode.Settings.KontrahentFind_poleSortowane);
                    this.subtitle = "Niezsynchronizowani";
                    this.SetTitle("Kontrahenci", (grid.PageCount > 0 ? (this.subtitle + " (1/" + this.grid.PageCount + ")") : this.subtitle));
                    break;
            }
        }

        /// <summary>
        /// Loads full details for the selected row's id (column 2) into kontrahent behind a wait
        /// box. On any exception it shows the message and returns false, and kontrahent keeps its
        /// previous value. It expects grid.SelectedRow to be set.
        /// </summary>
        private bool KontrahentDataAvaible()
        {
            Forms.tmgBox.ShowMessageBox(this, "Trwa pobieranie danych...", false, null);
            try
            {
                this.kontrahent = AppCode.DataProvider.KhAPI.ViewKontrahentDetails((int)grid.SelectedRow[2]);
                Forms.tmgBox.HideMessageBox();
                return true;
            }
            catch (System.Exception ex)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
                return false;
            }
        }

        #region Przyciski
        /// <summary>
        /// btPowrot cancels the dialog; in multiselection it also drops dataTableFind, so the next
        /// multiselection opening searches again. btInne opens the parameters in multiselection and
        /// otherwise toggles the options menu. btDokument selects or deselects all in
        /// multiselection and otherwise chooses the selected contractor, as F1 does.
        /// </summary>
        private void button_Click(object sender, EventArgs e)
        {
            ColorButton clickedButton = (ColorButton)sender;
            if (clickedButton == this.btPowrot)
            {
                //Wyjscie
                if (multiselection) dataTableFind = null;
                else
                {
                    contextMenu.Visible = false;
                    menu.Visible = false;
                }
                DialogResult = DialogResult.Cancel;
            }
            else if (clickedButton == this.btInne) // >>>Parametry
            {
                if (multiselection) PokazParametry();
                else menu.ShowHide();
            }
            else if (clickedButton == btDokument)
            {
                //F9
                if (multiselection)
                {
                    System.Data.DataTable hurtowniaFind;
                    // The caption alternates between "Zaznacz wszystko" and "Odznacz wszystko", so
                    // its first letter tells which action is pending; each branch sets the other
                    // caption.
                    if (clickedButton.ButtonText.StartsWith("Z"))
                    {
                        //zaznacz wszystko
                        if (dataTableFind != null)
                        {
                            try
                            {
                                // With several portions, GetMoreKontrahents(1, true) returns ids
                                // of the whole result set in its column 0. Here only the loaded
                                // portion gets its column 3 set; other portions take their ticks
                                // from wybrane when SetGrid loads them.
                                if (this.liczbaPorcji > 1)
                                {
                                    Forms.tmgBox.ShowMessageBox(this, "Proszę czekać...", false, null);
                                    hurtowniaFind = AppCode.DataProvider.KhAPI.GetMoreKontrahents(1, true);
                                    foreach (System.Data.DataRow row in hurtowniaFind.Rows)
                                    {
                                        // The Contains check keeps duplicate ids out of wybrane.
                                        if (!wybrane.Contains(row[0])) wybrane.Add(row[0]);
                                    }
                                    foreach (System.Data.DataRow row in dataTableFind.Rows)
                                    {
                                        row[3] = true;
                                    }
                                    Forms.tmgBox.HideMessageBox();
                                }
                                else
                                {
                                    // With one portion the ids come from column 2 of the loaded
                                    // table.
                                    foreach (System.Data.DataRow row in dataTableFind.Rows)
                                    {
                                        if (!wybrane.Contains(row[2])) wybrane.Add(row[2]);
                                        row[3] = true;
                                    }
                                }
                            }
                            catch (System.Exception ex)
                            {
                                Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
                            }
                        }
                        clickedButton.ButtonText = "Odznacz wszystko";
                    }
                    else
                    {
                        //odznacz wszystko
                        if (dataTableFind != null)
                        {
                            try
                            {
                                if (this.liczbaPorcji > 1)
                                {
                                    Forms.tmgBox.ShowMessageBox(this, "Proszę czekać...", false, null);
                                    hurtowniaFind = AppCode.DataProvider.KhAPI.GetMoreKontrahents(1, true);
                                    foreach (System.Data.DataRow row in hurtowniaFind.Rows)
                                    {
                                        if (wybrane.Contains(row[0])) wybrane.Remove(row[0]);
                                    }
                                    foreach (System.Data.DataRow row in dataTableFind.Rows)
                                    {
                                        row[3] = false;
                                    }
                                    Forms.tmgBox.HideMessageBox();
                                }
                                else
                                {
                                    foreach (System.Data.DataRow row in dataTableFind.Rows)
                                    {
                                        if (wybrane.Contains(row[2])) wybrane.Remove(row[2]);
                                        row[3] = false;
                                    }
                                }
                            }
                            catch (System.Exception ex)
                            {
                                Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
                            }
                        }
                        clickedButton.ButtonText = "Zaznacz wszystko";
                    }
                    // Refresh in place so the changed column 3 values show without reloading the
                    // portion.
                    SetGrid(true, false);
                }
                else
                {
                    contextMenu.Visible = false;
                    menu.Visible = false;
                    // Choosing needs a selected row and loaded details, and the access timestamp
                    // update must succeed before OK closes the dialog.
                    if (grid.SelectedRow == null)
                        Forms.tmgBox.ShowDialogMessageBox(this, "Nie wybrano kontrahenta", 1, "Ok", null);
                    else if (this.KontrahentDataAvaible())
                    {
                        try
                        {
                            AppCode.DataProvider.KhAPI.UpdateKhAccessTimestamp(this.kontrahent.id);
                            DialogResult = DialogResult.OK;
                        }
                        catch (System.Exception ex)
                        {
                            Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
                        }
                    }
                }
            }
            // While the options menu is open it keeps focus; otherwise the grid gets focus back
            // for key navigation.
            if (!menu.Visible)
            {
                this.grid.Focus();
            }
        }

        //F1, F3, F4, F7 
        //click na menu z opcjami
        void contextMenu1_itemSelected(object sender, menuTest.ContextMenuEventArgs e)
        {
            // Handles both popup menus by switching on the label text of the chosen item.
            string selected = e.SelectedItemValue;                        
            switch (selected)
            {
                case "Informator":
                    {
                        if (grid.SelectedRow == null)
                        {
                            Forms.tmgBox.ShowDialogMessageBox(this, "Nie wybrano kontrahenta", 1, "Ok", null);
                            break;
                        }
                        // Opens the document list for the selected id (column 2) and name (column
                        // 1); the wait box is shown before the list loads.
                        SubiektGTMobile.DokumentyList dDialog = Forms.GetDokumentyList();
                        dDialog.Owner = this;
                        Forms.tmgBox.ShowMessageBox(this, "Trwa wczytywanie dokumentów...", false, null);
                        dDialog.ShowDialog((int)grid.SelectedRow[2], (string)grid.SelectedRow[1], false);
                        break;
                    }
                case "Zadzwoń":
                    {
                        // Full details are needed because the phone list is read from kontrahent,
                        // not from the grid row.
                        if (!KontrahentDataAvaible())
                        {
                            Forms.tmgBox.ShowDialogMessageBox(this, "Brak danych kontrahenta.", 1, "Ok", null);
                            break;
                        }
                        System.Data.DataTable dataTableTel = new System.Data.DataTable();
                        dataTableTel.Columns.Add("1");
                        System.Collections.Hashtable hashValuesToKeys = new System.Collections.Hashtable();
                        // Only phones whose TelefonCzyFaks is false are listed. Each row is a
                        // label, and hashValuesToKeys maps the label back to the bare number,
                        // since cb.Value is looked up there after the choice.
                        foreach (Obiekty.Telefon str in kontrahent.Telefony)
                        {
                            if (!str.TelefonCzyFaks)
                            {
                                string typ = null;
                                // Rodzaj 1, 2 and 3 get a type suffix; 0 and any other value leave
                                // typ null, which Append adds as nothing.
                                switch (str.Rodzaj)
                                {
                                    case 2: typ = "(dom.)";
                                        break;
                                    case 3: typ = "(kom.)";
                                        break;
                                    case 1: typ = "(służ.)";
                                        break;
                                    case 0: break;
                                }
                                StringBuilder strToSort = new StringBuilder();
                                // Only the "[*] " prefix depends on Domyslny; the number and the
                                // space after it are separate statements and are always appended.
                                // A default mobile with a name gives "[*] " + number + " " + name
                                // + " (kom.)".
                                if (str.Domyslny) strToSort.Append("[*] "); strToSort.Append(str.Numer); strToSort.Append(" ");
                                if (str.Nazwa != null && str.Nazwa.Length > 0) { strToSort.Append(str.Nazwa); strToSort.Append(" "); };
                                strToSort.Append(typ);
                                dataTableTel.Rows.Add(new object[] { strToSort.ToString() });
                                // Two phones with the same label share one key and the later one
                                // wins, which still gives the same number because the label
                                // contains it.
                                hashValuesToKeys[strToSort.ToString()] = str.Numer;
                            }
                        }
                        GridComboBox cb = new GridComboBox();
                        cb.Owner = this;
                        cb.ShowDialog("Wybierz numer telefonu:", dataTableTel);
                        if (cb.DialogResult == DialogResult.OK)
                        {
                            try
                            {
                                // Any exception while dialling is reported with one general
                                // message.
                                AppCode.PDA.MakeCall((string)hashValuesToKeys[cb.Value], false);
                            }
                            catch (System.Exception)
                            {
                                Forms.tmgBox.ShowDialogMessageBox(this, "Nie można wykonać połączenia.", 1, "Ok", null);
                            }
                        }
                        break;
                    }
                case "Pokaż":
                    {
                        if (grid.SelectedRow == null)
                        {
                            Forms.tmgBox.ShowDialogMessageBox(this, "Nie wybrano kontrahenta", 1, "Ok", null);
                            break;
                        }
                        if (!this.KontrahentDataAvaible()) break;
                        KontrahenciDetailsForm kdf = Forms.GetKontrahenciDetailsForm();
                        kdf.Owner = this;
                        kdf.ShowDialog(this.kontrahent);
                        break;
                    }
                case "Dodaj":
                    {
                        // Stops unless the add permission check passes.
                        if (!LocalDatabase.Uprawnienia.SprawdzUprawnienie(this, (int)Uprawnienia.DodawaniePodgladanieKontrahenta)) break;
                        KontrahenciEditableForm kEForm = Forms.GetKontrahenciEditableForm();
                        kEForm.Owner = this;
                        kEForm.ShowDialog(null, EditebleFormMode.NOWY);
                        if (kEForm.DialogResult == DialogResult.OK)
                        {
                            try
                            {
                                // A newly added contractor is marked VIP and the view switches to
                                // history; Settings.KhMainGridNr is not updated here.
                                AppCode.DataProvider.KhAPI.SetKeepKontrahent(kEForm.NoweId, true);
                                visibleGridNr = 1;
                                SetGrid(false, false);
                            }
                            catch (System.Exception ex)
                            {
                                Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
                            }
                        }
                        break;
                    }
                case "Popraw":
                    {
                        if (grid.SelectedRow == null)
                        {
                            Forms.tmgBox.ShowDialogMessageBox(this, "Nie wybrano kontrahenta", 1, "Ok", null);
                            break;
                        }
                        //ok jesli dodalismy kontrahenta a nie mozemy wybrac akcji podglad/popraw                        
                        if ((int)grid.SelectedRow[2] > 0 &&
                            !LocalDatabase.Uprawnienia.SprawdzUprawnienie(this, (int)Uprawnienia.EdytowaniePodgladanieKontrahenta)) break;
                        if (!KontrahentDataAvaible()) break;
                        KontrahenciEditableForm kogEForm = Forms.GetKontrahenciEditableForm();
                        kogEForm.Owner = this;
                        kogEForm.ShowDialog(kontrahent, EditebleFormMode.EDYCJA);
                        if (kogEForm.DialogResult == DialogResult.OK)
                        {
                            // In the unsynchronized view a contractor that is synchronized after
                            // saving is removed from the list; otherwise only the name in column 1
                            // is replaced with the edited one.
                            if (visibleGridNr == 3 && LocalDatabase.Kontrahenci.Zsynchronizowany(kontrahent.id))
                            {
                                //uzyte w databroker.saveKontrahent gdzie blokujemy edycje uzupelniajacego, dodajemy tylko podstawowe, 
                                //usunieto zsynchronizowanych
                                grid.RemoveSelectedRow();
                                break;
                            }
                            grid.EditSelectedRow(kogEForm.NowaNazwa, 1);
                        }
                        break;
                    }
                // keep, set when the row was selected, chooses the direction: 1 removes from VIP,
                // any other value adds.
                case "Dodaj do VIP":
                case "Usuń z VIP":
                    {
                        //DODAWANIE I USUWANIE Z VIP
                        if (grid.SelectedRow == null)
                        {
                            Forms.tmgBox.ShowDialogMessageBox(this, "Nie wybrano kontrahenta", 1, "Ok", null);
                            break;
                        }
                        Forms.tmgBox.ShowMessageBox(this, "Proszę czekać...", false, null);
                        int id = (int)grid.SelectedRow[2];
                        try
                        {
                            AppCode.DataProvider.KhAPI.SetKeepKontrahent(id, (this.keep == 1 ? false : true));
                            // Each view is refreshed its own way: VIP and history reload from
                            // KhAPI, the search view flips column 3 of the row found by primary
                            // key, and the unsynchronized view is left as it is.
                            if (visibleGridNr == 2)
                            {
                                grid.SetRows(AppCode.DataProvider.KhAPI.GetKeepKontrahents(), AppCode.Settings.KontrahentFind_poleSortowane);//moi
                            }
                            if (visibleGridNr == 0)
                            {
                                if (dataTableFind != null)
                                {
                                    dataTableFind.Rows.Find(id)[3] = !(this.keep == 1);
                                }
                                grid.Update();
                            }
                            if (visibleGridNr == 1)
                            {
                                grid.SetRows(AppCode.DataProvider.KhAPI.GetLastKontrahents(), 0);
                            }
                            Forms.tmgBox.HideMessageBox();
                        }
                        catch (System.Exception ex)
                        {
                            Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
                        }
                        break;
                    }
                case "Parametry":
                    {
                        PokazParametry();
                        break;
                    }
            }
            this.grid.Focus();
        }
        #endregion

        #region Parametry
        /// <summary>
        /// Opens the settings form for the current view; only views 0–2 map to a Mode, and any
        /// other view gets a message. After OK the VIP list is re-sorted, or the history is cleared
        /// or reloaded; the search mode needs nothing here. On cancel the VIP list is still
        /// reloaded if the form reports a changed sort order.
        /// </summary>
        private void PokazParametry()
        {
            KontrahenciSettingsForm setF = Forms.GetKSetForm();

            Mode mode;
            switch (this.visibleGridNr)
            {
                case 0:
                    mode = Mode.Szukanie;
                    break;
                case 1:
                    mode = Mode.Historia;
                    break;
                case 2:
                    mode = Mode.Moi;
                    break;
                default:
                    Forms.tmgBox.ShowDialogMessageBox(this, "Brak parametrów dla tego widoku.", 1, "Ok", null);
                    return;
            }
            setF.Owner = this;
            setF.ShowDialog(mode);
            if (setF.DialogResult == DialogResult.OK)
            {
                if (mode == Mode.Moi)
                {
                    //sortowanie vip
                    grid.SetRows(AppCode.DataProvider.KhAPI.GetKeepKontrahents(), AppCode.Settings.KontrahentFind_poleSortowane);
                }
                if (mode == Mode.Historia)
                {
                    if (setF.ClearHistory)
                    {
                        try
                        {
                            AppCode.DataProvider.KhAPI.ClearKhAccessTimestamps();
                            // After the stored timestamps are cleared, the grid is emptied by
                            // passing a null source.
                            grid.SetRows(null, 0);
                        }
                        catch (System.Exception ex)
                        {
                            Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
                        }
                    }
                    else
                    {
                        grid.SetRows(AppCode.DataProvider.KhAPI.GetLastKontrahents(), 0);
                    }
                }
            }
            else
            {
                if (mode == Mode.Moi && setF.zmienioneSortowanie)
                    grid.SetRows(AppCode.DataProvider.KhAPI.GetKeepKontrahents(), AppCode.Settings.KontrahentFind_poleSortowane);
            }
        }
        #endregion

        #region Grid
        /// <summary>
        /// In multiselection it toggles the row's tick and its id in wybrane and writes the new
        /// value to column 3 of the row whose column 2 holds that id. In lookup mode a single click
        /// picks the contractor, and if loading the details fails it falls through to the menu
        /// branch. Otherwise the VIP state chooses the menu variants, a double click opens the
        /// context menu near the click and a single click hides it.
        /// </summary>
        void GridItemSelected(bool doubleClick, int X, int Y)
        {
            if (grid.SelectedRow == null)
            {
                return;
            }
            if (multiselection)
            {
                bool selected = (bool)grid.SelectedRow[3];
                int id = (int)grid.SelectedRow[2];
                if (selected)
                {
                    wybrane.Remove(id);
                }
                else
                {
                    wybrane.Add(id);
                }
                grid.EditRow(!selected, 3, id, 2);
                return;
            }

            if (lookup && !doubleClick && KontrahentDataAvaible())
            {
                //wybieramy kontrahenta
                try
                {
                    AppCode.DataProvider.KhAPI.UpdateKhAccessTimestamp(kontrahent.id);
                    DialogResult = DialogResult.OK;
                }
                catch (System.Exception e2)
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, e2.Message, 1, "Ok", null);
                }
            }
            else
            {
                //pokaz menu z operacjami
                int selectedID = (int)grid.SelectedRow[2];
                keep = AppCode.DataProvider.KhAPI.IsKeepKh(selectedID);
                if (keep == 1)
                {
                    contextMenu.SetItems(cMenuItemsUsun);
                    menu.SetItems(menuItemsUsun);
                }
                else
                {
                    contextMenu.SetItems(cMenuItemsDodaj);
                    menu.SetItems(menuItemsDodaj);
                }
                if (doubleClick)
                {
                    // Keeps the menu inside the form. For a form 240 wide and a menu 130 wide, X =
                    // 150 would reach 280, so the menu goes to 110. Vertically it goes 43 pixels
                    // below Y unless it would overflow, and then it is bottom-aligned: Y = 100
                    // with a 200-high menu in a 320-high form gives 343 > 320, so y = 120.
                    int xPos = (X + contextMenu.Width) > this.Width ? (this.Width - contextMenu.Width) : X;
                    int yPos = (Y + contextMenu.Height + 43) > this.Height ? (this.Height - contextMenu.Height) : (Y + 43);
                    contextMenu.Show(xPos, yPos);
                }
                else
                {
                    // A single click only hides a context menu that is already open.
                    if (contextMenu.Visible)
                    {
                        contextMenu.Visible = false;
                        contextMenu.Focus();
                    }
                }
            }
        }

        private void grid_Select(object sender, Grid.SelectEventArgs e)
        {
            // Y comes from grid.YPos rather than from the event arguments.
            GridItemSelected(e.DoubleClick, e.X, this.grid.YPos);
        }

        #endregion

        /// <summary>
        /// Asks for a new search key of up to 40 characters, prefilled with the current one; on OK
        /// it stores the key in Settings and reruns the search from portion 0.
        /// </summary>
        private void PokazOknoWyszukiwania()
        {
            Keyboard keyDialog = Forms.keyboardForm;
            keyDialog.ShowDialogString("Szukaj kontrahenta:", AppCode.Settings.KontrahentFind_key, 40, KeyboardType.SMALL_LETTERS, false);
            if (keyDialog.DialogResult == DialogResult.OK)
            {
                Forms.tmgBox.ShowMessageBox(this, "Proszę czekać", false, null);
                AppCode.Settings.KontrahentFind_key = keyDialog.result;
                Find(false, 0, false);
                Forms.tmgBox.HideMessageBox();
            }
        }

        /// <summary>
        /// Function 0 is the filter. In multiselection it opens the search prompt; otherwise it
        /// cycles the view 0 → 1 → 2 → 3 → 0 and saves it in Settings.KhMainGridNr for the next
        /// ShowDialog. Wrapping from 3 to 0 reruns Find rather than reusing the old table. Other
        /// function numbers open the search prompt only in the search view.
        /// </summary>
        private void grid_FunctionEvent(object sender, int functionNr)
        {
            if (functionNr == 0)
            {
                // F7 - filtr
                if (multiselection)
                {
                    PokazOknoWyszukiwania();
                    return;
                }
                visibleGridNr = (visibleGridNr + 1) % 4;//0->1->2->3->0->....
                if (visibleGridNr == 0)
                {
                    Forms.tmgBox.ShowMessageBox(this, "Proszę czekać", false, null);
                    Find(false, 0, false);
                    Forms.tmgBox.HideMessageBox();
                }
                else
                {
                    SetGrid(false, false);
                }
                AppCode.Settings.KhMainGridNr = visibleGridNr;
                return;
            }
            if (visibleGridNr == 0)
            {
                PokazOknoWyszukiwania();
            }
        }   

        /// <summary>
        /// Any click in the grid area hides both popup menus.
        /// </summary>
        private void grid_ClickArea(object sender, int page, int pageCount)
        {
            contextMenu.Visible = false;
            menu.Visible = false;
            grid.Focus();
        }

        /// <summary>
        /// F1 chooses the selected contractor in the same way as btDokument outside multiselection,
        /// F2 toggles the options menu and Left hides both menus.
        /// </summary>
        private void KontrahenciMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.F1)
            {
                contextMenu.Visible = false;
                menu.Visible = false;
                if (grid.SelectedRow == null)
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, "Nie wybrano kontrahenta.", 1, "Ok", null);
                    return;
                }
                if (this.KontrahentDataAvaible())
                {
                    try
                    {
                        AppCode.DataProvider.KhAPI.UpdateKhAccessTimestamp(this.kontrahent.id);
                        DialogResult = DialogResult.OK;
                    }
                    catch (System.Exception ex)
                    {
                        Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
                    }
                }
            }
            else if (e.KeyData == Keys.F2)
            {
                menu.ShowHide();
            }
            else if (e.KeyData == Keys.Left)
            {
                contextMenu.Visible = false;
                menu.Visible = false;
                grid.Focus();
            }
        }

        private void KontrahenciMain_Activated(object sender, EventArgs e)
        {
            grid.Focus();
        }

        /// <summary>
        /// Keeps the title counter in step with paging. In the search view the key is appended and
        /// the page is offset by nrPorcji * liczbaStronWPorcji, so page 2 of portion 0 shows 2. In
        /// the other views liczbaStron is replaced by the grid's own page count and the page is
        /// shown as it is. With zero pages only the name is shown.
        /// </summary>
        private void grid_visiblePageChanged(object sender, int page, int pageCount)
        {
            string newTitle = this.subtitle;
            if (visibleGridNr == 0)
            {
                string find = AppCode.Settings.KontrahentFind_key != null && AppCode.Settings.KontrahentFind_key.Length > 0 ? AppCode.Settings.KontrahentFind_key : "";
                newTitle += find.Length > 0 ? " -" + find : "";
            }
            else
            {
                this.liczbaStron = grid.PageCount;
            }
            if (this.liczbaStron > 0)
            {
                this.SetTitle((multiselection ? "Wybierz kontrahentów:" : "Kontrahenci"), newTitle + " (" + (page + (visibleGridNr == 0 ? this.nrPorcji : 0) * AppCode.Globals.liczbaStronWPorcji) + "/" + this.liczbaStron + ")");
            }
            else
            {
                this.SetTitle((multiselection ? "Wybierz kontrahentów:" : "Kontrahenci"), newTitle);
            }
        }




        /// <summary>
        /// Loads the next or previous online portion when the grid pages past its ends. nrPorcji
        /// moves by one first, and the old table is disposed only after the new one is shown. On
        /// NotAvaibleOfflineException it waits for the connection and then reruns Find for the same
        /// portion, which loads it online or falls back to local results; any other exception goes
        /// straight to Find.
        /// </summary>
        private void grid_NextOrPrevPartNeeded(object sender, bool next)
        {
            this.stop = false;
            Forms.tmgBox.ShowMessageBox(this, "Proszę czekać", false, null);
            // The net effect is plus or minus one, because the pre-incremented value is assigned
            // back to the same field.
            nrPorcji = next ? ++nrPorcji : --nrPorcji;

            System.Data.DataTable dataTable_backup = this.dataTableFind;
            this.dataTableFind = null;
            try
            {
                dataTableFind = AppCode.DataProvider.KhAPI.GetMoreKontrahents(nrPorcji, false);
                this.dataTableFind.PrimaryKey = new System.Data.DataColumn[] { dataTableFind.Columns[2] };
                // Paging backwards passes true as odTylu.
                SetGrid(false, !next);
                if (dataTable_backup != null) dataTable_backup.Dispose();
            }
            catch (NotAvaibleOfflineException)
            {
                // The thread priority is lowered for the wait and set back to Normal right after
                // it.
                System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.BelowNormal;
                // Waits at most 50 × 200 ms = 10 s for the CONNECTED state and stops early once
                // stop is set. The message is refreshed every 5 iterations with the countdown 10 -
                // i / 5, showing 10, 9 and so on down to 1.
                for (int i = 0; i < 50 && AppCode.DataProvider.ConnProvider.IsConnected != ConnectionState.CONNECTED; i++)
                {
                    if (this.stop) break;
                    if (i % 5 == 0) Forms.tmgBox.ShowMessageBox(this, "Trwa próba odzyskania połączenia. Jeżeli połączenie nie zostanie odzyskane, wyświetlone zostaną wyniki lokalne...\n" + (10 - (i / 5)), true, "Przerwij");
                    System.Threading.Thread.Sleep(200);
                }
                System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.Normal;
                Find(false, nrPorcji, !next);
            }
            catch (System.Exception)
            {
                Find(false, nrPorcji, !next);
                Forms.tmgBox.HideMessageBox();
                return;
            }
            Forms.tmgBox.HideMessageBox();
        }

        /// <summary>
        /// Runs when the message box button ("Przerwij") is pressed: it sets stop so the wait loop
        /// breaks at its next check, and replaces the box with one that has no button.
        /// </summary>
        public override void MessageBoxButtonClicked()
        {
            this.stop = true;
            Forms.tmgBox.ShowMessageBox(this, "Trwa próba odzyskania połączenia. Jeżeli połączenie nie zostanie odzyskane, wyświetlone zostaną wyniki lokalne...", false, null);
        }
    }
}
