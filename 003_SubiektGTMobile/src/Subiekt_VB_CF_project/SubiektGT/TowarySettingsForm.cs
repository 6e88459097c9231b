/*
 * A settings dialog for the goods list with two modes. Historia mode covers how many days history
 * is kept, a request to clear history, and an available-only filter. Szukanie mode covers the
 * search field, group and kind filters, sort order and the same available-only filter.
 * ShowDialog(Mode) copies the current Settings values into the controls, brings the panel for that
 * mode to the front and opens the form modally. The OK button then runs HistoriaOK or FindOK
 * according to the stored mode; each writes back to Settings and sets DialogResult, while the back
 * button sets Cancel. Group and kind are chosen with the shared Forms.gComboBox, and local
 * database dictionaries convert between their ids and display names.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SubiektGTMobile;
using SubiektGTMobile.AppCode;
using Settings = SGTM.AppCode.Settings;
using localDB = SubiektGTMobile.localDB;



namespace SGTM
{
    public class TowarySettingsForm : MasterForm
    {
        private System.ComponentModel.IContainer components;
        private Panel panelMoi;
        private Panel panelMoiWarunki;
        private CheckBox cbMoiGrupa;
        private Label label6;
        private CheckBox cbEnabledMoi;
        private Label label4;
        private Panel panelSzukanie;        
        private CheckBox cbMoiRodzaj;
        private Panel panelHistoria;
        private Label lbWyczyszczona;
        private ColorButton tbtHistoria;        
        private RadioButton rbMoiOpis;
        private RadioButton rbMoiNazwa;
        protected TextBox tbMoiNazwa;
        protected TextBox tbMoiRodzaj;
        protected TextBox tbMoiGrupa;
        private Label label3;        
        private BitmapTextBox btbGrupa;
        private BitmapTextBox btbRodzaj;
        private BitmapTextBox btbHistoria;
        private ColorButton colorButton1;
        private BitmapIGORadioButton rbFind;
        private Label label1;
        private Label label2;
        private BitmapCheckBox cbNiezerowe;
        private BitmapIGORadioButton rbSortuj;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// btPowrot and panelTytul come from MasterForm. The three panels overlap under the title,
        /// so only the one brought to front by ShowDialog is visible. The SetChildIndex(…, 0) calls
        /// run in order, which leaves btPowrot on top of the z-order, then panelTytul, then the OK
        /// button.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelMoi = new System.Windows.Forms.Panel();
            this.panelMoiWarunki = new System.Windows.Forms.Panel();
            this.tbMoiNazwa = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.rbMoiOpis = new System.Windows.Forms.RadioButton();
            this.rbMoiNazwa = new System.Windows.Forms.RadioButton();
            this.cbMoiRodzaj = new System.Windows.Forms.CheckBox();
            this.cbMoiGrupa = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbMoiRodzaj = new System.Windows.Forms.TextBox();
            this.tbMoiGrupa = new System.Windows.Forms.TextBox();
            this.cbEnabledMoi = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.panelSzukanie = new System.Windows.Forms.Panel();            
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.rbFind = new SubiektGTMobile.BitmapIGORadioButton();
            this.btbRodzaj = new SGTM.BitmapTextBox();
            this.btbGrupa = new SGTM.BitmapTextBox();            
            this.panelHistoria = new System.Windows.Forms.Panel();
            this.cbNiezerowe = new SubiektGTMobile.BitmapCheckBox();
            this.btbHistoria = new SGTM.BitmapTextBox();
            this.lbWyczyszczona = new System.Windows.Forms.Label();
            this.tbtHistoria = new SGTM.ColorButton();            
            this.colorButton1 = new SGTM.ColorButton();
            this.rbSortuj = new SubiektGTMobile.BitmapIGORadioButton();            
            this.panelMoi.SuspendLayout();
            this.panelMoiWarunki.SuspendLayout();
            this.panelSzukanie.SuspendLayout();
            this.panelHistoria.SuspendLayout();
            this.SuspendLayout();            
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.Click += new System.EventHandler(this.btPowrot_Click);
            this.panelMoi.Controls.Add(this.panelMoiWarunki);
            this.panelMoi.Controls.Add(this.cbEnabledMoi);
            this.panelMoi.Controls.Add(this.label4);
            this.panelMoi.Location = new System.Drawing.Point(0, 43);
            this.panelMoi.Name = "panelMoi";
            this.panelMoi.Size = new System.Drawing.Size(240, 234);
            this.panelMoi.Visible = false;
            // 
            // panelMoiWarunki
            // 
            this.panelMoiWarunki.Controls.Add(this.tbMoiNazwa);
            this.panelMoiWarunki.Controls.Add(this.label3);
            this.panelMoiWarunki.Controls.Add(this.rbMoiOpis);
            this.panelMoiWarunki.Controls.Add(this.rbMoiNazwa);
            this.panelMoiWarunki.Controls.Add(this.cbMoiRodzaj);
            this.panelMoiWarunki.Controls.Add(this.cbMoiGrupa);
            this.panelMoiWarunki.Controls.Add(this.label6);
            this.panelMoiWarunki.Controls.Add(this.tbMoiRodzaj);
            this.panelMoiWarunki.Controls.Add(this.tbMoiGrupa);
            this.panelMoiWarunki.Enabled = false;
            this.panelMoiWarunki.Location = new System.Drawing.Point(3, 44);
            this.panelMoiWarunki.Name = "panelMoiWarunki";
            this.panelMoiWarunki.Size = new System.Drawing.Size(234, 180);
            // 
            // tbMoiNazwa
            // 
            this.tbMoiNazwa.Location = new System.Drawing.Point(82, 51);
            this.tbMoiNazwa.Name = "tbMoiNazwa";
            this.tbMoiNazwa.Size = new System.Drawing.Size(128, 21);
            this.tbMoiNazwa.TabIndex = 151;
            this.tbMoiNazwa.Text = "Aaa";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(16, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(153, 20);
            this.label3.Text = "zawiera:";
            // 
            // rbMoiOpis
            // 
            this.rbMoiOpis.Location = new System.Drawing.Point(158, 14);
            this.rbMoiOpis.Name = "rbMoiOpis";
            this.rbMoiOpis.Size = new System.Drawing.Size(70, 20);
            this.rbMoiOpis.TabIndex = 155;
            this.rbMoiOpis.Text = "Opis";
            // 
            // rbMoiNazwa
            // 
            this.rbMoiNazwa.Location = new System.Drawing.Point(81, 14);
            this.rbMoiNazwa.Name = "rbMoiNazwa";
            this.rbMoiNazwa.Size = new System.Drawing.Size(70, 20);
            this.rbMoiNazwa.TabIndex = 154;
            this.rbMoiNazwa.Text = "Nazwa";
            // 
            // cbMoiRodzaj
            // 
            this.cbMoiRodzaj.Location = new System.Drawing.Point(16, 149);
            this.cbMoiRodzaj.Name = "cbMoiRodzaj";
            this.cbMoiRodzaj.Size = new System.Drawing.Size(65, 20);
            this.cbMoiRodzaj.TabIndex = 147;
            this.cbMoiRodzaj.Text = "rodzaj:";
            // 
            // cbMoiGrupa
            // 
            this.cbMoiGrupa.Location = new System.Drawing.Point(16, 111);
            this.cbMoiGrupa.Name = "cbMoiGrupa";
            this.cbMoiGrupa.Size = new System.Drawing.Size(60, 20);
            this.cbMoiGrupa.TabIndex = 146;
            this.cbMoiGrupa.Text = "grupa:";            
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(16, 15);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(153, 20);
            this.label6.Text = "Pole:";
            // 
            // tbMoiRodzaj
            // 
            this.tbMoiRodzaj.Location = new System.Drawing.Point(93, 149);
            this.tbMoiRodzaj.Name = "tbMoiRodzaj";
            this.tbMoiRodzaj.Size = new System.Drawing.Size(128, 21);
            this.tbMoiRodzaj.TabIndex = 141;
            this.tbMoiRodzaj.Text = "Aaa";            
            // 
            // tbMoiGrupa
            // 
            this.tbMoiGrupa.Location = new System.Drawing.Point(93, 111);
            this.tbMoiGrupa.Name = "tbMoiGrupa";
            this.tbMoiGrupa.Size = new System.Drawing.Size(128, 21);
            this.tbMoiGrupa.TabIndex = 139;
            this.tbMoiGrupa.Text = "Aaa";            
            // 
            // cbEnabledMoi
            // 
            this.cbEnabledMoi.Location = new System.Drawing.Point(19, 19);
            this.cbEnabledMoi.Name = "cbEnabledMoi";
            this.cbEnabledMoi.Size = new System.Drawing.Size(200, 20);
            this.cbEnabledMoi.TabIndex = 124;
            this.cbEnabledMoi.Text = "Włącz \"Moje towary\"";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(85, 235);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(159, 20);
            this.label4.Text = "Stefan";
            // 
            // panelSzukanie
            // 
            this.panelSzukanie.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.panelSzukanie.Controls.Add(this.rbSortuj);
            this.panelSzukanie.Controls.Add(this.btbGrupa);
            this.panelSzukanie.Controls.Add(this.rbFind);
            this.panelSzukanie.Controls.Add(this.label2);
            this.panelSzukanie.Controls.Add(this.label1);
            this.panelSzukanie.Controls.Add(this.btbRodzaj);
            this.panelSzukanie.Location = new System.Drawing.Point(0, 40);
            this.panelSzukanie.Name = "panelSzukanie";
            this.panelSzukanie.Size = new System.Drawing.Size(240, 200);              
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(14, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Filtruj wyniki:";
            // 
            // label1           
            // 
            this.label1.Location = new System.Drawing.Point(14, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "Szukaj po polu:";
            // 
            // rbFind
            // 
            this.rbFind.CurrentItem = "0";
            this.rbFind.Items = new string[] {
        "InsTYNKT",
        "Symbol / Nazwa",
        "Opis"};
            this.rbFind.LeftNotPressed = ((uint)(0u));
            this.rbFind.LeftPressed = ((uint)(2u));
            this.rbFind.Location = new System.Drawing.Point(0, 19);
            this.rbFind.Name = "rbFind";
            this.rbFind.RightNotPressed = ((uint)(1u));
            this.rbFind.RightPressed = ((uint)(3u));
            this.rbFind.Size = new System.Drawing.Size(240, 40);
            this.rbFind.TabIndex = 160;            
            // 
            // btbRodzaj
            // 
            this.btbRodzaj.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbRodzaj.FieldName = "Pokaż rodzaj:";
            this.btbRodzaj.InitValue = "<kliknij, aby ustawić>";
            this.btbRodzaj.Location = new System.Drawing.Point(0, 120);
            this.btbRodzaj.Name = "btbRodzaj";
            this.btbRodzaj.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbRodzaj.NameWidth = 100;
            this.btbRodzaj.NotPressed = ((uint)(15u));
            this.btbRodzaj.Pressed = ((uint)(14u));
            this.btbRodzaj.Size = new System.Drawing.Size(240, 40);
            this.btbRodzaj.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbRodzaj.TabIndex = 159;
            this.btbRodzaj.TwoRows = true;
            this.btbRodzaj.Value = "Wro";
            this.btbRodzaj.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbRodzaj.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbFindRodzaj_MouseDown);
            // 
            // btbGrupa
            // 
            this.btbGrupa.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbGrupa.FieldName = "Pokaż towary z grupy:";
            this.btbGrupa.InitValue = "<kliknij, aby ustawić>";
            this.btbGrupa.Location = new System.Drawing.Point(0, 80);
            this.btbGrupa.Name = "btbGrupa";
            this.btbGrupa.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbGrupa.NameWidth = 100;
            this.btbGrupa.NotPressed = ((uint)(15u));
            this.btbGrupa.Pressed = ((uint)(14u));
            this.btbGrupa.Size = new System.Drawing.Size(240, 40);
            this.btbGrupa.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbGrupa.TabIndex = 155;
            this.btbGrupa.TwoRows = true;
            this.btbGrupa.Value = "Wro";
            this.btbGrupa.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbGrupa.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbFindGrupa_MouseDown);
            // 
            // panelHistoria
            // 
            this.panelHistoria.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.panelHistoria.Controls.Add(this.cbNiezerowe);
            this.panelHistoria.Controls.Add(this.btbHistoria);
            this.panelHistoria.Controls.Add(this.lbWyczyszczona);
            this.panelHistoria.Controls.Add(this.tbtHistoria);
            this.panelHistoria.Location = new System.Drawing.Point(0, 40);
            this.panelHistoria.Name = "panelHistoria";
            this.panelHistoria.Size = new System.Drawing.Size(240, 240);              
            // 
            // cbNiezerowe
            // 
            this.cbNiezerowe.CheckBoxText = "Pokaż tylko dostępne towary";
            this.cbNiezerowe.CheckChecked = ((uint)(5u));
            this.cbNiezerowe.CheckNotChecked = ((uint)(4u));
            this.cbNiezerowe.Location = new System.Drawing.Point(0, 200);
            this.cbNiezerowe.Name = "cbNiezerowe";
            this.cbNiezerowe.Size = new System.Drawing.Size(240, 40);
            this.cbNiezerowe.TabIndex = 161;            
            // 
            // btbHistoria
            // 
            this.btbHistoria.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbHistoria.FieldName = "Liczba dni, przez które trzymana jest historia";
            this.btbHistoria.InitValue = "<kliknij, aby ustawić>";
            this.btbHistoria.Location = new System.Drawing.Point(0, 16);
            this.btbHistoria.Name = "btbHistoria";
            this.btbHistoria.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbHistoria.NameWidth = 100;
            this.btbHistoria.NotPressed = ((uint)(15u));
            this.btbHistoria.Pressed = ((uint)(14u));
            this.btbHistoria.Size = new System.Drawing.Size(240, 40);
            this.btbHistoria.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbHistoria.TabIndex = 146;
            this.btbHistoria.TwoRows = true;
            this.btbHistoria.Value = "30";
            this.btbHistoria.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbHistoria.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbHistoria_MouseDown);
            // 
            // lbWyczyszczona
            // 
            this.lbWyczyszczona.Location = new System.Drawing.Point(28, 104);
            this.lbWyczyszczona.Name = "lbWyczyszczona";
            this.lbWyczyszczona.Size = new System.Drawing.Size(185, 20);
            this.lbWyczyszczona.Text = "Historia została usunięta";
            this.lbWyczyszczona.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbWyczyszczona.Visible = false;
            // 
            // tbtHistoria
            // 
            this.tbtHistoria.BackColor = System.Drawing.Color.White;
            this.tbtHistoria.ButtonText = "Wyczyść historię";
            this.tbtHistoria.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.tbtHistoria.Location = new System.Drawing.Point(60, 127);
            this.tbtHistoria.Name = "tbtHistoria";
            this.tbtHistoria.NotPressed = ((uint)(7u));
            this.tbtHistoria.Pressed = ((uint)(6u));
            this.tbtHistoria.Size = new System.Drawing.Size(120, 40);
            this.tbtHistoria.TabIndex = 141;
            this.tbtHistoria.Click += new System.EventHandler(this.tbHistoria_Click);            
            // 
            // colorButton1
            // 
            this.colorButton1.BackColor = System.Drawing.Color.White;
            this.colorButton1.ButtonText = "OK";
            this.colorButton1.Location = new System.Drawing.Point(0, 280);
            this.colorButton1.Name = "colorButton1";
            this.colorButton1.NotPressed = ((uint)(9u));
            this.colorButton1.Pressed = ((uint)(8u));
            this.colorButton1.Size = new System.Drawing.Size(240, 40);
            this.colorButton1.TabIndex = 148;
            this.colorButton1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.colorButton1_MouseDown);            
            // 
            // rbSortuj
            // 
            this.rbSortuj.CurrentItem = "0";
            this.rbSortuj.Items = new string[] {
        "Sortuj po symbolu",
        "Sortuj po nazwie"};
            this.rbSortuj.LeftNotPressed = ((uint)(0u));
            this.rbSortuj.LeftPressed = ((uint)(2u));
            this.rbSortuj.Location = new System.Drawing.Point(0, 160);
            this.rbSortuj.Name = "rbSortuj";
            this.rbSortuj.RightNotPressed = ((uint)(1u));
            this.rbSortuj.RightPressed = ((uint)(3u));
            this.rbSortuj.Size = new System.Drawing.Size(240, 40);
            this.rbSortuj.TabIndex = 161;            
            // 
            // TowarySettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.colorButton1);
            this.Controls.Add(this.panelSzukanie);
            this.Controls.Add(this.panelHistoria);
            this.Controls.Add(this.panelMoi);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "TowarySettingsForm";
            this.Text = "KontrahentFindSettings";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.panelMoi, 0);
            this.Controls.SetChildIndex(this.panelHistoria, 0);
            this.Controls.SetChildIndex(this.panelSzukanie, 0);
            this.Controls.SetChildIndex(this.colorButton1, 0);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.panelMoi.ResumeLayout(false);
            this.panelMoiWarunki.ResumeLayout(false);            
            this.panelSzukanie.ResumeLayout(false);
            this.panelHistoria.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public TowarySettingsForm()
        {
            InitializeComponent();            
        }
        /// <summary>
        /// mode is kept after ShowDialog returns so that colorButton1_MouseDown knows which save
        /// routine to run.
        /// </summary>
        Mode mode;
        bool nieZerowe;
        string findField;
        int findGrupa;
        int findRodzaj;
        /// <summary>
        /// Modes other than Historia and Szukanie skip the switch, so only the available-only
        /// checkbox is loaded before the form opens.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowDialog(Mode mode)
        {
            this.mode = mode;
            switch (mode)
            {
                case Mode.Historia:
                    SetTitle("Towary", "Parametry historii");
                    panelHistoria.BringToFront();

                    btbHistoria.Value = Settings.Historia_Tw.ToString();                    
                    lbWyczyszczona.Visible = false;
                    // clearHistory is reset on every Historia opening, so a clear request from an
                    // earlier showing does not carry over.
                    clearHistory = false;

                    break;
                case Mode.Szukanie:
                    SetTitle("Towary", "Parametry wyszukiwania");
                    panelSzukanie.BringToFront();

                    //ustawienie "szukaj po polu:"
                    if (Settings.TowarFind_useInstynkt)
                    {
                        // The flags are checked in order InsTYNKT, Symbol / Nazwa, Opis, and the
                        // first one that is true wins. If none is set, rbFind keeps its previous
                        // selection. These strings must match rbFind.Items and the case labels in
                        // FindOK exactly.
                        rbFind.CurrentItem = "InsTYNKT";
                        findField = "InsTYNKT";
                    }
                    else if (Settings.TowarFind_useNazwa)
                    {
                        rbFind.CurrentItem = "Symbol / Nazwa";
                        findField = "Symbol / Nazwa";
                    }
                    else if (Settings.TowarFind_useOpis)
                    {
                        rbFind.CurrentItem = "Opis";
                        findField = "Opis";
                    }

                    //wyszukiwanie towarów z danej grupy (filtr)
                    findGrupa = Settings.TowarFind_grupa;
                    // Ids are shown as names. FindOK turns the displayed names back into ids with
                    // the matching getID calls, so a value only round-trips if its name maps back
                    // to the same id.
                    btbGrupa.Value = localDB.LocalDatabase.Slowniki.TowarGrupy_getName(findGrupa);
                    //rodzaj
                    findRodzaj = Settings.TowarFind_rodzaj;
                    btbRodzaj.Value = localDB.LocalDatabase.Slowniki.RodzajeTowaru_getNazwa(findRodzaj);
                    //sortowanie
                    if (Settings.TowarFind_poleSortowane == 0)
                    {
                        rbSortuj.CurrentItem = "Sortuj po symbolu";
                    }
                    else if (Settings.TowarFind_poleSortowane == 1)
                    {
                        rbSortuj.CurrentItem = "Sortuj po nazwie";  
                    }                    
                    break;
            }
            nieZerowe = Settings.TowarFind_nieZerowe;
            cbNiezerowe.Checked = nieZerowe;
            // The base ShowDialog returns once a handler sets DialogResult, which closes the modal
            // form.
            return this.ShowDialog();
        }
        bool historyChange = false;
        /// <summary>
        /// HistoryChange is only reset inside HistoriaOK, not when the form opens. After a Cancel
        /// or a Szukanie showing, it still holds the value from the last Historia OK.
        /// </summary>
        public bool HistoryChange
        {
            get
            {
                return historyChange;
            }
        }
        bool clearHistory = false;
        /// <summary>
        /// The form only records the clear request and shows a label. The caller reads this flag
        /// and performs the clearing itself.
        /// </summary>
        public bool ClearHistory
        {
            get
            {
                return clearHistory;
            }
        }
        /// <summary>
        /// btbHistoria.Value is read with int.Parse, which throws if the text is not an integer.
        /// Example: the setting is 30, the user enters 14, nothing is cleared and the checkbox is
        /// unchanged; the result is Historia_Tw 14 with DialogResult OK. If nothing at all changed,
        /// the result is Cancel even though OK was pressed, so the caller can skip reloading.
        /// </summary>
        private void HistoriaOK()
        {
            historyChange = false;

            int newHistoriaSlow = int.Parse(btbHistoria.Value);
            if (Settings.Historia_Tw != newHistoriaSlow)
            {
                Settings.Historia_Tw = newHistoriaSlow;
                historyChange = true;
            }
            if (clearHistory)
            {
                historyChange = true;
            }
            // This comparison must run before the next line overwrites TowarFind_nieZerowe;
            // otherwise it would always find the two values equal.
            if (cbNiezerowe.Checked != Settings.TowarFind_nieZerowe)
            {
                historyChange = true;
            }
            Settings.TowarFind_nieZerowe = cbNiezerowe.Checked;
            this.DialogResult = historyChange ? DialogResult.OK : DialogResult.Cancel;
        }
        /// <summary>
        /// All three field flags are cleared first, so exactly one is set when rbFind holds a known
        /// item, and none is set otherwise. This routine always returns OK, whether or not anything
        /// changed.
        /// </summary>
        private void FindOK()
        {
            //pole
            Settings.TowarFind_useInstynkt = false;
            Settings.TowarFind_useNazwa = false;
            Settings.TowarFind_useOpis = false;
            switch (rbFind.CurrentItem)
            {
                case "InsTYNKT":Settings.TowarFind_useInstynkt = true;
                break;
                case "Symbol / Nazwa":Settings.TowarFind_useNazwa = true;
                break;
                case "Opis": Settings.TowarFind_useOpis = true;
                break;
            }
            //sortowanie
            switch (rbSortuj.CurrentItem)
            {
                case "Sortuj po symbolu" :
                    Settings.TowarFind_poleSortowane = 0;
                break;
                case "Sortuj po nazwie":

                    Settings.TowarFind_poleSortowane = 1;
                    break;
            }
            //grupa            
            
            Settings.TowarFind_grupa = localDB.LocalDatabase.Slowniki.TowarGrupy_getID(btbGrupa.Value);
            //rodzaj            
            Settings.TowarFind_rodzaj =
                localDB.LocalDatabase.Slowniki.RodzajeTowaru_getID(btbRodzaj.Value);
            //niezerowe
            Settings.TowarFind_nieZerowe = cbNiezerowe.Checked;

            this.DialogResult = DialogResult.OK;
        }
        protected void btPowrot_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// Only the request is recorded here; HistoriaOK later turns it into HistoryChange = true.
        /// </summary>
        private void tbHistoria_Click(object sender, EventArgs e)
        {
            clearHistory = true;
            lbWyczyszczona.Visible = true;
        }
        
        private void tbFindGrupa_MouseDown(object sender, MouseEventArgs e)
        {
            // This relies on Forms.LoadForms1 having already created gComboBox. The displayed
            // value changes only on OK, so cancelling the picker keeps the previous group.
            GridComboBox gcb = Forms.gComboBox;
            gcb.Owner = this;            
            gcb.ShowDialog("Grupa", localDB.LocalDatabase.Slowniki.TowarGrupy_List());
           
            if (gcb.DialogResult == DialogResult.OK)
            {
                btbGrupa.Value = gcb.Value;
            }
        }

        private void tbFindRodzaj_MouseDown(object sender, MouseEventArgs e)
        {
            GridComboBox gcb = Forms.gComboBox;
            gcb.Owner = this;
            gcb.ShowDialog("Rodzaj", localDB.LocalDatabase.Slowniki.RodzajeTowarow_List());

            if (gcb.DialogResult == DialogResult.OK)
            {
                btbRodzaj.Value = gcb.Value;
            }
        }

        /// <summary>
        /// The OK action is bound to MouseDown rather than Click, so it fires as soon as the button
        /// is pressed.
        /// </summary>
        private void colorButton1_MouseDown(object sender, MouseEventArgs e)
        {
            switch (mode)
            {
                case Mode.Historia: { HistoriaOK(); }
                    break;
                case Mode.Szukanie: { FindOK(); }
                    break;
            }
        }
        
        private void btbHistoria_MouseDown(object sender, MouseEventArgs e)
        {
            // The edited text becomes btbHistoria.Value, which HistoriaOK later parses. It is
            // requested as ResultType.mInt.
            SetBitmapTextBox(btbHistoria,"Liczba dni",3,ResultType.mInt);
        }
    }
}
