/*
 * Shows one Towar read-only in a modal dialog. It has three white panels stacked at the same spot:
 * basic data, prices, and features with remarks. ShowDialog sets the title, picks tab A and fills
 * every control through setTowar before blocking. setTowar reads dictionary names, buffered
 * quantities and price levels from LocalDatabase. It also stores the Towar in the field that the
 * Składniki and Powiązany handlers read later.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using SGTM.AppCode;
using Obiekty;
using SubiektGTMobile;
using SubiektGTMobile.localDB;



namespace SGTM
{
    public partial class TowaryDetails : MasterForm
    {
        public TowaryDetails()
        {
            InitializeComponent();
            gridCeny.AddColumn("Nazwa", 70, StringAlignment.Near);
            gridCeny.AddColumn("Netto", 85, StringAlignment.Far);
            gridCeny.AddColumn("Brutto", 85, StringAlignment.Far);
            gridCechy.AddColumn("Nazwa", gridCechy.Width, StringAlignment.Near);
            SetTitle("Towar");
        }

        #region Api
        public DialogResult ShowDialog(Obiekty.Towar t, bool skladnik)
        {
            if (LocalDatabase.Towary.IsMobilny(t.id)) textBoxSymbol.ForeColor = System.Drawing.Color.Black;
            else textBoxSymbol.ForeColor = System.Drawing.Color.Red;



            SetTitle("Towar", skladnik ? "Dane składnika" : "Przeglądanie danych");

            // Selecting tab A and raising its panel makes the dialog open on basic data, since the
            // tab handler alone decides which stacked panel is visible.
            tabA.Checked = true;
            panelPodstawowe.BringToFront();

            setTowar(t);
            return base.ShowDialog();
        }
        #endregion

        private void setTowar(Obiekty.Towar t)
        {
            if (t.Zablokowany) textBoxSymbol.ForeColor = System.Drawing.Color.Red;
            else textBoxSymbol.ForeColor = System.Drawing.Color.Black;

            decimal lStanMobilny_Bufor = LocalDatabase.Towary.IloscBufor_bezPZ(t.id);
            decimal lStanMobilny_Bufor_PZ = LocalDatabase.Towary.IloscBufor_PZ(t.id);

            // Dostępne subtracts only the non-PZ buffer, while Bufor shows both buffers summed.
            // For example, IloscDostepna 10, bufor 2.5 and bufor PZ 1 give 7.5 available and 3.5
            // buffered, each with three decimals and the unit.
            lbDost.Text = string.Format(Globals.ci, "{0,0:N3}", t.IloscDostepna - lStanMobilny_Bufor) + " " + t.Jednostka;
            lbRez.Text = string.Format(Globals.ci, "{0,0:N3}", t.IloscZarezerwowana) + " " + t.Jednostka;
            lbBufor.Text = string.Format(Globals.ci, "{0,0:N3}", lStanMobilny_Bufor + lStanMobilny_Bufor_PZ) + " " + t.Jednostka;

            textBoxSymbol.Text = t.Symbol;
            textBoxNazwa.Text = t.Nazwa;
            textBoxRodzaj.Text = LocalDatabase.Slowniki.RodzajeTowaru_getNazwa(t.Rodzaj);
            // The components button appears only for Rodzaj value 8 and is hidden otherwise.
            if (t.Rodzaj == 8) btSkladniki.Visible = true;
            else btSkladniki.Visible = false;
            textBoxOpis.Text = t.Opis;
            lbRabat.Text = LocalDatabase.Slowniki.Rabaty_getName(t.RabatDomyslny) + " - " + LocalDatabase.Slowniki.Rabaty_getValue(t.RabatDomyslny) + "%";
            lbVAT.Text = LocalDatabase.Slowniki.VAT_getName(t.SprzedazVatId);
            textBoxGrupa.Text = LocalDatabase.Slowniki.TowarGrupy_getName(t.Grupa);
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("Nazwa");
                dt.Columns.Add("Netto");
                dt.Columns.Add("Brutto");

                // Builds one row per price level id. GetCena(true, …) fills the Netto column and
                // GetCena(false, …) fills Brutto. An ArgumentException for a level shows 0.00
                // instead of aborting the whole table.
                foreach (int id in LocalDatabase.Slowniki.PoziomyCen_GetIds())
                {
                    string nazwa = LocalDatabase.Slowniki.PoziomyCen_getName(id);

                    decimal cenaN;
                    try { cenaN = t.GetCena(true, id); }
                    catch (ArgumentException) { cenaN = 0; }

                    decimal cenaB;
                    try { cenaB = t.GetCena(false, id); }
                    catch (ArgumentException) { cenaB = 0; }

                    dt.Rows.Add(new object[] { nazwa, string.Format(Globals.ci, "{0,0:N2}",cenaN), string.Format(Globals.ci, "{0,0:N2}",cenaB) });
                }

                gridCeny.SetRows(dt, 0);
            }
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("Nazwa");
                foreach (int id_cechy in t.Cechy)
                    dt.Rows.Add(new object[] { LocalDatabase.Slowniki.CechyTw_getName(id_cechy) });
                gridCechy.SetRows(dt, 0);

                lbUwagi.Text = t.Uwagi;
                // The related-item label and button are shown only when AsortymentPowiazany
                // exists, and the text reads as name followed by id in parentheses. Otherwise they
                // are hidden and the text is cleared.
                if (t.AsortymentPowiazany != null)
                {
                    btPowiazany.Visible = true;
                    lbPowiazany.Visible = true;
                    tbPowiazany.Text = t.AsortymentPowiazany.Nazwa + " (" + t.AsortymentPowiazany.Id + ")";
                }
                else
                {
                    btPowiazany.Visible = false;
                    lbPowiazany.Visible = false;
                    tbPowiazany.Text = "";
                }
                // Stored last, because btSkladniki_Click and btPowiazany_Click read this field to
                // know which item to open.
                this.towar = t;

            }
        }

        private void buttonBack_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btSkladniki_Click(object sender, EventArgs e)
        {
            TowarSkladnikiForm f = Forms.GetSkladnikiForm();
            f.Owner = this;
            f.ShowDialog(towar.id);
        }

        private void btPowiazany_Click(object sender, EventArgs e)
        {
            try
            {
                // Loads the related item by id through TwAPI and shows it in a second details form
                // with the component title. Any exception from loading or showing is reported in a
                // message box instead of propagating.
                Obiekty.Towar t = SGTM.AppCode.DataProvider.TwAPI.ViewTowarDetails(towar.AsortymentPowiazany.Id);
                TowaryDetails f = Forms.GetTowaryDetailsForm2();
                f.Owner = this;
                f.ShowDialog(t, true);
            }
            catch (Exception ex)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1u, "Ok", null);
            }
        }

        /// <summary>
        /// All three panels sit at (0,40) with the same size, so bringing one to the front hides
        /// the other two.
        /// </summary>
        private void tab_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender == tabA)
                panelPodstawowe.BringToFront();
            if (sender == tabB)
                panelCeny.BringToFront();
            if (sender == tabC)
                panelCechy_Wlasne.BringToFront();
        }

        private void lbUwagi_GotFocus(object sender, EventArgs e)
        {
            // Moves focus back to the back button whenever the remarks box gets it, so the box
            // shows text without staying focused.
            btPowrot.Focus();
        }




    }
}
