namespace SubiektGTMobile
{
    partial class WydrukiSet
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tabB = new BitmapRadioButton();
            this.tabA = new BitmapRadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.rbCzcionka = new BitmapIGORadioButton();
            this.btTestuj = new SGTM.ColorButton();
            this.btbTypDrukarki = new SGTM.BitmapTextBox();
            this.btbAdresSieciowej = new SGTM.BitmapTextBox();
            this.rbFormat = new BitmapIGORadioButton();
            this.btbPortDrukarki = new SGTM.BitmapTextBox();
            this.lbCo = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btTestPdf = new SGTM.ColorButton();
            this.btTestTxt = new SGTM.ColorButton();
            this.btbPDFLiniaKomend = new SGTM.BitmapTextBox();
            this.btbPDFAplikacja = new SGTM.BitmapTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btbTekstoweLiniaKomend = new SGTM.BitmapTextBox();
            this.btbTekstoweAplikacja = new SGTM.BitmapTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btZapisz = new SGTM.ColorButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.tabC = new BitmapRadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cbPDF = new BitmapCheckBox();
            this.cbTxt = new BitmapCheckBox();
            this.rbSort = new BitmapIGORadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.colorButton1 = new SGTM.ColorButton();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btPowrot_MouseDown);
            // 
            // tabB
            // 
            this.tabB.Location = new System.Drawing.Point(160, 280);
            this.tabB.Name = "tabB";
            this.tabB.RadioButtonText = "B";
            this.tabB.RadioChecked = 66u;
            this.tabB.RadioNotChecked = 67u;
            this.tabB.Size = new System.Drawing.Size(40, 40);
            this.tabB.TabIndex = 212;
            this.tabB.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tab_MouseDown);
            // 
            // tabA
            // 
            this.tabA.Location = new System.Drawing.Point(120, 280);
            this.tabA.Name = "tabA";
            this.tabA.RadioButtonText = "A";
            this.tabA.RadioChecked = 66u;
            this.tabA.RadioNotChecked = 67u;
            this.tabA.Size = new System.Drawing.Size(40, 40);
            this.tabA.TabIndex = 211;
            this.tabA.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tab_MouseDown);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(201, 207, 212);
            this.panel1.Controls.Add(this.btTestuj);
            this.panel1.Controls.Add(this.rbCzcionka);
            this.panel1.Controls.Add(this.btbTypDrukarki);
            this.panel1.Controls.Add(this.btbAdresSieciowej);
            this.panel1.Controls.Add(this.rbFormat);
            this.panel1.Controls.Add(this.btbPortDrukarki);
            this.panel1.Controls.Add(this.lbCo);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Location = new System.Drawing.Point(0, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 240);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(5, 124);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(220, 30);
            this.label5.Text = "Rozmiar czcionki na wydruku:";
            // 
            // rbCzcionka
            // 
            this.rbCzcionka.CurrentItem = "7";
            this.rbCzcionka.ForeColor = System.Drawing.Color.Black;
            this.rbCzcionka.Items = new string[] {
                "4",
                "5",
                "6",
                "7",
                "8",
                "9",
                "10",
                "11",
                "12"};
            this.rbCzcionka.LeftNotPressed = 0u;
            this.rbCzcionka.LeftPressed = 2u;
            this.rbCzcionka.Location = new System.Drawing.Point(0, 141);
            this.rbCzcionka.Name = "rbCzcionka";
            this.rbCzcionka.RightNotPressed = 1u;
            this.rbCzcionka.RightPressed = 3u;
            this.rbCzcionka.Size = new System.Drawing.Size(240, 40);
            this.rbCzcionka.TabIndex = 223;
            // 
            // btTestuj
            // 
            this.btTestuj.BackColor = System.Drawing.Color.White;
            this.btTestuj.ButtonText = "Test";
            this.btTestuj.ButtonTextSecondLine = "";
            this.btTestuj.Location = new System.Drawing.Point(200, 40);
            this.btTestuj.Name = "btTestuj";
            this.btTestuj.NotPressed = 18u;
            this.btTestuj.Pressed = 19u;
            this.btTestuj.Size = new System.Drawing.Size(40, 40);
            this.btTestuj.TabIndex = 219;
            this.btTestuj.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btTestuj_MouseDown);
            // 
            // btbTypDrukarki
            // 
            this.btbTypDrukarki.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbTypDrukarki.FieldName = "Typ drukarki:";
            this.btbTypDrukarki.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbTypDrukarki.InitValue = "<kliknij, aby ustawić>";
            this.btbTypDrukarki.Location = new System.Drawing.Point(0, 0);
            this.btbTypDrukarki.Name = "btbTypDrukarki";
            this.btbTypDrukarki.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbTypDrukarki.NameWidth = 100;
            this.btbTypDrukarki.NotPressed = 15u;
            this.btbTypDrukarki.Pressed = 14u;
            this.btbTypDrukarki.Size = new System.Drawing.Size(240, 40);
            this.btbTypDrukarki.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbTypDrukarki.TabIndex = 208;
            this.btbTypDrukarki.TwoRows = true;
            this.btbTypDrukarki.Value = "";
            this.btbTypDrukarki.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbTypDrukarki.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBox_MouseDown);
            // 
            // btbAdresSieciowej
            // 
            this.btbAdresSieciowej.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbAdresSieciowej.FieldName = "Adres drukarki sieciowej:";
            this.btbAdresSieciowej.InitValue = "<kliknij, aby ustawić>";
            this.btbAdresSieciowej.Location = new System.Drawing.Point(0, 80);
            this.btbAdresSieciowej.Name = "btbAdresSieciowej";
            this.btbAdresSieciowej.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbAdresSieciowej.NameWidth = 100;
            this.btbAdresSieciowej.NotPressed = 15u;
            this.btbAdresSieciowej.Pressed = 14u;
            this.btbAdresSieciowej.Size = new System.Drawing.Size(240, 40);
            this.btbAdresSieciowej.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbAdresSieciowej.TabIndex = 205;
            this.btbAdresSieciowej.TwoRows = true;
            this.btbAdresSieciowej.Value = "";
            this.btbAdresSieciowej.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbAdresSieciowej.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBox_MouseDown);
            // 
            // rbFormat
            // 
            this.rbFormat.CurrentItem = "0";
            this.rbFormat.ForeColor = System.Drawing.Color.Black;
            this.rbFormat.Items = new string[] {
                "TXT lub PDF",
                "Zawsze TXT"};
            this.rbFormat.LeftNotPressed = 0u;
            this.rbFormat.LeftPressed = 2u;
            this.rbFormat.Location = new System.Drawing.Point(0, 200);
            this.rbFormat.Name = "rbFormat";
            this.rbFormat.RightNotPressed = 1u;
            this.rbFormat.RightPressed = 3u;
            this.rbFormat.Size = new System.Drawing.Size(240, 40);
            this.rbFormat.TabIndex = 203;
            // 
            // btbPortDrukarki
            // 
            this.btbPortDrukarki.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbPortDrukarki.FieldName = "Port drukarki:";
            this.btbPortDrukarki.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbPortDrukarki.InitValue = "<kliknij, aby ustawić>";
            this.btbPortDrukarki.Location = new System.Drawing.Point(0, 40);
            this.btbPortDrukarki.Name = "btbPortDrukarki";
            this.btbPortDrukarki.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbPortDrukarki.NameWidth = 100;
            this.btbPortDrukarki.NotPressed = 15u;
            this.btbPortDrukarki.Pressed = 14u;
            this.btbPortDrukarki.Size = new System.Drawing.Size(200, 40);
            this.btbPortDrukarki.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbPortDrukarki.TabIndex = 195;
            this.btbPortDrukarki.TwoRows = true;
            this.btbPortDrukarki.Value = "";
            this.btbPortDrukarki.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbPortDrukarki.MouseDown += new System.Windows.Forms.MouseEventHandler(this.comboBox_MouseDown);
            // 
            // lbCo
            // 
            this.lbCo.Location = new System.Drawing.Point(5, 184);
            this.lbCo.Name = "lbCo";
            this.lbCo.Size = new System.Drawing.Size(220, 30);
            this.lbCo.Text = "Format plików pobieranych z GT:";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(201, 207, 212);
            this.panel2.Controls.Add(this.btTestPdf);
            this.panel2.Controls.Add(this.btTestTxt);
            this.panel2.Controls.Add(this.btbPDFLiniaKomend);
            this.panel2.Controls.Add(this.btbPDFAplikacja);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.btbTekstoweLiniaKomend);
            this.panel2.Controls.Add(this.btbTekstoweAplikacja);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Location = new System.Drawing.Point(0, 40);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 240);
            // 
            // btTestPdf
            // 
            this.btTestPdf.ButtonText = "Test";
            this.btTestPdf.ButtonTextSecondLine = "";
            this.btTestPdf.Location = new System.Drawing.Point(200, 160);
            this.btTestPdf.Name = "btTestPdf";
            this.btTestPdf.NotPressed = 18u;
            this.btTestPdf.Pressed = 19u;
            this.btTestPdf.Size = new System.Drawing.Size(40, 40);
            this.btTestPdf.TabIndex = 216;
            this.btTestPdf.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btTest_MouseDown);
            // 
            // btTestTxt
            // 
            this.btTestTxt.ButtonText = "Test";
            this.btTestTxt.ButtonTextSecondLine = "";
            this.btTestTxt.Location = new System.Drawing.Point(200, 56);
            this.btTestTxt.Name = "btTestTxt";
            this.btTestTxt.NotPressed = 18u;
            this.btTestTxt.Pressed = 19u;
            this.btTestTxt.Size = new System.Drawing.Size(40, 40);
            this.btTestTxt.TabIndex = 212;
            this.btTestTxt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btTest_MouseDown);
            // 
            // btbPDFLiniaKomend
            // 
            this.btbPDFLiniaKomend.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbPDFLiniaKomend.FieldName = "Parametry uruchomienia:";
            this.btbPDFLiniaKomend.InitValue = "<kliknij, aby ustawić>";
            this.btbPDFLiniaKomend.Location = new System.Drawing.Point(0, 200);
            this.btbPDFLiniaKomend.Name = "btbPDFLiniaKomend";
            this.btbPDFLiniaKomend.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbPDFLiniaKomend.NameWidth = 100;
            this.btbPDFLiniaKomend.NotPressed = 15u;
            this.btbPDFLiniaKomend.Pressed = 14u;
            this.btbPDFLiniaKomend.Size = new System.Drawing.Size(240, 40);
            this.btbPDFLiniaKomend.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbPDFLiniaKomend.TabIndex = 208;
            this.btbPDFLiniaKomend.TwoRows = true;
            this.btbPDFLiniaKomend.Value = "";
            this.btbPDFLiniaKomend.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbPDFLiniaKomend.GestureEvent += new GesturePlugin.GestureDelegate(this.btb_GestureEvent);
            // 
            // btbPDFAplikacja
            // 
            this.btbPDFAplikacja.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbPDFAplikacja.FieldName = "Aplikacja";
            this.btbPDFAplikacja.InitValue = "<kliknij, aby ustawić>";
            this.btbPDFAplikacja.Location = new System.Drawing.Point(0, 160);
            this.btbPDFAplikacja.Name = "btbPDFAplikacja";
            this.btbPDFAplikacja.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbPDFAplikacja.NameWidth = 100;
            this.btbPDFAplikacja.NotPressed = 15u;
            this.btbPDFAplikacja.Pressed = 14u;
            this.btbPDFAplikacja.Size = new System.Drawing.Size(200, 40);
            this.btbPDFAplikacja.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbPDFAplikacja.TabIndex = 207;
            this.btbPDFAplikacja.TwoRows = true;
            this.btbPDFAplikacja.Value = "";
            this.btbPDFAplikacja.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbPDFAplikacja.GestureEvent += new GesturePlugin.GestureDelegate(this.btb_GestureEvent);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(5, 144);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(220, 20);
            this.label1.Text = "Wydruki graficzne (PDF):";
            // 
            // btbTekstoweLiniaKomend
            // 
            this.btbTekstoweLiniaKomend.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbTekstoweLiniaKomend.FieldName = "Parametry uruchomienia:";
            this.btbTekstoweLiniaKomend.InitValue = "<kliknij, aby ustawić>";
            this.btbTekstoweLiniaKomend.Location = new System.Drawing.Point(0, 96);
            this.btbTekstoweLiniaKomend.Name = "btbTekstoweLiniaKomend";
            this.btbTekstoweLiniaKomend.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbTekstoweLiniaKomend.NameWidth = 100;
            this.btbTekstoweLiniaKomend.NotPressed = 15u;
            this.btbTekstoweLiniaKomend.Pressed = 14u;
            this.btbTekstoweLiniaKomend.Size = new System.Drawing.Size(240, 40);
            this.btbTekstoweLiniaKomend.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbTekstoweLiniaKomend.TabIndex = 205;
            this.btbTekstoweLiniaKomend.TwoRows = true;
            this.btbTekstoweLiniaKomend.Value = "";
            this.btbTekstoweLiniaKomend.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbTekstoweLiniaKomend.GestureEvent += new GesturePlugin.GestureDelegate(this.btb_GestureEvent);
            // 
            // btbTekstoweAplikacja
            // 
            this.btbTekstoweAplikacja.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbTekstoweAplikacja.FieldName = "Aplikacja";
            this.btbTekstoweAplikacja.InitValue = "<kliknij, aby ustawić>";
            this.btbTekstoweAplikacja.Location = new System.Drawing.Point(0, 56);
            this.btbTekstoweAplikacja.Name = "btbTekstoweAplikacja";
            this.btbTekstoweAplikacja.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbTekstoweAplikacja.NameWidth = 100;
            this.btbTekstoweAplikacja.NotPressed = 15u;
            this.btbTekstoweAplikacja.Pressed = 14u;
            this.btbTekstoweAplikacja.Size = new System.Drawing.Size(200, 40);
            this.btbTekstoweAplikacja.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbTekstoweAplikacja.TabIndex = 195;
            this.btbTekstoweAplikacja.TwoRows = true;
            this.btbTekstoweAplikacja.Value = "";
            this.btbTekstoweAplikacja.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbTekstoweAplikacja.GestureEvent += new GesturePlugin.GestureDelegate(this.btb_GestureEvent);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(5, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(220, 20);
            this.label4.Text = "Wydruki tekstowe (TXT):";
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(5, 5);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(223, 30);
            this.label7.Text = "Otwieranie plików wydruków w zewnętrznych aplikacjach:";
            // 
            // btZapisz
            // 
            this.btZapisz.BackColor = System.Drawing.Color.White;
            this.btZapisz.ButtonText = "Zapisz";
            this.btZapisz.ButtonTextSecondLine = "";
            this.btZapisz.Location = new System.Drawing.Point(0, 280);
            this.btZapisz.Name = "btZapisz";
            this.btZapisz.NotPressed = 64u;
            this.btZapisz.Pressed = 65u;
            this.btZapisz.Size = new System.Drawing.Size(120, 40);
            this.btZapisz.TabIndex = 216;
            this.btZapisz.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btZapisz_MouseDown);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "\"Programy|*.exe|Wszystkie pliki|*.* ";
            // 
            // tabC
            // 
            this.tabC.Location = new System.Drawing.Point(200, 280);
            this.tabC.Name = "tabC";
            this.tabC.RadioButtonText = "C";
            this.tabC.RadioChecked = 66u;
            this.tabC.RadioNotChecked = 67u;
            this.tabC.Size = new System.Drawing.Size(40, 40);
            this.tabC.TabIndex = 219;
            this.tabC.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tab_MouseDown);
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(201, 207, 212);
            this.panel3.Controls.Add(this.cbPDF);
            this.panel3.Controls.Add(this.cbTxt);
            this.panel3.Controls.Add(this.rbSort);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Location = new System.Drawing.Point(0, 40);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(240, 240);
            // 
            // cbPDF
            // 
            this.cbPDF.CheckBoxText = "PDF";
            this.cbPDF.CheckChecked = 5u;
            this.cbPDF.CheckNotChecked = 4u;
            this.cbPDF.Location = new System.Drawing.Point(0, 160);
            this.cbPDF.Name = "cbPDF";
            this.cbPDF.Size = new System.Drawing.Size(240, 40);
            this.cbPDF.TabIndex = 224;
            // 
            // cbTxt
            // 
            this.cbTxt.CheckBoxText = "TXT";
            this.cbTxt.CheckChecked = 5u;
            this.cbTxt.CheckNotChecked = 4u;
            this.cbTxt.Location = new System.Drawing.Point(0, 120);
            this.cbTxt.Name = "cbTxt";
            this.cbTxt.Size = new System.Drawing.Size(240, 40);
            this.cbTxt.TabIndex = 221;
            // 
            // rbSort
            // 
            this.rbSort.CurrentItem = "0";
            this.rbSort.ForeColor = System.Drawing.Color.Black;
            this.rbSort.Items = new string[] {
                "Nazwy",
                "Daty utworzenia",
                "Typu pliku"};
            this.rbSort.LeftNotPressed = 0u;
            this.rbSort.LeftPressed = 2u;
            this.rbSort.Location = new System.Drawing.Point(0, 40);
            this.rbSort.Name = "rbSort";
            this.rbSort.RightNotPressed = 1u;
            this.rbSort.RightPressed = 3u;
            this.rbSort.Size = new System.Drawing.Size(240, 40);
            this.rbSort.TabIndex = 203;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(5, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(220, 30);
            this.label2.Text = "Sortuj listę wydruków według:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(5, 101);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(220, 30);
            this.label3.Text = "Pokaż pliki typu:";
            // 
            // colorButton1
            // 
            this.colorButton1.ButtonText = "";
            this.colorButton1.ButtonTextSecondLine = "";
            this.colorButton1.Location = new System.Drawing.Point(200, 56);
            this.colorButton1.Name = "colorButton1";
            this.colorButton1.NotPressed = 18u;
            this.colorButton1.Pressed = 19u;
            this.colorButton1.Size = new System.Drawing.Size(40, 40);
            this.colorButton1.TabIndex = 212;
            // 
            // WydrukiSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.tabC);
            this.Controls.Add(this.btZapisz);
            this.Controls.Add(this.tabB);
            this.Controls.Add(this.tabA);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel3);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "WydrukiSet";
            this.Text = "WydrukiSet";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.panel3, 0);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.tabA, 0);
            this.Controls.SetChildIndex(this.tabB, 0);
            this.Controls.SetChildIndex(this.btZapisz, 0);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.tabC, 0);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private BitmapRadioButton tabB;
        private BitmapRadioButton tabA;
        protected System.Windows.Forms.Panel panel1;
        private SGTM.BitmapTextBox btbPortDrukarki;
        private System.Windows.Forms.Label lbCo;
        protected System.Windows.Forms.Panel panel2;
        private SGTM.BitmapTextBox btbTekstoweAplikacja;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label7;
        private BitmapIGORadioButton rbFormat;
        private SGTM.BitmapTextBox btbPDFLiniaKomend;
        private SGTM.BitmapTextBox btbPDFAplikacja;
        private System.Windows.Forms.Label label1;
        private SGTM.BitmapTextBox btbTekstoweLiniaKomend;
        private SGTM.ColorButton btZapisz;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private SGTM.BitmapTextBox btbTypDrukarki;
        private SGTM.BitmapTextBox btbAdresSieciowej;
        private SGTM.ColorButton btTestuj;
        private BitmapRadioButton tabC;
        protected System.Windows.Forms.Panel panel3;
        private BitmapIGORadioButton rbSort;
        private System.Windows.Forms.Label label2;
        private BitmapCheckBox cbPDF;
        private BitmapCheckBox cbTxt;
        private System.Windows.Forms.Label label3;
        private SGTM.ColorButton btTestTxt;
        private SGTM.ColorButton btTestPdf;
        private SGTM.ColorButton colorButton1;
        private System.Windows.Forms.Label label5;
        private BitmapIGORadioButton rbCzcionka;
    }
}
