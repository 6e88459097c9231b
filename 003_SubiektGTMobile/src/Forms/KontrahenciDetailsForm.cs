/*
 * Shows one contractor's data read-only, spread over four panels that a row of tab buttons
 * switches between. Callers must use ShowDialog(Kontrahent), not the base ShowDialog. It sets the
 * feature flag, stores the record, fills every label and grid through ShowKontrahent, and then
 * opens the form modally on the first tab. Stored dictionary ids are turned into display names
 * through the local database dictionaries. Tapping a phone row offers to dial that number.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Collections;

using static SGTM.Forms;
using SGTM.AppCode;
using Obiekty;
using System.Diagnostics;

namespace SGTM
{
    /// <summary>
    /// btPowrot, panelTytul, SetTitle and tmgBox are not declared here, so they come from
    /// MasterForm or the static SGTM.Forms import.
    /// </summary>
    public class KontrahenciDetailsForm : MasterForm
    {
        /// <summary>
        /// InitializeComponent never assigns this, so Dispose passes straight on to base.Dispose.
        /// </summary>
        IContainer components = null;

        private System.Windows.Forms.Panel panelDane;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel panelAdres;
        private System.Windows.Forms.Panel panelInne;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label lbRegon;
        private System.Windows.Forms.Label lbNip;
        private System.Windows.Forms.Label lbPelnaNazwa;
        private System.Windows.Forms.Label lbSymbol;
        private System.Windows.Forms.Label lbPrac;
        private System.Windows.Forms.Label lbKontakt;
        private System.Windows.Forms.Label lbEmail;
        private System.Windows.Forms.Label lbCena;
        private System.Windows.Forms.Label lbRabat;
        private SGTM.Grid grid1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lbAdres;
        private System.Windows.Forms.Panel panelKredyt;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label lbNaleznosci;
        private System.Windows.Forms.Label lbzobowiazania;
        private System.Windows.Forms.Label lbSplatyNAl;
        private System.Windows.Forms.Label lbSplatyZobo;
        private SGTM.Grid gridTelefony;
        private SubiektGTMobile.BitmapRadioButton tabB;
        private SubiektGTMobile.BitmapRadioButton tabA;
        private SubiektGTMobile.BitmapRadioButton tabD;
        private SubiektGTMobile.BitmapRadioButton tabC;
        private System.Windows.Forms.Label lbGrupa;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox lbUwagi;
        private System.Windows.Forms.LinkLabel lbWWW;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelDane = new System.Windows.Forms.Panel();
            this.lbGrupa = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label10 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.lbCena = new System.Windows.Forms.Label();
            this.lbRabat = new System.Windows.Forms.Label();
            this.lbRegon = new System.Windows.Forms.Label();
            this.lbNip = new System.Windows.Forms.Label();
            this.lbPelnaNazwa = new System.Windows.Forms.Label();
            this.lbSymbol = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.panelAdres = new System.Windows.Forms.Panel();
            this.gridTelefony = new SGTM.Grid();
            this.lbAdres = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.lbPrac = new System.Windows.Forms.Label();
            this.lbKontakt = new System.Windows.Forms.Label();
            this.lbEmail = new System.Windows.Forms.Label();
            this.panelInne = new System.Windows.Forms.Panel();
            this.lbUwagi = new System.Windows.Forms.TextBox();
            this.grid1 = new SGTM.Grid();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.panelKredyt = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label19 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.lbNaleznosci = new System.Windows.Forms.Label();
            this.lbzobowiazania = new System.Windows.Forms.Label();
            this.lbSplatyNAl = new System.Windows.Forms.Label();
            this.lbSplatyZobo = new System.Windows.Forms.Label();
            this.tabB = new SubiektGTMobile.BitmapRadioButton();
            this.tabA = new SubiektGTMobile.BitmapRadioButton();
            this.tabD = new SubiektGTMobile.BitmapRadioButton();
            this.tabC = new SubiektGTMobile.BitmapRadioButton();
            this.lbWWW = new System.Windows.Forms.LinkLabel();
            this.panelDane.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelAdres.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelInne.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelKredyt.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.Click += new System.EventHandler(this.btPowrot_Click);
            // 
            // panelDane
            // 
            this.panelDane.BackColor = System.Drawing.Color.White;
            this.panelDane.Controls.Add(this.lbGrupa);
            this.panelDane.Controls.Add(this.panel1);
            this.panelDane.Controls.Add(this.lbCena);
            this.panelDane.Controls.Add(this.lbRabat);
            this.panelDane.Controls.Add(this.lbRegon);
            this.panelDane.Controls.Add(this.lbNip);
            this.panelDane.Controls.Add(this.lbPelnaNazwa);
            this.panelDane.Controls.Add(this.lbSymbol);
            this.panelDane.Controls.Add(this.label11);
            this.panelDane.Location = new System.Drawing.Point(0, 40);
            this.panelDane.Name = "panelDane";
            this.panelDane.Size = new System.Drawing.Size(240, 240);
            // 
            // lbGrupa
            // 
            this.lbGrupa.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbGrupa.Location = new System.Drawing.Point(70, 109);
            this.lbGrupa.Name = "lbGrupa";
            this.lbGrupa.Size = new System.Drawing.Size(150, 20);
            this.lbGrupa.Text = "Aaaa";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.label26);
            this.panel1.Controls.Add(this.label27);
            this.panel1.Controls.Add(this.label29);
            this.panel1.Controls.Add(this.label30);
            this.panel1.Controls.Add(this.label31);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(65, 240);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 214);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(52, 20);
            this.label10.Text = "Cena:";
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(6, 109);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(52, 20);
            this.label7.Text = "Grupa:";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(8, 193);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(52, 20);
            this.label14.Text = "Rabat:";
            // 
            // label26
            // 
            this.label26.Location = new System.Drawing.Point(8, 162);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(52, 20);
            this.label26.Text = "Regon:";
            // 
            // label27
            // 
            this.label27.Location = new System.Drawing.Point(8, 140);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(52, 20);
            this.label27.Text = "NIP:";
            // 
            // label29
            // 
            this.label29.Location = new System.Drawing.Point(8, 35);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(46, 20);
            this.label29.Text = "Nazwa:";
            // 
            // label30
            // 
            this.label30.Location = new System.Drawing.Point(8, 13);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(52, 20);
            this.label30.Text = "Symbol:";
            // 
            // label31
            // 
            this.label31.Location = new System.Drawing.Point(6, 419);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(100, 20);
            this.label31.Text = "Telefon";
            // 
            // lbCena
            // 
            this.lbCena.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbCena.Location = new System.Drawing.Point(70, 214);
            this.lbCena.Name = "lbCena";
            this.lbCena.Size = new System.Drawing.Size(160, 20);
            this.lbCena.Text = "000000000000000";
            // 
            // lbRabat
            // 
            this.lbRabat.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbRabat.Location = new System.Drawing.Point(70, 193);
            this.lbRabat.Name = "lbRabat";
            this.lbRabat.Size = new System.Drawing.Size(160, 20);
            this.lbRabat.Text = "000-000-00-00";
            // 
            // lbRegon
            // 
            this.lbRegon.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbRegon.Location = new System.Drawing.Point(70, 162);
            this.lbRegon.Name = "lbRegon";
            this.lbRegon.Size = new System.Drawing.Size(160, 20);
            this.lbRegon.Text = "000000000000000";
            // 
            // lbNip
            // 
            this.lbNip.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbNip.Location = new System.Drawing.Point(70, 140);
            this.lbNip.Name = "lbNip";
            this.lbNip.Size = new System.Drawing.Size(160, 20);
            this.lbNip.Text = "000-000-00-00";
            // 
            // lbPelnaNazwa
            // 
            this.lbPelnaNazwa.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbPelnaNazwa.Location = new System.Drawing.Point(70, 35);
            this.lbPelnaNazwa.Name = "lbPelnaNazwa";
            this.lbPelnaNazwa.Size = new System.Drawing.Size(160, 70);
            this.lbPelnaNazwa.Text = "ABC SA frgerg qergqerg qergqergh qerghqer qerbhe";
            // 
            // lbSymbol
            // 
            this.lbSymbol.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbSymbol.Location = new System.Drawing.Point(70, 13);
            this.lbSymbol.Name = "lbSymbol";
            this.lbSymbol.Size = new System.Drawing.Size(160, 20);
            this.lbSymbol.Text = "ABC SA";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(6, 419);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(100, 20);
            this.label11.Text = "Telefon";
            // 
            // panelAdres
            // 
            this.panelAdres.BackColor = System.Drawing.Color.White;
            this.panelAdres.Controls.Add(this.lbWWW);
            this.panelAdres.Controls.Add(this.gridTelefony);
            this.panelAdres.Controls.Add(this.lbAdres);
            this.panelAdres.Controls.Add(this.panel3);
            this.panelAdres.Controls.Add(this.lbPrac);
            this.panelAdres.Controls.Add(this.lbKontakt);
            this.panelAdres.Controls.Add(this.lbEmail);
            this.panelAdres.Location = new System.Drawing.Point(0, 40);
            this.panelAdres.Name = "panelAdres";
            this.panelAdres.Size = new System.Drawing.Size(240, 240);
            // 
            // gridTelefony
            // 
            this.gridTelefony.Alpha = ((byte)(2));
            this.gridTelefony.Combobox = false;
            this.gridTelefony.EmptyText = "";
            this.gridTelefony.HeaderHeight = 0;
            this.gridTelefony.Location = new System.Drawing.Point(0, 70);
            this.gridTelefony.Name = "gridTelefony";
            this.gridTelefony.Page = 1;
            this.gridTelefony.RowHeight = 40;
            this.gridTelefony.Size = new System.Drawing.Size(240, 80);
            this.gridTelefony.TabIndex = 115;
            this.gridTelefony.Typ = SGTM.GridType.Telefony;
            this.gridTelefony.UnderlineSelected = true;
            this.gridTelefony.Visible1Fun = -1;
            this.gridTelefony.Visible2Fun = -1;
            this.gridTelefony.VisibleColumn = 1;
            this.gridTelefony.Select += new SGTM.Grid.SelectDelegate(this.gridTelefony_Select);
            // 
            // lbAdres
            // 
            this.lbAdres.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbAdres.Location = new System.Drawing.Point(75, 10);
            this.lbAdres.Name = "lbAdres";
            this.lbAdres.Size = new System.Drawing.Size(155, 55);
            this.lbAdres.Text = "Uwaaagi";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label4);
            this.panel3.Controls.Add(this.label5);
            this.panel3.Controls.Add(this.label15);
            this.panel3.Controls.Add(this.label16);
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(65, 240);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 219);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 20);
            this.label1.Text = "Pracow.:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 199);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 20);
            this.label2.Text = "Kontakt:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 176);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 20);
            this.label4.Text = "e-mail:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 155);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(52, 20);
            this.label5.Text = "WWW:";
            // 
            // label15
            // 
            this.label15.Location = new System.Drawing.Point(8, 9);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(52, 20);
            this.label15.Text = "Adres:";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(6, 419);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(100, 20);
            this.label16.Text = "Telefon";
            // 
            // lbPrac
            // 
            this.lbPrac.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbPrac.Location = new System.Drawing.Point(75, 219);
            this.lbPrac.Name = "lbPrac";
            this.lbPrac.Size = new System.Drawing.Size(150, 20);
            this.lbPrac.Text = "Jan";
            // 
            // lbKontakt
            // 
            this.lbKontakt.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbKontakt.Location = new System.Drawing.Point(75, 199);
            this.lbKontakt.Name = "lbKontakt";
            this.lbKontakt.Size = new System.Drawing.Size(150, 20);
            this.lbKontakt.Text = "telefon";
            // 
            // lbEmail
            // 
            this.lbEmail.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbEmail.Location = new System.Drawing.Point(75, 176);
            this.lbEmail.Name = "lbEmail";
            this.lbEmail.Size = new System.Drawing.Size(150, 20);
            this.lbEmail.Text = "a@mail.example";
            // 
            // panelInne
            // 
            this.panelInne.BackColor = System.Drawing.Color.White;
            this.panelInne.Controls.Add(this.lbUwagi);
            this.panelInne.Controls.Add(this.grid1);
            this.panelInne.Controls.Add(this.panel2);
            this.panelInne.Controls.Add(this.label20);
            this.panelInne.Location = new System.Drawing.Point(0, 40);
            this.panelInne.Name = "panelInne";
            this.panelInne.Size = new System.Drawing.Size(240, 240);
            // 
            // lbUwagi
            // 
            this.lbUwagi.Location = new System.Drawing.Point(0, 123);
            this.lbUwagi.Multiline = true;
            this.lbUwagi.Name = "lbUwagi";
            this.lbUwagi.Size = new System.Drawing.Size(240, 117);
            this.lbUwagi.TabIndex = 96;
            this.lbUwagi.Text = "textBox1";
            this.lbUwagi.GotFocus += new System.EventHandler(this.lbUwagi_GotFocus);
            // 
            // grid1
            // 
            this.grid1.Alpha = ((byte)(2));
            this.grid1.Combobox = false;
            this.grid1.EmptyText = "";
            this.grid1.HeaderHeight = 0;
            this.grid1.Location = new System.Drawing.Point(0, 22);
            this.grid1.Name = "grid1";
            this.grid1.Page = 1;
            this.grid1.RowHeight = 20;
            this.grid1.Size = new System.Drawing.Size(240, 80);
            this.grid1.TabIndex = 94;
            this.grid1.Typ = SGTM.GridType.Common;
            this.grid1.UnderlineSelected = false;
            this.grid1.Visible1Fun = -1;
            this.grid1.Visible2Fun = -1;
            this.grid1.VisibleColumn = 1;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(65, 240);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 107);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 20);
            this.label3.Text = "Uwagi:";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(3, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(46, 20);
            this.label6.Text = "Cechy:";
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
            this.label20.Location = new System.Drawing.Point(6, 419);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(100, 20);
            this.label20.Text = "Telefon";
            // 
            // panelKredyt
            // 
            this.panelKredyt.BackColor = System.Drawing.Color.White;
            this.panelKredyt.Controls.Add(this.panel4);
            this.panelKredyt.Controls.Add(this.label13);
            this.panelKredyt.Controls.Add(this.label18);
            this.panelKredyt.Controls.Add(this.lbNaleznosci);
            this.panelKredyt.Controls.Add(this.lbzobowiazania);
            this.panelKredyt.Controls.Add(this.lbSplatyNAl);
            this.panelKredyt.Controls.Add(this.lbSplatyZobo);
            this.panelKredyt.Location = new System.Drawing.Point(0, 40);
            this.panelKredyt.Name = "panelKredyt";
            this.panelKredyt.Size = new System.Drawing.Size(240, 240);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(207)))), ((int)(((byte)(212)))));
            this.panel4.Controls.Add(this.label19);
            this.panel4.Controls.Add(this.label21);
            this.panel4.Controls.Add(this.label25);
            this.panel4.Controls.Add(this.label33);
            this.panel4.Controls.Add(this.label34);
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(89, 240);
            // 
            // label19
            // 
            this.label19.Location = new System.Drawing.Point(4, 135);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(83, 36);
            this.label19.Text = "Spłaty zobowiązań:";
            // 
            // label21
            // 
            this.label21.Location = new System.Drawing.Point(4, 89);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(83, 36);
            this.label21.Text = "Spłaty należności:";
            // 
            // label25
            // 
            this.label25.Location = new System.Drawing.Point(4, 43);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(83, 36);
            this.label25.Text = "Zobowiązania:";
            // 
            // label33
            // 
            this.label33.Location = new System.Drawing.Point(4, 13);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(70, 20);
            this.label33.Text = "Należności:";
            // 
            // label34
            // 
            this.label34.Location = new System.Drawing.Point(6, 419);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(100, 20);
            this.label34.Text = "Telefon";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(8, 72);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(224, 20);
            this.label13.Text = "Zobowiązania:";
            // 
            // label18
            // 
            this.label18.Location = new System.Drawing.Point(6, 419);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(100, 20);
            this.label18.Text = "Telefon";
            // 
            // lbNaleznosci
            // 
            this.lbNaleznosci.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbNaleznosci.Location = new System.Drawing.Point(62, 13);
            this.lbNaleznosci.Name = "lbNaleznosci";
            this.lbNaleznosci.Size = new System.Drawing.Size(170, 20);
            this.lbNaleznosci.Text = "Należności:";
            this.lbNaleznosci.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbzobowiazania
            // 
            this.lbzobowiazania.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbzobowiazania.Location = new System.Drawing.Point(62, 43);
            this.lbzobowiazania.Name = "lbzobowiazania";
            this.lbzobowiazania.Size = new System.Drawing.Size(170, 20);
            this.lbzobowiazania.Text = "Zobowiązania:";
            this.lbzobowiazania.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbSplatyNAl
            // 
            this.lbSplatyNAl.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbSplatyNAl.Location = new System.Drawing.Point(62, 92);
            this.lbSplatyNAl.Name = "lbSplatyNAl";
            this.lbSplatyNAl.Size = new System.Drawing.Size(170, 20);
            this.lbSplatyNAl.Text = "Zobowiązania:";
            this.lbSplatyNAl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbSplatyZobo
            // 
            this.lbSplatyZobo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbSplatyZobo.Location = new System.Drawing.Point(62, 133);
            this.lbSplatyZobo.Name = "lbSplatyZobo";
            this.lbSplatyZobo.Size = new System.Drawing.Size(170, 20);
            this.lbSplatyZobo.Text = "Zobowiązania:";
            this.lbSplatyZobo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tabB
            // 
            this.tabB.Location = new System.Drawing.Point(60, 280);
            this.tabB.Name = "tabB";
            this.tabB.RadioButtonText = "B";
            this.tabB.RadioChecked = ((uint)(68u));
            this.tabB.RadioNotChecked = ((uint)(69u));
            this.tabB.Size = new System.Drawing.Size(60, 40);
            this.tabB.TabIndex = 211;
            this.tabB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tab_MouseDown);
            // 
            // tabA
            // 
            this.tabA.Location = new System.Drawing.Point(0, 280);
            this.tabA.Name = "tabA";
            this.tabA.RadioButtonText = "A";
            this.tabA.RadioChecked = ((uint)(68u));
            this.tabA.RadioNotChecked = ((uint)(69u));
            this.tabA.Size = new System.Drawing.Size(60, 40);
            this.tabA.TabIndex = 210;
            this.tabA.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tab_MouseDown);
            // 
            // tabD
            // 
            this.tabD.Location = new System.Drawing.Point(180, 280);
            this.tabD.Name = "tabD";
            this.tabD.RadioButtonText = "D";
            this.tabD.RadioChecked = ((uint)(68u));
            this.tabD.RadioNotChecked = ((uint)(69u));
            this.tabD.Size = new System.Drawing.Size(60, 40);
            this.tabD.TabIndex = 213;
            this.tabD.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tab_MouseDown);
            // 
            // tabC
            // 
            this.tabC.Location = new System.Drawing.Point(120, 280);
            this.tabC.Name = "tabC";
            this.tabC.RadioButtonText = "C";
            this.tabC.RadioChecked = ((uint)(68u));
            this.tabC.RadioNotChecked = ((uint)(69u));
            this.tabC.Size = new System.Drawing.Size(60, 40);
            this.tabC.TabIndex = 212;
            this.tabC.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tab_MouseDown);
            // 
            // lbWWW
            // 
            this.lbWWW.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lbWWW.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbWWW.Location = new System.Drawing.Point(75, 155);
            this.lbWWW.Name = "lbWWW";
            this.lbWWW.Size = new System.Drawing.Size(150, 20);
            this.lbWWW.TabIndex = 121;
            this.lbWWW.Text = "linkLabel1";
            // 
            // KontrahenciDetailsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Snow;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.tabD);
            this.Controls.Add(this.tabC);
            this.Controls.Add(this.tabB);
            this.Controls.Add(this.tabA);
            this.Controls.Add(this.panelAdres);
            this.Controls.Add(this.panelKredyt);
            this.Controls.Add(this.panelDane);
            this.Controls.Add(this.panelInne);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "KontrahenciDetailsForm";
            this.Text = "SubiektGT";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.panelInne, 0);
            this.Controls.SetChildIndex(this.panelDane, 0);
            this.Controls.SetChildIndex(this.panelKredyt, 0);
            this.Controls.SetChildIndex(this.panelAdres, 0);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.tabA, 0);
            this.Controls.SetChildIndex(this.tabB, 0);
            this.Controls.SetChildIndex(this.tabC, 0);
            this.Controls.SetChildIndex(this.tabD, 0);
            this.panelDane.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panelAdres.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panelInne.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelKredyt.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Konstruktory

        /// <summary>
        /// Set by ShowDialog on each call; ShowKontrahent works only from its parameter.
        /// </summary>
        Kontrahent kontrahent;

        /// <summary>
        /// The single column spans the whole grid width and matches the one-column table that
        /// ShowKontrahent builds for features; grid1 exists only after InitializeComponent.
        /// </summary>
        public KontrahenciDetailsForm()
        {
            InitializeComponent();
            grid1.AddColumn("", grid1.Width, StringAlignment.Near);
            SetTitle("Kontrahent", "Przeglądanie danych");
        }

        #endregion
        /// <summary>
        /// True when a required feature is configured and the contractor lacks it; ShowKontrahent
        /// reads it to colour the symbol.
        /// </summary>
        bool nieMaCechy = false;

        public DialogResult ShowDialog(Kontrahent kontrahent)
        {

            // -1 means no required feature. With setting 5: Cechy {3,7} gives true, and Cechy {5}
            // gives false.
            if (Settings.KontrahentFind_cechaSerwer != -1)
            {
                if (!kontrahent.Cechy.Contains(Settings.KontrahentFind_cechaSerwer))
                {
                    nieMaCechy = true;
                }
                else
                {
                    nieMaCechy = false;
                }
            }
            else
            {
                nieMaCechy = false;
            }
            // The flag has to be decided before ShowKontrahent, because the symbol colour depends
            // on it.
            this.kontrahent = kontrahent;
            ShowKontrahent(kontrahent);
            // Each opening starts on tab A with the data panel on top, whatever tab was showing
            // when the form last closed.
            tabA.Checked = true;
            panelDane.BringToFront();
            
            return base.ShowDialog();
        }

        protected void ShowKontrahent(Kontrahent k)
        {
            // The symbol turns red if the required feature is missing or the contractor is
            // blocked.
            if (nieMaCechy || k.Zablokowany)
            {
                lbSymbol.ForeColor = System.Drawing.Color.Red;
            }
            else
            {
                lbSymbol.ForeColor = System.Drawing.Color.Black;
            }
            lbSymbol.Text = k.Symbol;
            lbPelnaNazwa.Text = k.PelnaNazwa;
            lbNip.Text = k.NIP;
            lbRegon.Text = k.REGON;


            // Column 0 of each row holds the descriptive label and column 1 the number, which
            // gridTelefony_Select reads as e.Row[1].
            DataTable dt;
            dt = new DataTable();
            dt.Columns.Add("1");
            dt.Columns.Add("2");
            dt.Columns.Add("3");

            string s, s3;
            foreach (Telefon telefon in k.Telefony)
            {
                // Example: a default mobile entry named "biuro" traces to "[*] Telefon" +
                // "(komórkowy)" + ": biuro", giving "[*] Telefon(komórkowy): biuro" with no space
                // before the parenthesis.
                s = (telefon.Domyslny ? "[*] " : "") + (telefon.TelefonCzyFaks ? "Faks" : "Telefon");                
                s3 = null;
                // Any other Rodzaj value leaves s3 null, so no kind suffix is added.
                switch (telefon.Rodzaj)
                {
                    case (byte)RodzajTelefonu.DOMOWY:
                        s3 = "(domowy)";
                        break;
                    case (byte)RodzajTelefonu.KOMÓRKOWY:
                        s3 = "(komórkowy)";
                        break;
                    case (byte)RodzajTelefonu.SŁUŻBOWY:
                        s3 = "(służbowy)";
                        break;
                }
                
                dt.Rows.Add(new object[] {
                        s + (s3!=null?(s3):"") + (telefon.Nazwa!=null?": "+telefon.Nazwa:""),
                        telefon.Numer});
            }            

            gridTelefony.Typ = GridType.Telefony;
            gridTelefony.SetRows(dt, 0);

            lbRabat.Text = SubiektGTMobile.localDB.LocalDatabase.Slowniki.Rabaty_getName(k.RabatPrzySprzedazyId);
            lbCena.Text = SubiektGTMobile.localDB.LocalDatabase.Slowniki.PoziomyCen_getName(k.PoziomCenPrzySprzedazyId);

            
            // This builds three lines: "ul. street number" with "/flat" only when NrLokalu is
            // non-empty, then postcode and town, then "woj." plus the province name.
            s = "ul. " + k.Ulica + " " + k.NrDomu;
            if (k.NrLokalu != null && k.NrLokalu.Length > 0)
                s += "/" + k.NrLokalu;

            s += "\n" + k.KodPocztowy + " " + k.Miejscowosc + "\nwoj. " +SubiektGTMobile.localDB.LocalDatabase.Slowniki.Wojewodztwa_getName(k.Wojewodztwo); ;

            lbAdres.Text = s;
            lbWWW.Text = k.WWW;
            lbEmail.Text = k.Email;
            lbKontakt.Text = SubiektGTMobile.localDB.LocalDatabase.Slowniki.RodzajKontaktu_getName(k.RodzajKontaktu);
            lbPrac.Text = k.PodstawowyPracownikImie + " " + k.PodstawowyPracownikNazwisko;

            lbUwagi.Text = k.Uwagi;

            // -1 means no group, so the label is cleared rather than looked up.
            if (k.Grupa == -1)
            {
                lbGrupa.Text = "";
            }
            else
                lbGrupa.Text = SubiektGTMobile.localDB.LocalDatabase.Slowniki.GrupyKh_getName(k.Grupa);

            // Feature ids are first turned into names, then each name becomes one row of a
            // single-column table matching grid1's one column.
            ArrayList arr = new ArrayList();
            
            foreach (int idCecha in k.Cechy)
    {
        arr.Add(SubiektGTMobile.localDB.LocalDatabase.Slowniki.CechyKh_getName(idCecha));
    }
            dt = new DataTable();
            dt.Columns.Add("");

            foreach (string cena in arr)
            {
                dt.Rows.Add(new object[] { cena });
            }
            grid1.SetRows(dt, 0);


            // N2 gives two decimals with group separators from the Globals.ci culture; alignment 0
            // adds no padding.
            lbNaleznosci.Text = string.Format(Globals.ci, "{0,0:N2}", k.SumaNaleznosci);
            lbzobowiazania.Text = string.Format(Globals.ci, "{0,0:N2}", k.SumaZobowiazan);
            lbSplatyNAl.Text = string.Format(Globals.ci, "{0,0:N2}", k.SplatyNaleznosci);
            lbSplatyZobo.Text = string.Format(Globals.ci, "{0,0:N2}", k.SplatyZobowiazan);
      }

		/// <summary>
		/// Setting DialogResult closes the modal form, and this is the only result the form sets.
		/// </summary>
		private void btPowrot_Click(object sender, EventArgs e)
		{
            DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// All four panels share location (0,40) and size 240x240, so raising one in z-order hides
		/// the rest. A sender that is not one of the tabs changes nothing.
		/// </summary>
		private void tab_MouseDown(object sender, MouseEventArgs e)
		{
			if(sender == this.tabA)
				panelDane.BringToFront();
			else if(sender == tabB)
				panelAdres.BringToFront();
			else if(sender == tabC)
				panelInne.BringToFront();
			else if(sender == tabD)
				panelKredyt.BringToFront();
		}

        /// <summary>
        /// Focus is moved away at once, so the multiline remarks box works as a read-only display.
        /// </summary>
        private void lbUwagi_GotFocus(object sender, EventArgs e)
		{
			btPowrot.Focus();
		}

		/// <summary>
		/// The call is placed only after the user confirms with OK. A failure in MakeCall is shown
		/// as a message rather than being passed on, and an empty number shows no prompt.
		/// </summary>
		private void gridTelefony_Select(object sender, Grid.SelectEventArgs e)
		{
			string tel = (string)e.Row[1];
			if(tel.Length>0)
			{
            tmgBox.ShowDialogMessageBox(this, "Połączyć z numerem\n" + tel + " ?",
                    2u,"Tak","Nie");
            if (tmgBox.DialogResult == DialogResult.OK)
            {
				try
				{
                    PDA.MakeCall(tel, false);
				}
				catch(Exception)
				{
                    tmgBox.ShowDialogMessageBox(this,"Nie można wykonać połączenia.", 1u, "Ok", null);
				}
			}
			}
		}

		/// <summary>
		/// Passes the displayed web address to Process.Start, which opens it with the system's
		/// handler.
		/// </summary>
		private void lbWWW_Click(object sender, EventArgs e)
		{
            Process.Start(lbWWW.Text, null);
		}
	}
}
