/*
 * Runs the screen for building or editing one sales or warehouse document (dok), held together
 * with its customer (kh) and the index of the position on screen (widocznaPozycja). Each public
 * ShowDialog overload either loads an existing document or calls CreateDocument, may add a
 * customer or goods first, and then always goes through ShowDialogPrivate, which fills the three
 * overlapping tab panels and opens the form modally. Taps on the boxes go to the
 * SetTextBoxAndSave_Panel_N handlers, which edit dok and redraw through PrzeliczKwoty and
 * showPozycja. Every total comes from the static AppCode.Calculator, so its values are only valid
 * right after a CalculatePozycja or CalculateOgolem call. Finalizuj checks the document, then
 * saves it through Zapisz or ZapiszDoBufora.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace SGTM
{
    public partial class Transakcja : MasterForm
    {
        /// <summary>
        /// Caller form passed to a ShowDialog overload. CreateDocument uses it for the permission
        /// check and SprawdzIlosc uses it as the message owner. ShowDialogPrivate sets it back to
        /// null, so from then on messages are owned by this form.
        /// </summary>
        private MasterForm ownerForm;
        private Obiekty.Dokument dok;
        private Obiekty.Kontrahent kh;
        /// <summary>
        /// Index into dok.Pozycje of the position shown on panel 1, or -1 when there is none. Every
        /// add, remove or step updates it, and showPozycja falls back to clean(false) when it is
        /// negative.
        /// </summary>
        private int widocznaPozycja = -1;
        /// <summary>
        /// Maps a document type to the one-column table ("a") offered by the btbSkutekMag picker.
        /// The constructor fills it once and later code only reads it.
        /// </summary>
        private Dictionary<Obiekty.DokumentEnum, DataTable> statusTable;
        /// <summary>
        /// True only when an existing document is opened through ShowDialog(dok, owner). It only
        /// picks the wording of the cancel prompt for btPowrot.
        /// </summary>
        private bool edycja;
        /// <summary>
        /// Set by Zapisz and ZapiszDoBufora just before DialogResult becomes OK: false after a
        /// direct save, true when the document ended up in the buffer, including the offline
        /// fallback.
        /// </summary>
        private bool toBufor;

        /// <summary>
        /// Read by the caller once the dialog returns OK, to tell where the document was stored.
        /// </summary>
        public bool ToBufor
        {
            get { return toBufor; }
            set { toBufor = value; }
        }

        /// <summary>
        /// Bar-code reader hook. The constructor installs it on this form and it sends every
        /// scanned code to OnBarCode.
        /// </summary>
        private SubiektGTMobile.BarCodeReaderPlugin m_bcPlugin;

        /// <summary>
        /// Builds the controls once. The form is reused across dialogs, so per-document state is
        /// reset in the ShowDialog overloads through clean and CreateDocument, not here.
        /// </summary>
        public Transakcja()
        {
            InitializeComponent();

            // Limits the text of btPozycjaNowa to the part right of a 50-pixel left strip, scaled
            // for the device: with ScaleFactor 1 and the width of 180, the area runs from x=50 and
            // is 130 wide.
            btPozycjaNowa.SetButtonTextArea(new float[] { 50f * AppCode.PDA.ScaleFactor, 0, btPozycjaNowa.Width - 50f * AppCode.PDA.ScaleFactor, btPozycjaNowa.Height });
            // The order of these three entries sets the SelecedItemNr values 0, 1 and 2 that
            // contextMenu_itemSelected switches on.
            contextMenu.SetItems(new string[] { "Parametry", "Widok", "Podgląd" });

            // Builds the status choices. One DataTable instance is registered under FS, RS, PA and
            // PAi, a second under WZ and PZ, and ZK gets its own. The texts must be ones
            // Obiekty.Dokument.String2Status can map back.
            statusTable = new Dictionary<Obiekty.DokumentEnum, DataTable>();
            DataTable dt;
            dt = new DataTable();
            dt.Columns.Add("a");
            dt.Rows.Add(new object[] { "Wycofany" });
            dt.Rows.Add(new object[] { "Wywołany" });
            statusTable.Add(Obiekty.DokumentEnum.FS, dt);
            statusTable.Add(Obiekty.DokumentEnum.RS, dt);
            statusTable.Add(Obiekty.DokumentEnum.PA, dt);
            statusTable.Add(Obiekty.DokumentEnum.PAi, dt);

            dt = new DataTable();
            dt.Columns.Add("a");
            dt.Rows.Add(new object[] { "Wywołany" });
            statusTable.Add(Obiekty.DokumentEnum.WZ, dt);
            statusTable.Add(Obiekty.DokumentEnum.PZ, dt);

            dt = new DataTable();
            dt.Columns.Add("a");
            dt.Rows.Add(new object[] { "Bez rezerwacji" });
            dt.Rows.Add(new object[] { "Zarezerwowany" });
            // For ZK the choices are reservation states, matching the "Status rezerwacji:" label
            // that ShowDialogPrivate sets for that type.
            statusTable.Add(Obiekty.DokumentEnum.ZK, dt);

            SetTitle("Nowy dokument");

            // The delegate has to be set before Install, so the plugin has a target as soon as it
            // starts handing over codes.
            m_bcPlugin = new SubiektGTMobile.BarCodeReaderPlugin();
            m_bcPlugin.m_delegate = new SubiektGTMobile.BarCodeReaderPlugin.BCReaderDelegate(OnBarCode);
            m_bcPlugin.Install(this);
        }

        /// <summary>
        /// Starts a new empty document, asks for its type in RodzajDokForm and returns false if
        /// that dialog is cancelled or the permission check fails, so callers return Cancel without
        /// showing the form. On success dok has a type, a new GUID, the user's warehouse, no
        /// customer and the defaults from SetDokumentDefaults(true).
        /// </summary>
        private bool CreateDocument()
        {
            // dok is replaced before the type dialog opens, so even a cancelled attempt leaves a
            // fresh empty document behind.
            dok = new Obiekty.Dokument();
            dok.Pozycje = new System.Collections.ArrayList();
            
            SubiektGTMobile.RodzajDokForm form = Forms.rodzajDok;
            form.Owner = this;
            form.ShowDialog();
            if (form.DialogResult == DialogResult.OK)
            {
                // Each known type maps to a pair of codes for headers and for positions. A type
                // outside the switch keeps -1 and the permission check is skipped.
                int uprawNaNaglowki = -1;
                int uprawNaPozycje = -1;
                switch (form.DokEnum)
                {
                    case Obiekty.DokumentEnum.FS:
                        uprawNaNaglowki = 1102;
                        uprawNaPozycje = 1105;
                        break;
                    case Obiekty.DokumentEnum.PA:
                        uprawNaNaglowki = 1116;
                        uprawNaPozycje = 1119;
                        break;
                    case Obiekty.DokumentEnum.RS:
                        uprawNaNaglowki = 1117;
                        uprawNaPozycje = 1119;
                        break;
                    case Obiekty.DokumentEnum.PZ:
                        uprawNaNaglowki = 1165;
                        uprawNaPozycje = 1168;
                        break;
                    case Obiekty.DokumentEnum.PAi:
                        uprawNaNaglowki = 1104;
                        uprawNaPozycje = 1105;
                        break;
                    case Obiekty.DokumentEnum.WZ:
                        uprawNaNaglowki = 1155;
                        uprawNaPozycje = 1159;
                        break;
                    case Obiekty.DokumentEnum.ZK:
                        uprawNaNaglowki = 1142;
                        uprawNaPozycje = 1143;
                        break;
                }

                // The check uses ownerForm, which every ShowDialog overload sets before calling
                // CreateDocument.
                if (uprawNaNaglowki != -1 && !SubiektGTMobile.localDB.LocalDatabase.Uprawnienia.SprawdzUprawnienie(ownerForm, uprawNaNaglowki, uprawNaPozycje))
                    return false;

                // The type is stored only after the dialog returned OK and the check passed.
                // SetDokumentDefaults reads it back through GetDokEnum.
                dok.SetDokTyp(form.DokEnum);
            }
            else
                return false;

            dok.GUID = Guid.NewGuid().ToString();
            dok.magazynId = AppCode.UserInfo.MagID;

            // Any customer from an earlier use of the form is dropped. The overloads that take a
            // customer set it again afterwards through UstawKontrahenta.
            kh = null;
            SetDokumentDefaults(true);

            return true;
        }

        /// <summary>
        /// Loads per-type defaults from the first row of DokumentParameters_GetAll. With setAll
        /// false, used when the type changes from the context menu, the place, issue date and
        /// payment/completion date are kept, while category, titles, price level, net/gross mode
        /// and status are always reset.
        /// </summary>
        private void SetDokumentDefaults(bool setAll)
        {
            Obiekty.DokumentEnum typ = dok.GetDokEnum();

            DataTable dane = SubiektGTMobile.localDB.LocalDatabase.Slowniki.DokumentParameters_GetAll(typ);
            // Rows[0] is read without a check, so the parameters table must hold at least one row
            // for every type a document can have.
            DataRow dr = dane.Rows[0];

            // A value that will not cast to int, such as a database null, leaves the category at
            // -1.
            try { dok.KategoriaId = (int)dr["Kategoria"]; }
            catch (System.InvalidCastException) { dok.KategoriaId = -1; }

            dok.Tytul = (string)dr["Tytul"];
            dok.Podtytul = (string)dr["Podtytul"];

            try
            {
                // The price level from the row is replaced by PoziomyCen_GetMinId when it is below
                // 1, is not visible (PoziomyCen_widoczna false) or cannot be cast, so dok always
                // ends up with a level id from the dictionary.
                dok.PoziomCenyId = (int)dr["CenyPoziom"];
                if (dok.PoziomCenyId < 1 || !SubiektGTMobile.localDB.LocalDatabase.Slowniki.PoziomyCen_widoczna(dok.PoziomCenyId))
                    dok.PoziomCenyId = SubiektGTMobile.localDB.LocalDatabase.Slowniki.PoziomyCen_GetMinId();
            }
            catch (InvalidCastException) { dok.PoziomCenyId = SubiektGTMobile.localDB.LocalDatabase.Slowniki.PoziomyCen_GetMinId(); }

            // WZ and PZ are always priced from net. Other types follow CenyTyp: 0 means gross, any
            // other value means net.
            if (typ == Obiekty.DokumentEnum.WZ || typ == Obiekty.DokumentEnum.PZ)
                dok.LiczonyOdCenNetto = true;
            else
                dok.LiczonyOdCenNetto = ((int)dr["CenyTyp"] == 0 ? false : true);

            // Only a brand-new document takes today's date as issue date and as payment/completion
            // date. A type change keeps whatever was set before.
            if (setAll)
            {
                dok.MiejsceWystawienia = (string)dr["MscWyst"];
                dok.DataWystawienia = DateTime.Today;
                dok.PlatnoscKredytTerminRealizacji = DateTime.Today;
            }

            // ZK starts with status 6 and every other type with 1. Finalizuj asks for an extra
            // permission only when the status is 0 or 1.
            if (dok.GetDokEnum() == Obiekty.DokumentEnum.ZK)
                dok.StatusDokumentu = 6; //rezerwacja
            else
                dok.StatusDokumentu = 1;
        }

        /// <summary>
        /// Opens an existing document for editing. It reloads the customer and every product, drops
        /// positions whose product cannot be loaded, shows the first position and recalculates
        /// before the form appears.
        /// </summary>
        public new DialogResult ShowDialog(Obiekty.Dokument dok, MasterForm owner)
        {
            ownerForm = owner;
            edycja = true;
            this.dok = dok;
            this.kh = null;
            
            // PA documents have no customer, so no lookup is made and kh stays null.
            if (dok.GetDokEnum() != Obiekty.DokumentEnum.PA)
            {
                try
                {
                    kh = AppCode.DataProvider.KhAPI.ViewKontrahentDetails(dok.KontrahentId);
                    btbKh.Value = kh.Nazwa;
                }
                catch (Exception e)
                {
                    // A failed customer lookup is only reported. kh stays null and btbKh keeps
                    // whatever it showed before.
                    Forms.tmgBox.ShowDialogMessageBox(owner, e.Message, 1u, "Ok", null);
                }
            }

            bool ok = true;
            ArrayList al = new ArrayList();
            // Each position gets a fresh Towar by TowarId. Failures are collected in al instead of
            // being removed here, because removing from dok.Pozycje while the foreach walks it
            // would break the enumeration.
            foreach (Obiekty.Pozycja p in dok.Pozycje)
            {
                try { p.Towar = AppCode.DataProvider.TwAPI.ViewTowarDetails(p.TowarId); }
                catch { al.Add(p); ok = false; }
            }
            // Failed positions are removed only after the loop, and a single message tells the
            // user that some positions were dropped.
            if (!ok)
            {
                foreach (Obiekty.Pozycja p in al)
                {
                    dok.Pozycje.Remove(p);
                }
                al.Clear();
                al = null;
                Forms.tmgBox.ShowDialogMessageBox(owner, "Wystąpiły problemy z wczytaniem danych towarów. Niektóre pozycje zostały usunięte z dokumentu", 1u, "Ok", null);
            }
            // An empty document gets -1, so showPozycja clears panel 1 instead of indexing an
            // empty list.
            if (dok.Pozycje.Count > 0)
                widocznaPozycja = 0;
            else
                widocznaPozycja = -1;

            // PrzeliczKwoty runs before showPozycja so the totals and the payment boxes are ready
            // before the position is drawn and the form opens.
            PrzeliczKwoty();
            showPozycja();
            return ShowDialogPrivate();
        }

        /// <summary>
        /// Shared last step of every ShowDialog overload. It syncs all boxes of panels 2 and 3 with
        /// dok, shows only the payment panel that fits the type, selects tab A and blocks in the
        /// modal ShowDialog until a handler sets DialogResult.
        /// </summary>
        private DialogResult ShowDialogPrivate()
        {
            // From here on the form itself is open, so SprawdzIlosc shows its warnings over this
            // form rather than over the caller.
            ownerForm = null;

            Obiekty.DokumentEnum dokEnum = dok.GetDokEnum();

            // Whether totals, unit price and value are shown gross or net is a per-type view
            // setting. Only the captions change here. PrzeliczKwoty and showPozycja pick the
            // matching numbers.
            lbOgolemNeBr.Text = AppCode.Settings.TransakcjaSettings_Widok[dokEnum].ogolemBrutto ? "(brutto)" : "(netto)";
            btbCena.FieldName = AppCode.Settings.TransakcjaSettings_Widok[dokEnum].cenaBrutto ? "Cena brutto:" : "Cena netto:";
            btbWart.FieldName = AppCode.Settings.TransakcjaSettings_Widok[dokEnum].wartoscBrutto ? "Wartość brutto:" : "Wartość netto:";

            // PA has no customer, so the box shows a fixed text instead of a name.
            if (dokEnum == Obiekty.DokumentEnum.PA)
                btbKh.Value = "(Nie dotyczy)";

            // The same document field holds the person who received the goods or, for PZ, the one
            // who issued them. Only the caption changes.
            btbStrona.FieldName = dokEnum == Obiekty.DokumentEnum.PZ ? "Wystawił" : "Odebrał";
            btbStrona.Value = dok.FSRSZKWZOdebralPZWystawil;
            // The issue date box is hidden for PZ, WZ and ZK and shown for every other type.
            btbData.Visible = (dokEnum == Obiekty.DokumentEnum.PZ || dokEnum == Obiekty.DokumentEnum.WZ || dokEnum == Obiekty.DokumentEnum.ZK) ? false : true;

            btbMsc.Value = dok.MiejsceWystawienia;
            // Dates are shown as "d-MM-yyyy". The calendar handlers split this text on "-" and
            // read day, month and year back from parts 0, 1 and 2, so the display format and that
            // parsing must stay in step.
            btbData.Value = dok.DataWystawienia.ToString(@"d-MM-yyyy");
            
            btbTytul.Value = dok.Tytul;
            btbPodTytul.Value = dok.Podtytul;
            btbKat.Value = SubiektGTMobile.localDB.LocalDatabase.Slowniki.Kategorie_getName(dok.KategoriaId);
            btbUwagi.Value = dok.Uwagi;

            panel_FS_RS.Visible = false;
            panel_ZK.Visible = false;

            // Both date boxes show the same document field, PlatnoscKredytTerminRealizacji, since
            // only one of the two panels is visible for any type.
            btbTerminRealizacji.Value = dok.PlatnoscKredytTerminRealizacji.ToString(@"d-MM-yyyy");
            btbTerminPl.Value = dok.PlatnoscKredytTerminRealizacji.ToString(@"d-MM-yyyy");
            btbSkutekMag.FieldName = dokEnum == Obiekty.DokumentEnum.ZK ? "Status rezerwacji:" : "Skutek magazynowy:";
            // Status2String turns the numeric status into text. The btbSkutekMag handler turns the
            // picked text back with String2Status.
            btbSkutekMag.Value = Obiekty.Dokument.Status2String(dok.StatusDokumentu);
            btbNrOryg.Value = dok.NumerOryginalu;

            panel_FS_RS.Visible = false;
            panel_ZK.Visible = false;
            // FS, RS and PAi get the cash/credit/payment-date panel and ZK gets the
            // completion-date panel. PA, WZ and PZ show neither.
            switch (dokEnum)
            {
                case Obiekty.DokumentEnum.FS:
                case Obiekty.DokumentEnum.RS:
                case Obiekty.DokumentEnum.PAi:
                    panel_FS_RS.Visible = true;
                    break;
                case Obiekty.DokumentEnum.ZK:
                    panel_ZK.Visible = true;
                    break;
            }

            // For PZ and WZ the headline amount is a value, not an amount due. PrzeliczKwoty shows
            // the net total there for the same types.
            if (dokEnum == Obiekty.DokumentEnum.PZ || dokEnum == Obiekty.DokumentEnum.WZ)
                lbDoZaplatyName.Text = "Wartość:";
            else
                lbDoZaplatyName.Text = "Do zapłaty:";

            // Each opening starts on tab A, with panel 1 raised over the other two panels that
            // share its place.
            tabA.Checked = true;
            panel1.BringToFront();
            return this.ShowDialog();
        }

        /// <summary>
        /// Starts a new empty document. clean(true) resets the reused form first. If the type
        /// dialog is cancelled or the permission is denied, the call returns Cancel without showing
        /// the form.
        /// </summary>
        public new DialogResult ShowDialog(MasterForm owner)
        {
            ownerForm = owner;
            edycja = false;
            clean(true);

            if (!CreateDocument())
                return DialogResult.Cancel;


            SetTitle("Nowa transakcja (" + dok.TypDokumentuToShortString() + ")");
            return ShowDialogPrivate();
        }

        /// <summary>
        /// Starts a new document for the given customer and goes straight to picking goods, either
        /// in the quick-sale loop or with one pick from TowaryMain.
        /// </summary>
        public new DialogResult ShowDialog(Obiekty.Kontrahent kontrahent, MasterForm owner)
        {                        
            ownerForm = owner;
            edycja = false;
            clean(true);

            if (!CreateDocument())
                return DialogResult.Cancel;

            // The customer is set before any goods are added, so DodajPozycje can use the
            // customer's discount and group and the document's price level already follows the
            // customer.
            UstawKontrahenta(kontrahent);
            // With quick sale on, the loop keeps adding goods until the picker is cancelled.
            // Otherwise one product is offered and a cancel simply opens the form without
            // positions.
            if (AppCode.Settings.TransakcjaSettings_szybkaSprzedaz)
                StartSzybkaSprzedaz();
            else
            {
                TowaryMain towaryMain = Forms.GetTowaryMainForm();
                towaryMain.Owner = this;
                Forms.tmgBox.ShowMessageBox(this, "Trwa wczytywanie danych...", false, null);
                towaryMain.ShowDialog(true);

                if (towaryMain.DialogResult == DialogResult.OK)
                {
                    DodajPozycje(towaryMain.Towar, towaryMain.Ilosc);
                    showPozycja();
                }
            }
            
            SetTitle("Nowa transakcja (" + dok.TypDokumentuToShortString() + ")");
            return ShowDialogPrivate();
        }

        /// <summary>
        /// Starts a new document that already holds the given product and quantity. In quick-sale
        /// mode the picker loop then follows for more goods.
        /// </summary>
        public new DialogResult ShowDialog(Obiekty.Towar towar, decimal ilosc, MasterForm owner)
        {
            ownerForm = owner;
            edycja = false;
            clean(true);
            

            if (!CreateDocument())
                return DialogResult.Cancel;

            // This runs before ShowDialogPrivate, so ownerForm is still the caller and a stock
            // warning from SprawdzIlosc appears over the caller.
            DodajPozycje(towar, ilosc);
            if (AppCode.Settings.TransakcjaSettings_szybkaSprzedaz)
                StartSzybkaSprzedaz();
            else
                showPozycja();

            SetTitle("Nowa transakcja (" + dok.TypDokumentuToShortString() + ")");
            return ShowDialogPrivate();
        }

        /// <summary>
        /// Sums the quantity of every position with this TowarId. It returns 0 when no document
        /// exists, for example after btPowrot set dok to null. Example: two positions of product 7
        /// with 2 and 3 give 5.
        /// </summary>
        public decimal IloscNaDokumencie(int id)
        {
            decimal result = new decimal(0);

            if (dok == null)
                return new decimal(0);

            foreach (Obiekty.Pozycja p in dok.Pozycje)
            {
                if (p.TowarId == id) result += p.Ilosc;
            }

            return result;
        }

        /// <summary>
        /// Handles taps on the panel 1 boxes: quantity, discount, position selector and customer,
        /// telling them apart by sender.
        /// </summary>
        private void SetTextBoxAndSave_Panel_1(object sender, MouseEventArgs e)
        {
            if (sender == btbIlosc)
                SetIlosc();
            else if (sender == btbRabat)
            {
                // Changing a discount needs permission 1017. A refusal ends the tap without any
                // change.
                if (!SubiektGTMobile.localDB.LocalDatabase.Uprawnienia.SprawdzUprawnienie(this, 1017))
                    return;
                
                // UstawRabat indexes dok.Pozycje with widocznaPozycja, so it is only reached when
                // at least one position exists.
                if (dok.Pozycje.Count == 0)
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, "Należy najpierw dodać pozycję", 1u, "Ok", null);
                    return;
                }
                UstawRabat();
                showPozycja();
            }
            else if (sender == btbPozycja)
            {
                // The position box acts as three zones by tap x: right of 200 scaled pixels goes
                // to the next position, from 160 to 200 goes to the previous one, and the rest
                // opens the product details or, with no positions, adds one. With ScaleFactor 1
                // and the width of 240, the last 40 pixels step forward.
                if (e.X > 200f * AppCode.PDA.ScaleFactor)
                {
                    if (dok.Pozycje.Count > 0)
                    {
                        // Moves forward and wraps at the end. With 3 positions, index 2 goes to 0.
                        widocznaPozycja = widocznaPozycja == dok.Pozycje.Count - 1 ? 0 : widocznaPozycja + 1;
                        showPozycja();
                    }
                }
                else if (e.X > 160f * AppCode.PDA.ScaleFactor)
                {
                    if (dok.Pozycje.Count > 0)
                    {
                        // Moves back and wraps at the start. With 3 positions, index 0 goes to 2.
                        widocznaPozycja = widocznaPozycja == 0 ? dok.Pozycje.Count - 1 : widocznaPozycja - 1;
                        showPozycja();
                    }
                }
                else
                {
                    // The details form only shows the product. Nothing changes on the document.
                    if (widocznaPozycja > -1)
                    {
                        TowaryDetails towaryDetails = Forms.GetTowaryDetailsForm();
                        towaryDetails.Owner = this;
                        towaryDetails.ShowDialog(((Obiekty.Pozycja)dok.Pozycje[widocznaPozycja]).Towar, false);
                    }
                    else
                        DodajPozycje();
                }
            }
            else if (sender == btbKh)
            {
                // PA cannot have a customer, so the tap only shows a message.
                if (dok.GetDokEnum() == Obiekty.DokumentEnum.PA)
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, "Nie można ustawić kontrahenta na paragonie.", 1u, "Ok", null);
                    return;
                }
                // With no customer yet, the tap opens the customer list. Once one is set, it opens
                // that customer's details instead. btKZmien is the way to switch customers.
                if (kh == null)
                {
                    KontrahenciMain kontrahenci = Forms.GetKontrahenciMainForm();
                    kontrahenci.Owner = this;
                    Forms.tmgBox.ShowMessageBox(this, "Trwa wczytywanie danych...", false, null);
                    kontrahenci.ShowDialog(true, null);
                    if (kontrahenci.DialogResult == DialogResult.OK)
                    {
                        UstawKontrahenta(kontrahenci.Kontrahent);
                        // UstawKontrahenta already recalculates prices and the total, but only
                        // PrzeliczKwoty refreshes the cash/credit split, so it is called when
                        // positions exist.
                        if (dok.Pozycje.Count != 0) PrzeliczKwoty();
                    }
                }
                else
                {
                    KontrahenciDetailsForm kontrahenciDetails = Forms.GetKontrahenciDetailsForm();
                    kontrahenciDetails.Owner = this;
                    kontrahenciDetails.ShowDialog(kh);
                }
            }
        }

        /// <summary>
        /// Handles taps on the panel 2 header boxes. Each branch edits the box and then copies the
        /// new value into the matching dok field.
        /// </summary>
        private void SetTextBoxAndSave_Panel_2(object sender, MouseEventArgs e)
        {
            if (sender == btbData)
            {
                // Changing the issue date needs permission 1014.
                if (!SubiektGTMobile.localDB.LocalDatabase.Uprawnienia.SprawdzUprawnienie(this, 1014))
                    return;

                // Rebuilds the current date from the "d-MM-yyyy" box text: part 0 is the day, part
                // 1 the month, part 2 the year. A text in any other shape makes int.Parse or the
                // DateTime constructor throw.
                Regex r = new Regex("-");
                string[] data = r.Split(btbData.Value);
                Kalendarz k = Forms.kalendarz;
                k.Owner = this;
                // The calendar opens on the date now shown. Only OK writes the picked date to both
                // dok and the box.
                k.ShowDialog(new DateTime(int.Parse(data[2]), int.Parse(data[1]), int.Parse(data[0])));
                if (k.DialogResult == DialogResult.OK)
                {
                    dok.DataWystawienia = k.Date;
                    btbData.Value = k.Date.ToString(@"d-MM-yyyy");
                }
            }
            else if (sender == btbKat)
            {
                // The category list is shown by name. The chosen name is turned back into an id
                // with Kategorie_getID.
                GridComboBox g = Forms.gComboBox;
                g.Owner = this;
                g.ShowDialog("Kategoria", SubiektGTMobile.localDB.LocalDatabase.Slowniki.Kategorie_List());
                if (g.DialogResult == DialogResult.OK)
                {
                    btbKat.Value = g.Value;
                    dok.KategoriaId = SubiektGTMobile.localDB.LocalDatabase.Slowniki.Kategorie_getID(g.Value);
                }
            }
            else if (sender == btbMsc)
            {   
                // dok takes its value from the box after SetBitmapTextBox returns, so the box is
                // where the edited text ends up and dok follows it. The title, subtitle and
                // received/issued branches below work the same way.
                SetBitmapTextBox(btbMsc, "Miejsce wystawienia", 40, ResultType.mString);
                dok.MiejsceWystawienia = btbMsc.Value;
            }
            else if (sender == btbTytul)
            {
                SetBitmapTextBox(btbTytul, "Tytuł", 50, ResultType.mString);
                dok.Tytul = btbTytul.Value;
            }
            else if (sender == btbPodTytul)
            {
                SetBitmapTextBox(btbPodTytul, "Podtytuł", 50, ResultType.mString);
                dok.Podtytul = btbPodTytul.Value;
            }
            else if (sender == btbStrona)
            {
                // The prompt follows the same PZ rule as the caption set in ShowDialogPrivate.
                SetBitmapTextBox(btbStrona,
                    dok.GetDokEnum() == Obiekty.DokumentEnum.PZ ? "Wystawił" : "Odebrał",
                    20, ResultType.mString);
                dok.FSRSZKWZOdebralPZWystawil = btbStrona.Value;
            }
        }

        /// <summary>
        /// Handles taps on the panel 3 boxes: status, original number, notes, the cash and credit
        /// split, and the two date boxes.
        /// </summary>
        private void SetTextBoxAndSave_Panel_3(object sender, MouseEventArgs e)
        {
            if (sender == btbSkutekMag)
            {
                // Opening the status picker needs permission 1022. The status picked then needs
                // its own check below.
                if (!SubiektGTMobile.localDB.LocalDatabase.Uprawnienia.SprawdzUprawnienie(this, 1022))
                return;

                GridComboBox j = Forms.gComboBox;
                j.Owner = this;
                // The choices depend on the current type. A type with no entry in statusTable
                // would make this lookup throw.
                j.ShowDialog("Status dokumentu", statusTable[dok.GetDokEnum()]);
                if (j.DialogResult == DialogResult.OK)
                {
                    // Status 0 needs permission 1005 and status 1 needs 1004, the same pairs
                    // Finalizuj checks again before saving. On refusal both the box and dok keep
                    // the old status.
                    if (Obiekty.Dokument.String2Status(j.Value) == 0)
                        if (!SubiektGTMobile.localDB.LocalDatabase.Uprawnienia.SprawdzUprawnienie(this, 1005))
                            return;
                    if (Obiekty.Dokument.String2Status(j.Value) == 1)
                        if (!SubiektGTMobile.localDB.LocalDatabase.Uprawnienia.SprawdzUprawnienie(this, 1004))
                            return;

                    // The box is set first and dok.StatusDokumentu is parsed back from the box
                    // text, so both always agree.
                    btbSkutekMag.Value = j.Value;
                    dok.StatusDokumentu = Obiekty.Dokument.String2Status(btbSkutekMag.Value);
                }
            }
            else if (sender == btbNrOryg)
            {
                SetBitmapTextBox(btbNrOryg, "Numer oryginału", 30, ResultType.mString);
                dok.NumerOryginalu = btbNrOryg.Value;
            }
            else if (sender == btbUwagi)
            {
                SetBitmapTextBox(btbUwagi, "Uwagi", 200, ResultType.mString);
                dok.Uwagi = btbUwagi.Value;
            }
            else if (sender == btbGotowka)
            {
                // A customer without KredytKupiecki cannot split payment. With no customer, as on
                // PA, editing is allowed.
                if (kh != null && !kh.KredytKupiecki)
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, "Kontrahent nie może korzystać z kredytu kupieckiego", 1u, "Ok", null);
                    return;
                }
                // The typed cash is capped at the gross total and credit gets the rest of the
                // amount due. Example: due 100,00 and 130 typed gives cash 100,00 and credit 0,00,
                // while 40 typed gives credit 60,00.
                SetBitmapTextBox(btbGotowka, "Gotówka", 200, ResultType.mDecimal);
                if (decimal.Parse(btbGotowka.Value, AppCode.Globals.ci) > SubiektGTMobile.AppCode.Calculator.OgolemBrutto)
                    btbGotowka.Value = string.Format(AppCode.Globals.ci, "{0,0:N2}", SubiektGTMobile.AppCode.Calculator.OgolemBrutto);
                // The amount due is parsed back from the lbDoZaplaty text with AppCode.Globals.ci,
                // the same culture used to format it, so the split always adds up to the shown
                // total.
                btbKredyt.Value = string.Format(AppCode.Globals.ci, "{0,0:N2}", decimal.Parse(lbDoZaplaty.Text, AppCode.Globals.ci) - decimal.Parse(btbGotowka.Value, AppCode.Globals.ci));
                // The parsed box values are written to dok, so the stored amounts carry the two
                // decimals shown.
                dok.PlatnoscGotowkaKwota = decimal.Parse(btbGotowka.Value, AppCode.Globals.ci);
                dok.PlatnoscKredytKwota = decimal.Parse(btbKredyt.Value, AppCode.Globals.ci);
            }
            else if (sender == btbKredyt)
            {
                if (kh != null && !kh.KredytKupiecki)
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, "Kontrahent nie może korzystać z kredytu kupieckiego", 1u, "Ok", null);
                    return;
                }
                // Mirror of the cash branch: the typed credit is capped at the gross total and
                // cash becomes due minus credit. Example: due 100,00 and credit 25 give cash
                // 75,00.
                SetBitmapTextBox(btbKredyt, "Kredyt", 200, ResultType.mDecimal);
                if (decimal.Parse(btbKredyt.Value, AppCode.Globals.ci) > SubiektGTMobile.AppCode.Calculator.OgolemBrutto)
                    btbKredyt.Value = string.Format(AppCode.Globals.ci, "{0,0:N2}", SubiektGTMobile.AppCode.Calculator.OgolemBrutto);
                btbGotowka.Value = string.Format(AppCode.Globals.ci, "{0,0:N2}", decimal.Parse(lbDoZaplaty.Text, AppCode.Globals.ci) - decimal.Parse(btbKredyt.Value, AppCode.Globals.ci));
                dok.PlatnoscGotowkaKwota = decimal.Parse(btbGotowka.Value, AppCode.Globals.ci);
                dok.PlatnoscKredytKwota = decimal.Parse(btbKredyt.Value, AppCode.Globals.ci);
            }
            else if (sender == btbTerminRealizacji)
            {
                // Same "d-MM-yyyy" round trip as the issue date. The picked date goes to
                // PlatnoscKredytTerminRealizacji.
                Regex r = new Regex("-");
                string[] data = r.Split(btbTerminRealizacji.Value);
                Kalendarz k = Forms.kalendarz;
                k.Owner = this;
                k.ShowDialog(new DateTime(int.Parse(data[2]), int.Parse(data[1]), int.Parse(data[0])));
                if (k.DialogResult == DialogResult.OK)
                {
                    btbTerminRealizacji.Value = k.Date.ToString(@"d-MM-yyyy");
                    dok.PlatnoscKredytTerminRealizacji = k.Date;
                }
            }
            else if (sender == btbTerminPl)
            {
                // The payment date writes the same dok field as the completion date above. Only
                // one of the two panels is visible for any type.
                Regex r = new Regex("-");
                string[] data = r.Split(btbTerminPl.Value);
                Kalendarz k = Forms.kalendarz;
                k.Owner = this;
                k.ShowDialog(new DateTime(int.Parse(data[2]), int.Parse(data[1]), int.Parse(data[0])));
                if (k.DialogResult == DialogResult.OK)
                {
                    btbTerminPl.Value = k.Date.ToString(@"d-MM-yyyy");
                    dok.PlatnoscKredytTerminRealizacji = k.Date;
                }
            }
        }

        /// <summary>
        /// Runs the three context-menu commands by index, in the order set in the constructor: 0
        /// document parameters, 1 view settings, 2 preview.
        /// </summary>
        private void contextMenu_itemSelected(object sender, menuTest.ContextMenuEventArgs e)
        {
            // The menu is hidden first, so it is not left open over the dialog that follows.
            contextMenu.Visible = false;

            // Case 0 has three exclusive outcomes, checked in order: type changed, price level or
            // net/gross changed, or discount to be recalculated. All three end with a new title,
            // PrzeliczKwoty and showPozycja.
            switch (e.SelecedItemNr)
            {
                case 0:
                    TransakcjaUstawienia ustawienia = Forms.cenyForm;
                    ustawienia.Owner = this;
                    ustawienia.ShowDialog(dok);
                    if (ustawienia.DialogResult == DialogResult.OK)
                    {
                        // Leaving PA clears the customer text and id. Switching to PA shows "(Nie
                        // dotyczy)" and drops the customer. A switch between two non-PA types
                        // keeps kh.
                        if (ustawienia.ZmienionyTyp)
                        {
                            if (dok.GetDokEnum() == Obiekty.DokumentEnum.PA && ustawienia.DokEnum != Obiekty.DokumentEnum.PA)
                            {
                                btbKh.Value = "";
                                dok.KontrahentId = -1;
                                kh = null;
                            }
                            else if (ustawienia.DokEnum == Obiekty.DokumentEnum.PA)
                            {
                                btbKh.Value = "(Nie dotyczy)";
                                dok.KontrahentId = -1;
                                kh = null;
                            }

                            // The new type is set before SetDokumentDefaults(false), which reads
                            // it to choose the defaults, while the place and dates already entered
                            // are kept.
                            dok.SetDokTyp(ustawienia.DokEnum);
                            Obiekty.DokumentEnum typ = ustawienia.DokEnum;
                            
                            // The defaults may change the price level and net/gross mode, so the
                            // boxes they feed are refreshed right after.
                            SetDokumentDefaults(false);
                            
                            btbKat.Value = SubiektGTMobile.localDB.LocalDatabase.Slowniki.Kategorie_getName(dok.KategoriaId);
                            btbTytul.Value = dok.Tytul;
                            btbPodTytul.Value = dok.Podtytul;
                            panel_FS_RS.Visible = false;
                            panel_ZK.Visible = false;
                            if (typ == Obiekty.DokumentEnum.FS || typ == Obiekty.DokumentEnum.PAi || typ == Obiekty.DokumentEnum.RS)
                            {
                                panel_FS_RS.Visible = true;
                                btbTerminPl.Value = dok.PlatnoscKredytTerminRealizacji.ToString(@"d-MM-yyyy");
                            }
                            else if (typ == Obiekty.DokumentEnum.ZK)
                            {
                                panel_ZK.Visible = true;
                                btbTerminRealizacji.Value = dok.PlatnoscKredytTerminRealizacji.ToString(@"d-MM-yyyy");
                                btbNrOryg.Value = dok.NumerOryginalu;
                            }

                            btbSkutekMag.Value = Obiekty.Dokument.Status2String(dok.StatusDokumentu);
                            btbSkutekMag.FieldName = typ == Obiekty.DokumentEnum.ZK ? "Status rezerwacji:" : "Skutek magazynowy:";
                            if (typ == Obiekty.DokumentEnum.WZ || typ == Obiekty.DokumentEnum.PZ)
                                lbDoZaplatyName.Text = "Wartość:";
                            else
                                lbDoZaplatyName.Text = "Do zapłaty:";

                            // Every position is repriced from its product at the new price level.
                            // A product that cannot give a price gets 0 for both gross and net,
                            // and discounts stay as they were.
                            foreach (Obiekty.Pozycja p in dok.Pozycje)
                            {
                                try
                                {
                                    p.CenaBruttoPrzedRabatem = p.Towar.GetCena(false, dok.PoziomCenyId);
                                    p.CenaNettoPrzedRabatem = p.Towar.GetCena(true, dok.PoziomCenyId);
                                }
                                catch (Exception)
                                {
                                    p.CenaBruttoPrzedRabatem = new decimal(0);
                                    p.CenaNettoPrzedRabatem = new decimal(0);
                                }
                            }

                            lbOgolemNeBr.Text = AppCode.Settings.TransakcjaSettings_Widok[typ].ogolemBrutto ? "(brutto)" : "(netto)";
                            btbCena.FieldName = AppCode.Settings.TransakcjaSettings_Widok[typ].cenaBrutto ? "Cena brutto:" : "Cena netto:";
                            btbWart.FieldName = AppCode.Settings.TransakcjaSettings_Widok[typ].wartoscBrutto ? "Wartość brutto:" : "Wartość netto:";
                            btbData.Visible = (typ == Obiekty.DokumentEnum.PZ || typ == Obiekty.DokumentEnum.WZ || typ == Obiekty.DokumentEnum.ZK) ? false : true;
                        }
                        else if (ustawienia.ZmienionaCenaLubNettoBrutto)
                        {
                            // The settings form's net flag and price level are copied into dok,
                            // then every position is repriced at that level, with 0 when the price
                            // is not available.
                            dok.LiczonyOdCenNetto = ustawienia.Netto;
                            dok.PoziomCenyId = ustawienia.PoziomCen;

                            foreach (Obiekty.Pozycja p in dok.Pozycje)
                            {
                                try
                                {
                                    p.CenaBruttoPrzedRabatem = p.Towar.GetCena(false, ustawienia.PoziomCen);
                                    p.CenaNettoPrzedRabatem = p.Towar.GetCena(true, ustawienia.PoziomCen);
                                }
                                catch (Exception)
                                {
                                    p.CenaBruttoPrzedRabatem = new decimal(0);
                                    p.CenaNettoPrzedRabatem = new decimal(0);
                                }
                            }
                        }
                        else if (ustawienia.PrzeliczRabat)
                        {
                            // Adds up the Calculator's WartoscBrutto (as opposed to
                            // WartoscBruttoRabat) over all positions. CalculatePozycja must run
                            // for each position right before the read, because the Calculator
                            // keeps only the last result.
                            decimal unRabatedWartoscDok=new decimal(0);
                            foreach (Obiekty.Pozycja p in dok.Pozycje)
                            {
                                SubiektGTMobile.AppCode.Calculator.CalculatePozycja(p, dok.LiczonyOdCenNetto);
                                unRabatedWartoscDok += SubiektGTMobile.AppCode.Calculator.WartoscBrutto;
                            }

                            // The sum only matters for the "Do wartości" choice: the target value
                            // typed for the whole document becomes one percentage for every
                            // position. Example: sum 400,00 and target 300,00 give 25,00 %.
                            decimal rabat = ShowRabatyCombo(unRabatedWartoscDok);
                            // The sentinels from ShowRabatyCombo: -2 gives each position its
                            // product's default discount, -3 asks Promocja.GetRabat per position
                            // with customer id 0 and group -2 when there is no customer, and -1
                            // changes nothing.
                            if (rabat == -2)
                            {
                                foreach (Obiekty.Pozycja p in dok.Pozycje)
                                {
                                    p.Rabat = SubiektGTMobile.localDB.LocalDatabase.Slowniki.Rabaty_getValue(p.Towar.RabatDomyslny);
                                }
                            }
                            else if (rabat == -3)
                            {
                                foreach (Obiekty.Pozycja p in dok.Pozycje)
                                {
                                    p.Rabat = SubiektGTMobile.localDB.LocalDatabase.Promocja.GetRabat(p.Towar.id, kh == null ? 0 : kh.id, p.Towar.Grupa, kh == null ? -2 : kh.Grupa, dok.PoziomCenyId, dok.DataWystawienia);
                                }
                            }
                            else if (rabat != -1)
                            {
                                // Any other result is a percentage applied to every position
                                // alike.
                                foreach (Obiekty.Pozycja p in dok.Pozycje)
                                {
                                    p.Rabat = rabat;
                                }
                            }
                        }
                        // All three branches change the totals or the type, so the title, the
                        // amounts and the shown position are redrawn once here.
                        SetTitle("Nowa transakcja (" + dok.TypDokumentuToShortString() + ")");
                        PrzeliczKwoty();
                        showPozycja();
                    }
                    break;

                // After a change of view settings only the captions and shown figures are
                // refreshed. lbOgolem is built from the Calculator's current totals without
                // recalculating, and showPozycja refreshes the position figures.
                case 1:
                    SubiektGTMobile.TransakcjaWidok widok = Forms.GetTransakcjaWidok();
                    widok.Owner = this;
                    widok.ShowDialog(dok.GetDokEnum());
                    if (widok.DialogResult == DialogResult.OK)
                    {
                        Obiekty.DokumentEnum dokEnum = dok.GetDokEnum();

                        lbOgolemNeBr.Text = AppCode.Settings.TransakcjaSettings_Widok[dokEnum].ogolemBrutto ? "(brutto)" : "(netto)";
                        btbCena.FieldName = AppCode.Settings.TransakcjaSettings_Widok[dokEnum].cenaBrutto ? "Cena brutto:" : "Cena netto:";
                        btbWart.FieldName = AppCode.Settings.TransakcjaSettings_Widok[dokEnum].wartoscBrutto ? "Wartość brutto:" : "Wartość netto:";
                        lbOgolem.Text = string.Format(AppCode.Globals.ci, "{0,0:N2}", AppCode.Settings.TransakcjaSettings_Widok[dokEnum].ogolemBrutto ? SubiektGTMobile.AppCode.Calculator.OgolemBrutto : SubiektGTMobile.AppCode.Calculator.OgolemNetto);
                        showPozycja();
                    }
                    break;

                // The preview gets the document itself and changes nothing here.
                case 2:
                    TransakcjaPodglad podglad = Forms.transPodglad;
                    podglad.Owner = this;
                    podglad.ShowDialog(dok, true);
                    break;
            }
        }

        /// <summary>
        /// Handles the plain buttons by sender: add position, delete, menu, change customer,
        /// finalize and back.
        /// </summary>
        private void buttons_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender == btPozycjaNowa)
            {
                DodajPozycje();
            }
            else if (sender == btUsun)
            {
                // widocznaPozycja is -1 exactly when there are no positions, so the delete is
                // refused with a message.
                if (widocznaPozycja < 0)
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, "Brak pozycji do usunięcia", 1u, "Ok", null);
                }
                else
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, "Czy chcesz usunąć wybraną pozycję:\n" + ((Obiekty.Pozycja)dok.Pozycje[widocznaPozycja]).Towar.Nazwa + " ?", 2u, "Tak", "Nie");
                    if (Forms.tmgBox.DialogResult == DialogResult.OK)
                    {
                        // After removal the index moves back one, or to the new last index when
                        // the first was removed. Example: 3 positions, removing index 0 leaves 2
                        // and shows index 1; removing the only position gives -1 and showPozycja
                        // clears panel 1.
                        dok.Pozycje.RemoveAt(widocznaPozycja);
                        widocznaPozycja = widocznaPozycja == 0 ? dok.Pozycje.Count - 1 : widocznaPozycja - 1;
                        PrzeliczKwoty();
                        showPozycja();
                    }
                }
            }
            else if (sender == btMenu)
            {
                // The menu toggles; the chosen entry arrives in contextMenu_itemSelected.
                contextMenu.ShowHide();
            }
            else if (sender == btKZmien)
            {
                if (dok.GetDokEnum() == Obiekty.DokumentEnum.PA)
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, "Nie można ustawić kontrahenta na paragonie.", 1u, "Ok", null);
                    return;
                }
                // Unlike a tap on btbKh, this always opens the customer list, so it is how an
                // already chosen customer is replaced.
                KontrahenciMain kontrahenci = Forms.GetKontrahenciMainForm();
                kontrahenci.Owner = this;
                Forms.tmgBox.ShowMessageBox(this, "Trwa wczytywanie danych...", false, null);
                kontrahenci.ShowDialog(true, null);
                if (kontrahenci.DialogResult == DialogResult.OK)
                {
                    UstawKontrahenta(kontrahenci.Kontrahent);
                    if (dok.Pozycje.Count != 0) PrzeliczKwoty();
                }
            }
            else if (sender == btZapisz)
            {
                Finalizuj();
            }
            else if (sender == btPowrot)
            {
                // Editing and new documents differ only in the prompt text. Both use a yes/no box
                // whose OK answer means yes.
                if (edycja)
                    Forms.tmgBox.ShowDialogMessageBox(this, "Czy napewno chcesz anulować wprowadzone zmiany?", 2u, "Tak", "Nie");
                else
                    Forms.tmgBox.ShowDialogMessageBox(this, "Czy napewno chcesz anulować transakcję?", 2u, "Tak", "Nie");

                if (Forms.tmgBox.DialogResult == DialogResult.OK)
                {
                    // Setting DialogResult closes the modal form with Cancel. dok and kh are
                    // dropped so nothing from this document carries into the next use of the form.
                    DialogResult = DialogResult.Cancel;
                    dok = null;
                    kh = null;
                }
            }
        }

        /// <summary>
        /// The three panels share the same place and size, so a tab only raises its panel over the
        /// others.
        /// </summary>
        private void tabs_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender == tabA)
                panel1.BringToFront();
            else if (sender == tabB)
                panel2.BringToFront();
            else if (sender == tabC)
                panel3.BringToFront();
        }
        
        /// <summary>
        /// Quick-sale loop: keeps opening the product picker and adds each product picked until it
        /// is cancelled. When TransakcjaSettings_pytajORabat is set, it also asks for a discount
        /// for the position just added.
        /// </summary>
        private void StartSzybkaSprzedaz()
        {
            TowaryMain towaryMain = Forms.GetTowaryMainForm();
            towaryMain.Owner = this;

            // The loop only ends on a non-OK result from the picker. The loading message is shown
            // again before every pass.
            while (true)
            {
                Forms.tmgBox.ShowMessageBox(this, "Trwa wczytywanie danych...", false, null);
                towaryMain.ShowDialog(true);
                if (towaryMain.DialogResult == DialogResult.OK)
                {
                    DodajPozycje(towaryMain.Towar, towaryMain.Ilosc);
                    // DodajPozycje has just set widocznaPozycja to the new last position, so
                    // UstawRabat applies the discount to that position.
                    if (AppCode.Settings.TransakcjaSettings_pytajORabat)
                        UstawRabat();
                }
                else
                    break;
            }
            // The panel is redrawn once after the loop rather than after every product.
            showPozycja();
        }
        
        /// <summary>
        /// Warns, without blocking, when the total quantity of product t on the document exceeds
        /// its IloscDostepna. Products with Rodzaj 2 and PZ documents are not checked.
        /// </summary>
        private void SprawdzIlosc(Obiekty.Towar t)
        {
            // Positions are matched by Towar.id, so every position of the product counts. Example:
            // available 5 with positions of 3 and 4 gives a warning showing 7.
            if (t.Rodzaj == 2 || dok.GetDokEnum() == Obiekty.DokumentEnum.PZ) return;

            decimal result = new decimal(0);
            foreach (Obiekty.Pozycja p in dok.Pozycje)
            {
                if (p.Towar.id == t.id)
                    result += p.Ilosc;
            }

            // The owner is the caller while ownerForm is still set, before the form opens, and
            // this form afterwards.
            if (result > t.IloscDostepna)
                Forms.tmgBox.ShowDialogMessageBox(ownerForm == null ? this : ownerForm, "Uwaga! Przekroczono dostępną ilość towaru \"" + t.Nazwa + "\" (" + t.Symbol + ").\n\nDotępne: " + string.Format(AppCode.Globals.ci, "{0,0:N2}", t.IloscDostepna) + "\nNa dokumencie: " + string.Format(AppCode.Globals.ci, "{0,0:N2}", result), 1u, "Ok", null);
        }

        /// <summary>
        /// Appends one position for product t with the given quantity, using prices from the
        /// document's price level and the discount chosen by the company's sales strategy. It makes
        /// the new position visible, checks stock and recalculates totals, and leaves redrawing to
        /// the caller.
        /// </summary>
        public void DodajPozycje(Obiekty.Towar t, decimal ilosc)
        {
            decimal cena = new decimal(0);
            decimal cenaDetal = new decimal(0);

            // GetCena takes true for net and false for gross. A failure leaves both prices at 0
            // and the position is still added.
            try
            {
                cena = t.GetCena(true, dok.PoziomCenyId);
                cenaDetal = t.GetCena(false, dok.PoziomCenyId);
            }
            catch { }

            decimal rabat = new decimal(0);
            // Strategy 0 takes the customer's sales discount, or 0 without a customer. Strategy 1
            // takes the product's default discount. Strategy 2 asks Promocja.GetRabat, passing
            // customer id 0 and group -2 when there is no customer. Any other value leaves the
            // discount at 0.
            switch (SubiektGTMobile.localDB.LocalDatabase.Slowniki.DanePodmiotu_GetStrategiaSprzedazy())
            {
                case 0:
                    if (kh != null)
                        rabat = SubiektGTMobile.localDB.LocalDatabase.Slowniki.Rabaty_getValue(kh.RabatPrzySprzedazyId);
                    break;
                case 1:
                    rabat = SubiektGTMobile.localDB.LocalDatabase.Slowniki.Rabaty_getValue(t.RabatDomyslny);
                    break;
                case 2:
                    rabat = SubiektGTMobile.localDB.LocalDatabase.Promocja.GetRabat(t.id, kh == null ? 0 : kh.id, t.Grupa, kh == null ? -2 : kh.Grupa, dok.PoziomCenyId, dok.DataWystawienia);
                    break;
            }

            // Each call appends a new position, even when the same product is already on the
            // document. The VAT rate is looked up from the product's SprzedazVatId.
            dok.Pozycje.Add(new Obiekty.Pozycja(t, rabat, ilosc, SubiektGTMobile.localDB.LocalDatabase.Slowniki.VAT_getValue(t.SprzedazVatId), cena, cenaDetal, t.SprzedazVatId, t.PKWiU, t.Rodzaj));
            widocznaPozycja = dok.Pozycje.Count - 1;
            SprawdzIlosc(t);
            PrzeliczKwoty();
        }

        /// <summary>
        /// Recalculates the whole document through CalculateOgolem, then derives the cash and
        /// credit amounts, writes them to dok and to the panel 3 boxes and refreshes the totals on
        /// panels 1 and 3.
        /// </summary>
        private void PrzeliczKwoty()
        {
            SubiektGTMobile.AppCode.Calculator.CalculateOgolem(dok);

            decimal doZaplaty = new decimal(0);
            decimal doKredytu = new decimal(0);

            Obiekty.DokumentEnum dokEnum = dok.GetDokEnum();

            // Only FS, PAi and RS keep a credit part. ZK and PA set the full gross total as cash,
            // and WZ and PZ use the net total with no credit.
            switch (dokEnum)
            {
                case Obiekty.DokumentEnum.FS:
                case Obiekty.DokumentEnum.PAi:
                case Obiekty.DokumentEnum.RS:
                    // Stored credit larger than the new gross total is dropped to 0 and cash
                    // becomes the full total. Example: gross 100 with credit 30 gives cash 70 and
                    // credit 30, while credit 120 gives cash 100 and credit 0.
                    if (dok.PlatnoscKredytKwota > SubiektGTMobile.AppCode.Calculator.OgolemBrutto)
                    {
                        doZaplaty = SubiektGTMobile.AppCode.Calculator.OgolemBrutto;
                        doKredytu = new decimal(0);
                    }
                    else
                    {
                        doZaplaty = SubiektGTMobile.AppCode.Calculator.OgolemBrutto - dok.PlatnoscKredytKwota;
                        doKredytu = dok.PlatnoscKredytKwota;
                    }
                    break;

                case Obiekty.DokumentEnum.ZK:
                case Obiekty.DokumentEnum.PA:
                    doZaplaty = SubiektGTMobile.AppCode.Calculator.OgolemBrutto;
                    doKredytu = new decimal(0);
                    break;

                case Obiekty.DokumentEnum.WZ:
                case Obiekty.DokumentEnum.PZ:
                    doZaplaty = SubiektGTMobile.AppCode.Calculator.OgolemNetto;
                    doKredytu = new decimal(0);
                    break;
            }

            // dok and the boxes get the same values, so what Finalizuj checks matches what the
            // user sees.
            dok.PlatnoscKredytKwota = doKredytu;
            dok.PlatnoscGotowkaKwota = doZaplaty;
            btbGotowka.Value = string.Format(AppCode.Globals.ci, "{0,0:N2}", doZaplaty);
            btbKredyt.Value = string.Format(AppCode.Globals.ci, "{0,0:N2}", doKredytu);
            // btbWart reads the Calculator after CalculateOgolem, so it reflects what that call
            // left there. showPozycja recalculates the visible position and overwrites the box.
            btbWart.Value = string.Format(AppCode.Globals.ci, "{0,0:N2}", AppCode.Settings.TransakcjaSettings_Widok[dokEnum].wartoscBrutto ? SubiektGTMobile.AppCode.Calculator.WartoscBruttoRabat : SubiektGTMobile.AppCode.Calculator.WartoscNettoRabat);
            lbOgolem.Text = string.Format(AppCode.Globals.ci, "{0,0:N2}", AppCode.Settings.TransakcjaSettings_Widok[dokEnum].ogolemBrutto ? SubiektGTMobile.AppCode.Calculator.OgolemBrutto : SubiektGTMobile.AppCode.Calculator.OgolemNetto);
            if (dokEnum == Obiekty.DokumentEnum.WZ || dokEnum == Obiekty.DokumentEnum.PZ)
            {
                lbDoZaplaty.Text = string.Format(AppCode.Globals.ci, "{0,0:N2}", SubiektGTMobile.AppCode.Calculator.OgolemNetto);
            }
            else
            {
                // The amount due always shows the full gross total, net for WZ and PZ, whatever
                // the split. The cash and credit handlers parse this text back.
                lbDoZaplaty.Text = string.Format(AppCode.Globals.ci, "{0,0:N2}", SubiektGTMobile.AppCode.Calculator.OgolemBrutto);
            }
        }

        /// <summary>
        /// Adds positions from the product picker: the quick-sale loop when that setting is on,
        /// otherwise one pick, redrawn when the picker returns OK.
        /// </summary>
        private void DodajPozycje()
        {
            if (AppCode.Settings.TransakcjaSettings_szybkaSprzedaz)
            {
                StartSzybkaSprzedaz();
            }
            else
            {
                TowaryMain towaryMain = Forms.GetTowaryMainForm();
                towaryMain.Owner = this;
                Forms.tmgBox.ShowMessageBox(this, "Trwa wczytywanie danych...", false, null);
                towaryMain.ShowDialog(true);

                if (towaryMain.DialogResult == DialogResult.OK)
                {
                    DodajPozycje(towaryMain.Towar, towaryMain.Ilosc);
                    showPozycja();
                }
            }
        }

        /// <summary>
        /// Edits the quantity of the visible position. A result of 0 removes the position; any
        /// other value replaces the quantity, followed by a stock check and recalculation.
        /// </summary>
        private void SetIlosc()
        {
            decimal ilosc = new decimal(1);
            if (dok.Pozycje.Count == 0)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Należy najpierw dodać pozycję", 1u, "Ok", null);
            }
            else
            {
                // A non-empty list implies widocznaPozycja is a valid index here.
                Obiekty.Pozycja p = (Obiekty.Pozycja)dok.Pozycje[widocznaPozycja];
                Keyboard k = Forms.keyboardForm;
                k.Owner = this;
                // The keyboard caption shows stock minus the quantity held in the buffer by
                // IloscBufor_bezPZ, with 3 decimals. Example: 10 in stock and 4 buffered show
                // 6,000. It is only shown and does not limit the input.
                decimal tmpMax = p.Towar.IloscDostepna - SubiektGTMobile.localDB.LocalDatabase.Towary.IloscBufor_bezPZ(p.Towar.id);
                k.ShowDialogDecimal("Dostępność: " + string.Format(AppCode.Globals.ci, "{0,0:N3}", tmpMax) + " " + p.Towar.Jednostka, p.Ilosc.ToString(AppCode.Globals.ci), 3);
                if (k.DialogResult == DialogResult.OK)
                {
                    ilosc = k.resultDecimal;
                    // Zero deletes the position and moves the index back, with the same wrap rule
                    // as btUsun.
                    if (ilosc == new decimal(0))
                    {
                        dok.Pozycje.RemoveAt(widocznaPozycja);
                        widocznaPozycja = widocznaPozycja == 0 ? dok.Pozycje.Count - 1 : widocznaPozycja - 1;
                    }
                    else
                    {
                        p.Ilosc = ilosc;
                    }

                    // p stays referenced even when it was just removed, so the stock check still
                    // runs for its product over the positions that are left.
                    SprawdzIlosc(p.Towar);

                    PrzeliczKwoty();
                    showPozycja();
                }
            }
        }

        /// <summary>
        /// Asks for a discount and applies it to the visible position only. The sentinel values
        /// from ShowRabatyCombo choose between the product default, a promotion and a typed or
        /// computed percentage, and -1 leaves the position unchanged.
        /// </summary>
        private void UstawRabat()
        {
            decimal rabatedWartosc = new decimal(0);
            // The value offered for "Do wartości" is the Calculator's last WartoscBrutto, so it
            // depends on which Calculator call ran just before.
            rabatedWartosc = SubiektGTMobile.AppCode.Calculator.WartoscBrutto;

            decimal rabat = ShowRabatyCombo(rabatedWartosc);
            // Every branch that changes the discount ends in PrzeliczKwoty. The caller redraws the
            // position.
            if (rabat == -1) return;
            else if (rabat == -2)
            {
                ((Obiekty.Pozycja)dok.Pozycje[widocznaPozycja]).Rabat = SubiektGTMobile.localDB.LocalDatabase.Slowniki.Rabaty_getValue(((Obiekty.Pozycja)dok.Pozycje[widocznaPozycja]).Towar.RabatDomyslny);
                PrzeliczKwoty();
            }
            else if (rabat == -3)
            {
                Obiekty.Towar t = ((Obiekty.Pozycja)dok.Pozycje[widocznaPozycja]).Towar;
                ((Obiekty.Pozycja)dok.Pozycje[widocznaPozycja]).Rabat = SubiektGTMobile.localDB.LocalDatabase.Promocja.GetRabat(t.id, kh == null ? 0 : kh.id, t.Grupa, kh == null ? -2 : kh.Grupa, dok.PoziomCenyId, dok.DataWystawienia);
                PrzeliczKwoty();
            }
            else
            {
                ((Obiekty.Pozycja)dok.Pozycje[widocznaPozycja]).Rabat = rabat;
                PrzeliczKwoty();
            }
        }

        /// <summary>
        /// Draws the visible position on panel 1 from a fresh CalculatePozycja, or clears the panel
        /// when there is none.
        /// </summary>
        private void showPozycja()
        {
            Focus(); // czytnik kodów pisze do okna z fokusem, a pod Mono fokus zostaje w zamkniętym oknie wyboru (TowaryMain, KontrahenciMain)
            // The index is expected to be valid whenever it is not negative. Every path that
            // removes positions moves it back or to -1.
            if (widocznaPozycja >= 0)
            {
                Obiekty.DokumentEnum dokEnum = dok.GetDokEnum();
                // The header counts from 1. Example: index 1 of 3 positions shows "Pozycja 2 / 3".
                btbPozycja.FieldName = "   Pozycja " + (widocznaPozycja + 1) + " / " + dok.Pozycje.Count;
                Obiekty.Pozycja p = ((Obiekty.Pozycja)dok.Pozycje[widocznaPozycja]);
                // The Calculator must run for this position before any of its price or value
                // properties are read below.
                SubiektGTMobile.AppCode.Calculator.CalculatePozycja(p, dok.LiczonyOdCenNetto);
                btbPozycja.Value = "   " + p.Towar.Nazwa;
                btbIlosc.FieldName = "   Ilość (" + p.Towar.Jednostka + ")";
                btbIlosc.Value = string.Format(AppCode.Globals.ci, "{0,0:N3}", p.Ilosc);
                btbRabat.Value = string.Format(AppCode.Globals.ci, "{0,0:N2}", p.Rabat);
                btbCena.Value = string.Format(AppCode.Globals.ci, "{0,0:N2}", AppCode.Settings.TransakcjaSettings_Widok[dokEnum].cenaBrutto ? SubiektGTMobile.AppCode.Calculator.CenaBrutto : SubiektGTMobile.AppCode.Calculator.CenaNetto);
                btbWart.Value = string.Format(AppCode.Globals.ci, "{0,0:N2}", AppCode.Settings.TransakcjaSettings_Widok[dokEnum].wartoscBrutto ? SubiektGTMobile.AppCode.Calculator.WartoscBruttoRabat : SubiektGTMobile.AppCode.Calculator.WartoscNettoRabat);
                // The editable boxes are disabled only by clean, which runs when the list is
                // empty, so the move from zero to one position is the moment to enable them again.
                // Invalidate and Update repaint them at once.
                if (dok.Pozycje.Count == 1)
                {
                    btbIlosc.Enabled = true;
                    btbRabat.Enabled = true;
                    btbCena.Enabled = true;

                    btbCena.Invalidate();
                    btbCena.Update();

                    btbIlosc.Invalidate();
                    btbIlosc.Update();

                    btbRabat.Invalidate();
                    btbRabat.Update();
                }

            }
            else
                clean(false);
        }

        /// <summary>
        /// Shows the discount choices and returns a percentage, or a sentinel: -1 cancelled, -2 use
        /// each product's default, -3 use the promotion lookup. wartoscDok is the value offered for
        /// "Do wartości".
        /// </summary>
        private decimal ShowRabatyCombo(decimal wartoscDok)
        {
            decimal rabat = new decimal(0);

            GridComboBox g = Forms.gComboBox;
            g.Owner = this;
            g.ShowDialog("Transakcja", "Parametry rabatów", SubiektGTMobile.localDB.LocalDatabase.Slowniki.Rabaty_List2(), false);
            if (g.DialogResult == DialogResult.OK)
            {
                // "Do wartości" turns a typed target value into a percent off wartoscDok, rounded
                // to two decimals.
                if (g.Value.Equals("Do wartości"))
                {
                    Keyboard k = Forms.keyboardForm;
                    k.Owner = this;
                    k.ShowDialogDecimal("Nowa wartość (zł)", wartoscDok.ToString(AppCode.Globals.ci), 2);
                    if (k.DialogResult == DialogResult.OK)
                    {
                        if (wartoscDok == new decimal(0)) return new decimal(0);
                        // Example: value 200,00 and target 150,00 give (1 - 0,75) * 100 = 25,00. A
                        // zero value returns 0 before the division.
                        rabat = (1 - k.resultDecimal / wartoscDok) * 100;
                        return Math.Round(rabat, 2);
                    }
                    return -1;
                }
                else if (g.Value.Equals("Podany ręcznie"))
                {
                    // A manually typed percent is returned as entered. Cancelling the keyboard
                    // returns -1.
                    rabat = -1;
                    Keyboard k = Forms.keyboardForm;
                    k.Owner = this;
                    k.ShowDialogDecimal("Rabat (%)", "0", 2);
                    if (k.DialogResult == DialogResult.OK)
                    {
                        return k.resultDecimal;
                    }
                    return -1;
                }
                else if (g.Value.Equals("Domyślny dla kontrahenta"))
                {
                    // The customer's sales discount is used only when a customer is set and its
                    // discount id is not -1. Otherwise the result is 0.
                    if (kh != null && kh.RabatPrzySprzedazyId != -1)
                        return SubiektGTMobile.localDB.LocalDatabase.Slowniki.Rabaty_getValue(kh.RabatPrzySprzedazyId);
                    return 0;
                }
                else if (g.Value.Equals("Domyślny dla towaru"))
                {
                    // The per-product and promotion discounts depend on each position, so only a
                    // sentinel is returned and the caller looks them up per position.
                    return -2;
                }
                else if (g.Value.Equals("Promocja"))
                {
                    return -3;
                }
                else if (g.Value.Equals("(brak)"))
                {
                    return 0;
                }
                else
                {
                    // Any other entry is a named discount from the list, turned into its id with
                    // Rabaty_getID_bezNawiasu and then into its value.
                    return SubiektGTMobile.localDB.LocalDatabase.Slowniki.Rabaty_getValue(SubiektGTMobile.localDB.LocalDatabase.Slowniki.Rabaty_getID_bezNawiasu(g.Value));
                }
            }
            // Cancelling the list returns -1, which callers treat as "leave discounts unchanged".
            return -1;
        }
        
        /// <summary>
        /// Returns false as soon as any position's product, summed over all positions with the same
        /// TowarId, exceeds its IloscDostepna. Products with Rodzaj 2 are not checked. An empty
        /// document returns true.
        /// </summary>
        private bool CheckDobreIlosci()
        {
            foreach (Obiekty.Pozycja ki in dok.Pozycje)
            {
                Obiekty.Pozycja kiTemp = ki;

                decimal sumaED = new decimal(0);
                foreach (Obiekty.Pozycja ped in dok.Pozycje)
                {
                    if (ped.TowarId == kiTemp.TowarId) sumaED += ped.Ilosc;
                }
                if (sumaED > kiTemp.Towar.IloscDostepna && kiTemp.Towar.Rodzaj != 2) return false;
            }
            return true;
        }

        /// <summary>
        /// Makes k the customer of the document: copies its name, address, city, postcode and NIP
        /// into dok, fills the received-by box, may switch the price level, reprices every position
        /// and refreshes the total. k must not be null.
        /// </summary>
        public void UstawKontrahenta(Obiekty.Kontrahent k)
        {
            kh = k;
            dok.KontrahentId = k.id;
            dok.NazwaPelnaKontrahenta = k.PelnaNazwa;
            dok.AdresKontrahenta = k.GetAdres();
            dok.MiastoKontrahenta = k.Miejscowosc;
            dok.KodMiejscowosciKontrahenta = k.KodPocztowy;
            dok.NIP = k.NIP;

            btbKh.Value = k.Nazwa;

            // Each name part that is null becomes an empty string, so the box is never null. A
            // first name alone gives "Name " with a trailing space.
            btbStrona.Value = (kh.PodstawowyPracownikImie != null ? kh.PodstawowyPracownikImie + " " : "") + (kh.PodstawowyPracownikNazwisko != null ? kh.PodstawowyPracownikNazwisko : "");
            dok.FSRSZKWZOdebralPZWystawil = btbStrona.Value;

            // The customer's price level is used only when it is above 0 and visible. Otherwise
            // dok keeps its current level.
            if (k.PoziomCenPrzySprzedazyId > 0 && SubiektGTMobile.localDB.LocalDatabase.Slowniki.PoziomyCen_widoczna(k.PoziomCenPrzySprzedazyId))
                dok.PoziomCenyId = k.PoziomCenPrzySprzedazyId;

            // Prices are re-read at the possibly new level. A failure sets both prices to 0, as
            // elsewhere.
            foreach (Obiekty.Pozycja p in dok.Pozycje)
            {
                try
                {
                    p.CenaNettoPrzedRabatem = p.Towar.GetCena(true, dok.PoziomCenyId);
                    p.CenaBruttoPrzedRabatem = p.Towar.GetCena(false, dok.PoziomCenyId);
                }
                catch (Exception)
                {
                    p.CenaBruttoPrzedRabatem = new decimal(0);
                    p.CenaNettoPrzedRabatem = new decimal(0);
                }
            }

            // Only the total label is refreshed here. The cash/credit split is updated below for
            // customers without credit, and otherwise by callers through PrzeliczKwoty.
            SubiektGTMobile.AppCode.Calculator.CalculateOgolem(dok);
            lbOgolem.Text = string.Format(AppCode.Globals.ci, "{0,0:N2}", AppCode.Settings.TransakcjaSettings_Widok[dok.GetDokEnum()].ogolemBrutto ? SubiektGTMobile.AppCode.Calculator.OgolemBrutto : SubiektGTMobile.AppCode.Calculator.OgolemNetto);
            showPozycja();
            // A customer without KredytKupiecki pays the whole gross total in cash, so any credit
            // entered earlier is cleared.
            if (!kh.KredytKupiecki)
            {
                btbGotowka.Value = string.Format(AppCode.Globals.ci, "{0,0:N2}", SubiektGTMobile.AppCode.Calculator.OgolemBrutto);
                btbKredyt.Value = "0,00";
                dok.PlatnoscGotowkaKwota = SubiektGTMobile.AppCode.Calculator.OgolemBrutto;
                dok.PlatnoscKredytKwota = 0;
            }
        }

        /// <summary>
        /// Checks the document in order: positions exist, a customer is set unless the type is PA,
        /// cash payment is permitted for sales types, and the chosen status is permitted. It then
        /// shows the server warnings and lets TransFinalizujForm choose between a direct save and
        /// the buffer.
        /// </summary>
        private void Finalizuj()
        {
            if (dok.Pozycje.Count == 0)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Nie ustawiono żadnej pozycji.", 1u, "Ok", null);
                return;
            }
            // KontrahentId -1 is how the form marks "no customer". PA alone may be saved without
            // one.
            if (dok.KontrahentId == -1 && dok.GetDokEnum() != Obiekty.DokumentEnum.PA)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Nie wybrano kontrahenta.", 1u, "Ok", null);
                return;
            }

            Obiekty.DokumentEnum typ = dok.GetDokEnum();
            // For FS, PA, RS and PAi a non-zero cash amount needs permission 1202.
            switch (typ)
            {
                case Obiekty.DokumentEnum.FS:
                case Obiekty.DokumentEnum.PA:
                case Obiekty.DokumentEnum.RS:
                case Obiekty.DokumentEnum.PAi:
                    if (dok.PlatnoscGotowkaKwota > 0 && !SubiektGTMobile.localDB.LocalDatabase.Uprawnienia.SprawdzUprawnienie(this, 1202))
                        return;
                    break;
            }

            // Status 1 needs permission 1004 and status 0 needs 1005, the same pairs as the status
            // picker. Other statuses, such as 6 for ZK, are not checked here.
            int uprawWybranyStatus = -1;
            if (dok.StatusDokumentu == 1) uprawWybranyStatus = 1004;
            else if (dok.StatusDokumentu == 0) uprawWybranyStatus = 1005;
            if (uprawWybranyStatus != -1 && !SubiektGTMobile.localDB.LocalDatabase.Uprawnienia.SprawdzUprawnienie(this, uprawWybranyStatus))
                return;

            // A non-null text means warnings. The user may go on with "Dalej" or go back with
            // "Popraw", whose Cancel result ends the save.
            string unpropperData = AppCode.DataProvider.DokAPI.SprawdzOstrzezeniaDok(dok, kh);
            if (unpropperData != null)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, unpropperData, 2u, "Dalej", "Popraw", StringAlignment.Near);
                if (Forms.tmgBox.DialogResult == DialogResult.Cancel) return;
            }
            
            // The finalize dialog only decides where to save. ZapiszDoGT true means a direct save,
            // false means the buffer.
            SubiektGTMobile.TransFinalizujForm finalizuj = Forms.transFin;
            finalizuj.Owner = this;
            finalizuj.ShowDialog();

            if (finalizuj.DialogResult == DialogResult.OK)
            {
                if (finalizuj.ZapiszDoGT)
                    Zapisz();
                else
                    ZapiszDoBufora();
            }
        }

        /// <summary>
        /// Saves directly through DokAPI.Zapisz and then offers printing. When the connection is
        /// missing it falls back to the buffer. Any other error leaves the form open after
        /// RecoverDocument.
        /// </summary>
        private void Zapisz()
        {
            Forms.tmgBox.ShowMessageBox(this, "Trwa zapisywanie dokumentu", false, null);
            // PrepareDokument runs before the save attempt. The generic error path pairs it with
            // RecoverDocument so the document can be edited and saved again.
            dok.PrepareDokument();
            int id = 0;
            try
            {
                id = AppCode.DataProvider.DokAPI.Zapisz(dok, this);
                // DialogResult becomes OK before the print dialog, so the form closes with OK once
                // this handler returns, whatever happens in printing.
                toBufor = false;
                DialogResult = DialogResult.OK;
                Forms.tmgBox.HideMessageBox();
                // The customer's e-mail, or an empty string when there is no customer or no
                // address, is passed on for the printing step.
                string email = kh == null ? "" : kh.Email == null ? "" : kh.Email;
                SubiektGTMobile.DrukujForm drukuj = Forms.drukujForm;
                drukuj.Owner = this;
                drukuj.ShowDialogDokument(id, email, dok.GetDokEnum());

            }
            catch (AppCode.NotAvaibleOfflineException)
            {
                // The offline exception is caught before the general one, so this path stores the
                // document in the buffer and still closes with OK, with ToBufor true.
                Forms.tmgBox.ShowDialogMessageBox(this, "Wystąpił problem z połączeniem. Dokument został zapisany do bufora.", 1u, "Ok", null);
                AppCode.DataProvider.DokAPI.ZapiszDoBufora(dok);
                toBufor = true;
                DialogResult = DialogResult.OK;
            }
            catch (Exception e)
            {
                // Any other failure keeps the form open: DialogResult is not set and the document
                // is restored for editing.
                Forms.tmgBox.ShowDialogMessageBox(this, e.Message, 1u, "Ok", null);
                dok.RecoverDocument();
            }
        }

        /// <summary>
        /// Saves the document to the local buffer after two optional checks: whether credit is
        /// allowed when deferred payments are off, and the per-type value control. Either one can
        /// stop the save with the user's "Nie", which restores the document.
        /// </summary>
        private void ZapiszDoBufora()
        {
            Forms.tmgBox.ShowMessageBox(this, "Trwa zapisywanie dokumentu do bufora", false, null);
            dok.PrepareDokument();
            try
            {
                bool abortSending = false;

                // A credit amount with deferred payments off needs confirmation. The save itself
                // is not blocked.
                if (dok.PlatnoscKredytKwota > 0 && !SubiektGTMobile.localDB.LocalDatabase.Slowniki.DanePodmiotu_GetPlatnosciOdroczone())
                {
                    System.Windows.Forms.DialogResult messRes = Forms.tmgBox.ShowDialogMessageBox(this, "Obsługa kredytu kupieckiego jest wyłączona.\nCzy chcesz kontynuować zapis do bufora?", 2u, "Tak", "Nie");
                    if (messRes != System.Windows.Forms.DialogResult.OK)
                        abortSending = true;
                }

                if (!abortSending)
                {
                    Obiekty.DokumentEnum type = dok.GetDokEnum();
                    try
                    {
                        // The value control reads its three parameters for this type and signals
                        // through exceptions. Both the blocking and the warning exception ask the
                        // same question and let the user save anyway.
                        SubiektGTMobile.AppCode.Calculator.KontrolaWartDokumentu(dok,
                            SubiektGTMobile.localDB.LocalDatabase.Slowniki.DokumentParameters_GetKontrolaWart(type),
                            SubiektGTMobile.localDB.LocalDatabase.Slowniki.DokumentParameters_GetKontrolaWartProg(type),
                            SubiektGTMobile.localDB.LocalDatabase.Slowniki.DokumentParameters_GetKontrolaWartWartoscProgu(type));
                    }
                    catch (SubiektGTMobile.AppCode.KontrolaWartosciBlokadaException exc)
                    {
                        System.Windows.Forms.DialogResult messRes = Forms.tmgBox.ShowDialogMessageBox(this, exc.Message + "\nKontynuować zapis do bufora?", 2u, "Tak", "Nie");
                        if (messRes != System.Windows.Forms.DialogResult.OK)
                            abortSending = true;
                    }
                    catch (SubiektGTMobile.AppCode.KontrolaWartosciOstrzezenieException exc)
                    {
                        System.Windows.Forms.DialogResult messRes = Forms.tmgBox.ShowDialogMessageBox(this, exc.Message + "\nKontynuować zapis do bufora?", 2u, "Tak", "Nie");
                        if (messRes != System.Windows.Forms.DialogResult.OK)
                            abortSending = true;
                    }
                }

                // Every early stop undoes PrepareDokument before returning, leaving the form open
                // for editing.
                if (abortSending)
                {
                    dok.RecoverDocument();
                    return;
                }

                // Only after a successful buffer write does the form close with OK and ToBufor
                // true.
                AppCode.DataProvider.DokAPI.ZapiszDoBufora(dok);
                Forms.tmgBox.HideMessageBox();
                toBufor = true;
                DialogResult = DialogResult.OK;
            }
            catch (Exception e)
            {
                // Any other error also restores the document and keeps the form open with the
                // message shown.
                dok.RecoverDocument();
                Forms.tmgBox.ShowDialogMessageBox(this, "Wystąpił problem, dokument nie został zapisany:\n" + e.Message, 1u, "Ok", null);
            }
        }

        /// <summary>
        /// Resets panel 1 and the totals to an empty document and disables the quantity, discount
        /// and price boxes. With all true the customer box is cleared too; showPozycja calls it
        /// with false so the customer stays.
        /// </summary>
        private void clean(bool all)
        {
            widocznaPozycja = -1;
            // A null Value is used to blank the boxes, while the amount boxes get "0,00".
            if (all) btbKh.Value = null;
            btbPozycja.FieldName = "   Pozycja 0/0";
            btbPozycja.Value = null;
            btbIlosc.Value = null;
            btbIlosc.FieldName = "   Ilość:";
            btbRabat.Value = null;
            btbRabat.FieldName = "   Rabat (%):";
            btbCena.Value = null;
            btbWart.Value = null;
            btbUwagi.Value = null;
            lbOgolem.Text = "";
            lbDoZaplaty.Text = "0,00";
            btbGotowka.Value = "0,00";
            btbKredyt.Value = "0,00";
            btbStrona.Value = null;
            // These boxes stay disabled until showPozycja sees exactly one position and enables
            // them again.
            btbIlosc.Enabled = false;
            btbRabat.Enabled = false;
            btbCena.Enabled = false;
            btbCena.Invalidate();
            btbIlosc.Invalidate();
            btbRabat.Invalidate();
        }

        /// <summary>
        /// Adds a product by scanned code: looks it up, asks for a quantity showing stock minus
        /// what is already on the document, and appends a new position for any positive amount.
        /// </summary>
        private void OnBarCode(string code)
        {
            Forms.tmgBox.ShowMessageBox(this, "Trwa pobieranie danych...", false, null);

            Obiekty.Towar towarToAdd = null;
            try
            {
                // Any lookup error is shown and the scan is dropped. On success the loading
                // message is hidden before the keyboard opens.
                towarToAdd = AppCode.DataProvider.TwAPI.ViewTowarDetails(code);
                Forms.tmgBox.HideMessageBox();
            }
            catch (Exception exc)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, exc.Message, 1u, "Ok", null);
                return;
            }

            decimal iloscOnDok = IloscNaDokumencie(towarToAdd.id);
            Keyboard tmpKeyB = Forms.keyboardForm;
            tmpKeyB.Owner = this;
            // The caption shows the symbol and the stock left after this document. Example: 10
            // available and 4 on the document show 6. The default input is 1, with 3 decimals.
            tmpKeyB.ShowDialogDecimal(towarToAdd.Symbol + " (" + (towarToAdd.IloscDostepna - iloscOnDok) + " " + towarToAdd.Jednostka + ")", "1", 3);
            if (tmpKeyB.DialogResult == DialogResult.OK)
            {
                decimal iloscToAdd = tmpKeyB.resultDecimal;
                // Zero, a negative amount or a cancelled keyboard adds nothing. A positive amount
                // first updates the product's access timestamp through TwAPI.
                if (iloscToAdd > 0)
                {
                    SGTM.AppCode.DataProvider.TwAPI.UpdateTwAccessTimestamp(towarToAdd.id);
                    DodajPozycje(towarToAdd, iloscToAdd);
                    showPozycja();
                }
            }

        }

        /// <summary>
        /// Edits the unit price of the visible position, allowed only with permission 1018 and only
        /// for the price kind the document is calculated from.
        /// </summary>
        private void btbCena_MouseDown(object sender, MouseEventArgs e)
        {
            if (dok.Pozycje.Count == 0) return;

            if (!SubiektGTMobile.localDB.LocalDatabase.Uprawnienia.SprawdzUprawnienie(this, 1018))
                return;

            // The shown price kind must match the calculation base: net display with
            // LiczonyOdCenNetto true, or gross display with it false. Otherwise the message names
            // the kind that can be edited.
            if (dok.LiczonyOdCenNetto == !AppCode.Settings.TransakcjaSettings_Widok[dok.GetDokEnum()].cenaBrutto)
            {
                Keyboard k = Forms.keyboardForm;
                k.Owner = this;
                k.ShowDialogDecimal(btbCena.FieldName, btbCena.Value, 2);
                if (k.DialogResult == DialogResult.OK)
                {
                    // The typed price goes into the before-discount field for the shown kind.
                    if (AppCode.Settings.TransakcjaSettings_Widok[dok.GetDokEnum()].cenaBrutto)
                        ((Obiekty.Pozycja)dok.Pozycje[widocznaPozycja]).CenaBruttoPrzedRabatem = k.resultDecimal;
                    else
                        ((Obiekty.Pozycja)dok.Pozycje[widocznaPozycja]).CenaNettoPrzedRabatem = k.resultDecimal;

                    // PrzeliczKwoty and then showPozycja recalculate the visible position, and the
                    // Calculator's CenaBrutto and CenaNetto are copied back into both
                    // before-discount fields, so the other kind is derived from the typed one.
                    PrzeliczKwoty();
                    showPozycja();
                    ((Obiekty.Pozycja)dok.Pozycje[widocznaPozycja]).CenaBruttoPrzedRabatem = SubiektGTMobile.AppCode.Calculator.CenaBrutto;
                    ((Obiekty.Pozycja)dok.Pozycje[widocznaPozycja]).CenaNettoPrzedRabatem = SubiektGTMobile.AppCode.Calculator.CenaNetto;
                }
            }
            else
                Forms.tmgBox.ShowDialogMessageBox(this, "Dokument liczony jest od cen " + (dok.LiczonyOdCenNetto ? "netto" : "brutto") + " i tylko tę cenę można edytować.", 1u, "Ok", null);
        }
    }
}
