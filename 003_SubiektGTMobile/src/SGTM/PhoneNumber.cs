/*
 * Edits one Telefon record in a modal form. ShowDialog(Telefon) first copies the record's name,
 * number, default flag, kind code and phone/fax flag into the controls, then shows the form. The
 * OK button checks the number and writes the controls back into that same object before closing
 * with OK. The back button closes with Cancel and leaves the object unchanged. ShowDialog(Telefon)
 * must run before OK is pressed, because it sets the record that OK writes to.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obiekty;
using SubiektGTMobile;

namespace SGTM
{
    /// <summary>
    /// Edytor danych telefonu
    /// </summary>
    public class PhoneNumber : MasterForm
    {
        private System.ComponentModel.IContainer components = null;
        private ColorButton buttonHidden;
        private ColorButton btZapisz;
        private BitmapTextBox btbNumer;
        private BitmapTextBox btbNazwa;
        private BitmapCheckBox cbDomyslny;
        private BitmapIGORadioButton rbIGoTelFax;
        private BitmapIGORadioButton rbIGoRodzaj;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.buttonHidden = new ColorButton();
            this.btZapisz = new ColorButton();
            this.btbNumer = new BitmapTextBox();
            this.btbNazwa = new BitmapTextBox();
            this.cbDomyslny = new BitmapCheckBox();
            this.rbIGoTelFax = new BitmapIGORadioButton();
            this.rbIGoRodzaj = new BitmapIGORadioButton();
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
            this.buttonHidden.Location = new System.Drawing.Point(23, 3);
            this.buttonHidden.Name = "buttonHidden";
            this.buttonHidden.NotPressed = ((uint)(9u));
            this.buttonHidden.Pressed = ((uint)(8u));
            this.buttonHidden.Size = new System.Drawing.Size(10, 10);
            this.buttonHidden.TabIndex = 118;
            this.buttonHidden.Visible = false;
            // 
            // btZapisz
            // 
            this.btZapisz.BackColor = System.Drawing.Color.White;
            this.btZapisz.ButtonText = "OK";
            this.btZapisz.Location = new System.Drawing.Point(0, 280);
            this.btZapisz.Name = "btZapisz";
            this.btZapisz.NotPressed = ((uint)(9u));
            this.btZapisz.Pressed = ((uint)(8u));
            this.btZapisz.Size = new System.Drawing.Size(240, 40);
            this.btZapisz.TabIndex = 143;
            this.btZapisz.Click += new System.EventHandler(this.btZapisz_Click);
            // 
            // btbNumer
            // 
            this.btbNumer.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbNumer.FieldName = "Numer";
            this.btbNumer.InitValue = "<kliknij, aby ustawić>";
            this.btbNumer.Location = new System.Drawing.Point(0, 160);
            this.btbNumer.Name = "btbNumer";
            this.btbNumer.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbNumer.NameWidth = 100;
            this.btbNumer.NotPressed = ((uint)(15u));
            this.btbNumer.Pressed = ((uint)(14u));
            this.btbNumer.Size = new System.Drawing.Size(240, 40);
            this.btbNumer.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbNumer.TabIndex = 159;
            this.btbNumer.TwoRows = true;
            this.btbNumer.Value = "999";
            this.btbNumer.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbNumer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbNumer_MouseDown);
            // 
            // btbNazwa
            // 
            this.btbNazwa.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbNazwa.FieldName = "Nazwa";
            this.btbNazwa.InitValue = "<kliknij, aby ustawić>";
            this.btbNazwa.Location = new System.Drawing.Point(0, 120);
            this.btbNazwa.Name = "btbNazwa";
            this.btbNazwa.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbNazwa.NameWidth = 100;
            this.btbNazwa.NotPressed = ((uint)(15u));
            this.btbNazwa.Pressed = ((uint)(14u));
            this.btbNazwa.Size = new System.Drawing.Size(240, 40);
            this.btbNazwa.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbNazwa.TabIndex = 158;
            this.btbNazwa.TwoRows = true;
            this.btbNazwa.Value = "Nazwa";
            this.btbNazwa.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbNazwa.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbNazwa_MouseDown);
            // 
            // cbDomyslny
            // 
            this.cbDomyslny.CheckBoxText = "Domyślny";
            this.cbDomyslny.CheckChecked = ((uint)(5u));
            this.cbDomyslny.CheckNotChecked = ((uint)(4u));
            this.cbDomyslny.Location = new System.Drawing.Point(0, 200);
            this.cbDomyslny.Name = "cbDomyslny";
            this.cbDomyslny.Size = new System.Drawing.Size(240, 40);
            this.cbDomyslny.TabIndex = 160;
            // 
            // rbIGoTelFax
            // 
            this.rbIGoTelFax.CurrentItem = "0";
            this.rbIGoTelFax.Items = new string[] {
        "Telefon",
        "Faks"};
            this.rbIGoTelFax.LeftNotPressed = ((uint)(0u));
            this.rbIGoTelFax.LeftPressed = ((uint)(2u));
            this.rbIGoTelFax.Location = new System.Drawing.Point(0, 40);
            this.rbIGoTelFax.Name = "rbIGoTelFax";
            this.rbIGoTelFax.RightNotPressed = ((uint)(1u));
            this.rbIGoTelFax.RightPressed = ((uint)(3u));
            this.rbIGoTelFax.Size = new System.Drawing.Size(240, 40);
            this.rbIGoTelFax.TabIndex = 161;
            // 
            // rbIGoRodzaj
            // 
            this.rbIGoRodzaj.CurrentItem = "0";
            this.rbIGoRodzaj.Items = new string[] {
        "Domowy",
        "Służbowy",
        "Komórkowy"};
            this.rbIGoRodzaj.LeftNotPressed = ((uint)(0u));
            this.rbIGoRodzaj.LeftPressed = ((uint)(2u));
            this.rbIGoRodzaj.Location = new System.Drawing.Point(0, 80);
            this.rbIGoRodzaj.Name = "rbIGoRodzaj";
            this.rbIGoRodzaj.RightNotPressed = ((uint)(1u));
            this.rbIGoRodzaj.RightPressed = ((uint)(3u));
            this.rbIGoRodzaj.Size = new System.Drawing.Size(240, 40);
            this.rbIGoRodzaj.TabIndex = 162;
            // 
            // PhoneNumber
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.rbIGoRodzaj);
            this.Controls.Add(this.rbIGoTelFax);
            this.Controls.Add(this.btZapisz);
            this.Controls.Add(this.btbNumer);
            this.Controls.Add(this.btbNazwa);
            this.Controls.Add(this.cbDomyslny);
            this.Controls.Add(this.buttonHidden);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "PhoneNumber";
            this.Text = "SubiektGT";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.buttonHidden, 0);
            this.Controls.SetChildIndex(this.cbDomyslny, 0);
            this.Controls.SetChildIndex(this.btbNazwa, 0);
            this.Controls.SetChildIndex(this.btbNumer, 0);
            this.Controls.SetChildIndex(this.btZapisz, 0);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.rbIGoTelFax, 0);
            this.Controls.SetChildIndex(this.rbIGoRodzaj, 0);
            this.ResumeLayout(false);
        }

        public PhoneNumber()
        {
            InitializeComponent();
            SetTitle("Numer telefonu");
        }

        /// <summary>
        /// The record being edited, set by ShowDialog(Telefon) and changed in place by
        /// btZapisz_Click, so the caller reads the result from the object it passed in.
        /// </summary>
        private Telefon tel;

        public DialogResult ShowDialog(Telefon tel)
        {
            this.tel = tel;
            btbNazwa.Value = tel.Nazwa;
            btbNumer.Value = tel.Numer;
            cbDomyslny.Checked = tel.Domyslny;
            // Code 2 shows Domowy and 3 shows Komórkowy; any other code, 1 included, shows
            // Służbowy, so an unknown code is saved back as 1.
            switch (tel.Rodzaj)
            {
                case 2:
                    rbIGoRodzaj.CurrentItem = "Domowy";
                    break;
                case 3:
                    rbIGoRodzaj.CurrentItem = "Komórkowy";
                    break;
                default:
                    rbIGoRodzaj.CurrentItem = "Służbowy";
                    break;
            }
            if (tel.TelefonCzyFaks)
                rbIGoTelFax.CurrentItem = "Faks";
            else
                rbIGoTelFax.CurrentItem = "Telefon";

            return ShowDialog();
        }

        private void btZapisz_Click(object sender, EventArgs e)
        {
            // An empty number keeps the dialog open and leaves tel unchanged.
            if (btbNumer.Value.Length == 0)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Musisz podać numer", 1u, "Ok", null);
                return;
            }

            // Any item other than "Telefon" is stored as fax.
            if (rbIGoTelFax.CurrentItem == "Telefon")
                tel.TelefonCzyFaks = false;
            else
                tel.TelefonCzyFaks = true;

            // Reverses the mapping in ShowDialog; if no case matches, Rodzaj keeps its old value.
            switch (rbIGoRodzaj.CurrentItem)
            {
                case "Domowy":
                    tel.Rodzaj = 2;
                    break;
                case "Służbowy":
                    tel.Rodzaj = 1;
                    break;
                case "Komórkowy":
                    tel.Rodzaj = 3;
                    break;
            }

            tel.Domyslny = cbDomyslny.Checked;
            tel.Numer = btbNumer.Value;
            tel.Nazwa = btbNazwa.Value;
            // Setting DialogResult closes the modal form and returns OK from ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        private void btPowrot_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void btbNazwa_MouseDown(object sender, MouseEventArgs e)
        {
            SetBitmapTextBox(btbNazwa, "Nazwa", 50, ResultType.mString);
        }

        private void btbNumer_MouseDown(object sender, MouseEventArgs e)
        {
            SetBitmapTextBox(btbNumer, "Numer", 35, ResultType.mString);
        }
    }
}
