using Obiekty;
using System;
using SubiektGTMobile;
namespace SGTM
{
    partial class TowaryDetails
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
            this.panelPodstawowe = new System.Windows.Forms.Panel();
            this.lbBufor = new System.Windows.Forms.Label();
            this.lbRez = new System.Windows.Forms.Label();
            this.lbDost = new System.Windows.Forms.Label();
            this.btPowiazany = new ColorButton();
            this.tbPowiazany = new System.Windows.Forms.TextBox();
            this.btSkladniki = new ColorButton();
            this.textBoxSymbol = new System.Windows.Forms.TextBox();
            this.textBoxOpis = new System.Windows.Forms.TextBox();
            this.textBoxRodzaj = new System.Windows.Forms.TextBox();
            this.textBoxGrupa = new System.Windows.Forms.TextBox();
            this.textBoxNazwa = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.lbPowiazany = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.panelCeny = new System.Windows.Forms.Panel();
            this.gridCeny = new SGTM.Grid();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label9 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.lbVAT = new System.Windows.Forms.Label();
            this.lbRabat = new System.Windows.Forms.Label();
            this.panelCechy_Wlasne = new System.Windows.Forms.Panel();
            this.lbUwagi = new System.Windows.Forms.TextBox();
            this.gridCechy = new SGTM.Grid();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tabC = new SubiektGTMobile.BitmapRadioButton();
            this.tabB = new SubiektGTMobile.BitmapRadioButton();
            this.tabA = new SubiektGTMobile.BitmapRadioButton();
            this.panelPodstawowe.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelCeny.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelCechy_Wlasne.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.Click += new System.EventHandler(this.buttonBack_Click);
            // 
            // panelPodstawowe
            // 
            this.panelPodstawowe.BackColor = System.Drawing.Color.White;
            this.panelPodstawowe.Controls.Add(this.lbBufor);
            this.panelPodstawowe.Controls.Add(this.lbRez);
            this.panelPodstawowe.Controls.Add(this.lbDost);
            this.panelPodstawowe.Controls.Add(this.btPowiazany);
            this.panelPodstawowe.Controls.Add(this.tbPowiazany);
            this.panelPodstawowe.Controls.Add(this.btSkladniki);
            this.panelPodstawowe.Controls.Add(this.textBoxSymbol);
            this.panelPodstawowe.Controls.Add(this.textBoxOpis);
            this.panelPodstawowe.Controls.Add(this.textBoxRodzaj);
            this.panelPodstawowe.Controls.Add(this.textBoxGrupa);
            this.panelPodstawowe.Controls.Add(this.textBoxNazwa);
            this.panelPodstawowe.Controls.Add(this.panel2);
            this.panelPodstawowe.Location = new System.Drawing.Point(0, 40);
            this.panelPodstawowe.Name = "panelPodstawowe";
            this.panelPodstawowe.Size = new System.Drawing.Size(240, 240);
            // 
            // lbBufor
            // 
            this.lbBufor.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbBufor.Location = new System.Drawing.Point(80, 173);
            this.lbBufor.Name = "lbBufor";
            this.lbBufor.Size = new System.Drawing.Size(130, 20);
            this.lbBufor.Text = "Opis:";
            this.lbBufor.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbRez
            // 
            this.lbRez.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbRez.Location = new System.Drawing.Point(80, 153);
            this.lbRez.Name = "lbRez";
            this.lbRez.Size = new System.Drawing.Size(130, 20);
            this.lbRez.Text = "Opis:";
            this.lbRez.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbDost
            // 
            this.lbDost.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbDost.Location = new System.Drawing.Point(80, 133);
            this.lbDost.Name = "lbDost";
            this.lbDost.Size = new System.Drawing.Size(130, 20);
            this.lbDost.Text = "Opis:";
            this.lbDost.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // btPowiazany
            // 
            this.btPowiazany.BackColor = System.Drawing.Color.White;
            this.btPowiazany.ButtonText = "Zobacz";
            this.btPowiazany.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btPowiazany.Location = new System.Drawing.Point(182, 201);
            this.btPowiazany.Name = "btPowiazany";
            this.btPowiazany.NotPressed = ((uint)(73u));
            this.btPowiazany.Pressed = ((uint)(72u));
            this.btPowiazany.Size = new System.Drawing.Size(50, 30);
            this.btPowiazany.TabIndex = 98;
            this.btPowiazany.Visible = false;
            this.btPowiazany.Click += new System.EventHandler(this.btPowiazany_Click);
            // 
            // tbPowiazany
            // 
            this.tbPowiazany.BackColor = System.Drawing.Color.White;
            this.tbPowiazany.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPowiazany.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.tbPowiazany.Location = new System.Drawing.Point(74, 217);
            this.tbPowiazany.Name = "tbPowiazany";
            this.tbPowiazany.Size = new System.Drawing.Size(100, 21);
            this.tbPowiazany.TabIndex = 97;
            this.tbPowiazany.TabStop = false;
            this.tbPowiazany.Text = "Towar";
            // 
            // btSkladniki
            // 
            this.btSkladniki.BackColor = System.Drawing.Color.White;
            this.btSkladniki.ButtonText = "Składniki";
            this.btSkladniki.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btSkladniki.Location = new System.Drawing.Point(182, 6);
            this.btSkladniki.Name = "btSkladniki";
            this.btSkladniki.NotPressed = ((uint)(73u));
            this.btSkladniki.Pressed = ((uint)(72u));
            this.btSkladniki.Size = new System.Drawing.Size(50, 30);
            this.btSkladniki.TabIndex = 88;
            this.btSkladniki.Visible = false;
            this.btSkladniki.Click += new System.EventHandler(this.btSkladniki_Click);
            // 
            // textBoxSymbol
            // 
            this.textBoxSymbol.BackColor = System.Drawing.Color.White;
            this.textBoxSymbol.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxSymbol.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.textBoxSymbol.Location = new System.Drawing.Point(74, 25);
            this.textBoxSymbol.Name = "textBoxSymbol";
            this.textBoxSymbol.Size = new System.Drawing.Size(159, 21);
            this.textBoxSymbol.TabIndex = 43;
            this.textBoxSymbol.TabStop = false;
            this.textBoxSymbol.Text = "MF";
            // 
            // textBoxOpis
            // 
            this.textBoxOpis.BackColor = System.Drawing.Color.White;
            this.textBoxOpis.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxOpis.Location = new System.Drawing.Point(74, 80);
            this.textBoxOpis.Multiline = true;
            this.textBoxOpis.Name = "textBoxOpis";
            this.textBoxOpis.Size = new System.Drawing.Size(159, 50);
            this.textBoxOpis.TabIndex = 42;
            this.textBoxOpis.TabStop = false;
            this.textBoxOpis.Text = "25 lat, stan idealny,bleblelbe, vlelvwelc, clelxclfe,cslxc dld, evgrwe,wgrg,ewr";
            // 
            // textBoxRodzaj
            // 
            this.textBoxRodzaj.BackColor = System.Drawing.Color.White;
            this.textBoxRodzaj.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxRodzaj.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.textBoxRodzaj.Location = new System.Drawing.Point(74, 6);
            this.textBoxRodzaj.Name = "textBoxRodzaj";
            this.textBoxRodzaj.Size = new System.Drawing.Size(158, 21);
            this.textBoxRodzaj.TabIndex = 45;
            this.textBoxRodzaj.TabStop = false;
            this.textBoxRodzaj.Text = "Towar";
            // 
            // textBoxGrupa
            // 
            this.textBoxGrupa.BackColor = System.Drawing.Color.White;
            this.textBoxGrupa.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxGrupa.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.textBoxGrupa.Location = new System.Drawing.Point(74, 196);
            this.textBoxGrupa.Name = "textBoxGrupa";
            this.textBoxGrupa.Size = new System.Drawing.Size(104, 21);
            this.textBoxGrupa.TabIndex = 46;
            this.textBoxGrupa.TabStop = false;
            this.textBoxGrupa.Text = "Pojazdy";
            // 
            // textBoxNazwa
            // 
            this.textBoxNazwa.BackColor = System.Drawing.Color.White;
            this.textBoxNazwa.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxNazwa.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.textBoxNazwa.Location = new System.Drawing.Point(74, 44);
            this.textBoxNazwa.Multiline = true;
            this.textBoxNazwa.Name = "textBoxNazwa";
            this.textBoxNazwa.Size = new System.Drawing.Size(158, 42);
            this.textBoxNazwa.TabIndex = 44;
            this.textBoxNazwa.TabStop = false;
            this.textBoxNazwa.Text = "Polski Fiat 126P cos tam cios tam cos tam";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.label10);
            this.panel2.Controls.Add(this.lbPowiazany);
            this.panel2.Controls.Add(this.label18);
            this.panel2.Controls.Add(this.label17);
            this.panel2.Controls.Add(this.label16);
            this.panel2.Controls.Add(this.label15);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(65, 240);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 173);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 20);
            this.label3.Text = "Bufor:";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 153);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 20);
            this.label1.Text = "Rezerw.:";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(6, 419);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(100, 20);
            this.label10.Text = "Telefon";
            // 
            // lbPowiazany
            // 
            this.lbPowiazany.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbPowiazany.Location = new System.Drawing.Point(3, 217);
            this.lbPowiazany.Name = "lbPowiazany";
            this.lbPowiazany.Size = new System.Drawing.Size(60, 20);
            this.lbPowiazany.Text = "Powiązany:";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(3, 6);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(56, 20);
            this.label18.Text = "Rodzaj:";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(3, 44);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(56, 20);
            this.label17.Text = "Nazwa:";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(3, 80);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(56, 20);
            this.label16.Text = "Opis:";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(3, 25);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(56, 20);
            this.label15.Text = "Symbol:";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(3, 197);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(56, 20);
            this.label13.Text = "Grupa:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 133);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 20);
            this.label5.Text = "Dostępne:";
            // 
            // panelCeny
            // 
            this.panelCeny.BackColor = System.Drawing.Color.White;
            this.panelCeny.Controls.Add(this.gridCeny);
            this.panelCeny.Controls.Add(this.panel3);
            this.panelCeny.Controls.Add(this.textBox2);
            this.panelCeny.Controls.Add(this.lbVAT);
            this.panelCeny.Controls.Add(this.lbRabat);
            this.panelCeny.Location = new System.Drawing.Point(0, 40);
            this.panelCeny.Name = "panelCeny";
            this.panelCeny.Size = new System.Drawing.Size(240, 240);
            // 
            // gridCeny
            // 
            this.gridCeny.Alpha = ((byte)(2));
            this.gridCeny.Combobox = false;
            this.gridCeny.EmptyText = "";
            this.gridCeny.HeaderHeight = 20;
            this.gridCeny.Location = new System.Drawing.Point(0, 70);
            this.gridCeny.Name = "gridCeny";
            this.gridCeny.RowHeight = 20;
            this.gridCeny.Size = new System.Drawing.Size(240, 170);
            this.gridCeny.TabIndex = 91;
            this.gridCeny.Typ = SGTM.GridType.Common;
            this.gridCeny.UnderlineSelected = false;
            this.gridCeny.Visible1Fun = -1;
            this.gridCeny.Visible2Fun = -1;
            this.gridCeny.VisibleColumn = 1;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.panel3.Controls.Add(this.label9);
            this.panel3.Controls.Add(this.label21);
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(65, 240);
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(3, 6);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(56, 20);
            this.label9.Text = "Rabat:";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(3, 26);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(46, 20);
            this.label21.Text = "VAT:";
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.Color.White;
            this.textBox2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBox2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.textBox2.Location = new System.Drawing.Point(105, 178);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(104, 21);
            this.textBox2.TabIndex = 93;
            this.textBox2.TabStop = false;
            this.textBox2.Text = "Pojazdy";
            // 
            // lbVAT
            // 
            this.lbVAT.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbVAT.Location = new System.Drawing.Point(69, 26);
            this.lbVAT.Name = "lbVAT";
            this.lbVAT.Size = new System.Drawing.Size(163, 40);
            this.lbVAT.Text = "(brak)";
            // 
            // lbRabat
            // 
            this.lbRabat.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbRabat.Location = new System.Drawing.Point(69, 6);
            this.lbRabat.Name = "lbRabat";
            this.lbRabat.Size = new System.Drawing.Size(163, 20);
            this.lbRabat.Text = "(brak)";
            // 
            // panelCechy_Wlasne
            // 
            this.panelCechy_Wlasne.BackColor = System.Drawing.Color.White;
            this.panelCechy_Wlasne.Controls.Add(this.lbUwagi);
            this.panelCechy_Wlasne.Controls.Add(this.gridCechy);
            this.panelCechy_Wlasne.Controls.Add(this.panel1);
            this.panelCechy_Wlasne.Location = new System.Drawing.Point(0, 40);
            this.panelCechy_Wlasne.Name = "panelCechy_Wlasne";
            this.panelCechy_Wlasne.Size = new System.Drawing.Size(240, 240);
            // 
            // lbUwagi
            // 
            this.lbUwagi.Location = new System.Drawing.Point(0, 123);
            this.lbUwagi.Multiline = true;
            this.lbUwagi.Name = "lbUwagi";
            this.lbUwagi.Size = new System.Drawing.Size(240, 117);
            this.lbUwagi.TabIndex = 94;
            this.lbUwagi.Text = "textBox1";
            this.lbUwagi.GotFocus += new System.EventHandler(this.lbUwagi_GotFocus);
            // 
            // gridCechy
            // 
            this.gridCechy.Alpha = ((byte)(2));
            this.gridCechy.Combobox = false;
            this.gridCechy.EmptyText = "";
            this.gridCechy.HeaderHeight = 0;
            this.gridCechy.Location = new System.Drawing.Point(0, 22);
            this.gridCechy.Name = "gridCechy";
            this.gridCechy.RowHeight = 20;
            this.gridCechy.Size = new System.Drawing.Size(240, 80);
            this.gridCechy.TabIndex = 93;
            this.gridCechy.Typ = SGTM.GridType.Common;
            this.gridCechy.UnderlineSelected = false;
            this.gridCechy.Visible1Fun = -1;
            this.gridCechy.Visible2Fun = -1;
            this.gridCechy.VisibleColumn = 1;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(65, 240);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 419);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Telefon";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(3, 5);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(56, 20);
            this.label12.Text = "Cechy:";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(3, 107);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(56, 20);
            this.label14.Text = "Uwagi:";
            // 
            // tabC
            // 
            this.tabC.Location = new System.Drawing.Point(160, 280);
            this.tabC.Name = "tabC";
            this.tabC.RadioButtonText = "C";
            this.tabC.RadioChecked = ((uint)(70u));
            this.tabC.RadioNotChecked = ((uint)(71u));
            this.tabC.Size = new System.Drawing.Size(80, 40);
            this.tabC.TabIndex = 163;
            this.tabC.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tab_MouseDown);
            // 
            // tabB
            // 
            this.tabB.Location = new System.Drawing.Point(80, 280);
            this.tabB.Name = "tabB";
            this.tabB.RadioButtonText = "B";
            this.tabB.RadioChecked = ((uint)(70u));
            this.tabB.RadioNotChecked = ((uint)(71u));
            this.tabB.Size = new System.Drawing.Size(80, 40);
            this.tabB.TabIndex = 162;
            this.tabB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tab_MouseDown);
            // 
            // tabA
            // 
            this.tabA.Location = new System.Drawing.Point(0, 280);
            this.tabA.Name = "tabA";
            this.tabA.RadioButtonText = "A";
            this.tabA.RadioChecked = ((uint)(70u));
            this.tabA.RadioNotChecked = ((uint)(71u));
            this.tabA.Size = new System.Drawing.Size(80, 40);
            this.tabA.TabIndex = 161;
            this.tabA.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tab_MouseDown);
            // 
            // TowaryDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.tabC);
            this.Controls.Add(this.tabB);
            this.Controls.Add(this.tabA);
            this.Controls.Add(this.panelPodstawowe);
            this.Controls.Add(this.panelCechy_Wlasne);
            this.Controls.Add(this.panelCeny);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "TowaryDetails";
            this.Text = "SubiektGT";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.panelCeny, 0);
            this.Controls.SetChildIndex(this.panelCechy_Wlasne, 0);
            this.Controls.SetChildIndex(this.panelPodstawowe, 0);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.tabA, 0);
            this.Controls.SetChildIndex(this.tabB, 0);
            this.Controls.SetChildIndex(this.tabC, 0);
            this.panelPodstawowe.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelCeny.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panelCechy_Wlasne.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panelPodstawowe;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox textBoxSymbol;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox textBoxOpis;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox textBoxGrupa;
        private System.Windows.Forms.TextBox textBoxNazwa;
        private System.Windows.Forms.TextBox textBoxRodzaj;
        private System.Windows.Forms.Panel panelCeny;
        private System.Windows.Forms.Label lbRabat;
        private Grid gridCeny;
        private ColorButton btSkladniki;
        private System.Windows.Forms.Panel panelCechy_Wlasne;
        private Grid gridCechy;
        private System.Windows.Forms.Label lbVAT;
        private ColorButton btPowiazany;
        private System.Windows.Forms.Label lbPowiazany;
        private System.Windows.Forms.TextBox tbPowiazany;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label10;
        private Obiekty.Towar towar;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox textBox2;
        private BitmapRadioButton tabC;
        private BitmapRadioButton tabB;
        private BitmapRadioButton tabA;
        private System.Windows.Forms.TextBox lbUwagi;
        public Obiekty.Towar Towar
        {
            get { return this.towar; }
            set { this.towar = value; }
        }
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbBufor;
        private System.Windows.Forms.Label lbRez;
        private System.Windows.Forms.Label lbDost;
    }
}
