/*
 * Lets the user choose netto or brutto for the price, the position value and the document total of
 * one document type. ShowDialog loads the three flags into two-item switches, where index 0 is
 * netto and index 1 is brutto. Only the OK button copies the switches back into the view entry for
 * that type.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obiekty;
using SGTM;
using SGTM.AppCode;

namespace SubiektGTMobile
{
    /// <summary>
    /// Widok transakcji: czy cena, wartość pozycji i wartość ogółem są pokazywane netto czy brutto
    /// (Settings.TransakcjaSettings_Widok, osobno dla każdego typu dokumentu).
    /// </summary>
    public class TransakcjaWidok : MasterForm
    {
        /// <summary>
        /// The item order sets the meaning of the indexes, Netto at 0 and Brutto at 1, which
        /// ShowDialog and bt_MouseDown rely on. The same array serves all three switches.
        /// </summary>
        private static readonly string[] nettoBrutto = new string[] { "Netto", "Brutto" };

        /// <summary>
        /// Kept from ShowDialog so that the OK handler reads the view entry of the same document
        /// type.
        /// </summary>
        private DokumentEnum dokEnum;
        private Label lbCena;
        private Label lbWartosc;
        private Label lbOgolem;
        private BitmapIGORadioButton rbCena;
        private BitmapIGORadioButton rbWartosc;
        private BitmapIGORadioButton rbOgolem;
        private ColorButton btOK;

        public TransakcjaWidok()
        {
            InitializeComponent();
            SetTitle("Widok transakcji");
        }

        public DialogResult ShowDialog(DokumentEnum dokEnum)
        {
            this.dokEnum = dokEnum;
            Settings.DokWidok widok = Settings.TransakcjaSettings_Widok[dokEnum];
            rbCena.CurrentItemId = widok.cenaBrutto ? 1 : 0;
            rbWartosc.CurrentItemId = widok.wartoscBrutto ? 1 : 0;
            rbOgolem.CurrentItemId = widok.ogolemBrutto ? 1 : 0;
            SetTitle("Widok transakcji", Dokument.TypDokumentuToString(dokEnum));
            return base.ShowDialog();
        }

        /// <summary>
        /// btPowrot is routed here as well; any sender but btOK cancels without touching the view.
        /// </summary>
        private void bt_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender == btOK)
            {
                Settings.DokWidok widok = Settings.TransakcjaSettings_Widok[dokEnum];
                // Index 1 (Brutto) becomes true and index 0 becomes false.
                widok.cenaBrutto = rbCena.CurrentItemId == 1;
                widok.wartoscBrutto = rbWartosc.CurrentItemId == 1;
                widok.ogolemBrutto = rbOgolem.CurrentItemId == 1;
                this.DialogResult = DialogResult.OK;
            }
            else
                this.DialogResult = DialogResult.Cancel;
        }

        private Label NowaEtykieta(string text, int y)
        {
            Label lb = new Label();
            lb.BackColor = Color.FromArgb(201, 208, 212);
            lb.Location = new Point(14, y);
            lb.Size = new Size(220, 20);
            lb.Text = text;
            return lb;
        }

        private BitmapIGORadioButton NowyWybor(int y)
        {
            BitmapIGORadioButton rb = new BitmapIGORadioButton();
            rb.ForeColor = Color.Black;
            rb.Items = nettoBrutto;
            rb.LeftNotPressed = 0u;
            rb.LeftPressed = 2u;
            rb.RightNotPressed = 1u;
            rb.RightPressed = 3u;
            rb.Location = new Point(0, y);
            rb.Size = new Size(240, 40);
            return rb;
        }

        private void InitializeComponent()
        {
            this.lbCena = NowaEtykieta("Cena pozycji:", 50);
            this.rbCena = NowyWybor(72);
            this.lbWartosc = NowaEtykieta("Wartość pozycji:", 120);
            this.rbWartosc = NowyWybor(142);
            this.lbOgolem = NowaEtykieta("Wartość dokumentu (ogółem):", 190);
            this.rbOgolem = NowyWybor(212);
            this.btOK = new ColorButton();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
            // 
            // btOK
            // 
            this.btOK.BackColor = System.Drawing.Color.White;
            this.btOK.ButtonText = "OK";
            this.btOK.ButtonTextSecondLine = "";
            this.btOK.Location = new System.Drawing.Point(0, 272);
            this.btOK.Name = "btOK";
            this.btOK.NotPressed = ((uint)(20u));
            this.btOK.Pressed = ((uint)(21u));
            this.btOK.Size = new System.Drawing.Size(240, 48);
            this.btOK.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
            // 
            // TransakcjaWidok
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.lbCena);
            this.Controls.Add(this.rbCena);
            this.Controls.Add(this.lbWartosc);
            this.Controls.Add(this.rbWartosc);
            this.Controls.Add(this.lbOgolem);
            this.Controls.Add(this.rbOgolem);
            this.Controls.Add(this.btOK);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "TransakcjaWidok";
            this.Text = "TransakcjaWidok";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.ResumeLayout(false);
        }
    }
}
