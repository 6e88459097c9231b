/*
 * Shows a product list screen with two views, search results (visibleGridNr 0) and recently used
 * products (1), and hands a chosen product and quantity out through the Towar and Ilosc properties
 * when it closes with OK. Find asks DataProvider.TwAPI for an online result and loads one part of
 * it with GetMoreTowar. It falls back to a local search when the online call returns null or
 * throws, and SetGrid then fills the grid and the title. Grid events drive paging across parts,
 * view switching and the search prompt, while buttons, keys and menus lead to quantity entry or
 * the details form. ShowDialog(bool) prepares the grid, menu items and button text before opening
 * the form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using menuTest;
using SGTM.AppCode;
using Obiekty;
using System.Data;
using System.Collections;
using System.Threading;
using SubiektGTMobile;
using SubiektGTMobile.localDB;

namespace SGTM
{
	public class TowaryMain : MasterForm
	{
		private System.ComponentModel.IContainer components = null;
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.contextMenu = new menuTest.ContextMenu();
			this.btInne = new SGTM.ColorButton();
			this.btDokument = new SGTM.ColorButton();
			this.grid = new SGTM.Grid();
			this.menu = new menuTest.ContextMenu();
			this.SuspendLayout();
			// 
			// btPowrot
			// 
			this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
			this.btPowrot.Click += new System.EventHandler(this.button_Click);
			// 
			// contextMenu
			// 
			this.contextMenu.BackColor = System.Drawing.Color.White;
			this.contextMenu.Location = new System.Drawing.Point(29, 81);
			this.contextMenu.LowerBoundBmp = ((uint)(78u));
			this.contextMenu.Name = "contextMenu";
			this.contextMenu.NotSelectedItemBmp = ((uint)(75u));
			this.contextMenu.SelectedItemBmp = ((uint)(76u));
			this.contextMenu.SeparatorBmp = ((uint)(77u));
			this.contextMenu.Size = new System.Drawing.Size(120, 40);
			this.contextMenu.TabIndex = 141;
			this.contextMenu.UpperBoundBmp = ((uint)(77u));
			this.contextMenu.Visible = false;
			this.contextMenu.itemSelected += new menuTest.ContextMenu.ContextMenuDelegate(this.contextMenu1_itemSelected);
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
			this.btInne.TabIndex = 142;
			this.btInne.Click += new System.EventHandler(this.button_Click);
			// 
			// btDokument
			// 
			this.btDokument.BackColor = System.Drawing.Color.White;
			this.btDokument.ButtonText = "Dokument";
			this.btDokument.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
			this.btDokument.ForeColor = System.Drawing.SystemColors.Highlight;
			this.btDokument.Location = new System.Drawing.Point(0, 280);
			this.btDokument.Name = "btDokument";
			this.btDokument.NotPressed = ((uint)(64u));
			this.btDokument.Pressed = ((uint)(65u));
			this.btDokument.Size = new System.Drawing.Size(120, 40);
			this.btDokument.TabIndex = 144;
			this.btDokument.Click += new System.EventHandler(this.button_Click);
			// 
			// grid
			// 
			this.grid.Alpha = 1;
			this.grid.Combobox = false;
			this.grid.EmptyText = "";
			this.grid.HeaderHeight = 0;
			this.grid.Location = new System.Drawing.Point(0, 40);
			this.grid.Name = "grid";
			this.grid.RowHeight = 40;
			this.grid.Size = new System.Drawing.Size(240, 240);
			this.grid.TabIndex = 143;
			this.grid.Typ = SGTM.GridType.TowarMain;
			this.grid.UnderlineSelected = true;
			this.grid.Visible1Fun = 0;
			this.grid.Visible2Fun = 0;
			this.grid.VisibleColumn = 1;
			this.grid.Select += new SGTM.Grid.SelectDelegate(this.grid1_Select);
			this.grid.ClickArea += new SGTM.Grid.GridAreaClick(this.grid_ClickArea);
			this.grid.visiblePageChanged += new SGTM.Grid.VisiblePageChanged(this.grid_visiblePageChanged);

			this.grid.FunctionEvent += new SGTM.Grid.FunctionDelegate(this.grid_FunctionEvent);
			this.grid.NextOrPrevPartNeeded += new Grid.NeedsNextOrPrevPart(this.grid_NextOrPrevPartNeeded);
			// 
			// menu
			// 
			this.menu.BackColor = System.Drawing.Color.AliceBlue;
			this.menu.Location = new System.Drawing.Point(120, 200);
			this.menu.LowerBoundBmp = ((uint)(78u));
			this.menu.Name = "menu";
			this.menu.NotSelectedItemBmp = ((uint)(75u));
			this.menu.SelectedItemBmp = ((uint)(76u));
			this.menu.SeparatorBmp = ((uint)(77u));
			this.menu.Separators = new int[] {
        1};
			this.menu.Size = new System.Drawing.Size(120, 80);
			this.menu.TabIndex = 146;
			this.menu.UpperBoundBmp = ((uint)(77u));
			this.menu.Visible = false;
			this.menu.itemSelected += new menuTest.ContextMenu.ContextMenuDelegate(this.contextMenu1_itemSelected);
			// 
			// TowaryMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Snow;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Controls.Add(this.contextMenu);
			this.Controls.Add(this.btInne);
			this.Controls.Add(this.menu);
			this.Controls.Add(this.btDokument);
			this.Controls.Add(this.grid);
			this.KeyPreview = true;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "TowaryMain";
			this.Text = "SubiektGT";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TowaryMain_KeyDown);
			this.Controls.SetChildIndex(this.grid, 0);
			this.Controls.SetChildIndex(this.btPowrot, 0);
			this.Controls.SetChildIndex(this.panelTytul, 0);
			this.Controls.SetChildIndex(this.btDokument, 0);
			this.Controls.SetChildIndex(this.menu, 0);
			this.Controls.SetChildIndex(this.btInne, 0);
			this.Controls.SetChildIndex(this.contextMenu, 0);
			this.ResumeLayout(false);

		}
		#endregion

		private menuTest.ContextMenu contextMenu;
		private ColorButton btInne;
		private ColorButton btDokument;
		private Grid grid;
		private menuTest.ContextMenu menu;

		/// <summary>
		/// Product loaded by TowarDataAvaible, which the caller reads after an OK result;
		/// ShowDialog resets it to null on each opening.
		/// </summary>
		private Obiekty.Towar towar;
		private decimal ilosc;
		private bool lookup;
		/// <summary>
		/// True when the last search result came from the online source; Find uses it to decide
		/// whether the grid may be refreshed in place.
		/// </summary>
		private bool resFromOnline;
		private string subtitle;
		private int visibleGridNr;
		/// <summary>
		/// Number of parts in the online result; SetGrid compares nrPorcji with it to tell the grid
		/// whether a next part exists.
		/// </summary>
		private int liczbaPorcji = 0;
		private int nrPorcji = 0; // Od 0, nr porcji, która jest wyświetlona
		/// <summary>
		/// Total pages of six rows across all parts of the search result, shown as the denominator
		/// in the title.
		/// </summary>
		private int liczbaStron = 0;
		/// <summary>
		/// Rows of the part currently loaded; column 4 holds the product id, used as primary key
		/// and for detail lookups.
		/// </summary>
		private DataTable dataTableFind;

		/// <summary>
		/// Set by MessageBoxButtonClicked to end the reconnection wait loop in
		/// grid_NextOrPrevPartNeeded early.
		/// </summary>
		private bool stop = false;

		public Obiekty.Towar Towar
		{
			get { return towar; }
		}
		public decimal Ilosc
		{
			get { return ilosc; }
		}

		private string[] cMenuItems = { "Pokaż" };
		private string[] menuItems = { "Pokaż", "Parametry" };
		SubiektGTMobile.BarCodeReaderPlugin m_bcPlugin = null;

		/// <summary>
		/// Installs the barcode reader plugin on this form so that each scanned code reaches
		/// OnBarCode.
		/// </summary>
		public TowaryMain() : base()
		{
			InitializeComponent();
			m_bcPlugin = new SubiektGTMobile.BarCodeReaderPlugin();
			m_bcPlugin.m_delegate = new BarCodeReaderPlugin.BCReaderDelegate(OnBarCode);
			m_bcPlugin.Install(this);
		}

		/// <summary>
		/// Opens the list in the persisted view; lookup controls whether a single click on a row
		/// asks for a quantity.
		/// </summary>
		public DialogResult ShowDialog(bool lookup)
		{
			grid.Focus();
			visibleGridNr = Settings.TwMainGridNr;
			if (visibleGridNr == 0)
			{
				// The search view is loaded fresh when there is no result yet, and reloaded in
				// place at the current part when lookup, still holding the value from the previous
				// showing, is false.
				if (dataTableFind == null)
					Find(false, 0, false);
				else if (!this.lookup) Find(true, nrPorcji, false);
			}
			else
			{
				SetGrid(false, false);
			}

			// Assigned only after the check above, so KoniecTransakcji affects whether the next
			// opening refreshes the results.
			this.lookup = lookup;
			menu.SetItems(menuItems);
			contextMenu.SetItems(cMenuItems);
			towar = null;
			btDokument.ButtonText = lookup ? "Wybierz" : "Transakcja";
			Forms.tmgBox.HideMessageBox();
			return this.ShowDialog();
		}
		private void SetFindGridParameters(int nrPorcji, int liczbaPorcji, int liczbaStron)
		{
			this.nrPorcji = nrPorcji;
			this.liczbaPorcji = liczbaPorcji;
			this.liczbaStron = liczbaStron;
		}
		/// <summary>
		/// refresh only matters when the previous result was online; odTylu is passed on to the
		/// grid and is forced to false whenever local results are used.
		/// </summary>
		private void Find(bool refresh, int nrPorcji, bool odTylu)
		{
			ArrayList lista;
			if (Settings.TowarFind_useInstynkt)
			{
				lista = DataProvider.TwAPI.FindTowarInstynkt(Settings.TowarFind_key, Settings.TowarFind_nieZerowe);
			}
			else
			{
				lista = DataProvider.TwAPI.FindTowar(Settings.TowarFind_useNazwa ? Settings.TowarFind_key : null,
					Settings.TowarFind_rodzaj, Settings.TowarFind_grupa, Settings.TowarFind_useOpis ? Settings.TowarFind_key : null,
					Settings.TowarFind_nieZerowe);
			}

			if (lista != null)
			{
				// Element 0 is the hit count and element 1 the number of parts; zero hits gives an
				// empty view with one part and zero pages.
				if ((int)lista[0] == 0)
				{
					resFromOnline = true;
					dataTableFind = null;
					SetFindGridParameters(0, 1, 0);
				}
				else
				{
					// Refreshing in place makes no sense when the grid still holds local rows, so
					// a full SetRows is done instead.
					if (!resFromOnline) refresh = false;
					try
					{
						dataTableFind = DataProvider.TwAPI.GetMoreTowar(nrPorcji);
						resFromOnline = true;
						int licz = (int)lista[0];
						// Pages hold six rows, rounded up: 13 hits give 13/6 = 2 plus 1 for the
						// remainder, so 3 pages.
						SetFindGridParameters(nrPorcji, (int)lista[1], licz / 6 + (licz % 6 > 0 ? 1 : 0));
					}
					catch (Exception)
					{
						// Loading the part failed, so the whole result is taken from the local
						// database as a single part starting at page one.
						dataTableFind = DataProvider.TwAPI.FindTowarLocal(Settings.TowarFind_useNazwa ? Settings.TowarFind_key : null, Settings.TowarFind_rodzaj,
						Settings.TowarFind_grupa, Settings.TowarFind_useOpis ? Settings.TowarFind_key : null, Settings.TowarFind_nieZerowe);
						resFromOnline = false;
						SetFindGridParameters(0, 1, dataTableFind.Rows.Count / 6 + (dataTableFind.Rows.Count % 6 > 0 ? 1 : 0));
						odTylu = false;
					}
				}
			}
			else
			{
				dataTableFind = DataProvider.TwAPI.FindTowarLocal(Settings.TowarFind_useNazwa ? Settings.TowarFind_key : null, Settings.TowarFind_rodzaj,
					Settings.TowarFind_grupa, Settings.TowarFind_useOpis ? Settings.TowarFind_key : null, Settings.TowarFind_nieZerowe);
				resFromOnline = false;
				odTylu = false;
				SetFindGridParameters(0, 1, dataTableFind.Rows.Count / 6 + (dataTableFind.Rows.Count % 6 > 0 ? 1 : 0));
			}
			// Keyed on column 4, the same id column that TowarDataAvaible reads from the selected
			// row.
			if (dataTableFind != null)
				dataTableFind.PrimaryKey = new DataColumn[] { dataTableFind.Columns[4] };


			SetGrid(refresh, odTylu);
		}
		/// <summary>
		/// Fills the grid from the active view and writes the title, including the page counter
		/// when there is more than one page.
		/// </summary>
		private void SetGrid(bool refresh, bool odTylu)
		{
			grid.Show1Icon(visibleGridNr);
			grid.Show2Icon(visibleGridNr == 0 ? 0 : -1);
			switch (visibleGridNr)
			{
				case 1: //Ostatnie
					grid.EmptyText = "Brak historii towarów";
					grid.SetRows(DataProvider.TwAPI.GetLastTowary(), -1);
					subtitle = "Ostatnie";
					SetTitle("Towary", grid.PageCount > 0 ? subtitle + " (1/" + grid.PageCount + ")" : subtitle);
					break;

				case 0: //Znalezione
					if (refresh)
						grid.RefreshData(dataTableFind, -1);
					else
						grid.SetRows(dataTableFind, -1, true, nrPorcji > 0, nrPorcji < liczbaPorcji - 1, odTylu);
					grid.EmptyText = "Aby wyszukać, kliknij filtr";
					subtitle = "Lista";
					string straszny = Settings.TowarFind_key != null && Settings.TowarFind_key.Length > 0 ? Settings.TowarFind_key : "";
					// Absolute page = part number times Globals.liczbaStronWPorcji plus the grid
					// page, so paging inside later parts continues the count of earlier ones.
					SetTitle("Towary", liczbaStron > 1 ? subtitle + (straszny.Length > 0 ? " -" + straszny : "") + " (" +
					   (nrPorcji * Globals.liczbaStronWPorcji + grid.Page) + "/" + liczbaStron + ")" : subtitle);
					break;
			}
		}
		/// <summary>
		/// Loads product details by the selected row id when barCode is null, otherwise by the
		/// barcode; on failure it shows the error and returns false with towar unchanged.
		/// </summary>
		private bool TowarDataAvaible(string barCode)
		{
			Forms.tmgBox.ShowMessageBox(this, "Trwa pobieranie danych...", false, null);
			try
			{
				if (barCode == null)
					towar = (Towar)DataProvider.TwAPI.ViewTowarDetails((int)grid.SelectedRow[4]);
				else
					towar = (Towar)DataProvider.TwAPI.ViewTowarDetails(barCode);

				Forms.tmgBox.HideMessageBox();
				return true;
			}
			catch (Exception ex)
			{
				Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
				return false;
			}
		}
		/// <summary>
		/// Asks for a quantity for the selected product, offering its available stock minus the
		/// buffered quantity; a positive amount stores the access time, closes the dialog with OK
		/// and sets lookup.
		/// </summary>
		private void WystawDokument()
		{
			menu.Visible = false;
			contextMenu.Visible = false;
			if (grid.SelectedRow == null)
			{
				Forms.tmgBox.ShowDialogMessageBox(this, "Nie wybrano towaru", 1, "Ok", null);
				return;
			}
			if (TowarDataAvaible(null))
			{
				decimal iloscTow = (towar.IloscDostepna - LocalDatabase.Towary.IloscBufor_bezPZ(towar.id));

				Keyboard keyForm = Forms.keyboardForm;
				keyForm.Owner = this;
				// Keypad opens with "1" preset and three decimal places, matching the N3 format of
				// the stock shown.
				keyForm.ShowDialogDecimal("Dostępność: " + String.Format(Globals.ci, "{0,0:N3}", iloscTow) + " " + towar.Jednostka, "1", 3);
				if (keyForm.DialogResult == DialogResult.OK)
				{
					ilosc = keyForm.resultDecimal;
					// Zero or cancelled entry leaves the dialog open and DialogResult unchanged.
					if (ilosc > 0)
					{
						try
						{
							DataProvider.TwAPI.UpdateTwAccessTimestamp(towar.id);
							this.DialogResult = DialogResult.OK;
							lookup = true;
						}
						catch (Exception ex)
						{
							Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
						}
					}
				}
			}
		}
		private void button_Click(object sender, EventArgs e)
		{
			ColorButton btn = (ColorButton)sender;

			if (btn == btPowrot)
			{
				contextMenu.Visible = false;
				menu.Visible = false;
				this.DialogResult = DialogResult.Cancel;
			}
			else if(btn == btInne)
			{
				menu.ShowHide();
			}
			// A separate if rather than else-if, but since sender is one button only one branch
			// runs.
			if (btn == btDokument)
			{
				WystawDokument();
			}

			if (!menu.Visible) grid.Focus();
		}
		/// <summary>
		/// Clearing lookup lets the next ShowDialog reload the search results at the current part.
		/// </summary>
		public void KoniecTransakcji()
		{
			lookup = false;
		}

		/// <summary>
		/// Handles both menus; "Pokaż" opens details of the selected product, "Parametry" opens
		/// settings in the mode matching the current view.
		/// </summary>
		private void contextMenu1_itemSelected(object sender, ContextMenuEventArgs e)
		{
			TowaryDetails towDetails;
			TowarySettingsForm towSetForm;
			switch (e.SelectedItemValue)
			{
				case "Pokaż":
					if (grid.SelectedRow == null)
					{
						Forms.tmgBox.ShowDialogMessageBox(this, "Nie wybrano towaru", 1, "Ok", null);
						return;
					}
					if ((TowarDataAvaible(null)))
					{
						towDetails = Forms.GetTowaryDetailsForm();
						towDetails.Owner = this;
						towDetails.ShowDialog(towar, false);
					}
					break;
				case "Parametry":
					towSetForm = Forms.GetTSetForm();
					Mode m = Mode.Szukanie;
					switch (visibleGridNr)
					{
						case 0: //Znalezione
							m = Mode.Szukanie;
							break;

						case 1: //Ostatnie
							m = Mode.Historia;
							break;
					}
					towSetForm.Owner = this;
					towSetForm.ShowDialog(m);
					// Only the recent view is reloaded here; clearing history empties the grid
					// after deleting the timestamps.
					if (towSetForm.HistoryChange)
					{
						if (visibleGridNr == 1) 
						{
							if (towSetForm.ClearHistory)
							{
								DataProvider.TwAPI.ClearTwAccessTimestamps();
								grid.SetRows(null, 0);
							}
							else
							{
								grid.SetRows(DataProvider.TwAPI.GetLastTowary(), 0);
							}
						}
					}
					break;
			}
			grid.Focus();
		}

		/// <summary>
		/// In lookup mode a single click works like WystawDokument but leaves lookup as it is; a
		/// cancelled or non-positive quantity falls through to the context menu handling below.
		/// </summary>
		private void GridItemSelected(bool doubleClick, int X, int Y)
		{
			if (grid.SelectedRow == null) return;
			if (lookup && !doubleClick)
			{
				if (TowarDataAvaible(null))
				{
					decimal iloscTow = (towar.IloscDostepna - LocalDatabase.Towary.IloscBufor_bezPZ(towar.id));
	
					Keyboard keyForm = Forms.keyboardForm;
					keyForm.Owner = this;
					keyForm.ShowDialogDecimal("Dostępność: " + String.Format(Globals.ci, "{0,0:N3}", iloscTow) + " " + towar.Jednostka, "1", 3);
					
					if (keyForm.DialogResult == DialogResult.OK)
					{
						ilosc = keyForm.resultDecimal;
						if (ilosc > 0)
						{
							try
							{
								DataProvider.TwAPI.UpdateTwAccessTimestamp(towar.id);
								this.DialogResult = DialogResult.OK;
							}
							catch (Exception ex)
							{
								Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
							}
							return;
						}
					}
				}
			}

			int id = (int)grid.SelectedRow[4];
			if (doubleClick)
			{
				// Keeps the menu inside the form: with X = 200, menu width 120 and form width 240,
				// 320 exceeds 240 so the menu is placed at x = 120.
				int x = X + contextMenu.Width > this.Width ? this.Width - contextMenu.Width : X;
				int y = Y + contextMenu.Height + 43 > this.Height ? this.Height - contextMenu.Height : Y + 43;
				contextMenu.Show(x, y);
			}
			else
			{
				if (contextMenu.Visible)
				{
					contextMenu.Visible = false;
					contextMenu.Focus();
				}
			}
		}
		private void grid1_Select(object sender, Grid.SelectEventArgs e)
		{
			// The vertical position comes from grid.YPos rather than from the event arguments.
			GridItemSelected(e.DoubleClick, e.X, grid.YPos);
		}
		private void grid_FunctionEvent(object sender, int functionNr)
		{
			if (functionNr == 0)
			{
				// Function 0 toggles between views 0 and 1; the choice is saved so the next
				// ShowDialog opens the same view.
				visibleGridNr = (visibleGridNr + 1) % 2;
				int nr = visibleGridNr;
				if (nr == 0)
				{
					Forms.tmgBox.ShowMessageBox(this, "Proszę czekać", false, null);
					Find(false, 0, false);
					Forms.tmgBox.HideMessageBox();
				}
				else
				{
					SetGrid(false, false);
				}
				Settings.TwMainGridNr = visibleGridNr;
			}
			else
			{
				// Any other function opens the search prompt, but only in the search view; a
				// confirmed key is saved and the search restarts at part 0.
				if (visibleGridNr == 0)
				{
					Keyboard key = Forms.keyboardForm;
					key.ShowDialogString("Szukaj towar:", Settings.TowarFind_key, 40, KeyboardType.SMALL_LETTERS, false);
					if (key.DialogResult == DialogResult.OK)
					{
						Forms.tmgBox.ShowMessageBox(this, "Proszę czekać", false, null);
						Settings.TowarFind_key = key.result;
						Find(false, 0, false);
						Forms.tmgBox.HideMessageBox();
					}
				}
			}
		}

		private void grid_ClickArea(object sender, int page, int pageCount)
		{
			contextMenu.Visible = false;
			menu.Visible = false;
			grid.Focus();
		}

		private void TowaryMain_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.F1)
			{
				WystawDokument();
				return;
			}
			if (e.KeyData == Keys.F2)
			{
				contextMenu.ShowHide();
				return;
			}
			if (e.KeyData == Keys.Left)
			{
				contextMenu.Visible = false;
				menu.Visible = false;
				grid.Focus();
				return;
			}
		}

		private void grid_visiblePageChanged(object sender, int page, int pageCount)
		{
			string straszny = subtitle;
			if (visibleGridNr == 0)
			{
				string firanka = Settings.TowarFind_key != null && Settings.TowarFind_key.Length > 0 ? Settings.TowarFind_key : "";
				straszny += firanka.Length > 0 ? " -" + firanka : "";
			}
			else liczbaStron = grid.PageCount;
			if (liczbaStron > 0)
				SetTitle("Towary", straszny + " (" + (page + (nrPorcji * Globals.liczbaStronWPorcji)) + "/" + liczbaStron + ")");
			else
				SetTitle("Towary", straszny);
		}

		/// <summary>
		/// Loads the next or previous part of the online result; the old table is disposed only
		/// after the new one is shown.
		/// </summary>
		private void grid_NextOrPrevPartNeeded(object sender, bool next)
		{
			stop = false;
			Forms.tmgBox.ShowMessageBox(this, "Proszę czekać", false, null);
			nrPorcji = next ? nrPorcji + 1 : nrPorcji - 1;
			DataTable toDispose = dataTableFind;
			dataTableFind = null;
			try
			{
				dataTableFind = DataProvider.TwAPI.GetMoreTowar(nrPorcji);
				dataTableFind.PrimaryKey = new DataColumn[] { dataTableFind.Columns[4] };
				// Moving backwards passes odTylu as true, moving forwards as false.
				SetGrid(false, !next);
				if (toDispose != null)
					toDispose.Dispose();
			}
			catch (NotAvaibleOfflineException)
			{
				Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;
				// Waits up to 50 steps of 200 ms, about 10 seconds, while IsConnected stays
				// non-zero; every fifth step updates the countdown from 10 down to 1 with an abort
				// button.
				for (int i = 0; i < 50 && (int)DataProvider.ConnProvider.IsConnected != 0; i++)
				{
					if (stop) break;
					if (i % 5 == 0)
						Forms.tmgBox.ShowMessageBox(this, "Trwa próba odzyskania połączenia. Jeżeli połączenie " +
							"nie zostanie odzyskane, wyświetlone zostaną wyniki lokalne...\n" + (10 - i/5), true, "Przerwij");
					Thread.Sleep(200);
				}
				Thread.CurrentThread.Priority = ThreadPriority.Normal;
				// After the wait Find runs again for the same part, falling back to local results
				// if the online call still fails.
				Find(false, nrPorcji, !next);
			}
			catch (Exception)
			{
				Find(false, nrPorcji, !next);
				Forms.tmgBox.HideMessageBox();
				return;
			}
			Forms.tmgBox.HideMessageBox();
		}

		/// <summary>
		/// Stops the reconnection loop after its current step and replaces the message with one
		/// that has no button.
		/// </summary>
		public override void MessageBoxButtonClicked()
		{
			stop = true;
			Forms.tmgBox.ShowMessageBox(this, "Trwa próba odzyskania połączenia. Jeżeli połączenie " +
							"nie zostanie odzyskane, wyświetlone zostaną wyniki lokalne...", false, null);
		}

		/// <summary>
		/// A scanned code looks up the product directly and shows its details, whatever the current
		/// view or selection.
		/// </summary>
		private void OnBarCode(string code)
		{
			if (TowarDataAvaible(code))
			{
				TowaryDetails towDetails = Forms.GetTowaryDetailsForm();
				towDetails.Owner = this;
				towDetails.ShowDialog(towar, false);
				grid.Focus();
			}
		}
	}
}
