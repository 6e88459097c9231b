/*
 * Implements a full-screen dialog that builds one KP document for a contractor, then saves it
 * either directly through DokAPI or into a buffer. One of the two ShowDialog overloads must run
 * first: it fills the labels and input fields and sets the kp object plus the debt figures that
 * the later handlers read. Finalizuj calls btZapisz_Click, which shows the finalize dialog, copies
 * the fields into kp with PrzygotujDok, and then calls Zapisz or Bufor. Afterwards the opener can
 * read toBufor, Pozostalo and Rozliczenia.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using SubiektGTMobile;
using SubiektGTMobile.localDB;
using SGTM.AppCode;
using Obiekty;

namespace SGTM
{
	public class DokumentKP : MasterForm
	{
		
		private System.ComponentModel.IContainer components = null;
		private KP kp;
		private int khId;
		private int dokId;
		private string dokSymbol;
		private decimal kwotaPoz;
		private decimal razemDlug;
		/// <summary>
		/// Set only when Zapisz saves directly, as kwotaPoz minus the entered amount, so a buffered
		/// save leaves it unchanged.
		/// </summary>
		private decimal pozostaloPoWystawieniu;
		/// <summary>
		/// Set to true after any buffered save, including the offline fallback, and reset to false
		/// after a direct save.
		/// </summary>
		public bool toBufor = false;
		/// <summary>
		/// PrzygotujDok checks the chosen item for the prefix "Wskazany" and rbCo_MouseDown checks
		/// for "Wszy", so renaming these texts changes which branch runs.
		/// </summary>
		private string[] rbCoItemsDok = {"Wskazany dokument", "Wszystkie należności"};
		private string[] rbCoItemsAll = {"Wszystkie należności"};
		/// <summary>
		/// Stays null until a direct save returns a KPResult.
		/// </summary>
		private System.Collections.Hashtable rozliczenia = null;
      
		public decimal Pozostalo {
			get { return pozostaloPoWystawieniu; }
		}
		public System.Collections.Hashtable Rozliczenia {
			get { return rozliczenia; }
		}
		private ColorButton buttonHidden;
		private ColorButton btZapisz;
		private BitmapTextBox btbKwota;
		protected System.Windows.Forms.Panel panel2;
		private BitmapTextBox btbOpis;
		private BitmapTextBox btbKat;
		private BitmapTextBox btbTytulem;
		private BitmapTextBox btbWplacil;
		private BitmapTextBox btbDataW;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lbCo;
		private System.Windows.Forms.Label lbKwota;
		private SubiektGTMobile.BitmapIGORadioButton rbCo;
		private System.Windows.Forms.Label lbRazem;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lbKontrahent;
		private System.Windows.Forms.Label label1;
		protected System.Windows.Forms.Panel panel1;
		private ColorButton btRozlicz;
		private SubiektGTMobile.BitmapRadioButton tabA;
		private SubiektGTMobile.BitmapRadioButton tabB;

		public DokumentKP()
		{
			InitializeComponent();
			SetTitle("Rozliczenie", "");
		}
      
		/// <summary>
		/// Opens a new document. A null dokSymbol offers only the "all" option and presets the
		/// amount to razemDlug. Otherwise the amount is kwotaPoz, e.g. 1250.5 shows as 1,250.50
		/// under an invariant-style culture.
		/// </summary>
		public DialogResult ShowDialog(int khId, string khNazwa, 
			string dokSymbol, int dokId, decimal kwotaPoz, decimal razemDlug)
		{
			panel1.BringToFront();
			tabA.Checked = true;

			this.khId = khId;
			this.dokSymbol = dokSymbol;
			this.dokId = dokId;
			this.kwotaPoz = kwotaPoz;
			this.razemDlug = razemDlug;
				
			rbCo.Enabled = true;

			lbRazem.Text = string.Format(AppCode.Globals.ci, "{0,0:N2}", razemDlug);
			lbKontrahent.Text = khNazwa;
			if (dokSymbol == null) 
			{
				rbCo.Items = rbCoItemsAll;
				btbKwota.Value = string.Format(AppCode.Globals.ci, "{0,0:N2}", razemDlug);
				lbCo.Text = "Do zapłaty:";
			}
			else
			{
				rbCo.Items = rbCoItemsDok;
				btbKwota.Value = string.Format(AppCode.Globals.ci, "{0,0:N2}", kwotaPoz);
				lbCo.Text = dokSymbol + ":";
			}
			
			lbKwota.Text = string.Format(AppCode.Globals.ci, "{0,0:N2}", dokSymbol == null ? razemDlug : kwotaPoz); // Value pola jest pusta, dopóki pole nie zostało narysowane

			kp = new KP();
			kp.Data = DateTime.Today;
			// Row 0 must exist, or the indexer throws. A null category becomes -1.
			DataTable dt =  (DataTable)LocalDatabase.Slowniki.DokumentParameters_GetAll(DokumentEnum.KP);
			DataRow dr = dt.Rows[0];

			kp.KategoriaId = (dr["Kategoria"] == DBNull.Value) ? -1 : (int)dr["Kategoria"];
			kp.Tytulem = (string)dr["Tytul"];

			btbDataW.Value = DateTime.Today.ToString("dd-MM-yyyy");
			btbOpis.Value = null;
			btbWplacil.Value = null;
			btbTytulem.Value = kp.Tytulem;
			btbKat.Value  = LocalDatabase.Slowniki.Kategorie_getName(kp.KategoriaId);
			
			label3.Text = "Razem:";
			rbCo.Enabled = true;
			return base.ShowDialog();
		}

		/// <summary>
		/// Opens an existing KP for editing. The option is fixed to the document and the totals are
		/// blanked. The passed object becomes kp, so PrzygotujDok keeps its GUID instead of
		/// generating a new one.
		/// </summary>
		public DialogResult ShowDialog(Obiekty.KP kp)
		{
			panel1.BringToFront();
			tabA.Checked = true;

			this.khId = kp.KontrahentId;
			this.dokSymbol = kp.NumerNaleznosci;
			this.dokId = kp.IdNaleznosci;
			
			lbKontrahent.Text = kp.NazwaPelnaKontrahenta;
			label3.Text = "";
			lbRazem.Text = "";

			rbCo.Enabled = false;
			rbCo.Items = rbCoItemsDok;

			btbKwota.Value = string.Format(AppCode.Globals.ci, "{0,0:N2}", kp.WartoscPoczatkowaWaluta);
			
			lbCo.Text = this.dokSymbol;
			
			lbKwota.Text = "";

			// This format and "dd-MM-yyyy" both split on "-" into day, month and year for
			// btbDataW_MouseDown.
			btbDataW.Value = kp.Data.ToString("d-MM-yyyy");
			btbTytulem.Value = kp.Tytulem;
			btbWplacil.Value = kp.Wplacil;
			btbOpis.Value = kp.Opis;
			btbKat.Value  = LocalDatabase.Slowniki.Kategorie_getName(kp.KategoriaId);

			this.kp = kp;
			return base.ShowDialog();
		}

		/// <summary>
		/// Copies the visible fields into kp and must run before Zapisz or Bufor. The date is not
		/// copied here because the calendar handler writes kp.Data directly. The category is
		/// resolved by its displayed name. The amount is parsed with the same culture that
		/// formatted it, so N2 group separators parse back.
		/// </summary>
		private void PrzygotujDok()
		{
			if (kp.GUID == null || kp.GUID.Length == 0)
				kp.GUID = Guid.NewGuid().ToString();
			kp.NazwaPelnaKontrahenta = lbKontrahent.Text;
			kp.KategoriaId = LocalDatabase.Slowniki.Kategorie_getID(btbKat.Value);
			kp.KontrahentId = khId;
			kp.Opis = btbOpis.Value;

			if (rbCo.CurrentItem.StartsWith("Wskazany")) 
			{
				kp.IdNaleznosci = dokId;
				kp.NumerNaleznosci = dokSymbol;
			}
			else
			{
				kp.IdNaleznosci = -1;
				kp.NumerNaleznosci = "Rozliczenie zbiorcze";
			}
			kp.Tytulem = btbTytulem.Value;
			kp.WartoscPoczatkowaWaluta = Decimal.Parse(btbKwota.Value, SGTM.AppCode.Globals.ci);
			kp.Wplacil = btbWplacil.Value;
		}

		/// <summary>
		/// Any failure of the lookup yields an empty address, so the print dialog still opens.
		/// </summary>
		private string GetKhEmail(int khId)
		{
			try
			{
				return AppCode.DataProvider.KhAPI.ViewKontrahentDetails(kp.KontrahentId).Email;
			}
			catch { return "";}
		}

		/// <summary>
		/// On success, DialogResult is set to OK before the print dialog opens, so the form closes
		/// once that dialog returns. A NotAvaibleOfflineException falls back to the buffer. Any
		/// other error only shows its message and leaves the form open.
		/// </summary>
		private void Zapisz()
		{
			try
			{
				Forms.tmgBox.ShowMessageBox(this, "Trwa zapisywanie dokumentu...", false, null);
				Obiekty.KPResult r = AppCode.DataProvider.DokAPI.ZapiszKP(this.kp);
				rozliczenia = r.Rozliczenia;
				// Example: kwotaPoz 300 and a paid amount of 120 give 180 remaining.
				pozostaloPoWystawieniu = kwotaPoz - kp.WartoscPoczatkowaWaluta;

				toBufor = false;
				DialogResult = DialogResult.OK;
				
				Forms.tmgBox.HideMessageBox();

				string mail = GetKhEmail(kp.KontrahentId);
				SubiektGTMobile.DrukujForm frmDrukuj = Forms.drukujForm;
				frmDrukuj.Owner = this;
				frmDrukuj.ShowDialogKP(r, mail);
			}
			catch(AppCode.NotAvaibleOfflineException)
			{
				// If the buffer write also fails, the message is shown and DialogResult stays
				// unset.
				try { AppCode.DataProvider.DokAPI.ZapiszDoBufora(kp);
					toBufor = true;
					Forms.tmgBox.ShowDialogMessageBox(this, "Wystąpił problem z połączeniem. Dokument został zapisany do bufora.\nUwaga: Kwota pozostała do zapłaty zostanie zmieniona dopiero po zapisaniu rozliczenia z bufora.", 1, "Ok", null, StringAlignment.Near);
					DialogResult = DialogResult.OK;
				}
				catch (Exception ex1) { Forms.tmgBox.ShowDialogMessageBox(this, ex1.Message, 1, "Ok", null); }
			}
			catch(Exception ex){				
				Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
			}
		}

		/// <summary>
		/// Writes kp only to the buffer. The warning says remaining balances change only once the
		/// buffer is saved.
		/// </summary>
		private void Bufor()
		{
			try
			{
				Forms.tmgBox.ShowMessageBox(this, "Trwa zapisywanie dokumentu...", false, null);
				AppCode.DataProvider.DokAPI.ZapiszDoBufora(kp);	
				toBufor = true;

				Forms.tmgBox.ShowDialogMessageBox(this, "Uwaga: Kwota pozostała do zapłaty na rozliczonym/rozliczonych dokumentach zostanie zmieniona dopiero po zapisaniu rozliczenia z bufora.", 1, "Ok", null, StringAlignment.Near);

				DialogResult = DialogResult.OK;
			}
			catch(Exception ex) {Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null); }
		}

		/// <summary>
		/// btRozlicz is wired to this handler as well. Nothing happens unless the finalize dialog
		/// returns OK, and its ZapiszDoGT flag picks a direct or a buffered save.
		/// </summary>
		private void btZapisz_Click(object sender, System.EventArgs e)
		{
			TransFinalizujForm frm = Forms.transFin;
			frm.ShowDialog();
			if(frm.DialogResult == DialogResult.OK)
			{
				PrzygotujDok();
				if (frm.ZapiszDoGT) 
				{
					Zapisz();
				}
				else 
				{
					Bufor();
				}
			}		
		}

		private void btPowrot_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void btbKwota_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			SetBitmapTextBox(btbKwota, "Kwota", 200, ResultType.mDecimal);
		}

		/// <summary>
		/// Rebuilds the current date from the "day-month-year" text as year, month and day for the
		/// calendar. A chosen date updates both kp.Data and the field.
		/// </summary>
		private void btbDataW_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("-");
			string[] sDate = r.Split(btbDataW.Value);
			DateTime date = new DateTime(int.Parse(sDate[2]),
				int.Parse(sDate[1]), int.Parse(sDate[0]));
			Kalendarz frm = Forms.kalendarz;  
			frm.Owner = this;
			frm.ShowDialog(date);
			if(frm.DialogResult == DialogResult.OK)
			{
				kp.Data = frm.Date;
				btbDataW.Value = frm.Date.ToString("d-MM-yyyy");
			}
		}
      
		/// <summary>
		/// Shared by the Opis, Tytułem and Wpłacił fields; each field's FieldName is passed as the
		/// prompt.
		/// </summary>
		private void btb_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			BitmapTextBox btb = (BitmapTextBox)sender;
			SetBitmapTextBox(btb, btb.FieldName, 150, ResultType.mString);
		}

		/// <summary>
		/// Updates both the displayed name and kp.KategoriaId, so the two stay in step.
		/// </summary>
		private void btbKat_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			GridComboBox frm = Forms.gComboBox;
			frm.Owner = this;
			frm.ShowDialog("Kategoria", LocalDatabase.Slowniki.Kategorie_List());
			if(frm.DialogResult == DialogResult.OK)
			{
				btbKat.Value  = frm.Value;
				kp.KategoriaId = LocalDatabase.Slowniki.Kategorie_getID(frm.Value);
			}
		}

		/// <summary>
		/// Resets the amount from CurrentItem, overwriting any manually entered amount: "all" uses
		/// razemDlug and the document option uses kwotaPoz.
		/// </summary>
		private void rbCo_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(rbCo.CurrentItem.StartsWith("Wszy"))
			{
				btbKwota.Value = string.Format(AppCode.Globals.ci, "{0,0:N2}", razemDlug);
				lbCo.Text = "Do zapłaty:";
			}
			else
			{
				btbKwota.Value = string.Format(AppCode.Globals.ci, "{0,0:N2}", kwotaPoz);
				lbCo.Text = dokSymbol + ":";
			}
			// Mirrors the new amount text into the label, since both show the same figure.
			lbKwota.Text = btbKwota.Value;
		}

		/// <summary>
		/// tabA shows the amount panel; any other sender shows the details panel.
		/// </summary>
		private void tab_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(sender == tabA) panel1.BringToFront();
			else panel2.BringToFront();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		this.buttonHidden = new SGTM.ColorButton();
		this.btZapisz = new SGTM.ColorButton();
		this.btbKwota = new BitmapTextBox();
		this.panel2 = new System.Windows.Forms.Panel();
		this.btbOpis = new BitmapTextBox();
		this.btbKat = new BitmapTextBox();
		this.btbTytulem = new BitmapTextBox();
		this.btbWplacil = new BitmapTextBox();
		this.btbDataW = new BitmapTextBox();
		this.label5 = new System.Windows.Forms.Label();
		this.lbCo = new System.Windows.Forms.Label();
		this.lbKwota = new System.Windows.Forms.Label();
		this.rbCo = new SubiektGTMobile.BitmapIGORadioButton();
		this.lbRazem = new System.Windows.Forms.Label();
		this.label3 = new System.Windows.Forms.Label();
		this.lbKontrahent = new System.Windows.Forms.Label();
		this.label1 = new System.Windows.Forms.Label();
		this.panel1 = new System.Windows.Forms.Panel();
		this.tabA = new SubiektGTMobile.BitmapRadioButton();
		this.tabB = new SubiektGTMobile.BitmapRadioButton();
		this.btRozlicz = new SGTM.ColorButton();
		this.panel2.SuspendLayout();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// btPowrot
		// 
		this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
		this.btPowrot.Click += new System.EventHandler(this.btPowrot_Click);
		// 
		// buttonHidden
		// 
		this.buttonHidden.ButtonText = "";
		this.buttonHidden.ButtonTextSecondLine = "";
		this.buttonHidden.Location = new System.Drawing.Point(91, 13);
		this.buttonHidden.Name = "buttonHidden";
		this.buttonHidden.NotPressed = ((uint)(9u));
		this.buttonHidden.Pressed = ((uint)(8u));
		this.buttonHidden.Size = new System.Drawing.Size(10, 10);
		this.buttonHidden.TabIndex = 60;
		this.buttonHidden.Visible = false;
		// 
		// btZapisz
		// 
		this.btZapisz.BackColor = System.Drawing.Color.White;
		this.btZapisz.ButtonText = "Finalizuj";
		this.btZapisz.ButtonTextSecondLine = "";
		this.btZapisz.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
		this.btZapisz.ForeColor = System.Drawing.SystemColors.Highlight;
		this.btZapisz.Location = new System.Drawing.Point(0, 280);
		this.btZapisz.Name = "btZapisz";
		this.btZapisz.NotPressed = ((uint)(64u));
		this.btZapisz.Pressed = ((uint)(65u));
		this.btZapisz.Size = new System.Drawing.Size(120, 40);
		this.btZapisz.TabIndex = 58;
		this.btZapisz.Click += new System.EventHandler(this.btZapisz_Click);
		// 
		// btbKwota
		// 
		this.btbKwota.BackColor = System.Drawing.Color.LightSteelBlue;
		this.btbKwota.FieldName = "Kwota";
		this.btbKwota.InitValue = "<kliknij, aby ustawić>";
		this.btbKwota.Location = new System.Drawing.Point(0, 200);
		this.btbKwota.Name = "btbKwota";
		this.btbKwota.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
		this.btbKwota.NameWidth = 100;
		this.btbKwota.NotPressed = ((uint)(15u));
		this.btbKwota.Pressed = ((uint)(14u));
		this.btbKwota.Scrollable = false;
		this.btbKwota.Size = new System.Drawing.Size(240, 40);
		this.btbKwota.StringAlignment = System.Drawing.StringAlignment.Far;
		this.btbKwota.TabIndex = 195;
		this.btbKwota.TwoRows = true;
		this.btbKwota.Value = "";
		this.btbKwota.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
		this.btbKwota.ValueLeftArrow = ((uint)(0u));
		this.btbKwota.ValueRightArrow = ((uint)(0u));
		this.btbKwota.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbKwota_MouseDown);
		// 
		// panel2
		// 
		this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(201)), ((int)(207)), ((int)(212)));
		this.panel2.Controls.Add(this.btbOpis);
		this.panel2.Controls.Add(this.btbKat);
		this.panel2.Controls.Add(this.btbTytulem);
		this.panel2.Controls.Add(this.btbWplacil);
		this.panel2.Controls.Add(this.btbDataW);
		this.panel2.Location = new System.Drawing.Point(0, 40);
		this.panel2.Name = "panel2";
		this.panel2.Size = new System.Drawing.Size(240, 240);
		// 
		// btbOpis
		// 
		this.btbOpis.BackColor = System.Drawing.Color.LightSteelBlue;
		this.btbOpis.FieldName = "Opis:";
		this.btbOpis.InitValue = "<kliknij, aby ustawić>";
		this.btbOpis.Location = new System.Drawing.Point(0, 120);
		this.btbOpis.Name = "btbOpis";
		this.btbOpis.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
		this.btbOpis.NameWidth = 100;
		this.btbOpis.NotPressed = ((uint)(15u));
		this.btbOpis.Pressed = ((uint)(14u));
		this.btbOpis.Scrollable = true;
		this.btbOpis.Size = new System.Drawing.Size(240, 40);
		this.btbOpis.StringAlignment = System.Drawing.StringAlignment.Near;
		this.btbOpis.TabIndex = 195;
		this.btbOpis.TwoRows = true;
		this.btbOpis.Value = "";
		this.btbOpis.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
		this.btbOpis.ValueLeftArrow = ((uint)(0u));
		this.btbOpis.ValueRightArrow = ((uint)(0u));
		this.btbOpis.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btb_MouseDown);
		// 
		// btbKat
		// 
		this.btbKat.BackColor = System.Drawing.Color.LightSteelBlue;
		this.btbKat.FieldName = "Kategoria:";
		this.btbKat.InitValue = "<kliknij, aby ustawić>";
		this.btbKat.Location = new System.Drawing.Point(0, 160);
		this.btbKat.Name = "btbKat";
		this.btbKat.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
		this.btbKat.NameWidth = 100;
		this.btbKat.NotPressed = ((uint)(15u));
		this.btbKat.Pressed = ((uint)(14u));
		this.btbKat.Scrollable = true;
		this.btbKat.Size = new System.Drawing.Size(240, 40);
		this.btbKat.StringAlignment = System.Drawing.StringAlignment.Near;
		this.btbKat.TabIndex = 194;
		this.btbKat.TwoRows = true;
		this.btbKat.Value = "";
		this.btbKat.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
		this.btbKat.ValueLeftArrow = ((uint)(0u));
		this.btbKat.ValueRightArrow = ((uint)(0u));
		this.btbKat.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbKat_MouseDown);
		// 
		// btbTytulem
		// 
		this.btbTytulem.BackColor = System.Drawing.Color.LightSteelBlue;
		this.btbTytulem.FieldName = "Tytułem:";
		this.btbTytulem.InitValue = "<kliknij, aby ustawić>";
		this.btbTytulem.Location = new System.Drawing.Point(0, 40);
		this.btbTytulem.Name = "btbTytulem";
		this.btbTytulem.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
		this.btbTytulem.NameWidth = 100;
		this.btbTytulem.NotPressed = ((uint)(15u));
		this.btbTytulem.Pressed = ((uint)(14u));
		this.btbTytulem.Scrollable = true;
		this.btbTytulem.Size = new System.Drawing.Size(240, 40);
		this.btbTytulem.StringAlignment = System.Drawing.StringAlignment.Near;
		this.btbTytulem.TabIndex = 193;
		this.btbTytulem.TwoRows = true;
		this.btbTytulem.Value = "";
		this.btbTytulem.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
		this.btbTytulem.ValueLeftArrow = ((uint)(0u));
		this.btbTytulem.ValueRightArrow = ((uint)(0u));
		this.btbTytulem.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btb_MouseDown);
		// 
		// btbWplacil
		// 
		this.btbWplacil.BackColor = System.Drawing.Color.LightSteelBlue;
		this.btbWplacil.FieldName = "Wpłacił:";
		this.btbWplacil.InitValue = "<kliknij, aby ustawić>";
		this.btbWplacil.Location = new System.Drawing.Point(0, 80);
		this.btbWplacil.Name = "btbWplacil";
		this.btbWplacil.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
		this.btbWplacil.NameWidth = 100;
		this.btbWplacil.NotPressed = ((uint)(15u));
		this.btbWplacil.Pressed = ((uint)(14u));
		this.btbWplacil.Scrollable = true;
		this.btbWplacil.Size = new System.Drawing.Size(240, 40);
		this.btbWplacil.StringAlignment = System.Drawing.StringAlignment.Near;
		this.btbWplacil.TabIndex = 192;
		this.btbWplacil.TwoRows = true;
		this.btbWplacil.Value = "";
		this.btbWplacil.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
		this.btbWplacil.ValueLeftArrow = ((uint)(0u));
		this.btbWplacil.ValueRightArrow = ((uint)(0u));
		this.btbWplacil.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btb_MouseDown);
		// 
		// btbDataW
		// 
		this.btbDataW.BackColor = System.Drawing.Color.LightSteelBlue;
		this.btbDataW.FieldName = "Data:";
		this.btbDataW.InitValue = "<kliknij, aby ustawić>";
		this.btbDataW.Location = new System.Drawing.Point(0, 0);
		this.btbDataW.Name = "btbDataW";
		this.btbDataW.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
		this.btbDataW.NameWidth = 100;
		this.btbDataW.NotPressed = ((uint)(15u));
		this.btbDataW.Pressed = ((uint)(14u));
		this.btbDataW.Scrollable = true;
		this.btbDataW.Size = new System.Drawing.Size(240, 40);
		this.btbDataW.StringAlignment = System.Drawing.StringAlignment.Near;
		this.btbDataW.TabIndex = 191;
		this.btbDataW.TwoRows = true;
		this.btbDataW.Value = "Wrocław";
		this.btbDataW.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
		this.btbDataW.ValueLeftArrow = ((uint)(0u));
		this.btbDataW.ValueRightArrow = ((uint)(0u));
		this.btbDataW.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbDataW_MouseDown);
		// 
		// label5
		// 
		this.label5.Location = new System.Drawing.Point(5, 88);
		this.label5.Name = "label5";
		this.label5.Size = new System.Drawing.Size(223, 20);
		this.label5.Text = "Rozliczanie:";
		// 
		// lbCo
		// 
		this.lbCo.Location = new System.Drawing.Point(6, 151);
		this.lbCo.Name = "lbCo";
		this.lbCo.Size = new System.Drawing.Size(220, 20);
		this.lbCo.Text = "Rozliczanie:";
		// 
		// lbKwota
		// 
		this.lbKwota.Location = new System.Drawing.Point(10, 174);
		this.lbKwota.Name = "lbKwota";
		this.lbKwota.Size = new System.Drawing.Size(220, 20);
		this.lbKwota.Text = "Rozliczanie:";
		this.lbKwota.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// rbCo
		// 
		this.rbCo.CurrentItem = "0";
		this.rbCo.ForeColor = System.Drawing.Color.Black;
		this.rbCo.Items = new string[] {
        "Wskazany dokument"};
		this.rbCo.LeftNotPressed = ((uint)(0u));
		this.rbCo.LeftPressed = ((uint)(2u));
		this.rbCo.Location = new System.Drawing.Point(0, 105);
		this.rbCo.Name = "rbCo";
		this.rbCo.RightNotPressed = ((uint)(1u));
		this.rbCo.RightPressed = ((uint)(3u));
		this.rbCo.Size = new System.Drawing.Size(240, 40);
		this.rbCo.TabIndex = 200;
		this.rbCo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rbCo_MouseDown);
		// 
		// lbRazem
		// 
		this.lbRazem.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
		this.lbRazem.Location = new System.Drawing.Point(52, 68);
		this.lbRazem.Name = "lbRazem";
		this.lbRazem.Size = new System.Drawing.Size(184, 20);
		this.lbRazem.Text = "Rozliczanie:";
		// 
		// label3
		// 
		this.label3.Location = new System.Drawing.Point(5, 68);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(223, 20);
		this.label3.Text = "Razem:";
		// 
		// lbKontrahent
		// 
		this.lbKontrahent.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
		this.lbKontrahent.Location = new System.Drawing.Point(5, 25);
		this.lbKontrahent.Name = "lbKontrahent";
		this.lbKontrahent.Size = new System.Drawing.Size(223, 40);
		this.lbKontrahent.Text = "Rozliczanie:";
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(5, 8);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(223, 20);
		this.label1.Text = "Kontrahent:";
		// 
		// panel1
		// 
		this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(201)), ((int)(207)), ((int)(212)));
		this.panel1.Controls.Add(this.rbCo);
		this.panel1.Controls.Add(this.btbKwota);
		this.panel1.Controls.Add(this.label5);
		this.panel1.Controls.Add(this.lbCo);
		this.panel1.Controls.Add(this.lbKwota);
		this.panel1.Controls.Add(this.label1);
		this.panel1.Controls.Add(this.lbRazem);
		this.panel1.Controls.Add(this.lbKontrahent);
		this.panel1.Controls.Add(this.label3);
		this.panel1.Location = new System.Drawing.Point(0, 40);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(240, 240);
		// 
		// tabA
		// 
		this.tabA.Location = new System.Drawing.Point(120, 280);
		this.tabA.Name = "tabA";
		this.tabA.RadioButtonText = "A";
		this.tabA.RadioChecked = ((uint)(68u));
		this.tabA.RadioNotChecked = ((uint)(69u));
		this.tabA.Size = new System.Drawing.Size(60, 40);
		this.tabA.TabIndex = 208;
		this.tabA.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tab_MouseDown);
		// 
		// tabB
		// 
		this.tabB.Location = new System.Drawing.Point(180, 280);
		this.tabB.Name = "tabB";
		this.tabB.RadioButtonText = "B";
		this.tabB.RadioChecked = ((uint)(68u));
		this.tabB.RadioNotChecked = ((uint)(69u));
		this.tabB.Size = new System.Drawing.Size(60, 40);
		this.tabB.TabIndex = 209;
		this.tabB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tab_MouseDown);
		// 
		// btRozlicz
		// 
		this.btRozlicz.BackColor = System.Drawing.Color.White;
		this.btRozlicz.ButtonText = "Zapisz";
		this.btRozlicz.ButtonTextSecondLine = "";
		this.btRozlicz.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
		this.btRozlicz.ForeColor = System.Drawing.SystemColors.Highlight;
		this.btRozlicz.Location = new System.Drawing.Point(0, 280);
		this.btRozlicz.Name = "btRozlicz";
		this.btRozlicz.NotPressed = ((uint)(18u));
		this.btRozlicz.Pressed = ((uint)(19u));
		this.btRozlicz.Size = new System.Drawing.Size(60, 40);
		this.btRozlicz.TabIndex = 58;
		this.btRozlicz.Click += new System.EventHandler(this.btZapisz_Click);
		// 
		// DokumentKP
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.BackColor = System.Drawing.Color.Lavender;
		this.ClientSize = new System.Drawing.Size(240, 320);
		this.Controls.Add(this.tabB);
		this.Controls.Add(this.tabA);
		this.Controls.Add(this.btZapisz);
		this.Controls.Add(this.buttonHidden);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this.panel2);
		this.Location = new System.Drawing.Point(0, 0);
		this.Name = "DokumentKP";
		this.Text = "SubiektGT";
		this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
		this.Controls.SetChildIndex(this.panel2, 0);
		this.Controls.SetChildIndex(this.panel1, 0);
		this.Controls.SetChildIndex(this.buttonHidden, 0);
		this.Controls.SetChildIndex(this.btZapisz, 0);
		this.Controls.SetChildIndex(this.tabA, 0);
		this.Controls.SetChildIndex(this.panelTytul, 0);
		this.Controls.SetChildIndex(this.btPowrot, 0);
		this.Controls.SetChildIndex(this.tabB, 0);
		this.panel2.ResumeLayout(false);
		this.panel1.ResumeLayout(false);
		this.ResumeLayout(false);

		}
		#endregion
	}
}
