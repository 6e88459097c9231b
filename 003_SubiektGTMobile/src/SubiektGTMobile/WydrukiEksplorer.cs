/*
 * Lists the saved printout files in a paged grid, where the user can print, open or delete them or
 * change the print settings. `ShowDialog` reloads the rows through `Fill` each time the form
 * opens, and the title shows "page/pageCount" whenever there is more than one page. The "..."
 * button menu and the double-click context menu carry the same item strings. Both menus feed one
 * handler that dispatches on the selected text, so the shared item array and the switch labels
 * must stay identical.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using SGTM;
using SGTM.AppCode;

namespace SubiektGTMobile
{
    public class WydrukiEksplorer : MasterForm
    {
        private System.ComponentModel.IContainer components;
        private menuTest.ContextMenu contextMenu;
        private ColorButton btInne;
        
        private menuTest.ContextMenu menu;

        /// <summary>
        /// These texts are also the values `contextMenu_itemSelected` switches on, so renaming an
        /// item here without changing its case label makes that action unreachable.
        /// </summary>
        private string[] menuString = new string[]{
                                                        "Drukuj na drukarce",
                                                        "Otwórz",
                                                        "Usuń",
                                                        "Usuń wszystko",
                                                        "Parametry"
                                                     };

        private ColorButton btDokument;
        private Grid grid;

        public WydrukiEksplorer()
        {
            InitializeComponent();
            this.SetTitle("Wydruki");
            
            menu.SetItems(menuString);
            contextMenu.SetItems(menuString);
                        
        }

        /// <summary>
        /// The rows are re-read on every opening, so files added or removed since the last visit
        /// show up. The icon calls with -1 run before the base dialog starts.
        /// </summary>
        public DialogResult ShowDialog()
        {
           Fill();
           grid.Show1Icon(-1);
           grid.Show2Icon(-1);
           return base.ShowDialog();
        }

        private void Fill()
        { 
            // The grid is filled from `DocFilesManager` using the PDF/TXT visibility flags and the
            // sort setting. The third argument is true for every sort value except 1.
            grid.SetRows(AppCode.DocFilesManager.GetWydruki(Settings.Wydruki_showPDF, Settings.Wydruki_showTXT), Settings.Wydruki_sortBy, Settings.Wydruki_sortBy != 1);
            if (grid.PageCount > 1)
                this.SetTitle("Wydruki","1/" + grid.PageCount);
            else
                this.SetTitle("Wydruki");
        }

        /// <summary>
        /// One handler serves the back, "..." and print buttons. Back hides both menus before
        /// closing with Cancel, so no menu is left visible after the form closes.
        /// </summary>
        private void bt_MouseDown(object sender, MouseEventArgs e)
        {
            ColorButton bt = (ColorButton)sender;
            if (bt == btPowrot)
            {
                this.contextMenu.Visible = false;
                this.menu.Visible = false;
                DialogResult = DialogResult.Cancel;
            }
            else if (bt == btInne)
            {
                this.menu.ShowHide();
            }
            if (bt == btDokument)
                Drukuj();

            // Focus goes back to the grid unless the "..." menu has just been opened.
            if (!menu.Visible)
                this.grid.Focus();
        }

        private void contextMenu_itemSelected(object sender, menuTest.ContextMenuEventArgs e)
        {
            switch (e.SelectedItemValue)
            {
                case "Drukuj na drukarce":
                    Drukuj();
                    break;
                case "Usuń":
                    Usun();
                    break;
                case "Usuń wszystko":
                    UsunWszystko();
                    break;
                case "Otwórz":
                    Otworz();
                    break;
                case "Parametry":
                    WydrukiSet set = Forms.wydrukiSet;
                    set.Owner = this;
                    set.ShowDialog(true);
                    // The grid is refilled after the settings dialog closes, because the PDF/TXT
                    // filters and sort order it reads may have changed.
                    Fill();
                    break;
            }
            grid.Focus();
        }

        private void Drukuj()
        {
            if (grid.SelectedRow != null)
            {
                // Column 2 holds the file type; any selected row whose type is not "TXT" is
                // refused with a message.
                if (!grid.SelectedRow[2].Equals("TXT"))
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, "mobilny Subiekt umożliwia drukowanie tylko plików w formacie TXT", 1, "Anuluj", null);
                    return;
                }
 
                try
                {
                    // Column 0 is the file name, and it is joined to `Settings.Wydruki_path`
                    // without inserting a separator.
                    SGTM.AppCode.DataProvider.WydrAPI.OperacjaNaPlikuWydruku_LokalnyPlik(true, false, Settings.Wydruki_path + grid.SelectedRow[0], this);
                }
                catch (Exception e)
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, e.Message, 1, "Ok", null);
                }
            }
        }

        private void Usun()
        {
            if (grid.SelectedRow != null)
            {
                try
                {
                    // Only the bare file name from column 0 is passed. The grid row is removed
                    // only if `DeleteFile` did not throw, so on failure the list still shows the
                    // file.
                    AppCode.DocFilesManager.DeleteFile(grid.SelectedRow[0].ToString());
                    grid.RemoveSelectedRow();
                }
                catch (Exception e)
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, e.Message, 1, "Ok", null);
                }
            }
        }

        private void UsunWszystko()
        {
            try
            {
                AppCode.DocFilesManager.DeleteAll();
                // The grid is cleared with a null table instead of being re-read from disk.
                grid.SetRows((DataTable)null, -1);
            }
            catch (Exception e)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, e.Message, 1, "Ok", null);
            }
        }

        private void Otworz()
        {
            if (grid.SelectedRow != null)
            {
                try
                {
                    Forms.tmgBox.ShowMessageBox(this, "Trwa otwieranie pliku...", false, null);
                    AppCode.DocFilesManager.OpenFileInExternalApplication(Settings.Wydruki_path + grid.SelectedRow[0]);
                    Forms.tmgBox.HideMessageBox();
                }
                catch
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, "Nie udało się otworzyć pliku. Sprawdź ustawienia wydruków.", 1, "Ok",null );
                }
            }
        }

        private void grid_Select(object sender, Grid.SelectEventArgs e)
        {
            if (e.DoubleClick)
            {
                // A double-click opens the context menu next to the tap, clamped to stay inside
                // the form. For example, with a form width of 240, a menu width of 120 and e.X =
                // 200, 200 + 120 = 320 > 240, so posx = 240 - 120 = 120.
                int posx = e.X + contextMenu.Width > this.Width ? this.Width - contextMenu.Width : e.X;
                // Vertically the menu sits 43 pixels below `grid.YPos` unless it would run past
                // the bottom. With a height of 320, a menu height of 40 and YPos = 250, 250 + 40 +
                // 43 = 333 > 320, so posy = 320 - 40 = 280.
                int posy = grid.YPos + contextMenu.Height + 43 > this.Height ? this.Height - contextMenu.Height : grid.YPos + 43;
                this.contextMenu.Show(posx, posy);
            }
            else
            {
                // A single tap only closes an open context menu and does not open anything.
                if (contextMenu.Visible)
                {
                    this.contextMenu.Visible = false;
                    this.contextMenu.Focus();
                }
            }
        }

        private void grid_ClickArea(object sender, int page, int pageCount)
        {

            this.contextMenu.Visible = false;
            this.menu.Visible = false;
            this.grid.Focus();
        }


        private void grid_visiblePageChanged(object sender, int page, int pageCount)
        {
            if (pageCount > 1)
                this.SetTitle("Wydruki", page + "/" + pageCount);
            else
                this.SetTitle("Wydruki");
        }

        /// <summary>
        /// When a button on the message box is pressed, the print run for this form is stopped.
        /// </summary>
        public override void MessageBoxButtonClicked()
        {
            AppCode.Printer.StopPrinting(this);
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.contextMenu = new menuTest.ContextMenu();
            this.btInne = new SGTM.ColorButton();
            this.menu = new menuTest.ContextMenu();
            this.btDokument = new SGTM.ColorButton();
            this.grid = new SGTM.Grid();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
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
            this.contextMenu.TabIndex = 147;
            this.contextMenu.UpperBoundBmp = ((uint)(77u));
            this.contextMenu.Visible = false;
            this.contextMenu.itemSelected += new menuTest.ContextMenu.ContextMenuDelegate(this.contextMenu_itemSelected);
            // 
            // btInne
            // 
            this.btInne.BackColor = System.Drawing.Color.White;
            this.btInne.ButtonText = "...";
            this.btInne.ButtonTextSecondLine = "";
            this.btInne.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.btInne.ForeColor = System.Drawing.SystemColors.Highlight;
            this.btInne.Location = new System.Drawing.Point(120, 280);
            this.btInne.Name = "btInne";
            this.btInne.NotPressed = ((uint)(7u));
            this.btInne.Pressed = ((uint)(6u));
            this.btInne.Size = new System.Drawing.Size(120, 40);
            this.btInne.TabIndex = 148;
            this.btInne.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
            // 
            // menu
            // 
            this.menu.BackColor = System.Drawing.Color.AliceBlue;
            this.menu.Location = new System.Drawing.Point(120, 80);
            this.menu.LowerBoundBmp = ((uint)(78u));
            this.menu.Name = "menu";
            this.menu.NotSelectedItemBmp = ((uint)(75u));
            this.menu.SelectedItemBmp = ((uint)(76u));
            this.menu.SeparatorBmp = ((uint)(77u));
            this.menu.Separators = new int[] {
        1};
            this.menu.Size = new System.Drawing.Size(120, 80);
            this.menu.TabIndex = 151;
            this.menu.UpperBoundBmp = ((uint)(77u));
            this.menu.Visible = false;
            this.menu.itemSelected += new menuTest.ContextMenu.ContextMenuDelegate(this.contextMenu_itemSelected);
            // 
            // btDokument
            // 
            this.btDokument.BackColor = System.Drawing.Color.White;
            this.btDokument.ButtonText = "Drukuj na drukarce";
            this.btDokument.ButtonTextSecondLine = "";
            this.btDokument.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.btDokument.ForeColor = System.Drawing.SystemColors.Highlight;
            this.btDokument.Location = new System.Drawing.Point(0, 280);
            this.btDokument.Name = "btDokument";
            this.btDokument.NotPressed = ((uint)(64u));
            this.btDokument.Pressed = ((uint)(65u));
            this.btDokument.Size = new System.Drawing.Size(120, 40);
            this.btDokument.TabIndex = 150;
            this.btDokument.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
            // 
            // grid
            // 
            this.grid.Alpha = 1;
            this.grid.Combobox = false;
            this.grid.EmptyText = "Brak wydruków";
            this.grid.HeaderHeight = 0;
            this.grid.Location = new System.Drawing.Point(0, 40);
            this.grid.Name = "grid";
            this.grid.Page = 1;
            this.grid.RowHeight = 40;
            this.grid.Size = new System.Drawing.Size(240, 240);
            this.grid.TabIndex = 149;
            this.grid.Typ = SGTM.GridType.Wydruki;
            this.grid.UnderlineSelected = true;
            this.grid.Visible1Fun = 0;
            this.grid.Visible2Fun = 0;
            this.grid.VisibleColumn = 1;
            this.grid.Select += new SGTM.Grid.SelectDelegate(this.grid_Select);
            this.grid.ClickArea += new SGTM.Grid.GridAreaClick(this.grid_ClickArea);
            this.grid.visiblePageChanged += new SGTM.Grid.VisiblePageChanged(this.grid_visiblePageChanged);
            // 
            // WydrukiEksplorer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.contextMenu);
            this.Controls.Add(this.btInne);
            this.Controls.Add(this.menu);
            this.Controls.Add(this.btDokument);
            this.Controls.Add(this.grid);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "WydrukiEksplorer";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.grid, 0);
            this.Controls.SetChildIndex(this.btDokument, 0);
            this.Controls.SetChildIndex(this.menu, 0);
            this.Controls.SetChildIndex(this.btInne, 0);
            this.Controls.SetChildIndex(this.contextMenu, 0);
            this.ResumeLayout(false);

        }
    }
}
