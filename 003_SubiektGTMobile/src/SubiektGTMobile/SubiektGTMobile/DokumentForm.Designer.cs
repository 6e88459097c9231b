namespace SubiektGTMobile
{
    partial class DokumentForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.panel_1 = new System.Windows.Forms.Panel();
            this.colorButton2 = new SGTM.ColorButton();
            this.lbStatDok = new System.Windows.Forms.Label();
            this.panelFakPrawy = new System.Windows.Forms.Panel();
            this.lbPozostalo = new System.Windows.Forms.Label();
            this.lbKredyt = new System.Windows.Forms.Label();
            this.lbGotowka = new System.Windows.Forms.Label();
            this.lbDoZaplaty = new System.Windows.Forms.Label();
            this.lbTerminPl = new System.Windows.Forms.Label();
            this.panelFakLewy = new System.Windows.Forms.Panel();
            this.label18 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbKontrahent = new System.Windows.Forms.LinkLabel();
            this.lbIlePoz = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.panelZamPrawy = new System.Windows.Forms.Panel();
            this.lbTerminRealizacji = new System.Windows.Forms.Label();
            this.lbNrOryginalu = new System.Windows.Forms.Label();
            this.panelZamLewy = new System.Windows.Forms.Panel();
            this.label15 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.panel_2 = new System.Windows.Forms.Panel();
            this.lbOdebral = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label16 = new System.Windows.Forms.Label();
            this.lbStrona = new System.Windows.Forms.Label();
            this.labelNazwa = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbTytul = new System.Windows.Forms.Label();
            this.lbMiejsce = new System.Windows.Forms.Label();
            this.lbKategoria = new System.Windows.Forms.Label();
            this.lbData = new System.Windows.Forms.Label();
            this.lbUwagi = new System.Windows.Forms.Label();
            this.lbPodtytul = new System.Windows.Forms.Label();
            this.panelKh = new System.Windows.Forms.Panel();
            this.btKartotekaKh = new SGTM.ColorButton();
            this.khOk = new SGTM.ColorButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.lbKhAdres = new System.Windows.Forms.Label();
            this.lbKhNIP = new System.Windows.Forms.Label();
            this.lbKhNazwa = new System.Windows.Forms.Label();
            this.btOK = new SGTM.ColorButton();
            this.tabC = new BitmapRadioButton();
            this.tabA = new BitmapRadioButton();
            this.colorButton1 = new SGTM.ColorButton();
            this.panel_1.SuspendLayout();
            this.panelFakPrawy.SuspendLayout();
            this.panelFakLewy.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panelZamPrawy.SuspendLayout();
            this.panelZamLewy.SuspendLayout();
            this.panel_2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelKh.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.Click += new System.EventHandler(this.btPowrot_Click);
            // 
            // panel_1
            // 
            this.panel_1.BackColor = System.Drawing.Color.White;
            this.panel_1.Controls.Add(this.panelZamLewy);
            this.panel_1.Controls.Add(this.panelFakLewy);
            this.panel_1.Controls.Add(this.colorButton2);
            this.panel_1.Controls.Add(this.lbStatDok);
            this.panel_1.Controls.Add(this.panelFakPrawy);
            this.panel_1.Controls.Add(this.lbDoZaplaty);
            this.panel_1.Controls.Add(this.label1);
            this.panel_1.Controls.Add(this.lbKontrahent);
            this.panel_1.Controls.Add(this.lbIlePoz);
            this.panel_1.Controls.Add(this.label19);
            this.panel_1.Controls.Add(this.panel5);
            this.panel_1.Controls.Add(this.panelZamPrawy);
            this.panel_1.Location = new System.Drawing.Point(0, 40);
            this.panel_1.Name = "panel_1";
            this.panel_1.Size = new System.Drawing.Size(240, 240);
            // 
            // colorButton2
            // 
            this.colorButton2.BackColor = System.Drawing.Color.White;
            this.colorButton2.ButtonText = "Pokaż pozycje";
            this.colorButton2.ButtonTextSecondLine = "";
            this.colorButton2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.colorButton2.Location = new System.Drawing.Point(131, 62);
            this.colorButton2.Name = "colorButton2";
            this.colorButton2.NotPressed = ((uint)(7u));
            this.colorButton2.Pressed = ((uint)(6u));
            this.colorButton2.Size = new System.Drawing.Size(100, 30);
            this.colorButton2.TabIndex = 194;
            this.colorButton2.Click += new System.EventHandler(this.linkLabel1_Click);
            // 
            // lbStatDok
            // 
            this.lbStatDok.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbStatDok.Location = new System.Drawing.Point(84, 209);
            this.lbStatDok.Name = "lbStatDok";
            this.lbStatDok.Size = new System.Drawing.Size(135, 15);
            this.lbStatDok.Text = "Do zapłaty:";
            // 
            // panelFakPrawy
            // 
            this.panelFakPrawy.BackColor = System.Drawing.Color.White;
            this.panelFakPrawy.Controls.Add(this.lbPozostalo);
            this.panelFakPrawy.Controls.Add(this.lbKredyt);
            this.panelFakPrawy.Controls.Add(this.lbGotowka);
            this.panelFakPrawy.Controls.Add(this.lbTerminPl);
            this.panelFakPrawy.Location = new System.Drawing.Point(83, 124);
            this.panelFakPrawy.Name = "panelFakPrawy";
            this.panelFakPrawy.Size = new System.Drawing.Size(148, 85);
            // 
            // lbPozostalo
            // 
            this.lbPozostalo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbPozostalo.Location = new System.Drawing.Point(4, 62);
            this.lbPozostalo.Name = "lbPozostalo";
            this.lbPozostalo.Size = new System.Drawing.Size(135, 20);
            this.lbPozostalo.Text = "Pozostało";
            this.lbPozostalo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbKredyt
            // 
            this.lbKredyt.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbKredyt.Location = new System.Drawing.Point(4, 22);
            this.lbKredyt.Name = "lbKredyt";
            this.lbKredyt.Size = new System.Drawing.Size(135, 20);
            this.lbKredyt.Text = "Kredyt:";
            this.lbKredyt.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbGotowka
            // 
            this.lbGotowka.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbGotowka.Location = new System.Drawing.Point(4, 2);
            this.lbGotowka.Name = "lbGotowka";
            this.lbGotowka.Size = new System.Drawing.Size(135, 20);
            this.lbGotowka.Text = "Gotówka:";
            this.lbGotowka.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbDoZaplaty
            // 
            this.lbDoZaplaty.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbDoZaplaty.Location = new System.Drawing.Point(87, 105);
            this.lbDoZaplaty.Name = "lbDoZaplaty";
            this.lbDoZaplaty.Size = new System.Drawing.Size(135, 20);
            this.lbDoZaplaty.Text = "Do zapłaty:";
            this.lbDoZaplaty.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbTerminPl
            // 
            this.lbTerminPl.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbTerminPl.Location = new System.Drawing.Point(4, 42);
            this.lbTerminPl.Name = "lbTerminPl";
            this.lbTerminPl.Size = new System.Drawing.Size(135, 20);
            this.lbTerminPl.Text = "Termin płatności:";
            // 
            // panelFakLewy
            // 
            this.panelFakLewy.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.panelFakLewy.Controls.Add(this.label18);
            this.panelFakLewy.Controls.Add(this.label12);
            this.panelFakLewy.Controls.Add(this.label13);
            this.panelFakLewy.Controls.Add(this.label11);
            this.panelFakLewy.Location = new System.Drawing.Point(0, 124);
            this.panelFakLewy.Name = "panelFakLewy";
            this.panelFakLewy.Size = new System.Drawing.Size(75, 85);
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(4, 62);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(68, 20);
            this.label18.Text = "Pozostało:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(5, 106);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 20);
            this.label4.Text = "Do zapłaty:";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(5, 22);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(68, 20);
            this.label12.Text = "K. kupiecki:";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(5, 2);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 20);
            this.label13.Text = "Gotówka:";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(5, 42);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 20);
            this.label11.Text = "Termin pł.:";
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.label1.Location = new System.Drawing.Point(5, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 20);
            this.label1.Text = "Pozycje:";
            // 
            // lbKontrahent
            // 
            this.lbKontrahent.Font = new System.Drawing.Font("Tahoma", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))));
            this.lbKontrahent.Location = new System.Drawing.Point(82, 10);
            this.lbKontrahent.Name = "lbKontrahent";
            this.lbKontrahent.Size = new System.Drawing.Size(151, 45);
            this.lbKontrahent.TabIndex = 162;
            this.lbKontrahent.Text = "linkLabel1 ergtqergh qerghqer qer qebga erhe ethrhger";
            this.lbKontrahent.Click += new System.EventHandler(this.btKh_Click);
            // 
            // lbIlePoz
            // 
            this.lbIlePoz.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbIlePoz.Location = new System.Drawing.Point(82, 67);
            this.lbIlePoz.Name = "lbIlePoz";
            this.lbIlePoz.Size = new System.Drawing.Size(150, 20);
            this.lbIlePoz.Text = "99999";
            // 
            // label19
            // 
            this.label19.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.label19.Location = new System.Drawing.Point(5, 12);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(69, 20);
            this.label19.Text = "Kontrahent:";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.panel5.Controls.Add(this.label10);
            this.panel5.Controls.Add(this.label4);
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(75, 240);
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.label10.Location = new System.Drawing.Point(5, 209);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(67, 30);
            this.label10.Text = "Skutek magazynowy:";
            // 
            // panelZamPrawy
            // 
            this.panelZamPrawy.BackColor = System.Drawing.Color.White;
            this.panelZamPrawy.Controls.Add(this.lbTerminRealizacji);
            this.panelZamPrawy.Controls.Add(this.lbNrOryginalu);
            this.panelZamPrawy.Location = new System.Drawing.Point(83, 124);
            this.panelZamPrawy.Name = "panelZamPrawy";
            this.panelZamPrawy.Size = new System.Drawing.Size(148, 85);
            // 
            // lbTerminRealizacji
            // 
            this.lbTerminRealizacji.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbTerminRealizacji.Location = new System.Drawing.Point(1, 55);
            this.lbTerminRealizacji.Name = "lbTerminRealizacji";
            this.lbTerminRealizacji.Size = new System.Drawing.Size(135, 15);
            this.lbTerminRealizacji.Text = "Termin realizacji:";
            // 
            // lbNrOryginalu
            // 
            this.lbNrOryginalu.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbNrOryginalu.Location = new System.Drawing.Point(1, 2);
            this.lbNrOryginalu.Name = "lbNrOryginalu";
            this.lbNrOryginalu.Size = new System.Drawing.Size(135, 20);
            this.lbNrOryginalu.Text = "Nr oryginalu:";
            // 
            // panelZamLewy
            // 
            this.panelZamLewy.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.panelZamLewy.Controls.Add(this.label15);
            this.panelZamLewy.Controls.Add(this.label17);
            this.panelZamLewy.Location = new System.Drawing.Point(0, 124);
            this.panelZamLewy.Name = "panelZamLewy";
            this.panelZamLewy.Size = new System.Drawing.Size(75, 85);
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(5, 55);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 32);
            this.label15.Text = "Termin realizacji:";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(5, 2);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(75, 20);
            this.label17.Text = "Nr oryginalu:";
            // 
            // panel_2
            // 
            this.panel_2.BackColor = System.Drawing.Color.White;
            this.panel_2.Controls.Add(this.lbOdebral);
            this.panel_2.Controls.Add(this.panel3);
            this.panel_2.Controls.Add(this.lbTytul);
            this.panel_2.Controls.Add(this.lbMiejsce);
            this.panel_2.Controls.Add(this.lbKategoria);
            this.panel_2.Controls.Add(this.lbData);
            this.panel_2.Controls.Add(this.lbUwagi);
            this.panel_2.Controls.Add(this.lbPodtytul);
            this.panel_2.Location = new System.Drawing.Point(0, 40);
            this.panel_2.Name = "panel_2";
            this.panel_2.Size = new System.Drawing.Size(240, 240);
            // 
            // lbOdebral
            // 
            this.lbOdebral.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbOdebral.Location = new System.Drawing.Point(81, 63);
            this.lbOdebral.Name = "lbOdebral";
            this.lbOdebral.Size = new System.Drawing.Size(150, 20);
            this.lbOdebral.Text = "Odebrał:";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.panel3.Controls.Add(this.label16);
            this.panel3.Controls.Add(this.lbStrona);
            this.panel3.Controls.Add(this.labelNazwa);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.label9);
            this.panel3.Controls.Add(this.label7);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(75, 240);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(6, 419);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(100, 20);
            this.label16.Text = "Telefon";
            // 
            // lbStrona
            // 
            this.lbStrona.Location = new System.Drawing.Point(4, 63);
            this.lbStrona.Name = "lbStrona";
            this.lbStrona.Size = new System.Drawing.Size(57, 20);
            this.lbStrona.Text = "Odebrał:";
            // 
            // labelNazwa
            // 
            this.labelNazwa.Location = new System.Drawing.Point(4, 115);
            this.labelNazwa.Name = "labelNazwa";
            this.labelNazwa.Size = new System.Drawing.Size(57, 20);
            this.labelNazwa.Text = "Tytuł:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(4, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 20);
            this.label2.Text = "Miejsce:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(4, 37);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(57, 20);
            this.label5.Text = "Data:";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(4, 141);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(57, 20);
            this.label9.Text = "Podtytuł:";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(4, 166);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(57, 20);
            this.label7.Text = "Uwagi:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(4, 89);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 20);
            this.label3.Text = "Kategoria:";
            // 
            // lbTytul
            // 
            this.lbTytul.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbTytul.Location = new System.Drawing.Point(81, 115);
            this.lbTytul.Name = "lbTytul";
            this.lbTytul.Size = new System.Drawing.Size(150, 20);
            this.lbTytul.Text = "Tytuł:";
            // 
            // lbMiejsce
            // 
            this.lbMiejsce.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbMiejsce.Location = new System.Drawing.Point(81, 11);
            this.lbMiejsce.Name = "lbMiejsce";
            this.lbMiejsce.Size = new System.Drawing.Size(150, 20);
            this.lbMiejsce.Text = "Miejsce:";
            // 
            // lbKategoria
            // 
            this.lbKategoria.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbKategoria.Location = new System.Drawing.Point(81, 89);
            this.lbKategoria.Name = "lbKategoria";
            this.lbKategoria.Size = new System.Drawing.Size(150, 20);
            this.lbKategoria.Text = "Kategoria:";
            // 
            // lbData
            // 
            this.lbData.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbData.Location = new System.Drawing.Point(81, 37);
            this.lbData.Name = "lbData";
            this.lbData.Size = new System.Drawing.Size(150, 20);
            this.lbData.Text = "Data:";
            // 
            // lbUwagi
            // 
            this.lbUwagi.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbUwagi.Location = new System.Drawing.Point(81, 166);
            this.lbUwagi.Name = "lbUwagi";
            this.lbUwagi.Size = new System.Drawing.Size(150, 45);
            this.lbUwagi.Text = "Uwagi:";
            // 
            // lbPodtytul
            // 
            this.lbPodtytul.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbPodtytul.Location = new System.Drawing.Point(81, 141);
            this.lbPodtytul.Name = "lbPodtytul";
            this.lbPodtytul.Size = new System.Drawing.Size(150, 20);
            this.lbPodtytul.Text = "Podtytuł:";
            // 
            // panelKh
            // 
            this.panelKh.BackColor = System.Drawing.Color.White;
            this.panelKh.Controls.Add(this.btKartotekaKh);
            this.panelKh.Controls.Add(this.khOk);
            this.panelKh.Controls.Add(this.panel4);
            this.panelKh.Controls.Add(this.lbKhAdres);
            this.panelKh.Controls.Add(this.lbKhNIP);
            this.panelKh.Controls.Add(this.lbKhNazwa);
            this.panelKh.Location = new System.Drawing.Point(0, 40);
            this.panelKh.Name = "panelKh";
            this.panelKh.Size = new System.Drawing.Size(240, 280);
            // 
            // btKartotekaKh
            // 
            this.btKartotekaKh.BackColor = System.Drawing.Color.White;
            this.btKartotekaKh.ButtonText = "Dane z kartoteki";
            this.btKartotekaKh.ButtonTextSecondLine = "";
            this.btKartotekaKh.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btKartotekaKh.Location = new System.Drawing.Point(120, 240);
            this.btKartotekaKh.Name = "btKartotekaKh";
            this.btKartotekaKh.NotPressed = ((uint)(7u));
            this.btKartotekaKh.Pressed = ((uint)(6u));
            this.btKartotekaKh.Size = new System.Drawing.Size(120, 40);
            this.btKartotekaKh.TabIndex = 147;
            this.btKartotekaKh.Click += new System.EventHandler(this.btKartotekaKh_Click);
            // 
            // khOk
            // 
            this.khOk.BackColor = System.Drawing.Color.White;
            this.khOk.ButtonText = "Ok";
            this.khOk.ButtonTextSecondLine = "";
            this.khOk.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.khOk.Location = new System.Drawing.Point(0, 240);
            this.khOk.Name = "khOk";
            this.khOk.NotPressed = ((uint)(64u));
            this.khOk.Pressed = ((uint)(65u));
            this.khOk.Size = new System.Drawing.Size(120, 40);
            this.khOk.TabIndex = 152;
            this.khOk.Click += new System.EventHandler(this.btPowrot_Click);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.panel4.Controls.Add(this.label8);
            this.panel4.Controls.Add(this.label20);
            this.panel4.Controls.Add(this.label23);
            this.panel4.Controls.Add(this.label24);
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(75, 240);
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(6, 419);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 20);
            this.label8.Text = "Telefon";
            // 
            // label20
            // 
            this.label20.Location = new System.Drawing.Point(4, 105);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(57, 20);
            this.label20.Text = "Adres:";
            // 
            // label23
            // 
            this.label23.Location = new System.Drawing.Point(4, 11);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(57, 20);
            this.label23.Text = "Nazwa:";
            // 
            // label24
            // 
            this.label24.Location = new System.Drawing.Point(4, 81);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(57, 20);
            this.label24.Text = "NIP:";
            // 
            // lbKhAdres
            // 
            this.lbKhAdres.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbKhAdres.Location = new System.Drawing.Point(84, 103);
            this.lbKhAdres.Name = "lbKhAdres";
            this.lbKhAdres.Size = new System.Drawing.Size(147, 80);
            this.lbKhAdres.Text = "Odebrał:";
            // 
            // lbKhNIP
            // 
            this.lbKhNIP.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbKhNIP.Location = new System.Drawing.Point(84, 78);
            this.lbKhNIP.Name = "lbKhNIP";
            this.lbKhNIP.Size = new System.Drawing.Size(147, 20);
            this.lbKhNIP.Text = "Data:";
            // 
            // lbKhNazwa
            // 
            this.lbKhNazwa.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbKhNazwa.Location = new System.Drawing.Point(84, 11);
            this.lbKhNazwa.Name = "lbKhNazwa";
            this.lbKhNazwa.Size = new System.Drawing.Size(147, 60);
            this.lbKhNazwa.Text = "Miejsce:";
            // 
            // btOK
            // 
            this.btOK.BackColor = System.Drawing.Color.White;
            this.btOK.ButtonText = "Ok";
            this.btOK.ButtonTextSecondLine = "";
            this.btOK.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btOK.Location = new System.Drawing.Point(0, 280);
            this.btOK.Name = "btOK";
            this.btOK.NotPressed = ((uint)(64u));
            this.btOK.Pressed = ((uint)(65u));
            this.btOK.Size = new System.Drawing.Size(120, 40);
            this.btOK.TabIndex = 162;
            this.btOK.Click += new System.EventHandler(this.btPowrot_Click);
            // 
            // tabC
            // 
            this.tabC.Location = new System.Drawing.Point(180, 280);
            this.tabC.Name = "tabC";
            this.tabC.RadioButtonText = "B";
            this.tabC.RadioChecked = ((uint)(68u));
            this.tabC.RadioNotChecked = ((uint)(69u));
            this.tabC.Size = new System.Drawing.Size(60, 40);
            this.tabC.TabIndex = 160;
            this.tabC.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tab_MouseDown);
            // 
            // tabA
            // 
            this.tabA.Location = new System.Drawing.Point(120, 280);
            this.tabA.Name = "tabA";
            this.tabA.RadioButtonText = "A";
            this.tabA.RadioChecked = ((uint)(68u));
            this.tabA.RadioNotChecked = ((uint)(69u));
            this.tabA.Size = new System.Drawing.Size(60, 40);
            this.tabA.TabIndex = 158;
            this.tabA.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tab_MouseDown);
            // 
            // colorButton1
            // 
            this.colorButton1.BackColor = System.Drawing.Color.White;
            this.colorButton1.ButtonText = "Ok";
            this.colorButton1.ButtonTextSecondLine = "";
            this.colorButton1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.colorButton1.Location = new System.Drawing.Point(0, 280);
            this.colorButton1.Name = "colorButton1";
            this.colorButton1.NotPressed = ((uint)(64u));
            this.colorButton1.Pressed = ((uint)(65u));
            this.colorButton1.Size = new System.Drawing.Size(120, 40);
            this.colorButton1.TabIndex = 167;
            this.colorButton1.Click += new System.EventHandler(this.btPowrot_Click);
            // 
            // DokumentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = false;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.colorButton1);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.tabC);
            this.Controls.Add(this.tabA);
            this.Controls.Add(this.panel_1);
            this.Controls.Add(this.panelKh);
            this.Controls.Add(this.panel_2);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "DokumentForm";
            this.Text = "DokumentForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.panel_2, 0);
            this.Controls.SetChildIndex(this.panelKh, 0);
            this.Controls.SetChildIndex(this.panel_1, 0);
            this.Controls.SetChildIndex(this.tabA, 0);
            this.Controls.SetChildIndex(this.tabC, 0);
            this.Controls.SetChildIndex(this.btOK, 0);
            this.Controls.SetChildIndex(this.colorButton1, 0);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.panel_1.ResumeLayout(false);
            this.panelFakPrawy.ResumeLayout(false);
            this.panelFakLewy.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panelZamPrawy.ResumeLayout(false);
            this.panelZamLewy.ResumeLayout(false);
            this.panel_2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panelKh.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel_1;
        private System.Windows.Forms.Panel panel_2;
        private System.Windows.Forms.Label lbStrona;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label labelNazwa;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label lbOdebral;
        private System.Windows.Forms.Label lbTytul;
        private System.Windows.Forms.Label lbMiejsce;
        private System.Windows.Forms.Label lbKategoria;
        private System.Windows.Forms.Label lbData;
        private System.Windows.Forms.Label lbUwagi;
        private System.Windows.Forms.Label lbPodtytul;
        private System.Windows.Forms.Panel panelKh;
        private SGTM.ColorButton btKartotekaKh;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label lbKhAdres;
        private System.Windows.Forms.Label lbKhNIP;
        private System.Windows.Forms.Label lbKhNazwa;
        private System.Windows.Forms.Panel panel5;
        private SGTM.ColorButton khOk;
        private BitmapRadioButton tabA;
        private BitmapRadioButton tabC;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel lbKontrahent;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label lbStatDok;
        private System.Windows.Forms.Label lbDoZaplaty;
        private System.Windows.Forms.Panel panelFakPrawy;
        private System.Windows.Forms.Label lbKredyt;
        private System.Windows.Forms.Label lbGotowka;
        private System.Windows.Forms.Label lbTerminPl;
        private System.Windows.Forms.Panel panelFakLewy;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Panel panelZamPrawy;
        private System.Windows.Forms.Label lbTerminRealizacji;
        private System.Windows.Forms.Label lbNrOryginalu;
        private System.Windows.Forms.Panel panelZamLewy;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label17;
        private SGTM.ColorButton btOK;
        private SGTM.ColorButton colorButton1;
        private System.Windows.Forms.Label label4;
        private SGTM.ColorButton colorButton2;
        private System.Windows.Forms.Label lbIlePoz;
        private System.Windows.Forms.Label lbPozostalo;
        private System.Windows.Forms.Label label18;
    }
}
