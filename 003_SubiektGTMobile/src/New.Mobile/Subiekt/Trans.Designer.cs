using SubiektGTMobile;
using System.Drawing;

namespace SGTM
{
    partial class Transakcja
    {
        private System.ComponentModel.IContainer components;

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
            this.btZapisz = new ColorButton();
            this.btMenu = new ColorButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.contextMenu = new menuTest.ContextMenu();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lbOgolem = new System.Windows.Forms.Label();
            this.lbOgolemNeBr = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btPozycjaNowa = new ColorButton();
            this.btUsun = new ColorButton();
            this.btbWart = new BitmapTextBox();
            this.btbCena = new BitmapTextBox();
            this.btbRabat = new BitmapTextBox();
            this.btbIlosc = new BitmapTextBox();
            this.btbPozycja = new BitmapTextBox();
            this.btKZmien = new ColorButton();
            this.btbKh = new BitmapTextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btbPodTytul = new BitmapTextBox();
            this.btbTytul = new BitmapTextBox();
            this.btbKat = new BitmapTextBox();
            this.btbStrona = new BitmapTextBox();
            this.btbData = new BitmapTextBox();
            this.btbMsc = new BitmapTextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel_FS_RS = new System.Windows.Forms.Panel();
            this.btbTerminPl = new BitmapTextBox();
            this.btbKredyt = new BitmapTextBox();
            this.btbGotowka = new BitmapTextBox();
            this.panel_ZK = new System.Windows.Forms.Panel();
            this.btbTerminRealizacji = new BitmapTextBox();
            this.btbNrOryg = new BitmapTextBox();
            this.btbUwagi = new BitmapTextBox();
            this.lbDoZaplaty = new System.Windows.Forms.Label();
            this.lbDoZaplatyName = new System.Windows.Forms.Label();
            this.btbSkutekMag = new BitmapTextBox();
            this.tabA = new SubiektGTMobile.BitmapRadioButton();
            this.tabB = new SubiektGTMobile.BitmapRadioButton();
            this.tabC = new SubiektGTMobile.BitmapRadioButton();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel_FS_RS.SuspendLayout();
            this.panel_ZK.SuspendLayout();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttons_MouseDown);
            // 
            // btZapisz
            // 
            this.btZapisz.BackColor = System.Drawing.Color.White;
            this.btZapisz.ButtonText = "Finalizuj";
            this.btZapisz.ButtonTextSecondLine = "";
            this.btZapisz.Location = new System.Drawing.Point(0, 280);
            this.btZapisz.Name = "btZapisz";
            this.btZapisz.NotPressed = ((uint)(64u));
            this.btZapisz.Pressed = ((uint)(65u));
            this.btZapisz.Size = new System.Drawing.Size(120, 40);
            this.btZapisz.TabIndex = 7;
            this.btZapisz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttons_MouseDown);
            // 
            // btMenu
            // 
            this.btMenu.BackColor = System.Drawing.Color.White;
            this.btMenu.ButtonText = "";
            this.btMenu.ButtonTextSecondLine = "";
            this.btMenu.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btMenu.Location = new System.Drawing.Point(0, 200);
            this.btMenu.Name = "btMenu";
            this.btMenu.NotPressed = ((uint)(62u));
            this.btMenu.Pressed = ((uint)(63u));
            this.btMenu.Size = new System.Drawing.Size(40, 40);
            this.btMenu.TabIndex = 148;
            this.btMenu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttons_MouseDown);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Lavender;
            this.panel1.Controls.Add(this.contextMenu);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.btPozycjaNowa);
            this.panel1.Controls.Add(this.btUsun);
            this.panel1.Controls.Add(this.btMenu);
            this.panel1.Controls.Add(this.btbWart);
            this.panel1.Controls.Add(this.btbCena);
            this.panel1.Controls.Add(this.btbRabat);
            this.panel1.Controls.Add(this.btbIlosc);
            this.panel1.Controls.Add(this.btbPozycja);
            this.panel1.Controls.Add(this.btKZmien);
            this.panel1.Controls.Add(this.btbKh);
            this.panel1.Location = new System.Drawing.Point(0, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 240);
            // 
            // contextMenu
            // 
            this.contextMenu.BackColor = System.Drawing.Color.White;
            this.contextMenu.Location = new System.Drawing.Point(0, 80);
            this.contextMenu.LowerBoundBmp = ((uint)(78u));
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.NotSelectedItemBmp = ((uint)(75u));
            this.contextMenu.SelectedItemBmp = ((uint)(76u));
            this.contextMenu.SeparatorBmp = ((uint)(77u));
            this.contextMenu.Size = new System.Drawing.Size(120, 120);
            this.contextMenu.TabIndex = 217;
            this.contextMenu.UpperBoundBmp = ((uint)(77u));
            this.contextMenu.Visible = false;
            this.contextMenu.itemSelected += new menuTest.ContextMenu.ContextMenuDelegate(this.contextMenu_itemSelected);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.Controls.Add(this.lbOgolem);
            this.panel4.Controls.Add(this.lbOgolemNeBr);
            this.panel4.Controls.Add(this.label2);
            this.panel4.Location = new System.Drawing.Point(40, 200);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(200, 40);
            // 
            // lbOgolem
            // 
            this.lbOgolem.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbOgolem.Location = new System.Drawing.Point(59, 9);
            this.lbOgolem.Name = "lbOgolem";
            this.lbOgolem.Size = new System.Drawing.Size(138, 20);
            this.lbOgolem.Text = "1 234,56";
            this.lbOgolem.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbOgolemNeBr
            // 
            this.lbOgolemNeBr.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.lbOgolemNeBr.ForeColor = System.Drawing.Color.DimGray;
            this.lbOgolemNeBr.Location = new System.Drawing.Point(8, 19);
            this.lbOgolemNeBr.Name = "lbOgolemNeBr";
            this.lbOgolemNeBr.Size = new System.Drawing.Size(50, 20);
            this.lbOgolemNeBr.Text = "(netto)";
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(8, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 20);
            this.label2.Text = "Razem:";
            // 
            // btPozycjaNowa
            // 
            this.btPozycjaNowa.BackColor = System.Drawing.Color.White;
            this.btPozycjaNowa.ButtonText = "Dodaj pozycję";
            this.btPozycjaNowa.ButtonTextSecondLine = "";
            this.btPozycjaNowa.Location = new System.Drawing.Point(60, 160);
            this.btPozycjaNowa.Name = "btPozycjaNowa";
            this.btPozycjaNowa.NotPressed = ((uint)(60u));
            this.btPozycjaNowa.Pressed = ((uint)(61u));
            this.btPozycjaNowa.Size = new System.Drawing.Size(180, 40);
            this.btPozycjaNowa.TabIndex = 221;
            this.btPozycjaNowa.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttons_MouseDown);
            // 
            // btUsun
            // 
            this.btUsun.BackColor = System.Drawing.Color.White;
            this.btUsun.ButtonText = "";
            this.btUsun.ButtonTextSecondLine = "";
            this.btUsun.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.btUsun.Location = new System.Drawing.Point(0, 160);
            this.btUsun.Name = "btUsun";
            this.btUsun.NotPressed = ((uint)(58u));
            this.btUsun.Pressed = ((uint)(59u));
            this.btUsun.Size = new System.Drawing.Size(60, 40);
            this.btUsun.TabIndex = 223;
            this.btUsun.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttons_MouseDown);
            // 
            // btbWart
            // 
            this.btbWart.BackColor = System.Drawing.Color.Lavender;
            this.btbWart.Enabled = false;
            this.btbWart.FieldName = "Wartość brutto:";
            this.btbWart.ForeColor = System.Drawing.Color.Black;
            this.btbWart.InitValue = "";
            this.btbWart.Location = new System.Drawing.Point(122, 120);
            this.btbWart.Name = "btbWart";
            this.btbWart.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbWart.NameWidth = 100;
            this.btbWart.NotPressed = ((uint)(56u));
            this.btbWart.Pressed = ((uint)(57u));
            this.btbWart.Scrollable = false;
            this.btbWart.Size = new System.Drawing.Size(118, 40);
            this.btbWart.StringAlignment = System.Drawing.StringAlignment.Far;
            this.btbWart.TabIndex = 227;
            this.btbWart.TwoRows = true;
            this.btbWart.Value = "123,56";
            this.btbWart.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbWart.ValueLeftArrow = ((uint)(0u));
            this.btbWart.ValueRightArrow = ((uint)(0u));
            // 
            // btbCena
            // 
            this.btbCena.BackColor = System.Drawing.Color.Lavender;
            this.btbCena.FieldName = "Cena netto:";
            this.btbCena.ForeColor = System.Drawing.Color.Black;
            this.btbCena.InitValue = "";
            this.btbCena.Location = new System.Drawing.Point(122, 80);
            this.btbCena.Name = "btbCena";
            this.btbCena.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbCena.NameWidth = 100;
            this.btbCena.NotPressed = ((uint)(15u));
            this.btbCena.Pressed = ((uint)(14u));
            this.btbCena.Scrollable = false;
            this.btbCena.Size = new System.Drawing.Size(118, 40);
            this.btbCena.StringAlignment = System.Drawing.StringAlignment.Far;
            this.btbCena.TabIndex = 226;
            this.btbCena.TwoRows = true;
            this.btbCena.Value = "123,56";
            this.btbCena.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbCena.ValueLeftArrow = ((uint)(0u));
            this.btbCena.ValueRightArrow = ((uint)(0u));
            this.btbCena.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbCena_MouseDown);
            // 
            // btbRabat
            // 
            this.btbRabat.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbRabat.FieldName = "   Rabat: (%)";
            this.btbRabat.InitValue = "";
            this.btbRabat.Location = new System.Drawing.Point(0, 120);
            this.btbRabat.Name = "btbRabat";
            this.btbRabat.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbRabat.NameWidth = 100;
            this.btbRabat.NotPressed = ((uint)(54u));
            this.btbRabat.Pressed = ((uint)(55u));
            this.btbRabat.Scrollable = false;
            this.btbRabat.Size = new System.Drawing.Size(122, 40);
            this.btbRabat.StringAlignment = System.Drawing.StringAlignment.Far;
            this.btbRabat.TabIndex = 225;
            this.btbRabat.TwoRows = true;
            this.btbRabat.Value = "12,34";
            this.btbRabat.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbRabat.ValueLeftArrow = ((uint)(0u));
            this.btbRabat.ValueRightArrow = ((uint)(0u));
            this.btbRabat.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_1);
            // 
            // btbIlosc
            // 
            this.btbIlosc.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbIlosc.FieldName = "   Ilość: (szt.)";
            this.btbIlosc.InitValue = "";
            this.btbIlosc.Location = new System.Drawing.Point(0, 80);
            this.btbIlosc.Name = "btbIlosc";
            this.btbIlosc.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbIlosc.NameWidth = 100;
            this.btbIlosc.NotPressed = ((uint)(54u));
            this.btbIlosc.Pressed = ((uint)(55u));
            this.btbIlosc.Scrollable = false;
            this.btbIlosc.Size = new System.Drawing.Size(122, 40);
            this.btbIlosc.StringAlignment = System.Drawing.StringAlignment.Far;
            this.btbIlosc.TabIndex = 224;
            this.btbIlosc.TwoRows = true;
            this.btbIlosc.Value = "1 223,00";
            this.btbIlosc.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbIlosc.ValueLeftArrow = ((uint)(0u));
            this.btbIlosc.ValueRightArrow = ((uint)(0u));
            this.btbIlosc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_1);
            // 
            // btbPozycja
            // 
            this.btbPozycja.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbPozycja.FieldName = "   Pozycja 2/3:";
            this.btbPozycja.InitValue = "";
            this.btbPozycja.Location = new System.Drawing.Point(0, 40);
            this.btbPozycja.Name = "btbPozycja";
            this.btbPozycja.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbPozycja.NameWidth = 100;
            this.btbPozycja.NotPressed = ((uint)(52u));
            this.btbPozycja.Pressed = ((uint)(53u));
            this.btbPozycja.Scrollable = false;
            this.btbPozycja.Size = new System.Drawing.Size(240, 40);
            this.btbPozycja.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbPozycja.TabIndex = 222;
            this.btbPozycja.TwoRows = true;
            this.btbPozycja.Value = "Coś tam";
            this.btbPozycja.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbPozycja.ValueLeftArrow = ((uint)(0u));
            this.btbPozycja.ValueRightArrow = ((uint)(0u));
            this.btbPozycja.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_1);
            // 
            // btKZmien
            // 
            this.btKZmien.BackColor = System.Drawing.Color.White;
            this.btKZmien.ButtonText = "";
            this.btKZmien.ButtonTextSecondLine = "";
            this.btKZmien.Font = new System.Drawing.Font("Tahoma", 15F, System.Drawing.FontStyle.Regular);
            this.btKZmien.Location = new System.Drawing.Point(0, 0);
            this.btKZmien.Name = "btKZmien";
            this.btKZmien.NotPressed = ((uint)(48u));
            this.btKZmien.Pressed = ((uint)(49u));
            this.btKZmien.Size = new System.Drawing.Size(40, 40);
            this.btKZmien.TabIndex = 215;
            this.btKZmien.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttons_MouseDown);
            // 
            // btbKh
            // 
            this.btbKh.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbKh.FieldName = "Kontrahent:";
            this.btbKh.InitValue = "";
            this.btbKh.Location = new System.Drawing.Point(40, 0);
            this.btbKh.Name = "btbKh";
            this.btbKh.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbKh.NameWidth = 100;
            this.btbKh.NotPressed = ((uint)(50u));
            this.btbKh.Pressed = ((uint)(51u));
            this.btbKh.Scrollable = true;
            this.btbKh.Size = new System.Drawing.Size(200, 40);
            this.btbKh.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbKh.TabIndex = 216;
            this.btbKh.TwoRows = true;
            this.btbKh.Value = "";
            this.btbKh.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbKh.ValueLeftArrow = ((uint)(0u));
            this.btbKh.ValueRightArrow = ((uint)(0u));
            this.btbKh.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_1);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Lavender;
            this.panel2.Controls.Add(this.btbPodTytul);
            this.panel2.Controls.Add(this.btbTytul);
            this.panel2.Controls.Add(this.btbKat);
            this.panel2.Controls.Add(this.btbStrona);
            this.panel2.Controls.Add(this.btbData);
            this.panel2.Controls.Add(this.btbMsc);
            this.panel2.Location = new System.Drawing.Point(0, 40);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 240);
            // 
            // btbPodTytul
            // 
            this.btbPodTytul.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbPodTytul.FieldName = "Podtytuł:";
            this.btbPodTytul.InitValue = "<kliknij, aby ustawić>";
            this.btbPodTytul.Location = new System.Drawing.Point(0, 200);
            this.btbPodTytul.Name = "btbPodTytul";
            this.btbPodTytul.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbPodTytul.NameWidth = 120;
            this.btbPodTytul.NotPressed = ((uint)(15u));
            this.btbPodTytul.Pressed = ((uint)(14u));
            this.btbPodTytul.Scrollable = true;
            this.btbPodTytul.Size = new System.Drawing.Size(240, 40);
            this.btbPodTytul.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbPodTytul.TabIndex = 197;
            this.btbPodTytul.TwoRows = true;
            this.btbPodTytul.Value = "Podtytuł";
            this.btbPodTytul.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbPodTytul.ValueLeftArrow = ((uint)(0u));
            this.btbPodTytul.ValueRightArrow = ((uint)(0u));
            this.btbPodTytul.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_2);
            // 
            // btbTytul
            // 
            this.btbTytul.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbTytul.FieldName = "Tytuł:";
            this.btbTytul.InitValue = "<kliknij, aby ustawić>";
            this.btbTytul.Location = new System.Drawing.Point(0, 160);
            this.btbTytul.Name = "btbTytul";
            this.btbTytul.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbTytul.NameWidth = 120;
            this.btbTytul.NotPressed = ((uint)(15u));
            this.btbTytul.Pressed = ((uint)(14u));
            this.btbTytul.Scrollable = true;
            this.btbTytul.Size = new System.Drawing.Size(240, 40);
            this.btbTytul.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbTytul.TabIndex = 196;
            this.btbTytul.TwoRows = true;
            this.btbTytul.Value = "Tytuł";
            this.btbTytul.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbTytul.ValueLeftArrow = ((uint)(0u));
            this.btbTytul.ValueRightArrow = ((uint)(0u));
            this.btbTytul.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_2);
            // 
            // btbKat
            // 
            this.btbKat.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbKat.FieldName = "Kategoria:";
            this.btbKat.InitValue = "<kliknij, aby ustawić>";
            this.btbKat.Location = new System.Drawing.Point(0, 120);
            this.btbKat.Name = "btbKat";
            this.btbKat.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbKat.NameWidth = 120;
            this.btbKat.NotPressed = ((uint)(15u));
            this.btbKat.Pressed = ((uint)(14u));
            this.btbKat.Scrollable = true;
            this.btbKat.Size = new System.Drawing.Size(240, 40);
            this.btbKat.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbKat.TabIndex = 195;
            this.btbKat.TwoRows = true;
            this.btbKat.Value = "";
            this.btbKat.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbKat.ValueLeftArrow = ((uint)(0u));
            this.btbKat.ValueRightArrow = ((uint)(0u));
            this.btbKat.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_2);
            // 
            // btbStrona
            // 
            this.btbStrona.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbStrona.FieldName = "Odebrał:";
            this.btbStrona.InitValue = "<kliknij, aby ustawić>";
            this.btbStrona.Location = new System.Drawing.Point(0, 80);
            this.btbStrona.Name = "btbStrona";
            this.btbStrona.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbStrona.NameWidth = 120;
            this.btbStrona.NotPressed = ((uint)(15u));
            this.btbStrona.Pressed = ((uint)(14u));
            this.btbStrona.Scrollable = true;
            this.btbStrona.Size = new System.Drawing.Size(240, 40);
            this.btbStrona.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbStrona.TabIndex = 194;
            this.btbStrona.TwoRows = true;
            this.btbStrona.Value = "Jan Kowalski";
            this.btbStrona.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbStrona.ValueLeftArrow = ((uint)(0u));
            this.btbStrona.ValueRightArrow = ((uint)(0u));
            this.btbStrona.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_2);
            // 
            // btbData
            // 
            this.btbData.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbData.FieldName = "Data sprzedaży:";
            this.btbData.InitValue = "<kliknij, aby ustawić>";
            this.btbData.Location = new System.Drawing.Point(0, 40);
            this.btbData.Name = "btbData";
            this.btbData.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbData.NameWidth = 120;
            this.btbData.NotPressed = ((uint)(15u));
            this.btbData.Pressed = ((uint)(14u));
            this.btbData.Scrollable = true;
            this.btbData.Size = new System.Drawing.Size(240, 40);
            this.btbData.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbData.TabIndex = 193;
            this.btbData.TwoRows = true;
            this.btbData.Value = "22-05-2007";
            this.btbData.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbData.ValueLeftArrow = ((uint)(0u));
            this.btbData.ValueRightArrow = ((uint)(0u));
            this.btbData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_2);
            // 
            // btbMsc
            // 
            this.btbMsc.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbMsc.FieldName = "Miejsce wystawienia:";
            this.btbMsc.InitValue = "<kliknij, aby ustawić>";
            this.btbMsc.Location = new System.Drawing.Point(0, 0);
            this.btbMsc.Name = "btbMsc";
            this.btbMsc.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbMsc.NameWidth = 120;
            this.btbMsc.NotPressed = ((uint)(15u));
            this.btbMsc.Pressed = ((uint)(14u));
            this.btbMsc.Scrollable = true;
            this.btbMsc.Size = new System.Drawing.Size(240, 40);
            this.btbMsc.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbMsc.TabIndex = 192;
            this.btbMsc.TwoRows = true;
            this.btbMsc.Value = "Wrocław";
            this.btbMsc.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbMsc.ValueLeftArrow = ((uint)(0u));
            this.btbMsc.ValueRightArrow = ((uint)(0u));
            this.btbMsc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_2);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.panel_FS_RS);
            this.panel3.Controls.Add(this.panel_ZK);
            this.panel3.Controls.Add(this.btbUwagi);
            this.panel3.Controls.Add(this.lbDoZaplaty);
            this.panel3.Controls.Add(this.lbDoZaplatyName);
            this.panel3.Controls.Add(this.btbSkutekMag);
            this.panel3.Location = new System.Drawing.Point(0, 40);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(240, 240);
            // 
            // panel_FS_RS
            // 
            this.panel_FS_RS.BackColor = System.Drawing.Color.Lavender;
            this.panel_FS_RS.Controls.Add(this.btbTerminPl);
            this.panel_FS_RS.Controls.Add(this.btbKredyt);
            this.panel_FS_RS.Controls.Add(this.btbGotowka);
            this.panel_FS_RS.Location = new System.Drawing.Point(0, 40);
            this.panel_FS_RS.Name = "panel_FS_RS";
            this.panel_FS_RS.Size = new System.Drawing.Size(240, 120);
            // 
            // btbTerminPl
            // 
            this.btbTerminPl.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbTerminPl.FieldName = "Termin płatności:";
            this.btbTerminPl.InitValue = "<kliknij, aby ustawić>";
            this.btbTerminPl.Location = new System.Drawing.Point(0, 80);
            this.btbTerminPl.Name = "btbTerminPl";
            this.btbTerminPl.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbTerminPl.NameWidth = 100;
            this.btbTerminPl.NotPressed = ((uint)(15u));
            this.btbTerminPl.Pressed = ((uint)(14u));
            this.btbTerminPl.Scrollable = true;
            this.btbTerminPl.Size = new System.Drawing.Size(240, 40);
            this.btbTerminPl.StringAlignment = System.Drawing.StringAlignment.Far;
            this.btbTerminPl.TabIndex = 190;
            this.btbTerminPl.TwoRows = true;
            this.btbTerminPl.Value = "123/456";
            this.btbTerminPl.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbTerminPl.ValueLeftArrow = ((uint)(0u));
            this.btbTerminPl.ValueRightArrow = ((uint)(0u));
            this.btbTerminPl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_3);
            // 
            // btbKredyt
            // 
            this.btbKredyt.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbKredyt.FieldName = "Kredyt:";
            this.btbKredyt.InitValue = "<kliknij, aby ustawić>";
            this.btbKredyt.Location = new System.Drawing.Point(0, 40);
            this.btbKredyt.Name = "btbKredyt";
            this.btbKredyt.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbKredyt.NameWidth = 100;
            this.btbKredyt.NotPressed = ((uint)(15u));
            this.btbKredyt.Pressed = ((uint)(14u));
            this.btbKredyt.Scrollable = false;
            this.btbKredyt.Size = new System.Drawing.Size(240, 40);
            this.btbKredyt.StringAlignment = System.Drawing.StringAlignment.Far;
            this.btbKredyt.TabIndex = 189;
            this.btbKredyt.TwoRows = true;
            this.btbKredyt.Value = "0,00";
            this.btbKredyt.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbKredyt.ValueLeftArrow = ((uint)(0u));
            this.btbKredyt.ValueRightArrow = ((uint)(0u));
            this.btbKredyt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_3);
            // 
            // btbGotowka
            // 
            this.btbGotowka.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbGotowka.FieldName = "Gotówka:";
            this.btbGotowka.InitValue = "<kliknij, aby ustawić>";
            this.btbGotowka.Location = new System.Drawing.Point(0, 0);
            this.btbGotowka.Name = "btbGotowka";
            this.btbGotowka.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbGotowka.NameWidth = 100;
            this.btbGotowka.NotPressed = ((uint)(15u));
            this.btbGotowka.Pressed = ((uint)(14u));
            this.btbGotowka.Scrollable = false;
            this.btbGotowka.Size = new System.Drawing.Size(240, 40);
            this.btbGotowka.StringAlignment = System.Drawing.StringAlignment.Far;
            this.btbGotowka.TabIndex = 188;
            this.btbGotowka.TwoRows = true;
            this.btbGotowka.Value = "0,00";
            this.btbGotowka.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbGotowka.ValueLeftArrow = ((uint)(0u));
            this.btbGotowka.ValueRightArrow = ((uint)(0u));
            this.btbGotowka.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_3);
            // 
            // panel_ZK
            // 
            this.panel_ZK.BackColor = System.Drawing.Color.Lavender;
            this.panel_ZK.Controls.Add(this.btbTerminRealizacji);
            this.panel_ZK.Controls.Add(this.btbNrOryg);
            this.panel_ZK.Location = new System.Drawing.Point(0, 40);
            this.panel_ZK.Name = "panel_ZK";
            this.panel_ZK.Size = new System.Drawing.Size(240, 80);
            // 
            // btbTerminRealizacji
            // 
            this.btbTerminRealizacji.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbTerminRealizacji.FieldName = "Termin realizacji";
            this.btbTerminRealizacji.InitValue = "<kliknij, aby ustawić>";
            this.btbTerminRealizacji.Location = new System.Drawing.Point(0, 40);
            this.btbTerminRealizacji.Name = "btbTerminRealizacji";
            this.btbTerminRealizacji.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbTerminRealizacji.NameWidth = 100;
            this.btbTerminRealizacji.NotPressed = ((uint)(15u));
            this.btbTerminRealizacji.Pressed = ((uint)(14u));
            this.btbTerminRealizacji.Scrollable = true;
            this.btbTerminRealizacji.Size = new System.Drawing.Size(240, 40);
            this.btbTerminRealizacji.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbTerminRealizacji.TabIndex = 188;
            this.btbTerminRealizacji.TwoRows = true;
            this.btbTerminRealizacji.Value = "123/456";
            this.btbTerminRealizacji.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbTerminRealizacji.ValueLeftArrow = ((uint)(0u));
            this.btbTerminRealizacji.ValueRightArrow = ((uint)(0u));
            this.btbTerminRealizacji.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_3);
            // 
            // btbNrOryg
            // 
            this.btbNrOryg.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbNrOryg.FieldName = "Nr oryginału";
            this.btbNrOryg.InitValue = "<kliknij, aby ustawić>";
            this.btbNrOryg.Location = new System.Drawing.Point(0, 0);
            this.btbNrOryg.Name = "btbNrOryg";
            this.btbNrOryg.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbNrOryg.NameWidth = 100;
            this.btbNrOryg.NotPressed = ((uint)(15u));
            this.btbNrOryg.Pressed = ((uint)(14u));
            this.btbNrOryg.Scrollable = true;
            this.btbNrOryg.Size = new System.Drawing.Size(240, 40);
            this.btbNrOryg.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbNrOryg.TabIndex = 187;
            this.btbNrOryg.TwoRows = true;
            this.btbNrOryg.Value = "123/456";
            this.btbNrOryg.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbNrOryg.ValueLeftArrow = ((uint)(0u));
            this.btbNrOryg.ValueRightArrow = ((uint)(0u));
            this.btbNrOryg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_3);
            // 
            // btbUwagi
            // 
            this.btbUwagi.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbUwagi.FieldName = "Uwagi:";
            this.btbUwagi.InitValue = "<kliknij, aby ustawić>";
            this.btbUwagi.Location = new System.Drawing.Point(0, 200);
            this.btbUwagi.Name = "btbUwagi";
            this.btbUwagi.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbUwagi.NameWidth = 100;
            this.btbUwagi.NotPressed = ((uint)(15u));
            this.btbUwagi.Pressed = ((uint)(14u));
            this.btbUwagi.Scrollable = true;
            this.btbUwagi.Size = new System.Drawing.Size(240, 40);
            this.btbUwagi.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbUwagi.TabIndex = 199;
            this.btbUwagi.TwoRows = true;
            this.btbUwagi.Value = "123/456";
            this.btbUwagi.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbUwagi.ValueLeftArrow = ((uint)(0u));
            this.btbUwagi.ValueRightArrow = ((uint)(0u));
            this.btbUwagi.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_3);
            // 
            // lbDoZaplaty
            // 
            this.lbDoZaplaty.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lbDoZaplaty.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lbDoZaplaty.Location = new System.Drawing.Point(77, 11);
            this.lbDoZaplaty.Name = "lbDoZaplaty";
            this.lbDoZaplaty.Size = new System.Drawing.Size(154, 25);
            this.lbDoZaplaty.Text = "0,00";
            this.lbDoZaplaty.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbDoZaplatyName
            // 
            this.lbDoZaplatyName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lbDoZaplatyName.Location = new System.Drawing.Point(5, 12);
            this.lbDoZaplatyName.Name = "lbDoZaplatyName";
            this.lbDoZaplatyName.Size = new System.Drawing.Size(154, 15);
            this.lbDoZaplatyName.Text = "Do zapłaty:";
            // 
            // btbSkutekMag
            // 
            this.btbSkutekMag.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbSkutekMag.FieldName = "Skutek magazynowy:";
            this.btbSkutekMag.InitValue = "<kliknij, aby ustawić>";
            this.btbSkutekMag.Location = new System.Drawing.Point(0, 160);
            this.btbSkutekMag.Name = "btbSkutekMag";
            this.btbSkutekMag.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbSkutekMag.NameWidth = 100;
            this.btbSkutekMag.NotPressed = ((uint)(15u));
            this.btbSkutekMag.Pressed = ((uint)(14u));
            this.btbSkutekMag.Scrollable = true;
            this.btbSkutekMag.Size = new System.Drawing.Size(240, 40);
            this.btbSkutekMag.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbSkutekMag.TabIndex = 196;
            this.btbSkutekMag.TwoRows = true;
            this.btbSkutekMag.Value = "123/456";
            this.btbSkutekMag.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbSkutekMag.ValueLeftArrow = ((uint)(0u));
            this.btbSkutekMag.ValueRightArrow = ((uint)(0u));
            this.btbSkutekMag.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SetTextBoxAndSave_Panel_3);
            // 
            // tabA
            // 
            this.tabA.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tabA.Location = new System.Drawing.Point(120, 280);
            this.tabA.Name = "tabA";
            this.tabA.RadioButtonText = "A";
            this.tabA.RadioChecked = ((uint)(66u));
            this.tabA.RadioNotChecked = ((uint)(67u));
            this.tabA.Size = new System.Drawing.Size(40, 40);
            this.tabA.TabIndex = 153;
            this.tabA.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabs_MouseDown);
            // 
            // tabB
            // 
            this.tabB.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tabB.Location = new System.Drawing.Point(160, 280);
            this.tabB.Name = "tabB";
            this.tabB.RadioButtonText = "B";
            this.tabB.RadioChecked = ((uint)(66u));
            this.tabB.RadioNotChecked = ((uint)(67u));
            this.tabB.Size = new System.Drawing.Size(40, 40);
            this.tabB.TabIndex = 158;
            this.tabB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabs_MouseDown);
            // 
            // tabC
            // 
            this.tabC.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.tabC.Location = new System.Drawing.Point(200, 280);
            this.tabC.Name = "tabC";
            this.tabC.RadioButtonText = "C";
            this.tabC.RadioChecked = ((uint)(66u));
            this.tabC.RadioNotChecked = ((uint)(67u));
            this.tabC.Size = new System.Drawing.Size(40, 40);
            this.tabC.TabIndex = 159;
            this.tabC.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabs_MouseDown);
            // 
            // Transakcja
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.tabC);
            this.Controls.Add(this.tabB);
            this.Controls.Add(this.tabA);
            this.Controls.Add(this.btZapisz);
            this.Controls.Add(this.panel3);
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "Transakcja";
            this.Text = "SubiektGT";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.panel3, 0);
            this.Controls.SetChildIndex(this.btZapisz, 0);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.tabA, 0);
            this.Controls.SetChildIndex(this.tabB, 0);
            this.Controls.SetChildIndex(this.tabC, 0);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel_FS_RS.ResumeLayout(false);
            this.panel_ZK.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private ColorButton btZapisz;
        private ColorButton btMenu;
        private System.Windows.Forms.Panel panel1;
        private menuTest.ContextMenu contextMenu;
        private ColorButton btPozycjaNowa;
        private ColorButton btUsun;
        private BitmapTextBox btbWart;
        private BitmapTextBox btbCena;
        private BitmapTextBox btbRabat;
        private BitmapTextBox btbIlosc;
        private BitmapTextBox btbPozycja;
        private ColorButton btKZmien;
        private BitmapTextBox btbKh;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private BitmapTextBox btbPodTytul;
        private BitmapTextBox btbTytul;
        private BitmapTextBox btbKat;
        private BitmapTextBox btbStrona;
        private BitmapTextBox btbData;
        private BitmapTextBox btbMsc;
        private System.Windows.Forms.Label lbDoZaplaty;
        private System.Windows.Forms.Label lbDoZaplatyName;
        private BitmapTextBox btbSkutekMag;
        private System.Windows.Forms.Panel panel_FS_RS;
        private BitmapTextBox btbTerminPl;
        private BitmapTextBox btbKredyt;
        private BitmapTextBox btbGotowka;
        private System.Windows.Forms.Panel panel_ZK;
        private BitmapTextBox btbTerminRealizacji;
        private BitmapTextBox btbNrOryg;
        private BitmapTextBox btbUwagi;
        private BitmapRadioButton tabA;
        private BitmapRadioButton tabB;
        private BitmapRadioButton tabC;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lbOgolem;
        private System.Windows.Forms.Label lbOgolemNeBr;
        private System.Windows.Forms.Label label2;
    }
}
