/*
 * Edits one contractor (Obiekty.Kontrahent) on a handheld form. ShowDialog clears every field and,
 * in edit mode, loads the passed object and its first three phones into the form before running
 * the modal loop. Tapping a field opens a text editor (btb_MouseDown) or a dictionary pick list
 * (comboBox_MouseDown); the three phone boxes open the phone editor instead, and the A/B/C buttons
 * raise one of the stacked panels. On save, makeKontrahentObject copies the fields into
 * kontrahent, mapping dictionary names to IDs through LocalDatabase.Slowniki, and KhAPI adds or
 * updates it; only a successful call sets DialogResult.OK. The noweTelefony array carries the
 * phone slots between these steps, and the caller reads NoweId, NowySymbol, NowaNazwa and
 * Kontrahent after the dialog closes.
 */
using System;
using System.Windows.Forms;
using SubiektGTMobile.localDB;
using static SGTM.AppCode.DataProvider;

namespace SGTM
{
	/// <summary>
	/// Summary description for KontrahenciEditableForm.
	/// </summary>
	public class KontrahenciEditableForm : MasterForm
	{
		/// <summary>
		/// Set by each ShowDialog call; it decides whether saving adds or updates, and which branch
		/// of makeKontrahentObject runs.
		/// </summary>
		private EditebleFormMode mode;
		/// <summary>
		/// In edit mode this is the object passed to ShowDialog; in new mode it is a fresh one.
		/// clean sets it to null, so it is only usable after ShowDialog has assigned it.
		/// </summary>
		private Obiekty.Kontrahent kontrahent;
		/// <summary>
		/// Result fields are filled only after a successful save: nowaNazwa in both modes, noweId
		/// and nowySymbol only when adding.
		/// </summary>
		private String nowaNazwa;
		private int noweId;
		private String nowySymbol;
		/// <summary>
		/// normal is the designer caption font of btbSymbol; bold has the same face and size and
		/// marks Symbol and Nazwa as required when adding.
		/// </summary>
		private System.Drawing.Font normal, bold;

		/// <summary>
		/// Read by the caller after ShowDialog has returned OK in new mode.
		/// </summary>
		public int NoweId
		{
			get { return noweId; }
		}

		public String NowySymbol
		{
			get { return nowySymbol; }
		}

		public String NowaNazwa
		{
			get { return nowaNazwa; }
		}

		public Obiekty.Kontrahent Kontrahent
		{
			get { return kontrahent; }
		}

		/// <summary>
		/// Phone slots shown in btbTel1..btbTel3 (index 0..2). A null entry means an empty slot.
		/// makeKontrahentObject writes these slots back into kontrahent.Telefony on save.
		/// </summary>
		private Obiekty.Telefon[] noweTelefony = new Obiekty.Telefon[3];

		#region Constructor - Destructor / Komponenty

        /// <summary>
        /// Tab buttons A, B and C; tabs_MouseDown uses them to bring panelDane, panelAdres or
        /// panelKontakt to the front.
        /// </summary>
        private SubiektGTMobile.BitmapRadioButton tabC;
        private SubiektGTMobile.BitmapRadioButton tabB;
        private SubiektGTMobile.BitmapRadioButton tabA;
		private System.Windows.Forms.Panel panelDane;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Panel panelAdres;
		private System.Windows.Forms.Panel panelKontakt;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel panelInne;
		private System.Windows.Forms.Label label20;
		private ColorButton btZapisz;
		private System.ComponentModel.IContainer components;

		private BitmapTextBox btbPracNAzw;
		private BitmapTextBox btbPracImie;
		private BitmapTextBox btbNip;
		private BitmapTextBox btbNazwa;
		private BitmapTextBox btbSymbol;
		private BitmapTextBox btbMiejscowosc;
		private BitmapTextBox btbLokal;
		private BitmapTextBox btbUlica;
		private BitmapTextBox btbPanstwo;
		private BitmapTextBox btbWojewodztwo;
		private BitmapTextBox btbKod;
		private BitmapTextBox btbNrDomu;
		private BitmapTextBox btbKontakt;
		private BitmapTextBox btbWWW;
		private BitmapTextBox btbEmail;
		private BitmapTextBox btbGrupa;
		private BitmapTextBox btbUwagi;
		private BitmapTextBox btbRabat;
		private BitmapTextBox btbCena;
		/// <summary>
		/// Phone slot boxes are wired to btbTel_GestureEvent rather than to the text editor.
		/// </summary>
		private BitmapTextBox btbTel1;
		private BitmapTextBox btbTel3;
		private BitmapTextBox btbTel2;

		/// <summary>
		/// Initializes a form
		/// </summary>
		public KontrahenciEditableForm() 
		{
			InitializeComponent();

			// Must follow InitializeComponent, which creates btbSymbol and its caption font.
			normal = btbSymbol.NameFont;
			bold = new System.Drawing.Font(normal.Name, normal.Size, System.Drawing.FontStyle.Bold);

			SetTitle("Kontrahent");
		}

		/// <summary>
		/// Supplies the caption for the text editor opened by btb_MouseDown. Controls not listed,
		/// such as the phone or price fields, get an empty string.
		/// </summary>
		private String GetName(System.Windows.Forms.Control control)
		{
			if(control == this.btbKod)
				return "Kod pocztowy";
			else if(control == this.btbMiejscowosc)
				return "Miejscowość";
			else if(control == this.btbNazwa)
				return "Nazwa";
			else if(control == this.btbNip)
				return "Numer NIP";
			else if(control == this.btbNrDomu)
				return "Numer domu";
			else if(control == this.btbLokal)
				return "Numer lokalu";
			else if(control == this.btbPanstwo)
				return "Państwo";
			else if(control == this.btbSymbol)
				return "Symbol";
			else if(control == this.btbUlica)
				return "Ulica";
			else if(control == this.btbWojewodztwo)
				return "Województwo";
			else if(control == this.btbEmail)
				return "Adres e-mail";
			else if(control == this.btbUwagi)
				return "Uwagi";
			else if(control == this.btbWWW)
				return "Strona WWW";
			else if(control == this.btbKontakt)
				return "Preferowany kontakt";
			else if(control == this.btbPracImie)
				return "Imię pracownika";
			else if(control == this.btbPracNAzw)
				return "Nazwisko pracownika";
			else if(control == this.btbGrupa)
				return "Grupa";
			else
				return "";
		}

		#endregion

		#region Events / Zdarzenia

		/// <summary>
		/// Performs action depending on the mode: new/edit.
		/// </summary>
		/// <param name="kontrahent">Kontrahent whos data is shown if mode is EDIT</param>
		/// <param name="mode">Mode of this window. EDIT = showing edit window, NEW = showing blank 'add new' form</param>
		public DialogResult ShowDialog(Obiekty.Kontrahent kontrahent, EditebleFormMode mode)
		{
			GetFocus();

			this.mode=mode;
			// Clears kontrahent and every field first, so nothing from the previous use of this
			// form carries over; the next line resets the phone slots for the same reason.
			clean();

			noweTelefony[0] = noweTelefony[1] = noweTelefony[2] = null;
			if(mode==EditebleFormMode.EDYCJA)
			{
				// The symbol can be changed only for a contractor whose id is negative.
				this.btbSymbol.Enabled = (kontrahent.id < 0);
				SetTitle("Kontrahent","Edycja danych");
				this.kontrahent = kontrahent;

                // Copies at most the first three phones. Any further entries stay only in
                // kontrahent.Telefony, and makeKontrahentObject keeps them.
                for (int i = 0; i < 3 && i < kontrahent.Telefony.Count; i++)
                    noweTelefony[i] = (Obiekty.Telefon)kontrahent.Telefony[i];
				// Must run after the slots are filled, because ShowKontrahent shows a phone only
				// where its slot is non-null.
				ShowKontrahent(kontrahent);
				this.btbSymbol.NameFont = normal; 
				this.btbNazwa.NameFont = normal;
				this.btbNazwa.Invalidate();
				this.btbSymbol.Invalidate();
			}
			else
			{
				this.btbSymbol.Enabled = true;
				SetTitle("Kontrahent", "Nowy kontrahent");
				this.kontrahent = new Obiekty.Kontrahent();
                // Gives the new object an empty list, so makeKontrahentObject can Clear it and Add
                // phones.
                this.kontrahent.Telefony = new System.Collections.ArrayList();
				this.btbSymbol.NameFont = bold;
				this.btbNazwa.NameFont = bold;
				this.btbNazwa.Invalidate();
				this.btbSymbol.Invalidate();
			}

			// Always opens on the first panel with tab A selected, whichever panel was on top last
			// time.
			this.panelDane.BringToFront();
            this.tabA.Checked = true;


			// Blocks until btZapisz_Click sets OK or btPowrot_Click sets Cancel.
			return base.ShowDialog();
		}

		/// <summary>
		/// Depending on mode - insert or update
		/// validates the object and submits
		/// it for evaluation.
		/// </summary>
		private void btZapisz_Click(object sender, System.EventArgs e)
		{
			// Symbol and Nazwa are required only when adding; an edit saves whatever the fields
			// hold.
			if(mode==EditebleFormMode.NOWY)
			{
				if(btbSymbol.Value =="" || btbSymbol.Value==null
					|| btbNazwa.Value =="" || btbNazwa.Value==null)
				{
					// Returning without setting DialogResult keeps the dialog open so the user can
					// fill in the fields.
					Forms.tmgBox.ShowDialogMessageBox(this, "Należy podać symbol i nazwę nowego kontrahenta", 1, "Ok", null);
					return;
				}

				// The fields are copied into kontrahent before the API call, because that object
				// is what the call receives.
				makeKontrahentObject();
				// Shows a non-modal progress message (false); it is hidden again after the call
				// succeeds.
				Forms.tmgBox.ShowMessageBox(this,"Trwa dodawanie kontrahenta...",false, null);
			
				try
				{
					int _id_= KhAPI.AddKontrahent(kontrahent);
					Forms.tmgBox.HideMessageBox();

					nowySymbol = btbSymbol.Value;
					nowaNazwa = btbNazwa.Value;
					noweId = _id_;
					// Setting DialogResult ends the modal ShowDialog, and the caller receives OK.
					DialogResult = DialogResult.OK;
				}
				catch(Exception ex)
				{	
					// The message of any exception from the add is shown. The form stays open with
					// the entered data, so the user can correct it and save again.
					Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
					return;
				}
			}
			else
			{
				this.makeKontrahentObject();
				Forms.tmgBox.ShowMessageBox(this,"Trwa zapisywanie danych...",false, null);
			
				try
				{
					KhAPI.UpdateKontrahent(kontrahent);

					// After an update only the name is published; NoweId and NowySymbol are not
					// touched in edit mode.
					this.nowaNazwa =  btbNazwa.Value;
					Forms.tmgBox.HideMessageBox();

					DialogResult = DialogResult.OK;
				}
				catch(Exception ex)
				{	
					Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
					return;
				}
			}
		}

		/// <summary>
		/// Copies the form into kontrahent. Text fields are copied as they stand, and dictionary
		/// fields are turned from display names into IDs. A new contractor then gets its phone list
		/// rebuilt from the slots, plus sales and credit defaults. An edited contractor keeps the
		/// phones beyond the third and has only its first three replaced.
		/// </summary>
		private void makeKontrahentObject()
		{
            kontrahent.Symbol = btbSymbol.Value;
            kontrahent.Nazwa = btbNazwa.Value;
            // The full name is set from the same Nazwa field.
            kontrahent.PelnaNazwa = btbNazwa.Value;
            kontrahent.NIP = btbNip.Value;
            kontrahent.Ulica = btbUlica.Value;
            kontrahent.NrDomu = btbNrDomu.Value;
            kontrahent.NrLokalu = btbLokal.Value;
            kontrahent.Miejscowosc = btbMiejscowosc.Value;
            kontrahent.KodPocztowy = btbKod.Value;
            // Slowniki lookups turn the display names picked in comboBox_MouseDown back into
            // dictionary IDs; ShowKontrahent does the reverse.
            kontrahent.Panstwo = LocalDatabase.Slowniki.Panstwa_getID(btbPanstwo.Value);
            kontrahent.Wojewodztwo = LocalDatabase.Slowniki.Wojewodztwa_getID(btbWojewodztwo.Value);
            kontrahent.Email = btbEmail.Value;
            kontrahent.WWW = btbWWW.Value;
            kontrahent.RodzajKontaktu = LocalDatabase.Slowniki.RodzajKontaktu_getID(btbKontakt.Value);
            kontrahent.PodstawowyPracownikImie = btbPracImie.Value;
            kontrahent.PodstawowyPracownikNazwisko = btbPracNAzw.Value;
            // Time stamp in DateTime ticks (100-nanosecond units) of the local clock at save time.
            kontrahent.UpdateTimeStamp = DateTime.Now.Ticks;

            if (mode == EditebleFormMode.NOWY)
            {
                // The list is emptied before filling, so saving again after a failed add does not
                // duplicate phones.
                kontrahent.Cechy = null;
                kontrahent.Telefony.Clear();

                // Non-null slots are appended in slot order, so gaps close up: slots [A, null, C]
                // give the list [A, C].
                if (noweTelefony[0] != null)
                {
                    kontrahent.Telefony.Add(noweTelefony[0]);
                }

                if (noweTelefony[1] != null)
                {
                    kontrahent.Telefony.Add(noweTelefony[1]);
                }

                if (noweTelefony[2] != null)
                {
                    kontrahent.Telefony.Add(noweTelefony[2]);
                }

                // Price level, discount, notes and group are read from the fields only for a new
                // contractor. The credit values come from the contractor parameters in the local
                // dictionary, not from the form.
                kontrahent.PoziomCenPrzySprzedazyId = LocalDatabase.Slowniki.PoziomyCen_getID(btbCena.Value);
                kontrahent.RabatPrzySprzedazyId = LocalDatabase.Slowniki.Rabaty_getID_bezNawiasu(btbRabat.Value);
                kontrahent.Uwagi = btbUwagi.Value;
                kontrahent.Grupa = LocalDatabase.Slowniki.GrupyKh_getID(btbGrupa.Value);
                kontrahent.KredytKupiecki = LocalDatabase.Slowniki.ParametryKontrahentow_pozwolenieNaKredytK();
                kontrahent.KredytMaksLiczbaDokumentow = LocalDatabase.Slowniki.ParametryKontrahentow_maxLiczbaDokKred();
                kontrahent.KredytMaksWartosc = LocalDatabase.Slowniki.ParametryKontrahentow_maxWartKred();
                kontrahent.KredytMaksWartoscDokumentu = LocalDatabase.Slowniki.ParametryKontrahentow_maxWartoscDokKred();
            }
            else
            {
                // The flags record whether any slot is now the default fax or the default phone.
                // The entries kept from index 3 on then lose their default for that kind.
                Boolean isDefaultFaxSet = false;
                Boolean isDefaultPhoneSet = false;

                //Sprawdzenie czy ustalono domyslny telefon i domyslny faks w oknie
                for (int i = 0; i < 3; i++)
                {
                    Obiekty.Telefon t = noweTelefony[i];
                    if (t != null && t.Domyslny)
                    {
                        if (t.TelefonCzyFaks)
                            isDefaultFaxSet = true;
                        else
                            isDefaultPhoneSet = true;
                    }
                }

                // Entries from index 3 on are not shown on the form, so their default flag is
                // cleared here for the kind chosen in a slot; null entries are skipped.
                if (isDefaultFaxSet)
                {
                    for (int i = 3; i < kontrahent.Telefony.Count; i++)
                    {
                        Obiekty.Telefon t = (Obiekty.Telefon)kontrahent.Telefony[i];

                        if (t == null)
                            continue;

                        if (t.TelefonCzyFaks)
                            t.Domyslny = false;
                    }
                }
                if (isDefaultPhoneSet)
                {
                    for (int i = 3; i < kontrahent.Telefony.Count; i++)
                    {
                        Obiekty.Telefon t = (Obiekty.Telefon)kontrahent.Telefony[i];

                        if (t == null)
                            continue;

                        if (!t.TelefonCzyFaks)
                            t.Domyslny = false;
                    }
                }

                //uzupelnienie luk w tablicy obiektow jesli trzeba
                while (kontrahent.Telefony.Count < 3)
                    kontrahent.Telefony.Add(null);

                //wstawienie telefonow okienkowych i ew. skasowanie starych
                kontrahent.Telefony[0] = noweTelefony[0];
                // Slots 1 and 2, like slot 0, overwrite the first three entries of the list after
                // it has been padded to three, and the null removal then drops the empty slots.
                // Example: [P1, P2, P3, P4] with slot 1 cleared becomes [P1, null, P3, P4] and
                // then [P1, P3, P4]. A one-entry list [P1] is first padded to [P1, null, null].
                kontrahent.Telefony[1] = noweTelefony[1];
                kontrahent.Telefony[2] = noweTelefony[2];

                //kasowanie null'i
                while (kontrahent.Telefony.Contains(null))
                    kontrahent.Telefony.Remove(null);

            }

        }

		/// <summary>
		/// cleans comboboxes and textboxes.
		/// </summary>
		protected void clean()
		{
			// Resets the form for the next ShowDialog: every BitmapTextBox on the four panels gets
			// a null value, and the phone boxes get their plain caption.
			kontrahent=null;

			foreach(Control c in this.panelInne.Controls)
				if(c is BitmapTextBox)
					((BitmapTextBox)c).Value=null;

			foreach(Control c in this.panelKontakt.Controls)
				if(c is BitmapTextBox)
					((BitmapTextBox)c).Value=null;

			foreach(Control c in this.panelDane.Controls)
				if(c is BitmapTextBox)
					((BitmapTextBox)c).Value=null;

			foreach(Control c in this.panelAdres.Controls)
				if(c is BitmapTextBox)
					((BitmapTextBox)c).Value=null;

			this.btbTel1.FieldName="Telefon/Faks";
			this.btbTel2.FieldName="Telefon/Faks";
			this.btbTel3.FieldName="Telefon/Faks";

		}


		/// <summary>
		/// gets kontrahent parameter and shows kontrahent
		/// data in the form fields
		/// </summary>
		/// <param name="k"></param>
		protected void ShowKontrahent(Obiekty.Kontrahent k)
		{
			// Text fields are filled directly, and dictionary fields by turning IDs into names;
			// phones are shown only for the slots that are set.
			this.btbSymbol.Value = k.Symbol;
			this.btbNazwa.Value = k.Nazwa;
			this.btbNip.Value = k.NIP;
			this.btbUlica.Value = k.Ulica;
			this.btbNrDomu.Value = k.NrDomu;
			this.btbLokal.Value = k.NrLokalu;
			this.btbMiejscowosc.Value = k.Miejscowosc;
			this.btbKod.Value = k.KodPocztowy;
			this.btbPanstwo.Value = LocalDatabase.Slowniki.Panstwa_getName(k.Panstwo);
			this.btbWojewodztwo.Value = LocalDatabase.Slowniki.Wojewodztwa_getName(k.Wojewodztwo);
			this.btbEmail.Value = k.Email;
			this.btbWWW.Value = k.WWW;
			this.btbKontakt.Value = LocalDatabase.Slowniki.RodzajKontaktu_getName(k.RodzajKontaktu);
			this.btbPracImie.Value = k.PodstawowyPracownikImie;
			this.btbPracNAzw.Value = k.PodstawowyPracownikNazwisko;

			this.btbTel1.FieldName="Telefon/Faks:";
			this.btbTel2.FieldName="Telefon/Faks:";
			this.btbTel3.FieldName="Telefon/Faks:";

			// The slot test guards the read of k.Telefony[0], which ShowDialog placed in that same
			// slot; the caption is built the same way as in SetTelefon.
			if(noweTelefony[0]!=null)
			{
				Obiekty.Telefon t=(Obiekty.Telefon)k.Telefony[0];
				String s1=(t.Domyslny ? "[*] " : "")+ (t.TelefonCzyFaks ? "Faks ":"Telefon ");
				String s2=null;
				switch(t.Rodzaj)
				{
					case 2:s2="(domowy): ";break;	// TKodGalKohdrenDodPoleKontaktu_Domowy
					case 3:s2="(komórkowy): ";break;// TKodGalKohdrenDodPoleKontaktu_Komorkowy
					case 1:s2="(służbowy): ";break; // TKodGalKohdrenDodPoleKontaktu_Sluzbowy
				}
				this.btbTel1.FieldName=s1+s2+t.Nazwa;
				this.btbTel1.Value=t.Numer;
			}
			if(noweTelefony[1]!=null)
			{
				Obiekty.Telefon t=(Obiekty.Telefon)k.Telefony[1];
				String s1=(t.Domyslny ? "[*] " : "")+ (t.TelefonCzyFaks ? "Faks ":"Telefon ");
				String s2=null;
				switch(t.Rodzaj)
				{
					case 2:s2="(domowy): ";break;	// TKodGalKohdrenDodPoleKontaktu_Domowy
					case 3:s2="(komórkowy): ";break;// TKodGalKohdrenDodPoleKontaktu_Komorkowy
					case 1:s2="(służbowy): ";break; // TKodGalKohdrenDodPoleKontaktu_Sluzbowy
				}
				this.btbTel2.FieldName=s1+s2+t.Nazwa;
				this.btbTel2.Value=t.Numer;
			}
			if(noweTelefony[2]!=null)
			{
				Obiekty.Telefon t=(Obiekty.Telefon)k.Telefony[2];
				String s1=(t.Domyslny ? "[*] " : "")+ (t.TelefonCzyFaks ? "Faks ":"Telefon ");
				String s2=null;
				switch(t.Rodzaj)
				{
					case 2:s2="(domowy): ";break;	// TKodGalKohdrenDodPoleKontaktu_Domowy
					case 3:s2="(komórkowy): ";break;	// TKodGalKohdrenDodPoleKontaktu_Komorkowy
					case 1:s2="(służbowy): ";break;		// TKodGalKohdrenDodPoleKontaktu_Sluzbowy
				}
				this.btbTel3.FieldName=s1+s2+t.Nazwa;
				this.btbTel3.Value=t.Numer;
			}
		}

		/// <summary>
		/// user hits the comboboxes, shows grid combo box.
		/// </summary>
		private void comboBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			GetFocus();

			// Here get global GridComboBox
			GridComboBox gcb = Forms.gComboBox;
			// A single GridComboBox is shared through Forms, so this form takes ownership of it on
			// each use.
			gcb.Owner = this;

			// now show the apropriate combo box content
			if(sender == this.btbWojewodztwo)
			{
				gcb.ShowDialog("Województwo", LocalDatabase.Slowniki.Wojewodztwa_List());
				// The field changes only on OK; a cancelled pick leaves the old value.
				if(gcb.DialogResult == DialogResult.OK)
					this.btbWojewodztwo.Value = gcb.Value;
			}
			else if(sender == this.btbPanstwo)
			{
				gcb.ShowDialog("Państwo", LocalDatabase.Slowniki.Panstwa_List());
				if(gcb.DialogResult == DialogResult.OK)
					this.btbPanstwo.Value = gcb.Value;
			}
			else if(sender == this.btbKontakt)
			{
				gcb.ShowDialog("Preferowany kontakt", LocalDatabase.Slowniki.RodzajKontaktu_List());
				if(gcb.DialogResult == DialogResult.OK)
					this.btbKontakt.Value = gcb.Value;
			}
			else if(sender == this.btbGrupa)
			{
				gcb.ShowDialog("Grupa", LocalDatabase.Slowniki.GrupyKh_List());
				if(gcb.DialogResult == DialogResult.OK)
					this.btbGrupa.Value = gcb.Value;
			}
			else if(sender == this.btbCena)
			{
				gcb.ShowDialog("Cena domyślna", LocalDatabase.Slowniki.PoziomyCen_List());
				if(gcb.DialogResult == DialogResult.OK)
					this.btbCena.Value = gcb.Value;
			}
			else if(sender == this.btbRabat)
			{
				gcb.ShowDialog("Rabat domyślny", LocalDatabase.Slowniki.Rabaty_List());
				if(gcb.DialogResult == DialogResult.OK)
					this.btbRabat.Value = gcb.Value;
			}
		}

		/// <summary>
		/// hitting the 'close' image.
		/// </summary>
		private void btPowrot_Click(object sender, System.EventArgs e)
		{
			// Closes the dialog with Cancel; nothing is sent to KhAPI, since saving happens only
			// in btZapisz_Click.
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// based on control object from witch this function is called
		/// returns MaxLenght for one of the field.
		/// </summary>
		/// <param name="control">Control object whos max lenght is returned</param>
		/// <returns></returns>
		private int MaxLength(Control control)
		{
			// Sets the maximum input length passed to the text editor. Fields not listed, such as
			// e-mail, WWW or Uwagi, allow 200 characters.
			if(control == this.btbKod)
				return 8;
			else if(control == this.btbMiejscowosc)
				return 40;
			else if(control == this.btbNazwa)
				return 50;
			else if(control == this.btbNip)
				return 17;
			else if(control == this.btbNrDomu)
				return 10;
			else if(control == this.btbLokal)
				return 10;
			else if(control == this.btbSymbol)
				return 20;
			else if(control == this.btbUlica)
				return 60;
			else if(control == this.btbPracImie)
				return 20;
			else if(control == this.btbPracNAzw)
				return 30;
			return 200;
		}

		/// <summary>
		/// bitmap textbox user hits or click.
		/// </summary>
		private void btb_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Both branches pass the caption from GetName and the limit from MaxLength, and ask
			// for a string result.
			if(sender is System.Windows.Forms.TextBox)
			{
				SetTextBox(
					(System.Windows.Forms.TextBox)sender,
					GetName((System.Windows.Forms.TextBox)sender),
					MaxLength((System.Windows.Forms.Control)sender),
					ResultType.mString);
			}
			else if(sender is BitmapTextBox)
			{
				SetBitmapTextBox(
					(BitmapTextBox)sender,
					GetName((BitmapTextBox)sender),
					MaxLength((System.Windows.Forms.Control)sender),
					ResultType.mString);
			}		
		}

		/// <summary>
		/// user hits radiobutton.
		/// Tabs switch between data, address, contacts.
		/// </summary>
		private void tabs_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// All panels share one position and size (0,40, 240x240), so the panel brought to the
			// front is the one the user sees.
			if(sender==this.tabA)
                panelDane.BringToFront();
			else if(sender==this.tabB)
                panelAdres.BringToFront();
			else if(sender == this.tabC)
                panelKontakt.BringToFront();
		}

		/// <summary>
		/// accepects pressed name of textbox and telefon object with the phone data
		/// and return user-friendly input string
		/// </summary>
		private void SetTelefon(BitmapTextBox tb, Obiekty.Telefon t)
		{
			// Builds the caption as "[*] " for a default entry, then "Faks " or "Telefon ", then
			// the kind for Rodzaj 1, 2 or 3, then Nazwa. Example: a default fax of Rodzaj 3 named
			// X shows "[*] Faks (komórkowy): X". Any other Rodzaj adds nothing, because a null
			// string concatenates as empty.
			String s1=(t.Domyslny ? "[*] " : "")+ (t.TelefonCzyFaks ? "Faks ":"Telefon ");
			String s2=null;
			switch(t.Rodzaj)
			{
				case 2:	s2="(domowy): ";		break;	// TKodGalKohdrenDodPoleKontaktu_Domowy
				case 3: s2="(komórkowy): ";		break;	// TKodGalKohdrenDodPoleKontaktu_Komorkowy
				case 1: s2="(służbowy): ";		break;	// TKodGalKohdrenDodPoleKontaktu_Sluzbowy
			}
			tb.FieldName = s1 + s2 + t.Nazwa;
			tb.Value = t.Numer;
		}

		/// <summary>
		/// bitmapTextBox user hits or holds the phone textbox.
		/// </summary>
		private void btbTel_GestureEvent(object sender, SubiektGTMobile.GesturePlugin.GestureEnum eGesture)
		{
			// Handles click and tap-and-hold on the three phone boxes. The slot index follows the
			// sender, and any sender other than btbTel1 or btbTel2 counts as slot 2.
			BitmapTextBox tb=(BitmapTextBox)sender;

			// The shared phone editor is owned by this form before it is shown.
			Forms.phoneNumberForm.Owner = this;
			PhoneNumber frm = Forms.phoneNumberForm;

			
			Obiekty.Telefon t;
			int i;
			if(sender == this.btbTel1) i=0;
			else if(sender == this.btbTel2) i=1;
			else i=2;

			
			if(eGesture==SubiektGTMobile.GesturePlugin.GestureEnum.gestClick)
			{													// kliknieto
				t = noweTelefony[i];
				// An empty slot gets a new Telefon to edit, which is stored only if the editor
				// returns OK.
				if(t==null)
					t=new Obiekty.Telefon(false, 1, "", "", false);

				frm.ShowDialog(t);
				if(frm.DialogResult==DialogResult.OK)
				{
					// A slot marked as default takes that flag from every other slot of the same
					// kind (phone or fax), and those slots' captions are redrawn.
					if(t.Domyslny)
					{
						for(int k=0; k<noweTelefony.Length; k++)
						{
							if(k!=i)
							{
								Obiekty.Telefon t2 = noweTelefony[k];
								if(t2!=null && t2.TelefonCzyFaks == t.TelefonCzyFaks &&
									t2.Domyslny)
								{
									t2.Domyslny=false;
									BitmapTextBox tb2 = 
										(k==0) ? btbTel1 : (k==1) ? btbTel2 : btbTel3; 
									SetTelefon(tb2, t2);
								}
							}
						}
					}
					SetTelefon(tb, t);
					// Storing the result is what makes a newly created phone part of the slots.
					noweTelefony[i] = t;
				}
			}
			else
				if(eGesture==SubiektGTMobile.GesturePlugin.GestureEnum.gestTapAndHold)
			{													// przytrzymano...
				// Tap-and-hold empties the slot; on save, the empty slot removes that phone from
				// kontrahent.Telefony.
				noweTelefony[i]=null;
				tb.FieldName="Telefon/Faks:";
				tb.Value=null;
			}
		}

		#region INITIALIZATION

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer components are disposed only on an explicit Dispose (disposing true).
			if(disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.panelDane = new System.Windows.Forms.Panel();
            this.tabA = new SubiektGTMobile.BitmapRadioButton();
            this.tabB = new SubiektGTMobile.BitmapRadioButton();
            this.tabC = new SubiektGTMobile.BitmapRadioButton();
            this.btbSymbol = new SGTM.BitmapTextBox();
            this.btbPracNAzw = new SGTM.BitmapTextBox();
            this.btbPracImie = new SGTM.BitmapTextBox();
            this.btbNip = new SGTM.BitmapTextBox();
            this.btbNazwa = new SGTM.BitmapTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.panelAdres = new System.Windows.Forms.Panel();
            this.btbMiejscowosc = new SGTM.BitmapTextBox();
            this.btbLokal = new SGTM.BitmapTextBox();
            this.btbUlica = new SGTM.BitmapTextBox();
            this.btbPanstwo = new SGTM.BitmapTextBox();
            this.btbWojewodztwo = new SGTM.BitmapTextBox();
            this.btbKod = new SGTM.BitmapTextBox();
            this.btbNrDomu = new SGTM.BitmapTextBox();
            this.panelKontakt = new System.Windows.Forms.Panel();
            this.btbTel1 = new SGTM.BitmapTextBox();
            this.btbTel3 = new SGTM.BitmapTextBox();
            this.btbTel2 = new SGTM.BitmapTextBox();
            this.btbKontakt = new SGTM.BitmapTextBox();
            this.btbWWW = new SGTM.BitmapTextBox();
            this.btbEmail = new SGTM.BitmapTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.panelInne = new System.Windows.Forms.Panel();
            this.btbGrupa = new SGTM.BitmapTextBox();
            this.btbUwagi = new SGTM.BitmapTextBox();
            this.btbRabat = new SGTM.BitmapTextBox();
            this.btbCena = new SGTM.BitmapTextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.btZapisz = new SGTM.ColorButton();
            this.panelDane.SuspendLayout();
            this.panelAdres.SuspendLayout();
            this.panelKontakt.SuspendLayout();
            this.panelInne.SuspendLayout();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.Location = new System.Drawing.Point(0, 0);
            this.btPowrot.Click += new System.EventHandler(this.btPowrot_Click);
            // 
            // panelDane
            // 
            this.panelDane.BackColor = System.Drawing.Color.FromArgb(201, 208, 212);
            this.panelDane.Controls.Add(this.btbSymbol);
            this.panelDane.Controls.Add(this.btbPracNAzw);
            this.panelDane.Controls.Add(this.btbPracImie);
            this.panelDane.Controls.Add(this.btbNip);
            this.panelDane.Controls.Add(this.btbNazwa);
            this.panelDane.Controls.Add(this.label11);
            this.panelDane.Location = new System.Drawing.Point(0, 40);
            this.panelDane.Name = "panelDane";
            this.panelDane.Size = new System.Drawing.Size(240, 240);
            // 
            // btbSymbol
            // 
            this.btbSymbol.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbSymbol.FieldName = "Symbol";
            this.btbSymbol.InitValue = "<kliknij, aby ustawić>";
            this.btbSymbol.Location = new System.Drawing.Point(0, 0);
            this.btbSymbol.Name = "btbSymbol";
            this.btbSymbol.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbSymbol.NameWidth = 80;
            this.btbSymbol.NotPressed = ((uint)(15u));
            this.btbSymbol.Pressed = ((uint)(14u));
            this.btbSymbol.Size = new System.Drawing.Size(240, 40);
            this.btbSymbol.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbSymbol.TabIndex = 143;
            this.btbSymbol.TwoRows = true;
            this.btbSymbol.Value = "";
            this.btbSymbol.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbSymbol.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btb_MouseDown);
            // 
            // btbPracNAzw
            // 
            this.btbPracNAzw.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbPracNAzw.FieldName = "Nazwisko pracownika";
            this.btbPracNAzw.InitValue = "<kliknij, aby ustawić>";
            this.btbPracNAzw.Location = new System.Drawing.Point(0, 160);
            this.btbPracNAzw.Name = "btbPracNAzw";
            this.btbPracNAzw.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbPracNAzw.NameWidth = 80;
            this.btbPracNAzw.NotPressed = ((uint)(15u));
            this.btbPracNAzw.Pressed = ((uint)(14u));
            this.btbPracNAzw.Size = new System.Drawing.Size(240, 40);
            this.btbPracNAzw.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbPracNAzw.TabIndex = 147;
            this.btbPracNAzw.TwoRows = true;
            this.btbPracNAzw.Value = "";
            this.btbPracNAzw.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbPracNAzw.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btb_MouseDown);
            // 
            // btbPracImie
            // 
            this.btbPracImie.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbPracImie.FieldName = "Imię pracownika";
            this.btbPracImie.InitValue = "<kliknij, aby ustawić>";
            this.btbPracImie.Location = new System.Drawing.Point(0, 120);
            this.btbPracImie.Name = "btbPracImie";
            this.btbPracImie.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbPracImie.NameWidth = 80;
            this.btbPracImie.NotPressed = ((uint)(15u));
            this.btbPracImie.Pressed = ((uint)(14u));
            this.btbPracImie.Size = new System.Drawing.Size(240, 40);
            this.btbPracImie.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbPracImie.TabIndex = 146;
            this.btbPracImie.TwoRows = true;
            this.btbPracImie.Value = "";
            this.btbPracImie.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbPracImie.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btb_MouseDown);
            // 
            // btbNip
            // 
            this.btbNip.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbNip.FieldName = "NIP";
            this.btbNip.InitValue = "<kliknij, aby ustawić>";
            this.btbNip.Location = new System.Drawing.Point(0, 80);
            this.btbNip.Name = "btbNip";
            this.btbNip.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbNip.NameWidth = 80;
            this.btbNip.NotPressed = ((uint)(15u));
            this.btbNip.Pressed = ((uint)(14u));
            this.btbNip.Size = new System.Drawing.Size(240, 40);
            this.btbNip.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbNip.TabIndex = 145;
            this.btbNip.TwoRows = true;
            this.btbNip.Value = "";
            this.btbNip.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbNip.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btb_MouseDown);
            // 
            // btbNazwa
            // 
            this.btbNazwa.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbNazwa.FieldName = "Nazwa";
            this.btbNazwa.InitValue = "<kliknij, aby ustawić>";
            this.btbNazwa.Location = new System.Drawing.Point(0, 40);
            this.btbNazwa.Name = "btbNazwa";
            this.btbNazwa.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbNazwa.NameWidth = 80;
            this.btbNazwa.NotPressed = ((uint)(15u));
            this.btbNazwa.Pressed = ((uint)(14u));
            this.btbNazwa.Size = new System.Drawing.Size(240, 40);
            this.btbNazwa.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbNazwa.TabIndex = 144;
            this.btbNazwa.TwoRows = true;
            this.btbNazwa.Value = "";
            this.btbNazwa.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbNazwa.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btb_MouseDown);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(6, 419);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 20);
            this.label11.Text = "Telefon";
            // 
            // panelAdres
            // 
            this.panelAdres.BackColor = System.Drawing.Color.FromArgb(201, 208, 212);
            this.panelAdres.Controls.Add(this.btbMiejscowosc);
            this.panelAdres.Controls.Add(this.btbLokal);
            this.panelAdres.Controls.Add(this.btbUlica);
            this.panelAdres.Controls.Add(this.btbPanstwo);
            this.panelAdres.Controls.Add(this.btbWojewodztwo);
            this.panelAdres.Controls.Add(this.btbKod);
            this.panelAdres.Controls.Add(this.btbNrDomu);
            this.panelAdres.Location = new System.Drawing.Point(0, 40);
            this.panelAdres.Name = "panelAdres";
            this.panelAdres.Size = new System.Drawing.Size(240, 240);
            // 
            // btbMiejscowosc
            // 
            this.btbMiejscowosc.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbMiejscowosc.FieldName = "Miejscowość";
            this.btbMiejscowosc.InitValue = "<kliknij, aby ustawić>";
            this.btbMiejscowosc.Location = new System.Drawing.Point(70, 80);
            this.btbMiejscowosc.Name = "btbMiejscowosc";
            this.btbMiejscowosc.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbMiejscowosc.NameWidth = 100;
            this.btbMiejscowosc.NotPressed = ((uint)(15u));
            this.btbMiejscowosc.Pressed = ((uint)(14u));
            this.btbMiejscowosc.Size = new System.Drawing.Size(170, 40);
            this.btbMiejscowosc.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbMiejscowosc.TabIndex = 154;
            this.btbMiejscowosc.TwoRows = true;
            this.btbMiejscowosc.Value = "";
            this.btbMiejscowosc.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbMiejscowosc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btb_MouseDown);
            // 
            // btbLokal
            // 
            this.btbLokal.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbLokal.FieldName = "Nr lokalu";
            this.btbLokal.InitValue = "<kliknij, aby ustawić>";
            this.btbLokal.Location = new System.Drawing.Point(120, 40);
            this.btbLokal.Name = "btbLokal";
            this.btbLokal.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbLokal.NameWidth = 100;
            this.btbLokal.NotPressed = ((uint)(15u));
            this.btbLokal.Pressed = ((uint)(14u));
            this.btbLokal.Size = new System.Drawing.Size(120, 40);
            this.btbLokal.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbLokal.TabIndex = 153;
            this.btbLokal.TwoRows = true;
            this.btbLokal.Value = "";
            this.btbLokal.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbLokal.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btb_MouseDown);
            // 
            // btbUlica
            // 
            this.btbUlica.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbUlica.FieldName = "Ulica";
            this.btbUlica.InitValue = "<kliknij, aby ustawić>";
            this.btbUlica.Location = new System.Drawing.Point(0, 0);
            this.btbUlica.Name = "btbUlica";
            this.btbUlica.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbUlica.NameWidth = 100;
            this.btbUlica.NotPressed = ((uint)(15u));
            this.btbUlica.Pressed = ((uint)(14u));
            this.btbUlica.Size = new System.Drawing.Size(240, 40);
            this.btbUlica.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbUlica.TabIndex = 148;
            this.btbUlica.TwoRows = true;
            this.btbUlica.Value = "";
            this.btbUlica.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbUlica.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btb_MouseDown);
            // 
            // btbPanstwo
            // 
            this.btbPanstwo.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbPanstwo.FieldName = "Państwo";
            this.btbPanstwo.InitValue = "<kliknij, aby ustawić>";
            this.btbPanstwo.Location = new System.Drawing.Point(0, 160);
            this.btbPanstwo.Name = "btbPanstwo";
            this.btbPanstwo.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbPanstwo.NameWidth = 100;
            this.btbPanstwo.NotPressed = ((uint)(15u));
            this.btbPanstwo.Pressed = ((uint)(14u));
            this.btbPanstwo.Size = new System.Drawing.Size(240, 40);
            this.btbPanstwo.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbPanstwo.TabIndex = 152;
            this.btbPanstwo.TwoRows = true;
            this.btbPanstwo.Value = "";
            this.btbPanstwo.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbPanstwo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBox_MouseDown);
            // 
            // btbWojewodztwo
            // 
            this.btbWojewodztwo.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbWojewodztwo.FieldName = "Województwo";
            this.btbWojewodztwo.InitValue = "<kliknij, aby ustawić>";
            this.btbWojewodztwo.Location = new System.Drawing.Point(0, 120);
            this.btbWojewodztwo.Name = "btbWojewodztwo";
            this.btbWojewodztwo.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbWojewodztwo.NameWidth = 100;
            this.btbWojewodztwo.NotPressed = ((uint)(15u));
            this.btbWojewodztwo.Pressed = ((uint)(14u));
            this.btbWojewodztwo.Size = new System.Drawing.Size(240, 40);
            this.btbWojewodztwo.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbWojewodztwo.TabIndex = 151;
            this.btbWojewodztwo.TwoRows = true;
            this.btbWojewodztwo.Value = "";
            this.btbWojewodztwo.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbWojewodztwo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBox_MouseDown);
            // 
            // btbKod
            // 
            this.btbKod.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbKod.FieldName = "Kod";
            this.btbKod.InitValue = "<kliknij ...>";
            this.btbKod.Location = new System.Drawing.Point(0, 80);
            this.btbKod.Name = "btbKod";
            this.btbKod.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbKod.NameWidth = 100;
            this.btbKod.NotPressed = ((uint)(15u));
            this.btbKod.Pressed = ((uint)(14u));
            this.btbKod.Size = new System.Drawing.Size(70, 40);
            this.btbKod.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbKod.TabIndex = 150;
            this.btbKod.TwoRows = true;
            this.btbKod.Value = "";
            this.btbKod.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbKod.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btb_MouseDown);
            // 
            // btbNrDomu
            // 
            this.btbNrDomu.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbNrDomu.FieldName = "Nr domu";
            this.btbNrDomu.InitValue = "<kliknij, aby ustawić>";
            this.btbNrDomu.Location = new System.Drawing.Point(0, 40);
            this.btbNrDomu.Name = "btbNrDomu";
            this.btbNrDomu.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbNrDomu.NameWidth = 100;
            this.btbNrDomu.NotPressed = ((uint)(15u));
            this.btbNrDomu.Pressed = ((uint)(14u));
            this.btbNrDomu.Size = new System.Drawing.Size(120, 40);
            this.btbNrDomu.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbNrDomu.TabIndex = 149;
            this.btbNrDomu.TwoRows = true;
            this.btbNrDomu.Value = "";
            this.btbNrDomu.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbNrDomu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btb_MouseDown);
            // 
            // panelKontakt
            // 
            this.panelKontakt.BackColor = System.Drawing.Color.Lavender;
            this.panelKontakt.Controls.Add(this.btbTel1);
            this.panelKontakt.Controls.Add(this.btbTel3);
            this.panelKontakt.Controls.Add(this.btbTel2);
            this.panelKontakt.Controls.Add(this.btbKontakt);
            this.panelKontakt.Controls.Add(this.btbWWW);
            this.panelKontakt.Controls.Add(this.btbEmail);
            this.panelKontakt.Controls.Add(this.label3);
            this.panelKontakt.Location = new System.Drawing.Point(0, 40);
            this.panelKontakt.Name = "panelKontakt";
            this.panelKontakt.Size = new System.Drawing.Size(239, 240);
            // 
            // btbTel1
            // 
            this.btbTel1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbTel1.FieldName = "Telefon/Fax:";
            this.btbTel1.InitValue = "<kliknij, aby ustawić>";
            this.btbTel1.Location = new System.Drawing.Point(0, 120);
            this.btbTel1.Name = "btbTel1";
            this.btbTel1.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbTel1.NameWidth = 100;
            this.btbTel1.NotPressed = ((uint)(15u));
            this.btbTel1.Pressed = ((uint)(14u));
            this.btbTel1.Size = new System.Drawing.Size(240, 40);
            this.btbTel1.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbTel1.TabIndex = 157;
            this.btbTel1.TwoRows = true;
            this.btbTel1.Value = "";
            this.btbTel1.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbTel1.GestureEvent += new SubiektGTMobile.GesturePlugin.GestureDelegate(this.btbTel_GestureEvent);
            // 
            // btbTel3
            // 
            this.btbTel3.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbTel3.FieldName = "Telefon/Fax:";
            this.btbTel3.InitValue = "<kliknij, aby ustawić>";
            this.btbTel3.Location = new System.Drawing.Point(0, 200);
            this.btbTel3.Name = "btbTel3";
            this.btbTel3.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbTel3.NameWidth = 100;
            this.btbTel3.NotPressed = ((uint)(15u));
            this.btbTel3.Pressed = ((uint)(14u));
            this.btbTel3.Size = new System.Drawing.Size(240, 40);
            this.btbTel3.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbTel3.TabIndex = 159;
            this.btbTel3.TwoRows = true;
            this.btbTel3.Value = "";
            this.btbTel3.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbTel3.GestureEvent += new SubiektGTMobile.GesturePlugin.GestureDelegate(this.btbTel_GestureEvent);
            // 
            // btbTel2
            // 
            this.btbTel2.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbTel2.FieldName = "Telefon/Fax:";
            this.btbTel2.InitValue = "<kliknij, aby ustawić>";
            this.btbTel2.Location = new System.Drawing.Point(0, 160);
            this.btbTel2.Name = "btbTel2";
            this.btbTel2.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbTel2.NameWidth = 100;
            this.btbTel2.NotPressed = ((uint)(15u));
            this.btbTel2.Pressed = ((uint)(14u));
            this.btbTel2.Size = new System.Drawing.Size(240, 40);
            this.btbTel2.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbTel2.TabIndex = 158;
            this.btbTel2.TwoRows = true;
            this.btbTel2.Value = "";
            this.btbTel2.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbTel2.GestureEvent += new SubiektGTMobile.GesturePlugin.GestureDelegate(this.btbTel_GestureEvent);
            // 
            // btbKontakt
            // 
            this.btbKontakt.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbKontakt.FieldName = "Preferowany sposób kontaktu";
            this.btbKontakt.InitValue = "<kliknij, aby ustawić>";
            this.btbKontakt.Location = new System.Drawing.Point(0, 0);
            this.btbKontakt.Name = "btbKontakt";
            this.btbKontakt.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbKontakt.NameWidth = 100;
            this.btbKontakt.NotPressed = ((uint)(15u));
            this.btbKontakt.Pressed = ((uint)(14u));
            this.btbKontakt.Size = new System.Drawing.Size(240, 40);
            this.btbKontakt.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbKontakt.TabIndex = 153;
            this.btbKontakt.TwoRows = true;
            this.btbKontakt.Value = "";
            this.btbKontakt.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbKontakt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBox_MouseDown);
            // 
            // btbWWW
            // 
            this.btbWWW.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbWWW.FieldName = "Strona WWW";
            this.btbWWW.InitValue = "<kliknij, aby ustawić>";
            this.btbWWW.Location = new System.Drawing.Point(0, 80);
            this.btbWWW.Name = "btbWWW";
            this.btbWWW.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbWWW.NameWidth = 100;
            this.btbWWW.NotPressed = ((uint)(15u));
            this.btbWWW.Pressed = ((uint)(14u));
            this.btbWWW.Size = new System.Drawing.Size(240, 40);
            this.btbWWW.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbWWW.TabIndex = 155;
            this.btbWWW.TwoRows = true;
            this.btbWWW.Value = "";
            this.btbWWW.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbWWW.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btb_MouseDown);
            // 
            // btbEmail
            // 
            this.btbEmail.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbEmail.FieldName = "Adres e-mail";
            this.btbEmail.InitValue = "<kliknij, aby ustawić>";
            this.btbEmail.Location = new System.Drawing.Point(0, 40);
            this.btbEmail.Name = "btbEmail";
            this.btbEmail.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbEmail.NameWidth = 100;
            this.btbEmail.NotPressed = ((uint)(15u));
            this.btbEmail.Pressed = ((uint)(14u));
            this.btbEmail.Size = new System.Drawing.Size(240, 40);
            this.btbEmail.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbEmail.TabIndex = 154;
            this.btbEmail.TwoRows = true;
            this.btbEmail.Value = "";
            this.btbEmail.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbEmail.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btb_MouseDown);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 419);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 20);
            this.label3.Text = "Telefon";
            // 
            // panelInne
            // 
            this.panelInne.BackColor = System.Drawing.Color.FromArgb(201, 208, 212);
            this.panelInne.Controls.Add(this.btbGrupa);
            this.panelInne.Controls.Add(this.btbUwagi);
            this.panelInne.Controls.Add(this.btbRabat);
            this.panelInne.Controls.Add(this.btbCena);
            this.panelInne.Controls.Add(this.label20);
            this.panelInne.Location = new System.Drawing.Point(0, 40);
            this.panelInne.Name = "panelInne";
            this.panelInne.Size = new System.Drawing.Size(240, 240);
            // 
            // btbGrupa
            // 
            this.btbGrupa.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbGrupa.FieldName = "Grupa";
            this.btbGrupa.InitValue = "<kliknij, aby ustawić>";
            this.btbGrupa.Location = new System.Drawing.Point(0, 0);
            this.btbGrupa.Name = "btbGrupa";
            this.btbGrupa.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbGrupa.NameWidth = 100;
            this.btbGrupa.NotPressed = ((uint)(15u));
            this.btbGrupa.Pressed = ((uint)(14u));
            this.btbGrupa.Size = new System.Drawing.Size(240, 40);
            this.btbGrupa.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbGrupa.TabIndex = 152;
            this.btbGrupa.TwoRows = true;
            this.btbGrupa.Value = "";
            this.btbGrupa.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbGrupa.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBox_MouseDown);
            // 
            // btbUwagi
            // 
            this.btbUwagi.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbUwagi.FieldName = "Uwagi";
            this.btbUwagi.InitValue = "<kliknij, aby ustawić>";
            this.btbUwagi.Location = new System.Drawing.Point(0, 120);
            this.btbUwagi.Name = "btbUwagi";
            this.btbUwagi.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbUwagi.NameWidth = 100;
            this.btbUwagi.NotPressed = ((uint)(15u));
            this.btbUwagi.Pressed = ((uint)(14u));
            this.btbUwagi.Size = new System.Drawing.Size(240, 40);
            this.btbUwagi.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbUwagi.TabIndex = 155;
            this.btbUwagi.TwoRows = true;
            this.btbUwagi.Value = "";
            this.btbUwagi.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbUwagi.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btb_MouseDown);
            // 
            // btbRabat
            // 
            this.btbRabat.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbRabat.FieldName = "Domyślny rabat";
            this.btbRabat.InitValue = "<kliknij ...>";
            this.btbRabat.Location = new System.Drawing.Point(0, 80);
            this.btbRabat.Name = "btbRabat";
            this.btbRabat.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbRabat.NameWidth = 100;
            this.btbRabat.NotPressed = ((uint)(15u));
            this.btbRabat.Pressed = ((uint)(14u));
            this.btbRabat.Size = new System.Drawing.Size(240, 40);
            this.btbRabat.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbRabat.TabIndex = 154;
            this.btbRabat.TwoRows = true;
            this.btbRabat.Value = "";
            this.btbRabat.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbRabat.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBox_MouseDown);
            // 
            // btbCena
            // 
            this.btbCena.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbCena.FieldName = "Domyślny poziom ceny";
            this.btbCena.InitValue = "<kliknij, aby ustawić>";
            this.btbCena.Location = new System.Drawing.Point(0, 40);
            this.btbCena.Name = "btbCena";
            this.btbCena.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbCena.NameWidth = 100;
            this.btbCena.NotPressed = ((uint)(15u));
            this.btbCena.Pressed = ((uint)(14u));
            this.btbCena.Size = new System.Drawing.Size(240, 40);
            this.btbCena.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbCena.TabIndex = 153;
            this.btbCena.TwoRows = true;
            this.btbCena.Value = "";
            this.btbCena.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbCena.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBox_MouseDown);
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(6, 419);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(100, 20);
            this.label20.Text = "Telefon";
            // 
            // btZapisz
            // 
            this.btZapisz.BackColor = System.Drawing.Color.White;
            this.btZapisz.ButtonText = "Zapisz";
            this.btZapisz.Location = new System.Drawing.Point(0, 280);
            this.btZapisz.Name = "btZapisz";
            this.btZapisz.NotPressed = ((uint)(64u));
            this.btZapisz.Pressed = ((uint)(65u));
            this.btZapisz.Size = new System.Drawing.Size(120, 40);
            this.btZapisz.TabIndex = 142;
            this.btZapisz.Click += new System.EventHandler(this.btZapisz_Click);
            // 
            // tabC
            // 
            this.tabC.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tabC.Location = new System.Drawing.Point(200, 280);
            this.tabC.Name = "tabC";
            this.tabC.RadioButtonText = "C";
            this.tabC.RadioChecked = ((uint)(66u));
            this.tabC.RadioNotChecked = ((uint)(67u));
            this.tabC.Size = new System.Drawing.Size(40, 40);
            this.tabC.TabIndex = 162;
            this.tabC.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabs_MouseDown);
            // 
            // tabB
            // 
            this.tabB.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tabB.Location = new System.Drawing.Point(160, 280);
            this.tabB.Name = "tabB";
            this.tabB.RadioButtonText = "B";
            this.tabB.RadioChecked = ((uint)(66u));
            this.tabB.RadioNotChecked = ((uint)(67u));
            this.tabB.Size = new System.Drawing.Size(40, 40);
            this.tabB.TabIndex = 161;
            this.tabB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabs_MouseDown);
            // 
            // tabA
            // 
            this.tabA.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tabA.Location = new System.Drawing.Point(120, 280);
            this.tabA.Name = "tabA";
            this.tabA.RadioButtonText = "A";
            this.tabA.RadioChecked = ((uint)(66u));
            this.tabA.RadioNotChecked = ((uint)(67u));
            this.tabA.Size = new System.Drawing.Size(40, 40);
            this.tabA.TabIndex = 160;
            this.tabA.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabs_MouseDown);

            // 
            // KontrahenciEditableForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.panelKontakt);
            this.Controls.Add(this.panelInne);
            this.Controls.Add(this.panelDane);
            this.Controls.Add(this.panelAdres);
            this.Controls.Add(this.tabC);
            this.Controls.Add(this.tabB);
            this.Controls.Add(this.tabA);
            this.Controls.Add(this.btZapisz);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "KontrahenciEditableForm";
            this.Text = "SubiektGT";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.btZapisz, 0);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.tabA, 0);
            this.Controls.SetChildIndex(this.tabB, 0);
            this.Controls.SetChildIndex(this.tabC, 0);
            this.Controls.SetChildIndex(this.panelAdres, 0);
            this.Controls.SetChildIndex(this.panelDane, 0);
            this.Controls.SetChildIndex(this.panelInne, 0);
            this.Controls.SetChildIndex(this.panelKontakt, 0);
            this.panelDane.ResumeLayout(false);
            this.panelAdres.ResumeLayout(false);
            this.panelKontakt.ResumeLayout(false);
            this.panelInne.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion ../INITIALIZATION
		#endregion ../Events / Zdarzenia
	}
}
