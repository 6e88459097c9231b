/*
 * Edits three groups of Kontrahenci settings in one form: history retention, the VIP filter and
 * the search options. ShowDialog(Mode) stores the mode, brings the matching panel to the front and
 * fills its controls from Settings. The other two panels stay stacked behind it in the same place.
 * Every OK button routes through btOK_Click, which uses the stored mode to call HistoriaOK, FindOK
 * or MoiOK. Each of these writes to Settings and sets DialogResult, which closes the modal form.
 * The caller then reads DialogResult together with ClearHistory, HistoryChange or
 * zmienioneSortowanie to decide what to reload.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SGTM.AppCode;
using static SGTM.AppCode.DataProvider;
using static SGTM.Forms;
using SubiektGTMobile;
using SubiektGTMobile.localDB;

namespace SGTM
{
    public class KontrahenciSettingsForm : MasterForm
    {

        /// <summary>
        /// Set by ShowDialog(Mode) and read by btOK_Click to pick the save routine, so a form shown
        /// through the plain ShowDialog has no mode chosen for its OK buttons.
        /// </summary>
        private Mode mode;

        //settingsHelpers
        //auto vipy
        public bool zmienioneSortowanie = false;
        /// <summary>
        /// Working copies of the VIP filter. They are loaded from Settings in Moi mode, updated by
        /// the edit handlers and written back only in MoiOK, so leaving with the back button
        /// changes nothing. moiGrupa and moiCecha hold dictionary IDs, and -1 is also what the
        /// reset button stores.
        /// </summary>
        private bool moiAuto = false;
        private String moiNazwa = "";
        private String moiMsc = "";
        private int moiGrupa = -1;
        private int moiCecha = -1;
        //historia
        private bool historyChange;
        /// <summary>
        /// clearHistory only records the request; this form deletes no history itself, so the
        /// caller must read ClearHistory after the dialog returns. historyChange is recomputed on
        /// each HistoriaOK.
        /// </summary>
        private bool clearHistory;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelSzukanie;
        private System.Windows.Forms.Panel panelMoi;
        private System.Windows.Forms.Panel panelHistoria;
        private ColorButton tbHistoria;
        private System.Windows.Forms.Label lbWyczyszczona;
        private BitmapTextBox btbMoiNazwa;
        private BitmapTextBox btbHistoria;
        private ColorButton btOK;
        private BitmapTextBox btbCecha;
        private BitmapTextBox btbGrupa;
        private BitmapTextBox btbMoiMsc;
        private SubiektGTMobile.BitmapCheckBox cbMoiAuto;
        private System.Windows.Forms.Label label1;
        private SubiektGTMobile.BitmapIGORadioButton rbSzukaj;
        private System.Windows.Forms.Label label2;
        private BitmapTextBox btbGrupaF;
        private BitmapTextBox btbCechaF;
        private ColorButton colorButton1;
        private ColorButton colorButton2;
        private ColorButton btResetuj;
        private SubiektGTMobile.BitmapIGORadioButton rbSortujFind;
        private SubiektGTMobile.BitmapIGORadioButton rbSortujVIP;

        public KontrahenciSettingsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prepares the panel for the requested mode and blocks until DialogResult is set by a save
        /// routine, the back button or the reset button. Each mode reloads its controls from
        /// Settings on every call, so one instance can be reused.
        /// </summary>
        public DialogResult ShowDialog(Mode mode)
        {

            this.mode = mode;

            switch (mode)
            {
                case Mode.Historia:
                    SetTitle("Kontrahenci", "Parametry historii");
                    panelHistoria.BringToFront();
                    btbHistoria.Value = Settings.Historia_Kh.ToString();
                    lbWyczyszczona.Visible = false;
                    clearHistory = false;
                    btOK.ButtonText = "OK";
                    break;
                    
                case Mode.Moi:
                    SetTitle("Kontrahenci", "Parametry VIP");
                    panelMoi.BringToFront();
                    moiAuto = Settings.MoiKontrahenci_moiAuto;
                    moiCecha = Settings.MoiKontrahenci_cecha;
                    moiGrupa = Settings.MoiKontrahenci_grupa;
                    moiNazwa = Settings.MoiKontrahenci_nazwa;
                    moiMsc = Settings.MoiKontrahenci_miejscowosc;
                    btbMoiNazwa.Value = moiNazwa;
                    btbMoiMsc.Value = moiMsc;
                    btbCecha.Value = LocalDatabase.Slowniki.CechyKh_getName(moiCecha);
                    btbGrupa.Value = LocalDatabase.Slowniki.GrupyKh_getName(moiGrupa);
                    cbMoiAuto.Checked = Settings.MoiKontrahenci_moiAuto;
                    btOK.ButtonText = "Ok";

                    // Only the stored values 0 and 1 are mapped to an item; any other value leaves
                    // the control on whatever item it already shows.
                    if (Settings.KontrahentFind_poleSortowane == 0)
                    {
                        rbSortujVIP.CurrentItem = "Sortuj według symbolu";       
                    }
                    else if (Settings.KontrahentFind_poleSortowane == 1)
                    {
                        rbSortujVIP.CurrentItem = "Sortuj według nazwy";       
                    }
                    // Cleared on each open, so the caller sees true only when this session's MoiOK
                    // changed the sort field.
                    zmienioneSortowanie = false;

                    break;

                case Mode.Szukanie:
                    SetTitle("Kontrahenci", "Parametry wyszukiwania");
                    panelSzukanie.BringToFront();
                    // When several flags are set, the first match in this order wins: InsTYNKT,
                    // Miejscowość, Ulica, Symbol, NIP. When none is set, the control keeps its
                    // current item.
                    if (Settings.KontrahentFind_useInstynkt)
                    {
                        rbSzukaj.CurrentItem = "InsTYNKT";
                    }
                    else if (Settings.KontrahentFind_useMiejscowosc)
                    {
                        rbSzukaj.CurrentItem = "Miejscowość";        
                    }
                    else if (Settings.KontrahentFind_useUlica)
                    {
                        rbSzukaj.CurrentItem = "Ulica";        
                    }
                    else if (Settings.KontrahentFind_useSymbol)
                    {
                        rbSzukaj.CurrentItem = "Symbol / Nazwa";        
                    }
                    else if (Settings.KontrahentFind_useNIP)
                    {
                        rbSzukaj.CurrentItem = "NIP";        
                    }

                    if (Settings.KontrahentFind_poleSortowane == 0)
                    {
                        rbSortujFind.CurrentItem = "Sortuj według symbolu";       
                    }
                    else if (Settings.KontrahentFind_poleSortowane == 1)
                    {
                        rbSortujFind.CurrentItem = "Sortuj według nazwy";       
                    }
                    
                    // The boxes show dictionary names rather than IDs; FindOK converts the names
                    // back to IDs when saving.
                    btbCechaF.Value = LocalDatabase.Slowniki.CechyKh_getName(Settings.KontrahentFind_cecha);
                    btbGrupaF.Value = LocalDatabase.Slowniki.GrupyKh_getName(Settings.KontrahentFind_grupa);
                    btOK.ButtonText = "OK";
                    break;
            }

            return base.ShowDialog();
        }

        #region settingsForms

        /// <summary>
        /// Cancel closes the form without writing anything, because every save routine runs only
        /// from the OK buttons.
        /// </summary>
        protected void btPowrot_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        #region moi


        /// <summary>
        /// Both text boxes share this handler, which tells them apart by sender. After
        /// SetBitmapTextBox returns with the caption, the length limit and the string result type,
        /// the box's Value is copied into the matching working copy.
        /// </summary>
        private void btbWartoscMoi_MouseDown(object sender, MouseEventArgs e)
        {
            if (sender == btbMoiNazwa)
            {
                SetBitmapTextBox(btbMoiNazwa, "Nazwa", 50, ResultType.mString);
                moiNazwa = btbMoiNazwa.Value;
            }
            else if (sender == btbMoiMsc)
            {
                SetBitmapTextBox(btbMoiMsc, "Miejscowość", 40, ResultType.mString);
                moiMsc = btbMoiMsc.Value;
            }
        }

        /// <summary>
        /// Compares each working copy with Settings and stores only the differences, recording in
        /// ch whether any filter value changed.
        /// </summary>
        private void MoiOK()
        {
            Boolean ch = false;
            if (Settings.MoiKontrahenci_cecha != moiCecha)
            {
                Settings.MoiKontrahenci_cecha = moiCecha;
                ch = true;
            }
            if (Settings.MoiKontrahenci_grupa != moiGrupa)
            {
                Settings.MoiKontrahenci_grupa = moiGrupa;
                ch = true;
            }
            if (!Settings.MoiKontrahenci_miejscowosc.Equals(moiMsc))
            {
                Settings.MoiKontrahenci_miejscowosc = moiMsc;
                ch = true;
            }
            if (!Settings.MoiKontrahenci_nazwa.Equals(moiNazwa))
            {
                Settings.MoiKontrahenci_nazwa = moiNazwa;
                ch = true;
            }
            if (moiAuto != Settings.MoiKontrahenci_moiAuto)
            {
                Settings.MoiKontrahenci_moiAuto = moiAuto;
                ch = true;
            }

            // The sort field is shared with the search panel. Changing it here sets only
            // zmienioneSortowanie and not ch, so a change to the sort order alone ends with Cancel
            // while zmienioneSortowanie is true.
            if (rbSortujVIP.CurrentItem.EndsWith("symbolu"))
            {
                if (Settings.KontrahentFind_poleSortowane == 1)
                {
                    Settings.KontrahentFind_poleSortowane = 0;
                    zmienioneSortowanie = true;  
                }      
            }
            else if (rbSortujVIP.CurrentItem.EndsWith("nazwy"))
            {
                if (Settings.KontrahentFind_poleSortowane == 0)
                {
                    Settings.KontrahentFind_poleSortowane = 1;
                    zmienioneSortowanie = true;  
                }      
            }

            // VIP flags in the local database are rebuilt only when a filter value changed, using
            // the values just stored in Settings. If that throws, the error is shown and
            // DialogResult is left unset, so the form stays open while the new values remain in
            // Settings.
            if (ch)
            {
                try
                {
                    tmgBox.ShowMessageBox(this, "Trwa synchronizacja VIPów", false, null);
                    LocalDatabase.Kontrahenci.SetAllVIP(Settings.MoiKontrahenci_nazwa, Settings.MoiKontrahenci_miejscowosc, Settings.MoiKontrahenci_grupa, Settings.MoiKontrahenci_cecha);
                    tmgBox.HideMessageBox();
                    DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
                }

            }
            else
            {
                DialogResult = DialogResult.Cancel;
            }
            
        }

        #endregion

        #region wysz

        /// <summary>
        /// Uses the shared gComboBox picker, owned by this form, for the VIP group and feature
        /// boxes. A choice updates both the displayed name and the working ID; closing the picker
        /// without OK keeps the previous values.
        /// </summary>
        private void btbGrupaCecha_MouseDown(object sender, MouseEventArgs e)
        {
            GridComboBox box = gComboBox;
            box.Owner = this;
            if (sender == btbGrupa)
            {
                box.ShowDialog("Grupa", LocalDatabase.Slowniki.GrupyKh_List());

                if (box.DialogResult == DialogResult.OK)
                {
                    btbGrupa.Value = box.Value;
                    moiGrupa = LocalDatabase.Slowniki.GrupyKh_getID(box.Value);
                }
            }
            else if (sender == btbCecha)
            {
                box.ShowDialog("Cecha", LocalDatabase.Slowniki.CechyKh_List());
                if (box.DialogResult == DialogResult.OK)
                {
                    btbCecha.Value = box.Value;
                    moiCecha = LocalDatabase.Slowniki.CechyKh_getID(box.Value);
                }
            }
        }

        /// <summary>
        /// Search-panel counterpart of the handler above, but it stores only the display name;
        /// FindOK looks up the IDs from these names when saving.
        /// </summary>
        private void btbGrupaCechaF_MouseDown(object sender, MouseEventArgs e)
        {
            GridComboBox box = gComboBox;
            box.Owner = this;
            if (sender == btbGrupaF)
            {
                box.ShowDialog("Grupa", LocalDatabase.Slowniki.GrupyKh_List());

                if (box.DialogResult == DialogResult.OK)
                {
                    btbGrupaF.Value = box.Value;
                }
            }
            else if (sender == btbCechaF)
            {
                box.ShowDialog("Cecha", LocalDatabase.Slowniki.CechyKh_List());
                if (box.DialogResult == DialogResult.OK)
                {
                    btbCechaF.Value = box.Value;
                }
            }
        }

        /// <summary>
        /// Copies the checkbox state into moiAuto, which MoiOK compares with Settings.
        /// </summary>
        private void rbMoiAuto_Clicked(object sender, EventArgs e)
        {
            moiAuto = cbMoiAuto.Checked;
        }

        #endregion

        #endregion

        #region settingsHelpers

        /// <summary>
        /// Lets the caller see, after the dialog closes, that the clear-history button was pressed
        /// during this session.
        /// </summary>
        public Boolean ClearHistory
        {
            get { return clearHistory; }
        }

        public Boolean HistoryChange
        {
            get { return historyChange; }
        }
        
        /// <summary>
        /// Only sets the flag and shows the confirmation label; the clearing is left to the caller,
        /// which checks ClearHistory.
        /// </summary>
        private void tbHistoria_Click(object sender, EventArgs e)
        {
            clearHistory = true;
            lbWyczyszczona.Visible = true;   
        }

        /// <summary>
        /// Opens the value editor with the limit 3 and the integer result type, which is what
        /// HistoriaOK parses.
        /// </summary>
        private void btbHistoria_MouseDown(object sender, MouseEventArgs e)
        {
            SetBitmapTextBox(btbHistoria, "Liczba dni", 3, ResultType.mInt);
        }

        /// <summary>
        /// Saves the retention days and reports OK when anything needs action. For example, with 30
        /// stored: entering 45 stores 45 and returns OK. Entering 30 without pressing clear returns
        /// Cancel. Entering 30 after pressing clear returns OK with HistoryChange true.
        /// </summary>
        private void HistoriaOK()
        {
            historyChange = false;
            // Parses the box text, which ShowDialog fills from Settings.Historia_Kh and the editor
            // limits to integers.
            int dni = Int32.Parse(btbHistoria.Value);
            if (Settings.Historia_Kh != dni)
            {
                Settings.Historia_Kh = dni;
                historyChange = true;
            }
            if (clearHistory)
            {
                historyChange = true;
            }

            DialogResult = historyChange
                               ? DialogResult.OK
                               : DialogResult.Cancel;
        }

        /// <summary>
        /// Saves the search options: the group and feature IDs looked up from the displayed names,
        /// one search-field flag and the sort field.
        /// </summary>
        private void FindOK()
        {
            // All five flags are cleared first, so exactly one stays set when the selected item
            // matches a case below; for any other text, none is set.
            Settings.KontrahentFind_useInstynkt = false;
            Settings.KontrahentFind_useMiejscowosc = false;
            Settings.KontrahentFind_useNIP = false;
            Settings.KontrahentFind_useSymbol = false;
            Settings.KontrahentFind_useUlica = false;
            Settings.KontrahentFind_grupa = LocalDatabase.Slowniki.GrupyKh_getID(btbGrupaF.Value);
            Settings.KontrahentFind_cecha = LocalDatabase.Slowniki.CechyKh_getID(btbCechaF.Value);
            switch (rbSzukaj.CurrentItem)
            {
                case "InsTYNKT":
                    Settings.KontrahentFind_useInstynkt = true;
                    break;
                case "Miejscowość":
                    Settings.KontrahentFind_useMiejscowosc = true;
                    break;
                case "NIP":
                    Settings.KontrahentFind_useNIP = true;
                    break;
                case "Symbol / Nazwa":
                    Settings.KontrahentFind_useSymbol = true;
                    break;
                case "Ulica":
                    Settings.KontrahentFind_useUlica = true;
                    break;
            }
            // Writes the same setting that the VIP panel edits, as 0 for symbol and 1 for name.
            switch (rbSortujFind.CurrentItem)
            {
                case "Sortuj według symbolu":
                    Settings.KontrahentFind_poleSortowane = 0;
                    break;
                case "Sortuj według nazwy":
                    Settings.KontrahentFind_poleSortowane = 1;
                    break;
            }
            // Always closes with Cancel, even though the settings above have already been written.
            DialogResult = DialogResult.Cancel;
        }

        #endregion

        /// <summary>
        /// Shared by all three panels' OK buttons; the stored mode decides which panel's values are
        /// saved.
        /// </summary>
        private void btOK_Click(object sender, EventArgs e)
        {
            switch (mode)
            {
                case Mode.Historia:
                    HistoriaOK();
                    break;
                case Mode.Szukanie:
                    FindOK();
                    break;
                case Mode.Moi:
                    MoiOK();
                    break;
            }
        }

        private void rbWysz_MouseDown(object sender, MouseEventArgs e)
        {
            FindOK(); 
        }

        /// <summary>
        /// Writes the default VIP filter to Settings before calling KhAPI.ResetVIP, so those
        /// defaults stay stored even if the call throws. In that case the error is shown and the
        /// form stays open; on success it closes with OK.
        /// </summary>
        private void btResetuj_MouseDown(object sender, MouseEventArgs e)
        {
            Settings.MoiKontrahenci_cecha = -1;
            Settings.MoiKontrahenci_grupa = -1;
            Settings.MoiKontrahenci_miejscowosc = "";
            Settings.MoiKontrahenci_nazwa = "";
            Settings.MoiKontrahenci_moiAuto = false;
            try
            {
                KhAPI.ResetVIP();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
            }
        }

        /// <summary>
        /// Disposes the designer container when disposing managed resources, then lets the base
        /// form release the rest.
        /// </summary>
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
        /// All three panels sit at the same location and size, so only the one that ShowDialog
        /// brings to the front is visible. SetChildIndex moves each listed control to index 0 in
        /// turn, which leaves the title panel and the back button above the panels.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelSzukanie = new System.Windows.Forms.Panel();
            this.colorButton1 = new ColorButton();
            this.label2 = new System.Windows.Forms.Label();
            this.btbGrupaF = new BitmapTextBox();
            this.btbCechaF = new BitmapTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.rbSzukaj = new SubiektGTMobile.BitmapIGORadioButton();
            this.panelMoi = new System.Windows.Forms.Panel();
            this.btResetuj = new ColorButton();
            this.cbMoiAuto = new SubiektGTMobile.BitmapCheckBox();
            this.btbMoiMsc = new BitmapTextBox();
            this.btbCecha = new BitmapTextBox();
            this.btOK = new ColorButton();
            this.btbGrupa = new BitmapTextBox();
            this.btbMoiNazwa = new BitmapTextBox();
            this.panelHistoria = new System.Windows.Forms.Panel();
            this.colorButton2 = new ColorButton();
            this.btbHistoria = new BitmapTextBox();
            this.lbWyczyszczona = new System.Windows.Forms.Label();
            this.tbHistoria = new ColorButton();
            this.rbSortujFind = new SubiektGTMobile.BitmapIGORadioButton();
            this.rbSortujVIP = new SubiektGTMobile.BitmapIGORadioButton();
            this.panelSzukanie.SuspendLayout();
            this.panelMoi.SuspendLayout();
            this.panelHistoria.SuspendLayout();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.Click += new System.EventHandler(this.btPowrot_Click);
            // 
            // panelSzukanie
            // 
            this.panelSzukanie.BackColor = System.Drawing.Color.FromArgb(201, 207, 212);
            this.panelSzukanie.Controls.Add(this.rbSortujFind);
            this.panelSzukanie.Controls.Add(this.rbSzukaj);
            this.panelSzukanie.Controls.Add(this.btbGrupaF);
            this.panelSzukanie.Controls.Add(this.colorButton1);
            this.panelSzukanie.Controls.Add(this.label2);
            this.panelSzukanie.Controls.Add(this.btbCechaF);
            this.panelSzukanie.Controls.Add(this.label1);
            this.panelSzukanie.Location = new System.Drawing.Point(0, 40);
            this.panelSzukanie.Name = "panelSzukanie";
            this.panelSzukanie.Size = new System.Drawing.Size(240, 280);
            // 
            // colorButton1
            // 
            this.colorButton1.BackColor = System.Drawing.Color.White;
            this.colorButton1.ButtonText = "OK";
            this.colorButton1.Location = new System.Drawing.Point(0, 240);
            this.colorButton1.Name = "colorButton1";
            this.colorButton1.NotPressed = ((uint)(9u));
            this.colorButton1.Pressed = ((uint)(8u));
            this.colorButton1.Size = new System.Drawing.Size(240, 40);
            this.colorButton1.TabIndex = 165;
            this.colorButton1.Click += new System.EventHandler(this.btOK_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(14, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "Filtruj wyniki:";
            // 
            // btbGrupaF
            // 
            this.btbGrupaF.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbGrupaF.FieldName = "Grupa:";
            this.btbGrupaF.InitValue = "<kliknij, aby ustawić>";
            this.btbGrupaF.Location = new System.Drawing.Point(0, 87);
            this.btbGrupaF.Name = "btbGrupaF";
            this.btbGrupaF.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbGrupaF.NameWidth = 100;
            this.btbGrupaF.NotPressed = ((uint)(15u));
            this.btbGrupaF.Pressed = ((uint)(14u));
            this.btbGrupaF.Size = new System.Drawing.Size(240, 40);
            this.btbGrupaF.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbGrupaF.TabIndex = 163;
            this.btbGrupaF.TwoRows = true;
            this.btbGrupaF.Value = "";
            this.btbGrupaF.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbGrupaF.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbGrupaCechaF_MouseDown);
            // 
            // btbCechaF
            // 
            this.btbCechaF.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbCechaF.FieldName = "Cecha:";
            this.btbCechaF.InitValue = "<kliknij, aby ustawić>";
            this.btbCechaF.Location = new System.Drawing.Point(0, 127);
            this.btbCechaF.Name = "btbCechaF";
            this.btbCechaF.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbCechaF.NameWidth = 100;
            this.btbCechaF.NotPressed = ((uint)(15u));
            this.btbCechaF.Pressed = ((uint)(14u));
            this.btbCechaF.Size = new System.Drawing.Size(240, 40);
            this.btbCechaF.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbCechaF.TabIndex = 162;
            this.btbCechaF.TwoRows = true;
            this.btbCechaF.Value = "";
            this.btbCechaF.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbCechaF.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbGrupaCechaF_MouseDown);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(14, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "Szukaj po polu:";
            // 
            // rbSzukaj
            // 
            this.rbSzukaj.Items = new string[] {
                "InsTYNKT",
                "Symbol / Nazwa",
                "Miejscowość",
                "Ulica",
                "NIP"};
            this.rbSzukaj.LeftNotPressed = ((uint)(0u));
            this.rbSzukaj.LeftPressed = ((uint)(2u));
            this.rbSzukaj.Location = new System.Drawing.Point(0, 23);
            this.rbSzukaj.Name = "rbSzukaj";
            this.rbSzukaj.RightNotPressed = ((uint)(1u));
            this.rbSzukaj.RightPressed = ((uint)(3u));
            this.rbSzukaj.Size = new System.Drawing.Size(240, 40);
            this.rbSzukaj.TabIndex = 0;
            // 
            // panelMoi
            // 
            this.panelMoi.BackColor = System.Drawing.Color.FromArgb(201, 207, 212);
            this.panelMoi.Controls.Add(this.rbSortujVIP);
            this.panelMoi.Controls.Add(this.btResetuj);
            this.panelMoi.Controls.Add(this.cbMoiAuto);
            this.panelMoi.Controls.Add(this.btbMoiMsc);
            this.panelMoi.Controls.Add(this.btbCecha);
            this.panelMoi.Controls.Add(this.btOK);
            this.panelMoi.Controls.Add(this.btbGrupa);
            this.panelMoi.Controls.Add(this.btbMoiNazwa);
            this.panelMoi.Location = new System.Drawing.Point(0, 40);
            this.panelMoi.Name = "panelMoi";
            this.panelMoi.Size = new System.Drawing.Size(240, 280);
            // 
            // btResetuj
            // 
            this.btResetuj.BackColor = System.Drawing.Color.White;
            this.btResetuj.ButtonText = "Resetuj";
            this.btResetuj.Location = new System.Drawing.Point(120, 240);
            this.btResetuj.Name = "btResetuj";
            this.btResetuj.NotPressed = ((uint)(7u));
            this.btResetuj.Pressed = ((uint)(6u));
            this.btResetuj.Size = new System.Drawing.Size(120, 40);
            this.btResetuj.TabIndex = 165;
            this.btResetuj.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btResetuj_MouseDown);
            // 
            // cbMoiAuto
            // 
            this.cbMoiAuto.CheckBoxText = "Włącz VIPów";
            this.cbMoiAuto.CheckChecked = ((uint)(5u));
            this.cbMoiAuto.CheckNotChecked = ((uint)(4u));
            this.cbMoiAuto.Location = new System.Drawing.Point(0, 0);
            this.cbMoiAuto.Name = "cbMoiAuto";
            this.cbMoiAuto.Size = new System.Drawing.Size(240, 40);
            this.cbMoiAuto.TabIndex = 164;
            this.cbMoiAuto.Click += new System.EventHandler(this.rbMoiAuto_Clicked);
            // 
            // btbMoiMsc
            // 
            this.btbMoiMsc.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbMoiMsc.FieldName = "Miejscowość";
            this.btbMoiMsc.InitValue = "<kliknij, aby ustawić>";
            this.btbMoiMsc.Location = new System.Drawing.Point(0, 80);
            this.btbMoiMsc.Name = "btbMoiMsc";
            this.btbMoiMsc.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbMoiMsc.NameWidth = 100;
            this.btbMoiMsc.NotPressed = ((uint)(15u));
            this.btbMoiMsc.Pressed = ((uint)(14u));
            this.btbMoiMsc.Size = new System.Drawing.Size(240, 40);
            this.btbMoiMsc.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbMoiMsc.TabIndex = 163;
            this.btbMoiMsc.TwoRows = true;
            this.btbMoiMsc.Value = "";
            this.btbMoiMsc.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbMoiMsc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbWartoscMoi_MouseDown);
            // 
            // btbCecha
            // 
            this.btbCecha.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbCecha.FieldName = "Cecha";
            this.btbCecha.InitValue = "<kliknij, aby ustawić>";
            this.btbCecha.Location = new System.Drawing.Point(0, 160);
            this.btbCecha.Name = "btbCecha";
            this.btbCecha.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbCecha.NameWidth = 100;
            this.btbCecha.NotPressed = ((uint)(15u));
            this.btbCecha.Pressed = ((uint)(14u));
            this.btbCecha.Size = new System.Drawing.Size(240, 40);
            this.btbCecha.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbCecha.TabIndex = 161;
            this.btbCecha.TwoRows = true;
            this.btbCecha.Value = "";
            this.btbCecha.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbCecha.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbGrupaCecha_MouseDown);
            // 
            // btOK
            // 
            this.btOK.BackColor = System.Drawing.Color.White;
            this.btOK.ButtonText = "OK";
            this.btOK.Location = new System.Drawing.Point(0, 240);
            this.btOK.Name = "btOK";
            this.btOK.NotPressed = ((uint)(64u));
            this.btOK.Pressed = ((uint)(65u));
            this.btOK.Size = new System.Drawing.Size(120, 40);
            this.btOK.TabIndex = 158;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btbGrupa
            // 
            this.btbGrupa.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbGrupa.FieldName = "Grupa";
            this.btbGrupa.InitValue = "<kliknij, aby ustawić>";
            this.btbGrupa.Location = new System.Drawing.Point(0, 120);
            this.btbGrupa.Name = "btbGrupa";
            this.btbGrupa.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbGrupa.NameWidth = 100;
            this.btbGrupa.NotPressed = ((uint)(15u));
            this.btbGrupa.Pressed = ((uint)(14u));
            this.btbGrupa.Size = new System.Drawing.Size(240, 40);
            this.btbGrupa.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbGrupa.TabIndex = 160;
            this.btbGrupa.TwoRows = true;
            this.btbGrupa.Value = "";
            this.btbGrupa.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbGrupa.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbGrupaCecha_MouseDown);
            // 
            // btbMoiNazwa
            // 
            this.btbMoiNazwa.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbMoiNazwa.FieldName = "Nazwa kontrahenta";
            this.btbMoiNazwa.InitValue = "<kliknij, aby ustawić>";
            this.btbMoiNazwa.Location = new System.Drawing.Point(0, 40);
            this.btbMoiNazwa.Name = "btbMoiNazwa";
            this.btbMoiNazwa.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbMoiNazwa.NameWidth = 100;
            this.btbMoiNazwa.NotPressed = ((uint)(15u));
            this.btbMoiNazwa.Pressed = ((uint)(14u));
            this.btbMoiNazwa.Size = new System.Drawing.Size(240, 40);
            this.btbMoiNazwa.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbMoiNazwa.TabIndex = 151;
            this.btbMoiNazwa.TwoRows = true;
            this.btbMoiNazwa.Value = "";
            this.btbMoiNazwa.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbMoiNazwa.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbWartoscMoi_MouseDown);
            // 
            // panelHistoria
            // 
            this.panelHistoria.BackColor = System.Drawing.Color.FromArgb(201, 207, 212);
            this.panelHistoria.Controls.Add(this.colorButton2);
            this.panelHistoria.Controls.Add(this.btbHistoria);
            this.panelHistoria.Controls.Add(this.lbWyczyszczona);
            this.panelHistoria.Controls.Add(this.tbHistoria);
            this.panelHistoria.Location = new System.Drawing.Point(0, 40);
            this.panelHistoria.Name = "panelHistoria";
            this.panelHistoria.Size = new System.Drawing.Size(240, 280);
            // 
            // colorButton2
            // 
            this.colorButton2.BackColor = System.Drawing.Color.White;
            this.colorButton2.ButtonText = "OK";
            this.colorButton2.Location = new System.Drawing.Point(0, 240);
            this.colorButton2.Name = "colorButton2";
            this.colorButton2.NotPressed = ((uint)(9u));
            this.colorButton2.Pressed = ((uint)(8u));
            this.colorButton2.Size = new System.Drawing.Size(240, 40);
            this.colorButton2.TabIndex = 159;
            this.colorButton2.Click += new System.EventHandler(this.btOK_Click);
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
            this.btbHistoria.StringAlignment = System.Drawing.StringAlignment.Far;
            this.btbHistoria.TabIndex = 145;
            this.btbHistoria.TwoRows = true;
            this.btbHistoria.Value = "30";
            this.btbHistoria.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbHistoria.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbHistoria_MouseDown);
            // 
            // lbWyczyszczona
            // 
            this.lbWyczyszczona.Location = new System.Drawing.Point(31, 98);
            this.lbWyczyszczona.Name = "lbWyczyszczona";
            this.lbWyczyszczona.Size = new System.Drawing.Size(185, 20);
            this.lbWyczyszczona.Text = "Historia została usunięta";
            this.lbWyczyszczona.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lbWyczyszczona.Visible = false;
            // 
            // tbHistoria
            // 
            this.tbHistoria.BackColor = System.Drawing.Color.White;
            this.tbHistoria.ButtonText = "Wyczyść historię";
            this.tbHistoria.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.tbHistoria.Location = new System.Drawing.Point(60, 127);
            this.tbHistoria.Name = "tbHistoria";
            this.tbHistoria.NotPressed = ((uint)(7u));
            this.tbHistoria.Pressed = ((uint)(6u));
            this.tbHistoria.Size = new System.Drawing.Size(120, 40);
            this.tbHistoria.TabIndex = 141;
            this.tbHistoria.Click += new System.EventHandler(this.tbHistoria_Click);
            // 
            // rbSortujFind
            // 
            this.rbSortujFind.Items = new string[] {
                "Sortuj według symbolu",
                "Sortuj według nazwy"};
            this.rbSortujFind.LeftNotPressed = ((uint)(0u));
            this.rbSortujFind.LeftPressed = ((uint)(2u));
            this.rbSortujFind.Location = new System.Drawing.Point(0, 200);
            this.rbSortujFind.Name = "rbSortujFind";
            this.rbSortujFind.RightNotPressed = ((uint)(1u));
            this.rbSortujFind.RightPressed = ((uint)(3u));
            this.rbSortujFind.Size = new System.Drawing.Size(240, 40);
            this.rbSortujFind.TabIndex = 168;
            // 
            // rbSortujVIP
            // 
            this.rbSortujVIP.Items = new string[] {
                "Sortuj według symbolu",
                "Sortuj według nazwy"};
            this.rbSortujVIP.LeftNotPressed = ((uint)(0u));
            this.rbSortujVIP.LeftPressed = ((uint)(2u));
            this.rbSortujVIP.Location = new System.Drawing.Point(0, 200);
            this.rbSortujVIP.Name = "rbSortujVIP";
            this.rbSortujVIP.RightNotPressed = ((uint)(1u));
            this.rbSortujVIP.RightPressed = ((uint)(3u));
            this.rbSortujVIP.Size = new System.Drawing.Size(240, 40);
            this.rbSortujVIP.TabIndex = 169;
            // 
            // KontrahenciSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.panelSzukanie);
            this.Controls.Add(this.panelHistoria);
            this.Controls.Add(this.panelMoi);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "KontrahenciSettingsForm";
            this.Text = "KontrahentSettingsForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.panelMoi, 0);
            this.Controls.SetChildIndex(this.panelHistoria, 0);
            this.Controls.SetChildIndex(this.panelSzukanie, 0);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.panelSzukanie.ResumeLayout(false);
            this.panelMoi.ResumeLayout(false);
            this.panelHistoria.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

    }
}
