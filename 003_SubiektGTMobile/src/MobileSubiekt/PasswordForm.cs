/*
 * Asks for the login password and hands it back through Haslo after a modal dialog. Tapping the
 * field opens the on-screen keyboard through SetBitmapPasswordTbox, and accepting there closes
 * this form with OK at once, just like Zaloguj. Zakończ and btPowrot close it with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SGTM;
using SGTM.AppCode;

namespace SubiektGTMobile
{
    /// <summary>
    /// Wprowadzenie hasła przy uruchomieniu programu.
    /// </summary>
    public class PasswordForm : MasterForm
    {
        private string haslo = "";
        private BitmapTextBox btbHaslo;
        private ColorButton btZaloguj;
        private ColorButton btZakoncz;
        private Label lbInfo;
        private Label lbWersja;

        public string Haslo
        {
            get { return haslo; }
        }

        public PasswordForm()
        {
            InitializeComponent();
            SetTitle("mobilny Subiekt", "Logowanie");
            lbWersja.Text = "Wersja " + Globals.ver;
        }

        /// <summary>
        /// This hides Form.ShowDialog with new, so the password and field are cleared only when it
        /// is called through a PasswordForm reference, as MainMenu does.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            haslo = "";
            btbHaslo.Value = "";
            return base.ShowDialog();
        }

        private void btbHaslo_MouseDown(object sender, MouseEventArgs e)
        {
            haslo = SetBitmapPasswordTbox(btbHaslo, haslo, "Hasło");
            if (Forms.keyboardForm.DialogResult == DialogResult.OK)
                this.DialogResult = DialogResult.OK;
        }

        private void bt_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender == btZaloguj)
                this.DialogResult = DialogResult.OK;
            else
                this.DialogResult = DialogResult.Cancel;
        }

        private void InitializeComponent()
        {
            this.btbHaslo = new SGTM.BitmapTextBox();
            this.btZaloguj = new SGTM.ColorButton();
            this.btZakoncz = new SGTM.ColorButton();
            this.lbInfo = new System.Windows.Forms.Label();
            this.lbWersja = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
            // 
            // lbInfo
            // 
            this.lbInfo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.lbInfo.Location = new System.Drawing.Point(14, 70);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(220, 40);
            this.lbInfo.Text = "Podaj hasło użytkownika mobilnego Subiekta.";
            // 
            // btbHaslo
            // 
            this.btbHaslo.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbHaslo.FieldName = "Hasło:";
            this.btbHaslo.InitValue = "<kliknij, aby wpisać hasło>";
            this.btbHaslo.Location = new System.Drawing.Point(0, 115);
            this.btbHaslo.Name = "btbHaslo";
            this.btbHaslo.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbHaslo.NotPressed = ((uint)(14u));
            this.btbHaslo.Pressed = ((uint)(15u));
            this.btbHaslo.Scrollable = false;
            this.btbHaslo.Size = new System.Drawing.Size(240, 40);
            this.btbHaslo.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbHaslo.TabIndex = 1;
            this.btbHaslo.TwoRows = true;
            this.btbHaslo.Value = "";
            this.btbHaslo.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbHaslo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbHaslo_MouseDown);
            // 
            // lbWersja
            // 
            this.lbWersja.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.lbWersja.Font = new System.Drawing.Font("Tahoma", 7F, System.Drawing.FontStyle.Regular);
            this.lbWersja.Location = new System.Drawing.Point(14, 250);
            this.lbWersja.Name = "lbWersja";
            this.lbWersja.Size = new System.Drawing.Size(220, 20);
            // 
            // btZaloguj
            // 
            this.btZaloguj.BackColor = System.Drawing.Color.White;
            this.btZaloguj.ButtonText = "Zaloguj";
            this.btZaloguj.ButtonTextSecondLine = "";
            this.btZaloguj.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.btZaloguj.Location = new System.Drawing.Point(0, 280);
            this.btZaloguj.Name = "btZaloguj";
            this.btZaloguj.NotPressed = ((uint)(64u));
            this.btZaloguj.Pressed = ((uint)(65u));
            this.btZaloguj.Size = new System.Drawing.Size(120, 40);
            this.btZaloguj.TabIndex = 2;
            this.btZaloguj.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
            // 
            // btZakoncz
            // 
            this.btZakoncz.BackColor = System.Drawing.Color.White;
            this.btZakoncz.ButtonText = "Zakończ";
            this.btZakoncz.ButtonTextSecondLine = "";
            this.btZakoncz.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.btZakoncz.Location = new System.Drawing.Point(120, 280);
            this.btZakoncz.Name = "btZakoncz";
            this.btZakoncz.NotPressed = ((uint)(7u));
            this.btZakoncz.Pressed = ((uint)(6u));
            this.btZakoncz.Size = new System.Drawing.Size(120, 40);
            this.btZakoncz.TabIndex = 3;
            this.btZakoncz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
            // 
            // PasswordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.lbInfo);
            this.Controls.Add(this.btbHaslo);
            this.Controls.Add(this.lbWersja);
            this.Controls.Add(this.btZaloguj);
            this.Controls.Add(this.btZakoncz);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "PasswordForm";
            this.Text = "PasswordForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.lbInfo, 0);
            this.Controls.SetChildIndex(this.btbHaslo, 0);
            this.Controls.SetChildIndex(this.lbWersja, 0);
            this.Controls.SetChildIndex(this.btZaloguj, 0);
            this.Controls.SetChildIndex(this.btZakoncz, 0);
            this.ResumeLayout(false);
        }
    }
}
