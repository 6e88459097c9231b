namespace SubiektGTMobile
{
    partial class DokumentWidok
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Wyczyść wszystkie używane zasoby.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kod generowany przez Projektanta formularzy systemu Windows

        /// <summary>
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponent()
        {
            this.btbTypDok = new SGTM.BitmapTextBox();
            this.btbKh = new SGTM.BitmapTextBox();
            this.btbDataDo = new SGTM.BitmapTextBox();
            this.btbDataOd = new SGTM.BitmapTextBox();
            this.btOK = new SGTM.ColorButton();
            this.cbNierozliczone = new SubiektGTMobile.BitmapCheckBox();
            this.rbSort = new SubiektGTMobile.BitmapIGORadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.Click += new System.EventHandler(this.btPowrot_Click);
            // 
            // btbTypDok
            // 
            this.btbTypDok.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbTypDok.FieldName = "Pokaż dokumenty typu";
            this.btbTypDok.InitValue = "<kliknij, aby ustawić>";
            this.btbTypDok.Location = new System.Drawing.Point(0, 120);
            this.btbTypDok.Name = "btbTypDok";
            this.btbTypDok.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbTypDok.NameWidth = 100;
            this.btbTypDok.NotPressed = 15;
            this.btbTypDok.Pressed = 14;
            this.btbTypDok.Size = new System.Drawing.Size(240, 40);
            this.btbTypDok.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbTypDok.TabIndex = 167;
            this.btbTypDok.TwoRows = true;
            this.btbTypDok.Value = "";
            this.btbTypDok.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbTypDok.ValueLeftArrow = ((uint)(0u));
            this.btbTypDok.ValueRightArrow = ((uint)(0u));
            this.btbTypDok.GestureEvent += new GesturePlugin.GestureDelegate(this.btb_GestureEvent);
            this.btbTypDok.TextBoxCleared += new SGTM.Cleared(this.TextBoxCleared);
            // 
            // btbKh
            // 
            this.btbKh.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbKh.FieldName = "Pokaż dokumenty kontrahenta";
            this.btbKh.InitValue = "<kliknij, aby ustawić>";
            this.btbKh.Location = new System.Drawing.Point(0, 40);
            this.btbKh.Name = "btbKh";
            this.btbKh.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbKh.NameWidth = 100;
            this.btbKh.NotPressed = 15;
            this.btbKh.Pressed = 14;
            this.btbKh.Size = new System.Drawing.Size(240, 40);
            this.btbKh.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbKh.TabIndex = 168;
            this.btbKh.TwoRows = true;
            this.btbKh.Value = "";
            this.btbKh.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbKh.ValueLeftArrow = ((uint)(0u));
            this.btbKh.ValueRightArrow = ((uint)(0u));
            this.btbKh.GestureEvent += new GesturePlugin.GestureDelegate(this.btb_GestureEvent);
            this.btbKh.TextBoxCleared += new SGTM.Cleared(this.TextBoxCleared);
            // 
            // btbDataDo
            // 
            this.btbDataDo.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbDataDo.FieldName = "do:";
            this.btbDataDo.InitValue = "<kliknij, aby ustawić>";
            this.btbDataDo.Location = new System.Drawing.Point(120, 160);
            this.btbDataDo.Name = "btbDataDo";
            this.btbDataDo.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbDataDo.NameWidth = 100;
            this.btbDataDo.NotPressed = 15;
            this.btbDataDo.Pressed = 14;
            this.btbDataDo.Size = new System.Drawing.Size(120, 40);
            this.btbDataDo.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbDataDo.TabIndex = 170;
            this.btbDataDo.TwoRows = true;
            this.btbDataDo.Value = "";
            this.btbDataDo.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbDataDo.ValueLeftArrow = ((uint)(0u));
            this.btbDataDo.ValueRightArrow = ((uint)(0u));
            this.btbDataDo.GestureEvent += new GesturePlugin.GestureDelegate(this.btb_GestureEvent);
            this.btbDataDo.TextBoxCleared += new SGTM.Cleared(this.TextBoxCleared);
            // 
            // btbDataOd
            // 
            this.btbDataOd.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbDataOd.FieldName = "Wystawione od:";
            this.btbDataOd.InitValue = "<kliknij, aby ustawić>";
            this.btbDataOd.Location = new System.Drawing.Point(0, 160);
            this.btbDataOd.Name = "btbDataOd";
            this.btbDataOd.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbDataOd.NameWidth = 100;
            this.btbDataOd.NotPressed = 15;
            this.btbDataOd.Pressed = 14;
            this.btbDataOd.Size = new System.Drawing.Size(120, 40);
            this.btbDataOd.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbDataOd.TabIndex = 169;
            this.btbDataOd.TwoRows = true;
            this.btbDataOd.Value = "";
            this.btbDataOd.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbDataOd.ValueLeftArrow = ((uint)(0u));
            this.btbDataOd.ValueRightArrow = ((uint)(0u));
            this.btbDataOd.GestureEvent += new GesturePlugin.GestureDelegate(this.btb_GestureEvent);
            this.btbDataOd.TextBoxCleared += new SGTM.Cleared(this.TextBoxCleared);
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
            this.btOK.TabIndex = 171;
            this.btOK.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btOK_MouseDown);
            // 
            // cbNierozliczone
            // 
            this.cbNierozliczone.CheckBoxText = "Tylko nierozliczone";
            this.cbNierozliczone.CheckChecked = ((uint)(5u));
            this.cbNierozliczone.CheckNotChecked = ((uint)(4u));
            this.cbNierozliczone.Location = new System.Drawing.Point(0, 80);
            this.cbNierozliczone.Name = "cbNierozliczone";
            this.cbNierozliczone.Size = new System.Drawing.Size(240, 40);
            this.cbNierozliczone.TabIndex = 172;
            this.cbNierozliczone.Click += new System.EventHandler(this.cbNieRozl_CheckStateChanged);
            // 
            // rbSort
            // 
            this.rbSort.Items = new string[] {
        "Daty wystawienia (malejąco)",
        "Daty wystawienia (rosnąco)",
        "Terminu płatności (malejąco)",
        "Terminu płatności (rosnąco)"};
            this.rbSort.LeftNotPressed = ((uint)(0u));
            this.rbSort.LeftPressed = ((uint)(2u));
            this.rbSort.Location = new System.Drawing.Point(0, 240);
            this.rbSort.Name = "rbSort";
            this.rbSort.RightNotPressed = ((uint)(1u));
            this.rbSort.RightPressed = ((uint)(3u));
            this.rbSort.Size = new System.Drawing.Size(240, 40);
            this.rbSort.TabIndex = 173;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.label1.Location = new System.Drawing.Point(6, 218);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 20);
            this.label1.Text = "Sortuj według:";
            // 
            // DokumentWidok
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rbSort);
            this.Controls.Add(this.cbNierozliczone);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btbDataDo);
            this.Controls.Add(this.btbDataOd);
            this.Controls.Add(this.btbKh);
            this.Controls.Add(this.btbTypDok);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "DokumentWidok";
            this.Text = "DokumentWidok";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.btbTypDok, 0);
            this.Controls.SetChildIndex(this.btbKh, 0);
            this.Controls.SetChildIndex(this.btbDataOd, 0);
            this.Controls.SetChildIndex(this.btbDataDo, 0);
            this.Controls.SetChildIndex(this.btOK, 0);
            this.Controls.SetChildIndex(this.cbNierozliczone, 0);
            this.Controls.SetChildIndex(this.rbSort, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private SGTM.BitmapTextBox btbTypDok;
        private SGTM.BitmapTextBox btbKh;
        private SGTM.BitmapTextBox btbDataDo;
        private SGTM.BitmapTextBox btbDataOd;
        private SGTM.ColorButton btOK;
        private BitmapCheckBox cbNierozliczone;
        private BitmapIGORadioButton rbSort;
        private System.Windows.Forms.Label label1;
    }
}
