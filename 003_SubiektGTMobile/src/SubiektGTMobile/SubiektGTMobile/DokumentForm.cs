/*
 * Shows a read-only summary of one document on a tabbed screen. ShowDialog copies values from the
 * Dokument, the Calculator total and the local category dictionary into labels, and picks the
 * payment or order panels by document kind. Tabs A and B raise one of two overlapping panels, the
 * contractor link raises a third overlay, and the shared back/Ok handler closes that overlay
 * before it closes the form. Open the form through ShowDialog(dok), because the click handlers
 * read the stored document.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SubiektGTMobile
{
    public partial class DokumentForm : SGTM.MasterForm
    {
        /// <summary>
        /// Set only by ShowDialog(dok). The contractor-details and item-preview handlers
        /// dereference it, so it must be set before either can run.
        /// </summary>
        Obiekty.Dokument dok;

        public DokumentForm()
        {
            InitializeComponent();
        }

        public DialogResult ShowDialog(Obiekty.Dokument dok)
        {
            this.dok = dok;
            // Both content panels sit at (0,40), so z-order decides which one shows; start on tab
            // A with panel_1 on top.
            tabA.Checked = true;
            panel_1.BringToFront();
            SetTitle(dok.TypDokumentuToString(), dok.Symbol);

            // btPowrot_Click uses this flag to choose between closing the overlay and closing the
            // form, so it must start false.
            panelKh.Visible = false;

            lbIlePoz.Text = dok.Pozycje.Count.ToString();

            // Must run before OgolemBrutto is read below. The gross total comes from the
            // Calculator's state, not from a field of dok.
            AppCode.Calculator.CalculateOgolem(dok);

            Obiekty.DokumentEnum dokEnum = dok.GetDokEnum();

            lbKontrahent.Text = dok.NazwaPelnaKontrahenta;

            lbKhNazwa.Text = dok.NazwaPelnaKontrahenta;
            lbKhAdres.Text = dok.AdresKontrahenta;
            lbKhNIP.Text = dok.NIP;

            // Width 0 with N2 gives two decimals and group separators from Globals.ci, e.g. 1234.5
            // becomes 1234.50 with that culture's separators.
            lbDoZaplaty.Text = String.Format(SGTM.AppCode.Globals.ci, "{0,0:N2}", AppCode.Calculator.OgolemBrutto);

            lbMiejsce.Text = dok.MiejsceWystawienia;
            lbData.Text = dok.DataWystawienia.ToString("d-MM-yyyy");
            // Only PZ gets the "Wydał" caption. Every other type gets "Odebrał", and the same
            // field fills the value either way.
            if (dokEnum == Obiekty.DokumentEnum.PZ)
            {
                lbStrona.Text = "Wydał";
            }
            else
            {
                lbStrona.Text = "Odebrał";
            }
            lbOdebral.Text = dok.FSRSZKWZOdebralPZWystawil;
            
            lbKategoria.Text = localDB.LocalDatabase.Slowniki.Kategorie_getName(dok.KategoriaId);

            lbTytul.Text = dok.Tytul;
            lbPodtytul.Text = dok.Podtytul;
            lbUwagi.Text = dok.Uwagi;

            // The order panels and payment panels share one spot. ZK shows the order pair, FS, PAi
            // and RS show the payment pair, and any other type hides all four, leaving that area
            // blank.
            if (dokEnum == Obiekty.DokumentEnum.ZK)
            {
                panelZamLewy.Visible = true;
                panelZamPrawy.Visible = true;
                lbNrOryginalu.Text = dok.NumerOryginalu;
                lbTerminRealizacji.Text = dok.PlatnoscKredytTerminRealizacji.ToString("d-MM-yyyy");
                panelFakLewy.Visible = false;
                panelFakPrawy.Visible = false;
            }
            else if (dokEnum == Obiekty.DokumentEnum.FS || dokEnum == Obiekty.DokumentEnum.PAi || dokEnum == Obiekty.DokumentEnum.RS)
            {
                panelZamLewy.Visible = false;
                panelZamPrawy.Visible = false;
                lbGotowka.Text = String.Format(SGTM.AppCode.Globals.ci, "{0,0:N2}", dok.PlatnoscGotowkaKwota);
                lbKredyt.Text = String.Format(SGTM.AppCode.Globals.ci, "{0,0:N2}", dok.PlatnoscKredytKwota);
                lbNrOryginalu.Text = dok.NumerOryginalu;
                // With a zero credit amount there is no due date, so the due-date and remaining
                // labels are cleared.
                if (dok.PlatnoscKredytKwota != 0)
                {
                    lbTerminPl.Text = dok.PlatnoscKredytTerminRealizacji.ToString("d-MM-yyyy");
                    // Red only when the due date is earlier than now and something is still owed.
                    // For example, a date one day past with 0 owed stays black.
                    if (dok.PlatnoscKredytTerminRealizacji.CompareTo(DateTime.Now) < 0 && dok.PozostaloDoZaplaty > 0)
                    {
                        lbTerminPl.ForeColor = Color.Red;
                    }
                    else
                    {
                        lbTerminPl.ForeColor = Color.Black;
                    }
                    if (dok.PozostaloDoZaplaty > 0)
                    {
                        lbPozostalo.Text = String.Format(SGTM.AppCode.Globals.ci, "{0,0:N2}", dok.PozostaloDoZaplaty);
                        lbPozostalo.ForeColor = Color.Red;
                    }
                    else
                    {
                        lbPozostalo.Text = "";
                    }
                }
                else
                {
                    lbTerminPl.Text = "";
                    lbPozostalo.Text = "";
                }
                panelFakLewy.Visible = true;
                panelFakPrawy.Visible = true;
            }
            else
            {
                panelZamLewy.Visible = false;
                panelZamPrawy.Visible = false;
                panelFakLewy.Visible = false;
                panelFakPrawy.Visible = false;
            }

            lbStatDok.Text = Obiekty.Dokument.Status2String(dok.StatusDokumentu);
            
            // Blocks until a handler sets DialogResult.
            return base.ShowDialog();
        }

        private void btKh_Click(object sender, EventArgs e)
        {
            panelKh.Visible = true;
            panelKh.BringToFront();
        }

        /// <summary>
        /// Shared by btPowrot, khOk, btOK and colorButton1. When the contractor overlay is open,
        /// the first press only closes it, and a later press closes the form.
        /// </summary>
        private void btPowrot_Click(object sender, EventArgs e)
        {
            if (panelKh.Visible)
            {
                panelKh.SendToBack();
                panelKh.Visible = false;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btKartotekaKh_Click(object sender, EventArgs e)
        {
            // The progress box is hidden only after the fetch succeeds.
            SGTM.Forms.tmgBox.ShowMessageBox(this, "Trwa pobieranie danych...", false, null);
            try
            {
                Obiekty.Kontrahent obKh = (Obiekty.Kontrahent)SGTM.AppCode.DataProvider.KhAPI.ViewKontrahentDetails(dok.KontrahentId);
                SGTM.Forms.tmgBox.HideMessageBox();

                SGTM.KontrahenciDetailsForm f = SGTM.Forms.GetKontrahenciDetailsForm();
                f.Owner = this;
                f.ShowDialog(obKh);
            }
            catch (Exception ex)
            {
                SGTM.Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
            }
        }

        /// <summary>
        /// Wired to MouseDown, not Click, for both tabs. The sender tells which panel to raise.
        /// </summary>
        private void tab_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender == tabA)
            {
                panel_1.BringToFront();
            }
            else if (sender == tabC)
            {
                panel_2.BringToFront();
            }
        }

        private void linkLabel1_Click(object sender, EventArgs e)
        {
            // This type/subtype pair is refused with the message below, and the preview form is
            // never opened for it.
            if (dok.TypDokumentu == 2 && dok.PodtypDokumentu == 2)
            {
                SGTM.Forms.tmgBox.ShowDialogMessageBox(this, "Nie ma możliwości podglądu pozycji faktury zbiorczej.", 1, "Ok", null);
                return;
            }

            SGTM.TransakcjaPodglad f = SGTM.Forms.transPodglad;
            f.Owner = this;
            f.ShowDialog(dok, false);
        }

    }
}
