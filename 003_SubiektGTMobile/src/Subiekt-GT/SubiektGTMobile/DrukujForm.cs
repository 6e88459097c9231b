/*
 * Runs a modal print dialog for a document, chosen by id, or for a KP result: the user picks a
 * print template, one of three output actions (do not print, print, open externally), whether to
 * save the print file, and an optional e-mail address. Both public entry points go through the
 * private ShowDialog, which stores the target in fields and loads the controls from Settings and
 * WydrAPI. On OK, changed settings and the default template are saved, the e-mail is sent if
 * requested, and then printing starts. The dialog closes right away unless printing to a printer.
 * In that case it closes when Printer reports a successful PrintingFinished, invoked onto the UI
 * thread if needed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Text.RegularExpressions;
using SGTM;
using SGTM.AppCode;
using static SGTM.AppCode.DataProvider;
using SubiektGTMobile.AppCode;

namespace SubiektGTMobile
{
	public class DrukujForm : MasterForm
	{
		private int dokId;
		private bool kp;
		private Obiekty.KPResult kpRes;
		private Obiekty.DokumentEnum dokenum;
		private DialogOkDelegate OkDelegate;

		private System.Windows.Forms.Label lbExists;
		private System.Windows.Forms.Label lbCreationTime;
		private SGTM.BitmapTextBox btbMail;
		private SGTM.ColorButton btOk;
		private SGTM.ColorButton btAnuluj;
		private BitmapCheckBox cbZapisz, cbEmail;
		private BitmapIGORadioButton rbDrukujOtworz, rbWzorzec;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;

		public DrukujForm()
		{
			InitializeComponent();
			this.SetTitle("Drukuj dokument");
			this.OkDelegate = new DialogOkDelegate(this.DialogOk);
			Printer.PrintingFinished += new SubiektGTMobile.AppCode.PrintingFinished(Printer_PrintingFinished);
		}

		public DialogResult ShowDialogDokument(int dokId, string email, Obiekty.DokumentEnum dokEnum)
		{
			return this.ShowDialog(dokId, null, email, dokEnum);
		}

		public DialogResult ShowDialogKP(Obiekty.KPResult kpRes, string email)
		{
			return this.ShowDialog(-1, kpRes, email, Obiekty.DokumentEnum.KP);
		}

		private DialogResult ShowDialog(int dokId, Obiekty.KPResult kpRes, string email, Obiekty.DokumentEnum dokenum)
		{
			this.dokenum = dokenum;
			// A non-null kpRes is what selects the KP path in btOk_MouseDown for both the e-mail
			// id and the print call.
			kp = kpRes != null;
			this.dokId = dokId;
			this.kpRes = kpRes;

			// "Open" wins over "print" if both settings are set. These strings must match the
			// Items entries exactly, because the CurrentItem setter ignores a value it cannot
			// find.
			this.rbDrukujOtworz.CurrentItem = Settings.Wydruki_otworz ? "Otwórz w zewnętrznej aplikacji" : 
				(Settings.Wydruki_drukuj ? "Drukuj na drukarce" : "Nie drukuj");

			this.rbWzorzec.Items = SGTM.AppCode.DataProvider.WydrAPI.GetWzorce(dokenum);
			this.rbWzorzec.CurrentItemId = SGTM.AppCode.DataProvider.WydrAPI.GetWzorzecDomyslny(dokenum);
			
			this.cbZapisz.Checked = Settings.Wydruki_zapisz;

			// A null or empty address leaves the e-mail checkbox unchecked and hides the address
			// field.
			if (email != null && email.Length > 0)
			{
				this.cbEmail.Checked = true;
				this.btbMail.Visible = true;
			}
			else
			{
				this.cbEmail.Checked = false;
				this.btbMail.Visible = false;
			}

			this.btbMail.Value = email;

			return this.ShowDialog();
		}

		private void btPowrot_MouseDown(object sender, MouseEventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void btOk_MouseDown(object sender, MouseEventArgs e)
		{
            // The item's first letter decodes the choice: "D" is "Drukuj na drukarce", "O" is
            // "Otwórz…", and "Nie drukuj" sets both flags false. Settings are written to file only
            // when at least one value differs.
            if(rbDrukujOtworz.CurrentItem.StartsWith("D") != Settings.Wydruki_drukuj ||
                 rbDrukujOtworz.CurrentItem.StartsWith("O") != Settings.Wydruki_otworz ||
                 cbZapisz.Checked != Settings.Wydruki_zapisz)
            {
                Settings.Wydruki_zapisz = cbZapisz.Checked;
                Settings.Wydruki_otworz = rbDrukujOtworz.CurrentItem.StartsWith("O");
                Settings.Wydruki_drukuj = rbDrukujOtworz.CurrentItem.StartsWith("D");
                Settings.SaveToFile();
            }

            WydrAPI.SetWzorzecDomyslny(dokenum, rbWzorzec.CurrentItemId);

            // An invalid address or a send exception returns early, so nothing is printed. Both
            // the sent and the queued-for-online outcomes go on to printing.
            if (cbEmail.Checked && btbMail.Value.Length > 0)
            {
                if (!Regex.IsMatch(btbMail.Value, Globals.emailPattern))
                {
                    SGTM.Forms.tmgBox.ShowDialogMessageBox(this, "Niepoprawny format adresu\ne-mail.", 1, "Ok", null);
                    return;
                }

                try
                {
                    bool wasSent = DokAPI.WyslijEmail(kp ? this.kpRes.Id : this.dokId, this.btbMail.Value, kp);
                    if (wasSent)
                        SGTM.Forms.tmgBox.ShowDialogMessageBox(this, "Polecenie wysłania wiadomości zostało przesłane do serwera.", 1, "Ok", null);
                    else
                        SGTM.Forms.tmgBox.ShowDialogMessageBox(this, "Polecenie wysłania wiadomości zostanie przesłane do serwera po wejściu w tryb on-line.", 1, "Ok", null);
                }
                catch (Exception exc)
                {
                    SGTM.Forms.tmgBox.ShowDialogMessageBox(this, exc.Message, 1, "Ok", null);
                    return;
                }
            }

			try
			{
                if (kp)
                {
                    WydrAPI.DrukujDokumentKP(kpRes, this);
                }
                else
                {
                    WydrAPI.DrukujDokument(dokId, dokenum, this);
                }
                
                // When printing to a printer, the dialog stays open until Printer_PrintingFinished
                // reports success.
                if (!Settings.Wydruki_drukuj)
                    this.DialogResult = DialogResult.OK;
			}
            catch (NotAvaibleOfflineException)
            {
				SGTM.Forms.tmgBox.ShowDialogMessageBox(this, "Drukowanie jest dostępne tylko w trybie on-line.", 1, "Ok", null);
            }
			catch (Exception exc)
			{
				SGTM.Forms.tmgBox.ShowDialogMessageBox(this, exc.Message, 1, "Ok", null);
			}
		}

		/// <summary>
		/// Clicking a message box button stops any printing started with this form as its owner.
		/// </summary>
		public override void MessageBoxButtonClicked()
		{
			Printer.StopPrinting(this);
		}

		private delegate void DialogOkDelegate();

		/// <summary>
		/// Any exception thrown while setting DialogResult is swallowed.
		/// </summary>
		private void DialogOk()
		{
			try
			{
				this.DialogResult = DialogResult.OK;
			}
			catch(Exception)
			{}
		}

		/// <summary>
		/// A failed print (ok == false) leaves the dialog open. Invoke is used because the event
		/// may be raised off the UI thread.
		/// </summary>
		private void Printer_PrintingFinished(bool ok)
		{
			if (ok)
			{
				if (this.InvokeRequired == false)
				{
					this.DialogResult = DialogResult.OK;
				}
				else
				{
					this.Invoke(this.OkDelegate);
				}
			}
		}

		private void cbWydruki_MouseDown(object sender, MouseEventArgs e)
		{
			WydrukiSet f = SGTM.Forms.wydrukiSet;
			f.Owner = this;
			f.ShowDialog(false);
		}

		private void btbMail_MouseDown(object sender, MouseEventArgs e)
		{
			this.SetBitmapTextBox(this.btbMail, "Adres e-mail:", 100, ResultType.mString);
		}

		private void cbEmail_MouseDown(object sender, MouseEventArgs e)
		{
			this.btbMail.Visible = cbEmail.Checked;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
            this.cbZapisz = new BitmapCheckBox();
            this.btOk = new SGTM.ColorButton();
            this.rbDrukujOtworz = new BitmapIGORadioButton();
            this.lbExists = new System.Windows.Forms.Label();
            this.lbCreationTime = new System.Windows.Forms.Label();
            this.btbMail = new SGTM.BitmapTextBox();
            this.btAnuluj = new SGTM.ColorButton();
            this.cbEmail = new BitmapCheckBox();
            this.rbWzorzec = new BitmapIGORadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btPowrot_MouseDown);
            // 
            // cbZapisz
            // 
            this.cbZapisz.CheckBoxText = "Zapisz plik wydruku";
            this.cbZapisz.CheckChecked = ((uint)(5u));
            this.cbZapisz.CheckNotChecked = ((uint)(4u));
            this.cbZapisz.Location = new System.Drawing.Point(0, 160);
            this.cbZapisz.Name = "cbZapisz";
            this.cbZapisz.Size = new System.Drawing.Size(240, 40);
            this.cbZapisz.TabIndex = 199;
            // 
            // btOk
            // 
            this.btOk.BackColor = System.Drawing.Color.White;
            this.btOk.ButtonText = "Ok";
            this.btOk.ButtonTextSecondLine = "";
            this.btOk.Location = new System.Drawing.Point(0, 280);
            this.btOk.Name = "btOk";
            this.btOk.NotPressed = ((uint)(64u));
            this.btOk.Pressed = ((uint)(65u));
            this.btOk.Size = new System.Drawing.Size(120, 40);
            this.btOk.TabIndex = 196;
            this.btOk.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btOk_MouseDown);
            // 
            // rbDrukujOtworz
            // 
            this.rbDrukujOtworz.CurrentItem = "0";
            this.rbDrukujOtworz.ForeColor = System.Drawing.Color.Black;
            this.rbDrukujOtworz.Items = new string[] {
                    "Nie drukuj",
                    "Drukuj na drukarce",
                    "Otwórz w zewnętrznej aplikacji"};
            this.rbDrukujOtworz.LeftNotPressed = ((uint)(0u));
            this.rbDrukujOtworz.LeftPressed = ((uint)(2u));
            this.rbDrukujOtworz.Location = new System.Drawing.Point(0, 120);
            this.rbDrukujOtworz.Name = "rbDrukujOtworz";
            this.rbDrukujOtworz.RightNotPressed = ((uint)(1u));
            this.rbDrukujOtworz.RightPressed = ((uint)(3u));
            this.rbDrukujOtworz.Size = new System.Drawing.Size(240, 40);
            this.rbDrukujOtworz.TabIndex = 205;
            // 
            // lbExists
            // 
            this.lbExists.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.lbExists.Location = new System.Drawing.Point(10, 219);
            this.lbExists.Name = "lbExists";
            this.lbExists.Size = new System.Drawing.Size(120, 20);
            this.lbExists.Text = "Plik wydruku nie jest zapisany loklanie";
            // 
            // lbCreationTime
            // 
            this.lbCreationTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.lbCreationTime.Location = new System.Drawing.Point(10, 221);
            this.lbCreationTime.Name = "lbCreationTime";
            this.lbCreationTime.Size = new System.Drawing.Size(220, 20);
            this.lbCreationTime.Text = "Data utworzenia: 2008.09.10 18:24";
            // 
            // btbMail
            // 
            this.btbMail.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbMail.FieldName = "Adres e-mail:";
            this.btbMail.InitValue = "<kliknij, aby ustawić>";
            this.btbMail.Location = new System.Drawing.Point(0, 240);
            this.btbMail.Name = "btbMail";
            this.btbMail.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbMail.NameWidth = 100;
            this.btbMail.NotPressed = ((uint)(15u));
            this.btbMail.Pressed = ((uint)(14u));
            this.btbMail.Size = new System.Drawing.Size(240, 40);
            this.btbMail.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbMail.TabIndex = 211;
            this.btbMail.TwoRows = true;
            this.btbMail.Value = "";
            this.btbMail.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbMail.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbMail_MouseDown);
            // 
            // btAnuluj
            // 
            this.btAnuluj.BackColor = System.Drawing.Color.White;
            this.btAnuluj.ButtonText = "Ustawienia";
            this.btAnuluj.ButtonTextSecondLine = "";
            this.btAnuluj.Location = new System.Drawing.Point(120, 280);
            this.btAnuluj.Name = "btAnuluj";
            this.btAnuluj.NotPressed = ((uint)(7u));
            this.btAnuluj.Pressed = ((uint)(6u));
            this.btAnuluj.Size = new System.Drawing.Size(120, 40);
            this.btAnuluj.TabIndex = 197;
            this.btAnuluj.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cbWydruki_MouseDown);
            // 
            // cbEmail
            // 
            this.cbEmail.CheckBoxText = "Wyślij e-mailem";
            this.cbEmail.CheckChecked = ((uint)(5u));
            this.cbEmail.CheckNotChecked = ((uint)(4u));
            this.cbEmail.Location = new System.Drawing.Point(0, 200);
            this.cbEmail.Name = "cbEmail";
            this.cbEmail.Size = new System.Drawing.Size(240, 40);
            this.cbEmail.TabIndex = 214;
            this.cbEmail.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cbEmail_MouseDown);
            // 
            // rbWzorzec
            // 
            this.rbWzorzec.CurrentItem = "0";
            this.rbWzorzec.ForeColor = System.Drawing.Color.Black;
            this.rbWzorzec.Items = new string[] {
                    "Wzorzec lokalny",
                    "Wzorzec z GT"};
            this.rbWzorzec.LeftNotPressed = ((uint)(0u));
            this.rbWzorzec.LeftPressed = ((uint)(2u));
            this.rbWzorzec.Location = new System.Drawing.Point(0, 58);
            this.rbWzorzec.Name = "rbWzorzec";
            this.rbWzorzec.RightNotPressed = ((uint)(1u));
            this.rbWzorzec.RightPressed = ((uint)(3u));
            this.rbWzorzec.Size = new System.Drawing.Size(240, 40);
            this.rbWzorzec.TabIndex = 220;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.label1.Location = new System.Drawing.Point(10, 58 - 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 20);
            this.label1.Text = "Wzorzec wydruku:";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.label2.Location = new System.Drawing.Point(10, 120 - 17);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(200, 20);
            this.label2.Text = "Operacje:";
            // 
            // DrukujForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.rbWzorzec);
            this.Controls.Add(this.cbEmail);
            this.Controls.Add(this.btbMail);
            this.Controls.Add(this.lbExists);
            this.Controls.Add(this.rbDrukujOtworz);
            this.Controls.Add(this.cbZapisz);
            this.Controls.Add(this.btAnuluj);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.lbCreationTime);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "DrukujForm";
            this.Text = "DrukujForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.lbCreationTime, 0);
            this.Controls.SetChildIndex(this.btOk, 0);
            this.Controls.SetChildIndex(this.btAnuluj, 0);
            this.Controls.SetChildIndex(this.cbZapisz, 0);
            this.Controls.SetChildIndex(this.rbDrukujOtworz, 0);
            this.Controls.SetChildIndex(this.lbExists, 0);
            this.Controls.SetChildIndex(this.btbMail, 0);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.cbEmail, 0);
            this.Controls.SetChildIndex(this.rbWzorzec, 0);
            this.ResumeLayout(false);

		}
		#endregion
	}


}
