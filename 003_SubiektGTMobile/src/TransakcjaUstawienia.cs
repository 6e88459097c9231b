/*
 * A modal settings dialog for one transaction document. ShowDialog(Dokument) copies the document's
 * price level, net/gross flag and type into fields and labels, shows the current sales strategy,
 * then shows the form. The main view lets the user change the document type, recalculate the
 * discount, or open an overlaid price panel. Each of these closes the dialog with OK after
 * updating its own fields, so the caller reads the public properties afterwards. Most actions
 * first check a permission through LocalDatabase.Uprawnienia and do nothing, or cancel, when it is
 * refused.
 */
namespace SGTM
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Obiekty;
    using SubiektGTMobile;
    using SubiektGTMobile.localDB;

    /// <summary>
    /// Summary description for TransakcjaUstawienia.
    /// </summary>
    public class TransakcjaUstawienia : MasterForm
    {
        #region fields
        /// <summary>
        /// Set to true only by btRabat_Click and reset to false at the start of every ShowDialog
        /// call.
        /// </summary>
        private bool przeliczRabat;
        private DokumentEnum dokEnum;
        private int poziomCen;
        private bool netto;
        /// <summary>
        /// True only when the user picked a type different from the one loaded from the document.
        /// </summary>
        private bool zmienionyTyp;
        /// <summary>
        /// Set to true whenever OK is pressed in the price panel, even if the user left price level
        /// and net/gross unchanged.
        /// </summary>
        private bool zmienionaCenaLubNettoBrutto;
        private System.ComponentModel.IContainer components;

        private ColorButton btExit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private ColorButton btTyp;
        private System.Windows.Forms.Label lbTyp;
        private ColorButton btRabat;
        private System.Windows.Forms.Panel panelCeny;
        private ColorButton cbCeny;
        private BitmapTextBox btbCenaDom;
        private ColorButton tbtOK;
        private System.Windows.Forms.Label lbNettoBruttoParagon;
        private BitmapIGORadioButton rbCeny;
        private System.Windows.Forms.Label lbStrategiaSp;
        private System.Windows.Forms.Label label4;
        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btExit = new ColorButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btTyp = new ColorButton();
            this.lbTyp = new System.Windows.Forms.Label();
            this.btRabat = new ColorButton();
            this.panelCeny = new System.Windows.Forms.Panel();
            this.lbNettoBruttoParagon = new System.Windows.Forms.Label();
            this.rbCeny = new SubiektGTMobile.BitmapIGORadioButton();
            this.tbtOK = new ColorButton();
            this.btbCenaDom = new BitmapTextBox();
            this.cbCeny = new ColorButton();
            this.lbStrategiaSp = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panelCeny.SuspendLayout();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.Click += new System.EventHandler(this.btPowrot_Click);
            // 
            // btExit
            // 
            this.btExit.BackColor = System.Drawing.Color.White;
            this.btExit.ButtonText = "X";
            this.btExit.ButtonTextSecondLine = "";
            this.btExit.Location = new System.Drawing.Point(198, 0);
            this.btExit.Name = "btExit";
            this.btExit.NotPressed = 9;
            this.btExit.Pressed = 8;
            this.btExit.Size = new System.Drawing.Size(42, 35);
            this.btExit.TabIndex = 115;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(11, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(199, 22);
            this.label1.Text = "Dokument liczony według cen:";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(208)), ((System.Byte)(212)));
            this.label3.Location = new System.Drawing.Point(14, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 22);
            this.label3.Text = "Typ dokumentu:";
            // 
            // btTyp
            // 
            this.btTyp.BackColor = System.Drawing.Color.White;
            this.btTyp.ButtonText = "Zmień typ dokumentu";
            this.btTyp.ButtonTextSecondLine = "";
            this.btTyp.Location = new System.Drawing.Point(0, 93);
            this.btTyp.Name = "btTyp";
            this.btTyp.NotPressed = 20;
            this.btTyp.Pressed = 21;
            this.btTyp.Size = new System.Drawing.Size(240, 48);
            this.btTyp.TabIndex = 173;
            this.btTyp.Click += new System.EventHandler(this.btTyp_Click);
            // 
            // lbTyp
            // 
            this.lbTyp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(208)), ((System.Byte)(212)));
            this.lbTyp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbTyp.Location = new System.Drawing.Point(14, 66);
            this.lbTyp.Name = "lbTyp";
            this.lbTyp.Size = new System.Drawing.Size(220, 22);
            this.lbTyp.Text = "Faktura";
            // 
            // btRabat
            // 
            this.btRabat.BackColor = System.Drawing.Color.White;
            this.btRabat.ButtonText = "Przelicz rabat dla dokumentu";
            this.btRabat.ButtonTextSecondLine = "";
            this.btRabat.Location = new System.Drawing.Point(0, 257);
            this.btRabat.Name = "btRabat";
            this.btRabat.NotPressed = 20;
            this.btRabat.Pressed = 21;
            this.btRabat.Size = new System.Drawing.Size(240, 48);
            this.btRabat.TabIndex = 178;
            this.btRabat.Click += new System.EventHandler(this.btRabat_Click);
            // 
            // panelCeny
            // 
            this.panelCeny.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCeny.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(208)), ((System.Byte)(212)));
            this.panelCeny.Controls.Add(this.lbNettoBruttoParagon);
            this.panelCeny.Controls.Add(this.rbCeny);
            this.panelCeny.Controls.Add(this.tbtOK);
            this.panelCeny.Controls.Add(this.btbCenaDom);
            this.panelCeny.Controls.Add(this.label1);
            this.panelCeny.Location = new System.Drawing.Point(0, 40);
            this.panelCeny.Name = "panelCeny";
            this.panelCeny.Size = new System.Drawing.Size(240, 280);
            // 
            // lbNettoBruttoParagon
            // 
            this.lbNettoBruttoParagon.Location = new System.Drawing.Point(11, 53);
            this.lbNettoBruttoParagon.Name = "lbNettoBruttoParagon";
            this.lbNettoBruttoParagon.Size = new System.Drawing.Size(220, 22);
            this.lbNettoBruttoParagon.Text = "Dokument liczony według cen ";
            this.lbNettoBruttoParagon.Visible = false;
            // 
            // rbCeny
            // 
            this.rbCeny.CurrentItem = "0";
            this.rbCeny.Items = new string[] {
        "Netto",
        "Brutto"};
            this.rbCeny.LeftNotPressed = ((uint)(0u));
            this.rbCeny.LeftPressed = ((uint)(2u));
            this.rbCeny.Location = new System.Drawing.Point(0, 40);
            this.rbCeny.Name = "rbCeny";
            this.rbCeny.RightNotPressed = ((uint)(1u));
            this.rbCeny.RightPressed = ((uint)(3u));
            this.rbCeny.Size = new System.Drawing.Size(240, 40);
            this.rbCeny.TabIndex = 150;
            // 
            // tbtOK
            // 
            this.tbtOK.BackColor = System.Drawing.Color.White;
            this.tbtOK.ButtonText = "OK";
            this.tbtOK.ButtonTextSecondLine = "";
            this.tbtOK.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.tbtOK.Location = new System.Drawing.Point(0, 240);
            this.tbtOK.Name = "tbtOK";
            this.tbtOK.NotPressed = 9;
            this.tbtOK.Pressed = 8;
            this.tbtOK.Size = new System.Drawing.Size(240, 40);
            this.tbtOK.TabIndex = 148;
            this.tbtOK.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbtOK_MouseDown);
            // 
            // btbCenaDom
            // 
            this.btbCenaDom.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbCenaDom.FieldName = "Domyślna cena:";
            this.btbCenaDom.InitValue = "<kliknij, aby ustawić>";
            this.btbCenaDom.Location = new System.Drawing.Point(0, 79);
            this.btbCenaDom.Name = "btbCenaDom";
            this.btbCenaDom.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbCenaDom.NameWidth = 100;
            this.btbCenaDom.NotPressed = ((uint)(15u));
            this.btbCenaDom.Pressed = ((uint)(14u));
            this.btbCenaDom.Size = new System.Drawing.Size(240, 40);
            this.btbCenaDom.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbCenaDom.TabIndex = 146;
            this.btbCenaDom.TwoRows = true;
            this.btbCenaDom.Value = "";
            this.btbCenaDom.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbCenaDom.Click += new System.EventHandler(this.tbDomyslnaCena_Click);
            // 
            // cbCeny
            // 
            this.cbCeny.BackColor = System.Drawing.Color.White;
            this.cbCeny.ButtonText = "Zmień ceny na dokumencie";
            this.cbCeny.ButtonTextSecondLine = "";
            this.cbCeny.Location = new System.Drawing.Point(0, 151);
            this.cbCeny.Name = "cbCeny";
            this.cbCeny.NotPressed = 20;
            this.cbCeny.Pressed = 21;
            this.cbCeny.Size = new System.Drawing.Size(240, 48);
            this.cbCeny.TabIndex = 185;
            this.cbCeny.Click += new System.EventHandler(this.cbCeny_Click);
            // 
            // lbStrategiaSp
            // 
            this.lbStrategiaSp.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(208)), ((System.Byte)(212)));
            this.lbStrategiaSp.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbStrategiaSp.Location = new System.Drawing.Point(10, 230);
            this.lbStrategiaSp.Name = "lbStrategiaSp";
            this.lbStrategiaSp.Size = new System.Drawing.Size(220, 22);
            this.lbStrategiaSp.Text = "Faktura";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(201)), ((System.Byte)(208)), ((System.Byte)(212)));
            this.label4.Location = new System.Drawing.Point(10, 210);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(200, 22);
            this.label4.Text = "Obecna strategia sprzedaży:";
            // 
            // TransakcjaUstawienia
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.panelCeny);
            this.Controls.Add(this.lbStrategiaSp);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cbCeny);
            this.Controls.Add(this.btRabat);
            this.Controls.Add(this.lbTyp);
            this.Controls.Add(this.btTyp);
            this.Controls.Add(this.label3);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "TransakcjaUstawienia";
            this.Text = "SubiektGT";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.label3, 0);
            this.Controls.SetChildIndex(this.btTyp, 0);
            this.Controls.SetChildIndex(this.lbTyp, 0);
            this.Controls.SetChildIndex(this.btRabat, 0);
            this.Controls.SetChildIndex(this.cbCeny, 0);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.label4, 0);
            this.Controls.SetChildIndex(this.lbStrategiaSp, 0);
            this.Controls.SetChildIndex(this.panelCeny, 0);
            this.panelCeny.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region properties
        public bool ZmienionyTyp
        {
            get { return zmienionyTyp; }
            set { zmienionyTyp = value; }
        }

        public bool ZmienionaCenaLubNettoBrutto
        {
            get { return zmienionaCenaLubNettoBrutto; }
            set { zmienionaCenaLubNettoBrutto = value; }
        }

        public bool Netto
        {
            get { return netto; }
            set { netto = value; }
        }
        public int PoziomCen
        {
            get { return poziomCen; }
            set { poziomCen = value; }
        }
        public DokumentEnum DokEnum
        {
            get { return dokEnum; }
            set { dokEnum = value; }
        }
        public bool PrzeliczRabat
        {
            get { return przeliczRabat; }
            set { przeliczRabat = value; }
        }
        #endregion

        #region constructors
        public TransakcjaUstawienia()
        {
            InitializeComponent();
            SetTitle("Transakcja");
        }
        #endregion

        #region methods
        public DialogResult ShowDialog(Dokument dok)
        {
            this.przeliczRabat = false;

            // The price level is shown by name; Zapisz later turns that name back into an id with
            // PoziomyCen_getID.
            this.btbCenaDom.Value = LocalDatabase.Slowniki.PoziomyCen_getName(dok.PoziomCenyId);
            if (dok.LiczonyOdCenNetto)
                this.rbCeny.CurrentItem = "Netto";
            else
                this.rbCeny.CurrentItem = "Brutto";

            this.lbTyp.Text = dok.TypDokumentuToString();

            // Hiding the panel here makes every showing start on the main view, even when the
            // previous one closed through the panel's OK button with the panel still visible.
            this.panelCeny.Visible = false;
            this.SetTitle("Transakcja", "Parametry dokumentu");
            this.dokEnum = dok.GetDokEnum();
            this.poziomCen = dok.PoziomCenyId;
            this.netto = dok.LiczonyOdCenNetto;
            this.zmienionaCenaLubNettoBrutto = false;
            this.zmienionyTyp = false;
            // For PZ and WZ the net/gross selector is hidden and a fixed text is shown instead.
            // The hidden selector still holds the value set from the document above, so Zapisz
            // reads that value back unchanged.
            if (this.dokEnum == DokumentEnum.PZ || this.dokEnum == DokumentEnum.WZ)
            {
                this.label1.Visible = false;
                this.rbCeny.Visible = false;
                this.lbNettoBruttoParagon.Visible = true;
                this.lbNettoBruttoParagon.Text = "Dokument liczony według cen netto.";
            }
            else
            {
                this.rbCeny.Visible = true;
                this.label1.Visible = true;
                this.lbNettoBruttoParagon.Visible = false;
            }

            // Strategy codes -1 to 2 each map to a label; any other value leaves the label empty.
            switch (LocalDatabase.Slowniki.DanePodmiotu_GetStrategiaSprzedazy())
            {
                case -1:
                    this.lbStrategiaSp.Text = "(nie stosowana)";
                    break;
                case 0:
                    this.lbStrategiaSp.Text = "stosowany rabat dla kontrahenta";
                    break;
                case 1:
                    this.lbStrategiaSp.Text = "stosowany rabat dla towaru";
                    break;
                case 2:
                    this.lbStrategiaSp.Text = "stosowana promocja";
                    break;
                default:
                    this.lbStrategiaSp.Text = "";
                    break;
            }

            // Blocks until a handler below sets DialogResult, which closes the form.
            return base.ShowDialog();
        }
        #endregion

        #region event handlers
        private void tbDomyslnaCena_Click(object sender, EventArgs e)
        {
            // Uses the same permission, 1015, as the panel's OK button; if it is refused, the
            // price level stays as it was.
            if (!LocalDatabase.Uprawnienia.SprawdzUprawnienie(this, 1015))
                return;

            GridComboBox form = Forms.gComboBox;
            form.Owner = this;
            form.ShowDialog("Domyślna cena", LocalDatabase.Slowniki.PoziomyCen_List());
            if (form.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                string cena = form.Value;
                // Choosing the "(brak)" entry is rejected with a message and the previous value is
                // kept.
                if (cena != "(brak)")
                {
                    btbCenaDom.Value = cena;
                }
                else
                {
                    Forms.tmgBox.ShowDialogMessageBox(this, "(brak) nie jest poprawną wartością", 1, "Ok", null);
                }
            }
        }

        /// <summary>
        /// Copies the panel's selections back into the fields the caller reads.
        /// </summary>
        private void Zapisz()
        {
            zmienionaCenaLubNettoBrutto = true;
            this.netto = this.rbCeny.CurrentItem.Equals("Netto");
            // Uses the displayed name, which is either the one loaded in ShowDialog or the one
            // picked in tbDomyslnaCena_Click.
            this.poziomCen = LocalDatabase.Slowniki.PoziomyCen_getID(this.btbCenaDom.Value);
        }

        /// <summary>
        /// The back button works in two stages: it first closes the price panel and only cancels
        /// the whole dialog when the panel is already hidden.
        /// </summary>
        private void btPowrot_Click(object sender, EventArgs e)
        {
            if (this.panelCeny.Visible == true)
            {
                this.panelCeny.Visible = false;
                this.SetTitle("Transakcja", "Parametry dokumentu");
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }
        /// <summary>
        /// After a type is chosen, a pair of permissions for that target type is checked; types not
        /// listed in the switch skip the check.
        /// </summary>
        private void btTyp_Click(object sender, EventArgs e)
        {
            RodzajDokForm form = Forms.rodzajDok;
            form.ShowDialog();
            if (form.DialogResult == DialogResult.OK)
            {
                // sprawdzenie uprawnien:
                int p1 = -1;
                int p2 = -1;
                switch (form.DokEnum)
                {
                    case DokumentEnum.FS:
                        p1 = 1102;
                        p2 = 1105;
                        break;
                    case DokumentEnum.PA:
                        p1 = 1116;
                        p2 = 1119;
                        break;
                    case DokumentEnum.RS:
                        p1 = 1117;
                        p2 = 1119;
                        break;
                    case DokumentEnum.PZ:
                        p1 = 1165;
                        p2 = 1168;
                        break;
                    case DokumentEnum.PAi:
                        p1 = 1104;
                        p2 = 1105;
                        break;
                    case DokumentEnum.WZ:
                        p1 = 1155;
                        p2 = 1159;
                        break;
                    case DokumentEnum.ZK:
                        p1 = 1142;
                        p2 = 1143;
                        break;
                }

                if (p1 != -1)
                {
                    // A refused permission cancels the whole dialog, not just the type change, and
                    // clears zmienionyTyp so the caller sees no change.
                    if (!LocalDatabase.Uprawnienia.SprawdzUprawnienie(this, new int[2] { p1, p2 }))
                    {
                        this.zmienionyTyp = false;
                        this.DialogResult = DialogResult.Cancel;
                        return;
                    }
                }

                // Example: a document loaded as FS with FS picked again gives zmienionyTyp false,
                // yet the dialog still closes with OK and dokEnum stays FS.
                this.zmienionyTyp = !(this.dokEnum == form.DokEnum);
                this.dokEnum = form.DokEnum;
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btRabat_Click(object sender, EventArgs e)
        {
            // Permission 1017 guards the recalculation; when it is refused, the dialog stays open
            // with przeliczRabat still false.
            if (!LocalDatabase.Uprawnienia.SprawdzUprawnienie(this, 1017))
                return;

            this.przeliczRabat = true;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Opening the panel needs no permission; the check happens when its OK is pressed.
        /// </summary>
        private void cbCeny_Click(object sender, EventArgs e)
        {
            this.panelCeny.Visible = true;
            this.SetTitle("Transakcja", "Parametry cen");
        }

        /// <summary>
        /// Saving is wired to MouseDown, so it runs as soon as the button is pressed, not when it
        /// is released.
        /// </summary>
        private void tbtOK_MouseDown(object sender, MouseEventArgs e)
        {
            if (!LocalDatabase.Uprawnienia.SprawdzUprawnienie(this, 1015))
                return;

            this.Zapisz();
            this.DialogResult = DialogResult.OK;
        }
        #endregion

    }
}
