/*
 * Preview of a document as it will be saved. ShowDialog takes the netto/brutto view chosen for the
 * document's type and fills the header labels. It then builds one grid row per position from the
 * values Calculator leaves after CalculatePozycja, and the totals from CalculateOgolem. The two
 * column buttons scroll the grid, and every other button closes the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Obiekty;
using SGTM.AppCode;
using SubiektGTMobile.AppCode;

namespace SGTM
{
    /// <summary>
    /// Podgląd dokumentu w postaci, w jakiej zostanie zapisany: nagłówek, pozycje, kwoty ogółem (Calculator).
    /// </summary>
    public class TransakcjaPodglad : MasterForm
    {
        private Label lbNumer;
        private Label lbKontrahent;
        private Label lbNetto;
        private Label lbVat;
        private Label lbBrutto;
        private Grid grid;
        private ColorButton btPoprzednia;
        private ColorButton btNastepna;

        public TransakcjaPodglad()
        {
            InitializeComponent();
            SetTitle("Podgląd dokumentu");
        }

        /// <param name="transakcja">true - dokument w trakcie wystawiania (Transakcja), false - dokument zapisany</param>
        public DialogResult ShowDialog(Dokument dok, bool transakcja)
        {
            DokumentEnum dokEnum = dok.GetDokEnum();
            // The view for this document type decides which variant, netto or brutto, goes in the
            // first price and value columns; the other variant goes in the second pair.
            Settings.DokWidok widok = Settings.TransakcjaSettings_Widok[dokEnum];

            if (transakcja)
                SetTitle("Podgląd transakcji", dok.TypDokumentuToString());
            else
                SetTitle("Podgląd dokumentu", dok.TypDokumentuToString());

            // A null or empty symbol means the document has no number yet, so a placeholder is
            // shown in its place.
            string symbol = (dok.Symbol != null && dok.Symbol.Length > 0) ? dok.Symbol : "(nowy dokument)";
            lbNumer.Text = symbol + " z dnia " + dok.DataWystawienia.ToString("d-MM-yyyy");
            lbKontrahent.Text = (dok.NazwaPelnaKontrahenta != null && dok.NazwaPelnaKontrahenta.Length > 0) ?
                dok.NazwaPelnaKontrahenta : "(bez kontrahenta)";

            // Rows.Add fills the cells by position, so the values passed below must keep this
            // column order.
            DataTable table = new DataTable();
            table.Columns.Add("Lp", typeof(int));
            table.Columns.Add("Nazwa", typeof(string));
            table.Columns.Add("Ilosc", typeof(string));
            table.Columns.Add("Wartosc", typeof(string));
            table.Columns.Add("Cena", typeof(string));
            table.Columns.Add("Rabat", typeof(string));
            table.Columns.Add("Vat", typeof(string));
            table.Columns.Add("Wartosc2", typeof(string));
            table.Columns.Add("Cena2", typeof(string));

            int lp = 1;
            foreach (Pozycja p in dok.Pozycje)
            {
                // Calculator returns its results through static members that each call overwrites,
                // so they must be read in this iteration before the next position is calculated.
                Calculator.CalculatePozycja(p, dok.LiczonyOdCenNetto);
                // A position with no linked Towar falls back to its own stored name and unit.
                string nazwa = p.Towar != null ? p.Towar.Nazwa : p.TwNazwa;
                string jm = p.Towar != null ? p.Towar.Jednostka : p.Jm;
                string wartoscNetto = "Wartość netto: " + Kwota(Calculator.WartoscNettoRabat);
                string wartoscBrutto = "Wartość brutto: " + Kwota(Calculator.WartoscBruttoRabat);
                string cenaNetto = "Cena netto: " + Kwota(Calculator.CenaNetto);
                string cenaBrutto = "Cena brutto: " + Kwota(Calculator.CenaBrutto);
                // With widok.cenaBrutto true, Cena gets "Cena brutto: …" and Cena2 gets "Cena
                // netto: …", and the same swap applies to the values. The quantity has three
                // decimals, and the VAT rate drops trailing zeros, so 23.00 shows as 23.
                table.Rows.Add(lp++, nazwa,
                    string.Format(Globals.ci, "{0,0:N3}", p.Ilosc) + " " + jm,
                    widok.wartoscBrutto ? wartoscBrutto : wartoscNetto,
                    widok.cenaBrutto ? cenaBrutto : cenaNetto,
                    "Rabat: " + Kwota(p.Rabat) + "%",
                    "VAT: " + string.Format(Globals.ci, "{0,0:0.##}", p.VatProcent) + "%",
                    widok.wartoscBrutto ? wartoscNetto : wartoscBrutto,
                    widok.cenaBrutto ? cenaNetto : cenaBrutto);
            }
            grid.SetRows(table, -1);

            // The totals are calculated only after the loop. The VAT label is brutto minus netto,
            // so 123.00 − 100.00 gives 23.00.
            Calculator.CalculateOgolem(dok);
            lbNetto.Text = "Netto: " + Kwota(Calculator.OgolemNetto);
            lbVat.Text = "VAT: " + Kwota(Calculator.OgolemBrutto - Calculator.OgolemNetto);
            lbBrutto.Text = "Brutto: " + Kwota(Calculator.OgolemBrutto);

            return base.ShowDialog();
        }

        /// <summary>
        /// Formats an amount with two decimals and group separators in the Globals.ci culture.
        /// </summary>
        private static string Kwota(decimal d)
        {
            return string.Format(Globals.ci, "{0,0:N2}", d);
        }

        /// <summary>
        /// btPowrot is also wired to this handler, so any sender other than the two column buttons
        /// cancels the dialog.
        /// </summary>
        private void bt_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender == btNastepna)
                grid.ShowNextColumn();
            else if (sender == btPoprzednia)
                grid.ShowPrevColumn();
            else
                this.DialogResult = DialogResult.Cancel;
        }

        private Label NowaEtykieta(int x, int y, int w, bool bold)
        {
            Label lb = new Label();
            lb.BackColor = Color.FromArgb(201, 208, 212);
            lb.Font = new Font("Tahoma", 8F, bold ? FontStyle.Bold : FontStyle.Regular);
            lb.Location = new Point(x, y);
            lb.Size = new Size(w, 18);
            return lb;
        }

        private void InitializeComponent()
        {
            this.lbNumer = NowaEtykieta(6, 43, 228, true);
            this.lbKontrahent = NowaEtykieta(6, 62, 228, false);
            this.lbNetto = NowaEtykieta(6, 242, 114, false);
            this.lbVat = NowaEtykieta(120, 242, 114, false);
            this.lbBrutto = NowaEtykieta(6, 260, 228, true);
            this.grid = new SGTM.Grid();
            this.btPoprzednia = new SGTM.ColorButton();
            this.btNastepna = new SGTM.ColorButton();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
            // 
            // grid
            // 
            this.grid.Alpha = 1;
            this.grid.Combobox = false;
            this.grid.EmptyText = "Brak pozycji";
            this.grid.HeaderHeight = 0;
            this.grid.Location = new System.Drawing.Point(0, 82);
            this.grid.Name = "grid";
            this.grid.Page = 1;
            this.grid.RowHeight = 40;
            this.grid.Size = new System.Drawing.Size(240, 160);
            this.grid.Typ = SGTM.GridType.Podglad;
            this.grid.UnderlineSelected = false;
            this.grid.Visible1Fun = -1;
            this.grid.Visible2Fun = -1;
            this.grid.VisibleColumn = 3;
            // 
            // btPoprzednia
            // 
            this.btPoprzednia.BackColor = System.Drawing.Color.White;
            this.btPoprzednia.ButtonText = "< Kolumna";
            this.btPoprzednia.ButtonTextSecondLine = "";
            this.btPoprzednia.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.btPoprzednia.Location = new System.Drawing.Point(0, 280);
            this.btPoprzednia.Name = "btPoprzednia";
            this.btPoprzednia.NotPressed = ((uint)(64u));
            this.btPoprzednia.Pressed = ((uint)(65u));
            this.btPoprzednia.Size = new System.Drawing.Size(120, 40);
            this.btPoprzednia.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
            // 
            // btNastepna
            // 
            this.btNastepna.BackColor = System.Drawing.Color.White;
            this.btNastepna.ButtonText = "Kolumna >";
            this.btNastepna.ButtonTextSecondLine = "";
            this.btNastepna.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.btNastepna.Location = new System.Drawing.Point(120, 280);
            this.btNastepna.Name = "btNastepna";
            this.btNastepna.NotPressed = ((uint)(7u));
            this.btNastepna.Pressed = ((uint)(6u));
            this.btNastepna.Size = new System.Drawing.Size(120, 40);
            this.btNastepna.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
            // 
            // TransakcjaPodglad
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.lbNumer);
            this.Controls.Add(this.lbKontrahent);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.lbNetto);
            this.Controls.Add(this.lbVat);
            this.Controls.Add(this.lbBrutto);
            this.Controls.Add(this.btPoprzednia);
            this.Controls.Add(this.btNastepna);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "TransakcjaPodglad";
            this.Text = "TransakcjaPodglad";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.ResumeLayout(false);
        }
    }
}
