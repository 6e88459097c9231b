/*
 * Picker for a document type. Seven buttons each map to one DokumentEnum value; a tap stores that
 * value in DokEnum and closes the form with DialogResult.OK, while the inherited back button
 * closes it with Cancel. The caller reads DokEnum once the form returns OK.
 */
namespace SubiektGTMobile
{
    using Obiekty;
    using SGTM;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class RodzajDokForm : MasterForm
    {
        private IContainer components;
        private ColorButton btFS;
        private ColorButton btPA;
        private ColorButton btPAi;
        private ColorButton btPZ;
        private ColorButton btRS;
        private ColorButton btWZ;
        private ColorButton btZK;
        private Font normal;
        private Font bold;
        private DokumentEnum dokEnum;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places seven 120x60 buttons in two columns, at x 0 and x 120, on a 240x320 client area.
        /// All of them, plus the inherited btPowrot, are routed to bt_MouseDown, and the
        /// SetChildIndex calls bring each control to the front in turn.
        /// </summary>
        private void InitializeComponent()
        {
            this.btFS = new ColorButton();
            this.btZK = new ColorButton();
            this.btRS = new ColorButton();
            this.btWZ = new ColorButton();
            this.btPZ = new ColorButton();
            this.btPA = new ColorButton();
            this.btPAi = new ColorButton();
            base.SuspendLayout();
            this.btPowrot.Font = new Font("Tahoma", 9f, FontStyle.Regular);
            this.btPowrot.MouseDown += new MouseEventHandler(this.bt_MouseDown);
            this.btFS.BackColor = Color.White;
            this.btFS.ButtonText = "Faktura sprzedaży";
            this.btFS.ButtonTextSecondLine = "FS";
            this.btFS.Font = new Font("Tahoma", 8f, FontStyle.Regular);
            this.btFS.Location = new Point(0, 0x2f);
            this.btFS.Name = "btFS";
            this.btFS.NotPressed = 20;
            this.btFS.Pressed = 0x15;
            this.btFS.Size = new Size(120, 0x3c);
            this.btFS.TabIndex = 0x95;
            this.btFS.MouseDown += new MouseEventHandler(this.bt_MouseDown);
            this.btZK.BackColor = Color.White;
            this.btZK.ButtonText = "Zamówienie od klienta";
            this.btZK.ButtonTextSecondLine = "ZK";
            this.btZK.Font = new Font("Tahoma", 8f, FontStyle.Regular);
            this.btZK.Location = new Point(60, 0xb9);
            this.btZK.Name = "btZK";
            this.btZK.NotPressed = 20;
            this.btZK.Pressed = 0x15;
            this.btZK.Size = new Size(120, 0x3c);
            this.btZK.TabIndex = 150;
            this.btZK.MouseDown += new MouseEventHandler(this.bt_MouseDown);
            this.btRS.BackColor = Color.White;
            this.btRS.ButtonText = "Rachunek sprzedaży";
            this.btRS.ButtonTextSecondLine = "RS";
            this.btRS.Font = new Font("Tahoma", 8f, FontStyle.Regular);
            this.btRS.Location = new Point(120, 0x2f);
            this.btRS.Name = "btRS";
            this.btRS.NotPressed = 20;
            this.btRS.Pressed = 0x15;
            this.btRS.Size = new Size(120, 0x3c);
            this.btRS.TabIndex = 0x97;
            this.btRS.MouseDown += new MouseEventHandler(this.bt_MouseDown);
            this.btWZ.BackColor = Color.White;
            this.btWZ.ButtonText = "Wydanie zewnętrzne";
            this.btWZ.ButtonTextSecondLine = "WZ";
            this.btWZ.Font = new Font("Tahoma", 8f, FontStyle.Regular);
            this.btWZ.Location = new Point(120, 0xfe);
            this.btWZ.Name = "btWZ";
            this.btWZ.NotPressed = 20;
            this.btWZ.Pressed = 0x15;
            this.btWZ.Size = new Size(120, 0x3c);
            this.btWZ.TabIndex = 0x98;
            this.btWZ.MouseDown += new MouseEventHandler(this.bt_MouseDown);
            this.btPZ.BackColor = Color.White;
            this.btPZ.ButtonText = "Przyjęcie zewnętrzne";
            this.btPZ.ButtonTextSecondLine = "PZ";
            this.btPZ.Font = new Font("Tahoma", 8f, FontStyle.Regular);
            this.btPZ.Location = new Point(0, 0xfe);
            this.btPZ.Name = "btPZ";
            this.btPZ.NotPressed = 20;
            this.btPZ.Pressed = 0x15;
            this.btPZ.Size = new Size(120, 0x3c);
            this.btPZ.TabIndex = 0x99;
            this.btPZ.MouseDown += new MouseEventHandler(this.bt_MouseDown);
            this.btPA.BackColor = Color.White;
            this.btPA.ButtonText = "Paragon";
            this.btPA.ButtonTextSecondLine = "PA";
            this.btPA.Font = new Font("Tahoma", 8f, FontStyle.Regular);
            this.btPA.Location = new Point(0, 0x74);
            this.btPA.Name = "btPA";
            this.btPA.NotPressed = 20;
            this.btPA.Pressed = 0x15;
            this.btPA.Size = new Size(120, 0x3c);
            this.btPA.TabIndex = 0x9a;
            this.btPA.MouseDown += new MouseEventHandler(this.bt_MouseDown);
            this.btPAi.BackColor = Color.White;
            this.btPAi.ButtonText = "Paragon imienny";
            this.btPAi.ButtonTextSecondLine = "PAi";
            this.btPAi.Font = new Font("Tahoma", 8f, FontStyle.Regular);
            this.btPAi.Location = new Point(120, 0x74);
            this.btPAi.Name = "btPAi";
            this.btPAi.NotPressed = 20;
            this.btPAi.Pressed = 0x15;
            this.btPAi.Size = new Size(120, 0x3c);
            this.btPAi.TabIndex = 0x9b;
            this.btPAi.MouseDown += new MouseEventHandler(this.bt_MouseDown);
            base.AutoScaleDimensions = new SizeF(96f, 96f);
            base.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.Lavender;
            base.ClientSize = new Size(240, 320);
            base.Controls.Add(this.btPAi);
            base.Controls.Add(this.btPA);
            base.Controls.Add(this.btPZ);
            base.Controls.Add(this.btWZ);
            base.Controls.Add(this.btRS);
            base.Controls.Add(this.btZK);
            base.Controls.Add(this.btFS);
            base.Location = new Point(0, 0);
            base.Name = "RodzajDokForm";
            this.Text = "RodyajDokForm";
            base.WindowState = FormWindowState.Maximized;
            base.Controls.SetChildIndex(this.panelTytul, 0);
            base.Controls.SetChildIndex(this.btPowrot, 0);
            base.Controls.SetChildIndex(this.btFS, 0);
            base.Controls.SetChildIndex(this.btZK, 0);
            base.Controls.SetChildIndex(this.btRS, 0);
            base.Controls.SetChildIndex(this.btWZ, 0);
            base.Controls.SetChildIndex(this.btPZ, 0);
            base.Controls.SetChildIndex(this.btPA, 0);
            base.Controls.SetChildIndex(this.btPAi, 0);
            base.ResumeLayout(false);
        }

        public DokumentEnum DokEnum
        {
            get
            {
                return this.dokEnum;
            }
            set
            {
                this.dokEnum = value;
            }
        }

        /// <summary>
        /// Takes the back button's font as the regular font and derives a bold variant of the same
        /// face and size.
        /// </summary>
        public RodzajDokForm()
        {
            this.InitializeComponent();
            this.normal = this.btPowrot.Font;
            this.bold = new Font(this.normal.Name, this.normal.Size, FontStyle.Bold);
            this.SetTitle("Transakcja", "Wybór typu dokumentu");
        }

        /// <summary>
        /// Acts on MouseDown rather than Click, and setting DialogResult is what closes the form. A
        /// sender that matches no button still closes the form with OK and leaves dokEnum as it
        /// was.
        /// </summary>
        private void bt_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender == this.btPowrot)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else 
            {
                if (sender == this.btFS)
                {
                    this.dokEnum = DokumentEnum.FS;
                }
                else if (sender == this.btRS)
                {
                    this.dokEnum = DokumentEnum.RS;
                }
                else if (sender == this.btZK)
                {
                    this.dokEnum = DokumentEnum.ZK;
                }
                else if (sender == this.btPZ)
                {
                    this.dokEnum = DokumentEnum.PZ;
                }
                else if (sender == this.btWZ)
                {
                    this.dokEnum = DokumentEnum.WZ;
                }
                else if (sender == this.btPA)
                {
                    this.dokEnum = DokumentEnum.PA;
                }
                else if (sender == this.btPAi)
                {
                    this.dokEnum = DokumentEnum.PAi;
                }
                this.DialogResult = DialogResult.OK;
            }
        }
    }
}
