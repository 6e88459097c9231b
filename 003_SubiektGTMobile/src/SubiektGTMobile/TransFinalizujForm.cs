/*
 * Lets the user pick how a transaction document is finalised. "Subiekt GT" sets ZapiszDoGT to true
 * and "Bufor" sets it to false, both closing with OK; Back closes with Cancel and leaves
 * ZapiszDoGT unchanged.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SubiektGTMobile
{
    public class TransFinalizujForm : SGTM.MasterForm
    {
        private bool zapiszDoGt;
        private string email;
        private System.ComponentModel.IContainer components;
        private SGTM.ColorButton btZapisz;
        private SGTM.ColorButton btBufor;
        private Label lbCreationTime;
        private Label label1;
        /// <summary>
        /// Not read or written anywhere in this class; callers set and read it.
        /// </summary>
        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        /// <summary>
        /// Meaningful only after the dialog returned OK; it keeps its previous value on Cancel.
        /// </summary>
        public bool ZapiszDoGT
        {
            get { return zapiszDoGt; }
            set { zapiszDoGt = value; }
        }

        public TransFinalizujForm()
        {
            this.InitializeComponent();
            this.SetTitle("Finalizuj dokument");
        }

        /// <summary>
        /// One handler serves Back and both choice buttons, told apart by sender; the flag is set
        /// before DialogResult, which closes the dialog.
        /// </summary>
        private void bt_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender == this.btPowrot)
            {
                this.DialogResult = DialogResult.Cancel;
                return;
            }
            if (sender == this.btZapisz)
            {
                this.zapiszDoGt = true;
                this.DialogResult = DialogResult.OK;
                return;
            }
            if (sender == this.btBufor)
            {
                this.zapiszDoGt = false;
                this.DialogResult = DialogResult.OK;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btBufor = new SGTM.ColorButton();
            this.btZapisz = new SGTM.ColorButton();
            this.lbCreationTime = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.MouseDown += bt_MouseDown;
            // 
            // btBufor
            // 
            this.btBufor.BackColor = System.Drawing.Color.White;
            this.btBufor.ButtonText = "Bufor";
            this.btBufor.ButtonTextSecondLine = "";
            this.btBufor.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.btBufor.Location = new System.Drawing.Point(0, 222);
            this.btBufor.Name = "btBufor";
            this.btBufor.NotPressed = ((uint)(20u));
            this.btBufor.Pressed = ((uint)(21u));
            this.btBufor.Size = new System.Drawing.Size(240, 60);
            this.btBufor.TabIndex = 190;
            this.btBufor.MouseDown += bt_MouseDown;
            // 
            // btZapisz
            // 
            this.btZapisz.BackColor = System.Drawing.Color.White;
            this.btZapisz.ButtonText = "Subiekt GT";
            this.btZapisz.ButtonTextSecondLine = "";
            this.btZapisz.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.btZapisz.Location = new System.Drawing.Point(0, 104);
            this.btZapisz.Name = "btZapisz";
            this.btZapisz.NotPressed = ((uint)(20u));
            this.btZapisz.Pressed = ((uint)(21u));
            this.btZapisz.Size = new System.Drawing.Size(240, 60);
            this.btZapisz.TabIndex = 189;
            this.btZapisz.MouseDown += bt_MouseDown;
            // 
            // lbCreationTime
            // 
            this.lbCreationTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.lbCreationTime.Location = new System.Drawing.Point(14, 58);
            this.lbCreationTime.Name = "lbCreationTime";
            this.lbCreationTime.Size = new System.Drawing.Size(220, 45);
            this.lbCreationTime.Text = "Zapisz dokument do Subiekta GT. Dalsza edycja dokumentu nie będzie możliwa. Tylko ON-LINE";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.label1.Location = new System.Drawing.Point(14, 185);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(220, 45);
            this.label1.Text = "Zapisz dokument do Bufora. Możliwa dalsza edycja";
            // 
            // TransFinalizujForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.btZapisz);
            this.Controls.Add(this.btBufor);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbCreationTime);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "TransFinalizujForm";
            this.Text = "TransFinalizujForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.lbCreationTime, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.btBufor, 0);
            this.Controls.SetChildIndex(this.btZapisz, 0);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.ResumeLayout(false);
        }
    }
}
