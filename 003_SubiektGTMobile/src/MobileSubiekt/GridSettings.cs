/*
 * Lets the user choose whether a list's first row shows the symbol or the name, and the font sizes
 * of the first and second rows. Two sample labels preview the chosen sizes. ShowDialog copies the
 * stored settings into the three selectors and refreshes the preview before showing the form. OK
 * writes the choices back, applies them to the grid and saves them to file, while the back button
 * cancels. Setting DialogResult in either handler closes the modal dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SGTM;

namespace SubiektGTMobile
{
    public class GridSettings : SGTM.MasterForm
    {
        private System.ComponentModel.IContainer components;
        private BitmapIGORadioButton rbPierwszyWiersz;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbPierwszy;
        private System.Windows.Forms.Label lbDrugi;
        private SGTM.ColorButton btOK;
        private BitmapIGORadioButton bitmapIGORadioButton1;
        private BitmapIGORadioButton bitmapIGORadioButton2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;

        #region Constructor and Destructor

        public GridSettings()
        {
            InitializeComponent();

            this.SetTitle("Ustawienia list");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private void InitializeComponent()
        {
            this.rbPierwszyWiersz = new BitmapIGORadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.lbPierwszy = new System.Windows.Forms.Label();
            this.lbDrugi = new System.Windows.Forms.Label();
            this.btOK = new SGTM.ColorButton();
            this.bitmapIGORadioButton1 = new BitmapIGORadioButton();
            this.bitmapIGORadioButton2 = new BitmapIGORadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btPowrot_MouseDown);
            // 
            // rbPierwszyWiersz
            // 
            this.rbPierwszyWiersz.CurrentItem = "0";
            this.rbPierwszyWiersz.ForeColor = System.Drawing.Color.Black;
            this.rbPierwszyWiersz.Items = new string[] {
        "symbol",
        "nazwę"};
            this.rbPierwszyWiersz.LeftNotPressed = ((uint)(0u));
            this.rbPierwszyWiersz.LeftPressed = ((uint)(2u));
            this.rbPierwszyWiersz.Location = new System.Drawing.Point(0, 71);
            this.rbPierwszyWiersz.Name = "rbPierwszyWiersz";
            this.rbPierwszyWiersz.RightNotPressed = ((uint)(1u));
            this.rbPierwszyWiersz.RightPressed = ((uint)(3u));
            this.rbPierwszyWiersz.Size = new System.Drawing.Size(240, 40);
            this.rbPierwszyWiersz.TabIndex = 210;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.label2.Location = new System.Drawing.Point(5, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(220, 30);
            this.label2.Text = "Pokaż w pierwszym wierszu (tylko lista kontrahentów i towarów):";
            // 
            // lbPierwszy
            // 
            this.lbPierwszy.BackColor = System.Drawing.Color.White;
            this.lbPierwszy.Location = new System.Drawing.Point(52, 227);
            this.lbPierwszy.Name = "lbPierwszy";
            this.lbPierwszy.Size = new System.Drawing.Size(180, 20);
            this.lbPierwszy.Text = "Pierwszy wiersz:";
            // 
            // lbDrugi
            // 
            this.lbDrugi.BackColor = System.Drawing.Color.White;
            this.lbDrugi.Location = new System.Drawing.Point(52, 247);
            this.lbDrugi.Name = "lbDrugi";
            this.lbDrugi.Size = new System.Drawing.Size(180, 20);
            this.lbDrugi.Text = "Drugi wiersz:";
            // 
            // btOK
            // 
            this.btOK.BackColor = System.Drawing.Color.White;
            this.btOK.ButtonText = "OK";
            this.btOK.ButtonTextSecondLine = "";
            this.btOK.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btOK.Location = new System.Drawing.Point(0, 280);
            this.btOK.Name = "btOK";
            this.btOK.NotPressed = ((uint)(9u));
            this.btOK.Pressed = ((uint)(8u));
            this.btOK.Size = new System.Drawing.Size(240, 40);
            this.btOK.TabIndex = 217;
            this.btOK.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btOK_MouseDown);
            // 
            // bitmapIGORadioButton1
            // 
            this.bitmapIGORadioButton1.CurrentItem = "0";
            this.bitmapIGORadioButton1.ForeColor = System.Drawing.Color.Black;
            this.bitmapIGORadioButton1.Items = new string[] {
        "6",
        "7",
        "8",
        "9",
        "10",
        "11",
        "12"};
            this.bitmapIGORadioButton1.LeftNotPressed = ((uint)(0u));
            this.bitmapIGORadioButton1.LeftPressed = ((uint)(2u));
            this.bitmapIGORadioButton1.Location = new System.Drawing.Point(0, 134);
            this.bitmapIGORadioButton1.Name = "bitmapIGORadioButton1";
            this.bitmapIGORadioButton1.RightNotPressed = ((uint)(1u));
            this.bitmapIGORadioButton1.RightPressed = ((uint)(3u));
            this.bitmapIGORadioButton1.Size = new System.Drawing.Size(240, 40);
            this.bitmapIGORadioButton1.TabIndex = 222;
            this.bitmapIGORadioButton1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bitmapIGORadioButton_MouseDown);
            // 
            // bitmapIGORadioButton2
            // 
            this.bitmapIGORadioButton2.CurrentItem = "0";
            this.bitmapIGORadioButton2.ForeColor = System.Drawing.Color.Black;
            this.bitmapIGORadioButton2.Items = new string[] {
        "6",
        "7",
        "8",
        "9",
        "10",
        "11",
        "12"};
            this.bitmapIGORadioButton2.LeftNotPressed = ((uint)(0u));
            this.bitmapIGORadioButton2.LeftPressed = ((uint)(2u));
            this.bitmapIGORadioButton2.Location = new System.Drawing.Point(0, 174);
            this.bitmapIGORadioButton2.Name = "bitmapIGORadioButton2";
            this.bitmapIGORadioButton2.RightNotPressed = ((uint)(1u));
            this.bitmapIGORadioButton2.RightPressed = ((uint)(3u));
            this.bitmapIGORadioButton2.Size = new System.Drawing.Size(240, 40);
            this.bitmapIGORadioButton2.TabIndex = 223;
            this.bitmapIGORadioButton2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bitmapIGORadioButton_MouseDown);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.label1.Location = new System.Drawing.Point(5, 118);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(230, 20);
            this.label1.Text = "Czcionka - pierwszy i drugi wiersz:";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.label3.Location = new System.Drawing.Point(6, 238);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 20);
            this.label3.Text = "Test:";
            // 
            // GridSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.bitmapIGORadioButton2);
            this.Controls.Add(this.bitmapIGORadioButton1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.lbDrugi);
            this.Controls.Add(this.lbPierwszy);
            this.Controls.Add(this.rbPierwszyWiersz);
            this.Controls.Add(this.label2);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "GridSettings";
            this.Text = "FontSettings";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.rbPierwszyWiersz, 0);
            this.Controls.SetChildIndex(this.lbPierwszy, 0);
            this.Controls.SetChildIndex(this.lbDrugi, 0);
            this.Controls.SetChildIndex(this.btOK, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.bitmapIGORadioButton1, 0);
            this.Controls.SetChildIndex(this.bitmapIGORadioButton2, 0);
            this.Controls.SetChildIndex(this.label3, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Because this method is declared with new, it runs only when called through a
        /// GridSettings reference, so only such calls load the settings and the preview.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            this.rbPierwszyWiersz.CurrentItem = SGTM.AppCode.Settings.Grid_naGorzeNazwa ? "nazwę" : "symbol";
            this.bitmapIGORadioButton1.CurrentItem = SGTM.AppCode.Settings.Grid_fontSize1.ToString();
            this.bitmapIGORadioButton2.CurrentItem = SGTM.AppCode.Settings.Grid_fontSize2.ToString();

            SetLabels();
            return base.ShowDialog();
        }

        private void SetLabels()
        {
            Font tempFont = this.lbPierwszy.Font;
            // The size is parsed from the selector's text, so "9" gives a 9-point font, and
            // CurrentItem must hold one of the numeric items.
            this.lbPierwszy.Font = new Font(this.lbPierwszy.Font.Name, float.Parse(bitmapIGORadioButton1.CurrentItem), FontStyle.Regular);
            if (tempFont != this.Font) tempFont.Dispose(); // pierwszy raz to czcionka formularza (pod Mono wspólna), nie wolno jej zwolnić

            tempFont = this.lbDrugi.Font;
            this.lbDrugi.Font = new Font(this.lbPierwszy.Font.Name, float.Parse(bitmapIGORadioButton2.CurrentItem), FontStyle.Regular);
            if (tempFont != this.Font) tempFont.Dispose();
        }

        private void btPowrot_MouseDown(object sender, MouseEventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }

        private void btOK_MouseDown(object sender, MouseEventArgs e)
        {
            SGTM.AppCode.Settings.Grid_fontSize1 = int.Parse(bitmapIGORadioButton1.CurrentItem);
            SGTM.AppCode.Settings.Grid_fontSize2 = int.Parse(bitmapIGORadioButton2.CurrentItem);
            // "nazwę" starts with n and gives true, while "symbol" gives false, so the two items
            // need different first letters.
            SGTM.AppCode.Settings.Grid_naGorzeNazwa = (this.rbPierwszyWiersz.CurrentItem.StartsWith("n") ? true : false);
            SGTM.Grid.SetWyglad(SGTM.AppCode.Settings.Grid_fontSize1, SGTM.AppCode.Settings.Grid_fontSize2, SGTM.AppCode.Settings.Grid_naGorzeNazwa);
            SGTM.AppCode.Settings.SaveToFile();
            base.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Both font selectors share this handler, and SetLabels rebuilds both preview labels
        /// whichever one was pressed.
        /// </summary>
        private void bitmapIGORadioButton_MouseDown(object sender, MouseEventArgs e)
        {
            SetLabels();
        }

    }
}
