/*
 * Lets the user run manual synchronisation of goods, contractors and documents, and edit the
 * settings for downloading document headers. Each sync button starts a worker thread that calls
 * the matching SyncAPI method and, on success, stores the current time in Settings. SetLabel then
 * updates the "last synced" label on the UI thread. The settings panel keeps its edits in dataTmp,
 * wybrani and wybraniChanged until OK writes them to Settings and the local database. Back hides
 * the panel and drops those edits.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using SubiektGTMobile.localDB;
using System.Data;

namespace SubiektGTMobile
{
    public class SyncForm : SGTM.MasterForm
    {
        private System.ComponentModel.IContainer components;
        private SGTM.ColorButton btTw;
        private SGTM.ColorButton btKh;
        private Label lbTw;
        private Label lbKh;
        private Label lbDok;
        private SGTM.ColorButton btDok;
        private SGTM.ColorButton btUstawienia;
        private SGTM.ColorButton btAll;
        private Panel panelUstawienia;
        private BitmapIGORadioButton rbKontrahenci;
        private SGTM.ColorButton tbtOK;
        private Label label1;
        private SGTM.BitmapTextBox btbListaKh;
        private Panel panelUstawienia2;
        private BitmapCheckBox cbWlacz;
        private SGTM.BitmapTextBox btbDataOd;
        private SGTM.ColorButton btWyczysc;
        /// <summary>
        /// Worker thread from the latest sync button press, replaced on each press.
        /// </summary>
        private Thread t;
        /// <summary>
        /// Flag passed to every SynchronizeAll call except the goods step of syncAll; bt_MouseDown
        /// sets it before starting the thread.
        /// </summary>
        private bool bool1;
        /// <summary>
        /// Flag used only by the goods step of syncAll; only the btAll branch sets it, to true.
        /// </summary>
        private bool bool2;
        /// <summary>
        /// Pending "issued after" date, committed to Settings only by OK; the year-1900 value
        /// stands for no date.
        /// </summary>
        private DateTime dataTmp;

        /// <summary>
        /// Cached delegate that Invoke uses to run _setLabel on the UI thread.
        /// </summary>
        private SetLabelDel labelDel;

        /// <summary>
        /// Working copy of the selected contractors, loaded from the first column of GetKhWybrani
        /// each time the settings panel opens.
        /// </summary>
        private ArrayList wybrani;
        /// <summary>
        /// Makes OK rewrite the stored selection only after the list was picked or cleared, sparing
        /// a database write when nothing changed.
        /// </summary>
        private bool wybraniChanged;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Besides the form's own controls, this also styles btPowrot and hooks its handler;
        /// btPowrot and panelTytul are inherited from MasterForm.
        /// </summary>
        private void InitializeComponent()
        {
            this.btTw = new SGTM.ColorButton();
            this.btKh = new SGTM.ColorButton();
            this.lbTw = new System.Windows.Forms.Label();
            this.lbKh = new System.Windows.Forms.Label();
            this.lbDok = new System.Windows.Forms.Label();
            this.btDok = new SGTM.ColorButton();
            this.btUstawienia = new SGTM.ColorButton();
            this.btAll = new SGTM.ColorButton();
            this.panelUstawienia = new System.Windows.Forms.Panel();
            this.panelUstawienia2 = new System.Windows.Forms.Panel();
            this.btbDataOd = new SGTM.BitmapTextBox();
            this.rbKontrahenci = new BitmapIGORadioButton();
            this.btbListaKh = new SGTM.BitmapTextBox();
            this.cbWlacz = new BitmapCheckBox();
            this.tbtOK = new SGTM.ColorButton();
            this.label1 = new System.Windows.Forms.Label();
            this.btWyczysc = new SGTM.ColorButton();
            this.panelUstawienia.SuspendLayout();
            this.panelUstawienia2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.MouseDown += btPowrot_MouseDown;
            // 
            // btTw
            // 
            this.btTw.BackColor = System.Drawing.Color.White;
            this.btTw.ButtonText = "Aktualizuj towary";
            this.btTw.ButtonTextSecondLine = "";
            this.btTw.Location = new System.Drawing.Point(0, 63);
            this.btTw.Name = "btTw";
            this.btTw.NotPressed = ((uint)(20u));
            this.btTw.Pressed = ((uint)(21u));
            this.btTw.Size = new System.Drawing.Size(240, 48);
            this.btTw.TabIndex = 188;
            this.btTw.MouseDown += bt_MouseDown;
            // 
            // btKh
            // 
            this.btKh.BackColor = System.Drawing.Color.White;
            this.btKh.ButtonText = "Aktualizuj kontrahentów";
            this.btKh.ButtonTextSecondLine = "";
            this.btKh.Location = new System.Drawing.Point(0, 136);
            this.btKh.Name = "btKh";
            this.btKh.NotPressed = ((uint)(20u));
            this.btKh.Pressed = ((uint)(21u));
            this.btKh.Size = new System.Drawing.Size(240, 48);
            this.btKh.TabIndex = 190;
            this.btKh.MouseDown += bt_MouseDown;
            // 
            // lbTw
            //
            this.lbTw.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.lbTw.Location = new System.Drawing.Point(15, 47);
            this.lbTw.Name = "lbTw";
            this.lbTw.Size = new System.Drawing.Size(210, 20);
            this.lbTw.Text = "Ostatnio: 22-05-2000";
            // 
            // lbKh
            // 
            this.lbKh.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.lbKh.Location = new System.Drawing.Point(15, 120);
            this.lbKh.Name = "lbKh";
            this.lbKh.Size = new System.Drawing.Size(210, 20);
            this.lbKh.Text = "Ostatnio: 22-05-2000";
            // 
            // lbDok
            // 
            this.lbDok.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.lbDok.Location = new System.Drawing.Point(15, 193);
            this.lbDok.Name = "lbDok";
            this.lbDok.Size = new System.Drawing.Size(210, 20);
            this.lbDok.Text = "Ostatnio: 22-05-2000";
            // 
            // btDok
            // 
            this.btDok.BackColor = System.Drawing.Color.White;
            this.btDok.ButtonText = "Aktualizuj dokumenty";
            this.btDok.ButtonTextSecondLine = "";
            this.btDok.Location = new System.Drawing.Point(0, 209);
            this.btDok.Name = "btDok";
            this.btDok.NotPressed = ((uint)(20u));
            this.btDok.Pressed = ((uint)(21u));
            this.btDok.Size = new System.Drawing.Size(240, 48);
            this.btDok.TabIndex = 192;
            this.btDok.MouseDown += bt_MouseDown;
            // 
            // btUstawienia
            // 
            this.btUstawienia.BackColor = System.Drawing.Color.White;
            this.btUstawienia.ButtonText = "Ustawienia";
            this.btUstawienia.ButtonTextSecondLine = "";
            this.btUstawienia.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.btUstawienia.ForeColor = System.Drawing.SystemColors.Highlight;
            this.btUstawienia.Location = new System.Drawing.Point(120, 280);
            this.btUstawienia.Name = "btUstawienia";
            this.btUstawienia.NotPressed = ((uint)(7u));
            this.btUstawienia.Pressed = ((uint)(6u));
            this.btUstawienia.Size = new System.Drawing.Size(120, 40);
            this.btUstawienia.TabIndex = 197;
            this.btUstawienia.MouseDown += this.btUstawienia_MouseDown;
            // 
            // btAll
            // 
            this.btAll.BackColor = System.Drawing.Color.White;
            this.btAll.ButtonText = "Aktualizuj wszystko";
            this.btAll.ButtonTextSecondLine = "";
            this.btAll.ForeColor = System.Drawing.SystemColors.Highlight;
            this.btAll.Location = new System.Drawing.Point(0, 280);
            this.btAll.Name = "btAll";
            this.btAll.NotPressed = ((uint)(64u));
            this.btAll.Pressed = ((uint)(65u));
            this.btAll.Size = new System.Drawing.Size(120, 40);
            this.btAll.TabIndex = 196;
            this.btAll.MouseDown += bt_MouseDown;
            // 
            // panelUstawienia
            // 
            this.panelUstawienia.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panelUstawienia.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.panelUstawienia.Controls.Add(this.panelUstawienia2);
            this.panelUstawienia.Controls.Add(this.cbWlacz);
            this.panelUstawienia.Controls.Add(this.tbtOK);
            this.panelUstawienia.Controls.Add(this.label1);
            this.panelUstawienia.Location = new System.Drawing.Point(0, 40);
            this.panelUstawienia.Name = "panelUstawienia";
            this.panelUstawienia.Size = new System.Drawing.Size(240, 280);
            this.panelUstawienia.Visible = false;
            // 
            // panelUstawienia2
            // 
            this.panelUstawienia2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(208)))), ((int)(((byte)(212)))));
            this.panelUstawienia2.Controls.Add(this.btWyczysc);
            this.panelUstawienia2.Controls.Add(this.btbDataOd);
            this.panelUstawienia2.Controls.Add(this.rbKontrahenci);
            this.panelUstawienia2.Controls.Add(this.btbListaKh);
            this.panelUstawienia2.Location = new System.Drawing.Point(0, 80);
            this.panelUstawienia2.Name = "panelUstawienia2";
            this.panelUstawienia2.Size = new System.Drawing.Size(240, 160);
            this.panelUstawienia2.Visible = false;
            // 
            // btbDataOd
            // 
            this.btbDataOd.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbDataOd.FieldName = "Wystawione po:";
            this.btbDataOd.InitValue = "<kliknij, aby ustawić>";
            this.btbDataOd.Location = new System.Drawing.Point(0, 20);
            this.btbDataOd.Name = "btbDataOd";
            this.btbDataOd.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbDataOd.NameWidth = 100;
            this.btbDataOd.NotPressed = ((uint)(15u));
            this.btbDataOd.Pressed = ((uint)(14u));
            this.btbDataOd.Size = new System.Drawing.Size(240, 40);
            this.btbDataOd.StringAlignment = System.Drawing.StringAlignment.Near;
            this.btbDataOd.TabIndex = 170;
            this.btbDataOd.TwoRows = true;
            this.btbDataOd.Value = "";
            this.btbDataOd.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbDataOd.GestureEvent += new GesturePlugin.GestureDelegate(btbDataOd_GestureEvent);
            // 
            // rbKontrahenci
            // 
            this.rbKontrahenci.CurrentItem = "0";
            this.rbKontrahenci.Items = new string[] {
        "Wszyscy kontrahenci",
        "Kontrahenci VIP",
        "Kontrahenci z listy:"};
            this.rbKontrahenci.LeftNotPressed = ((uint)(0u));
            this.rbKontrahenci.LeftPressed = ((uint)(2u));
            this.rbKontrahenci.Location = new System.Drawing.Point(0, 60);
            this.rbKontrahenci.Name = "rbKontrahenci";
            this.rbKontrahenci.RightNotPressed = ((uint)(1u));
            this.rbKontrahenci.RightPressed = ((uint)(3u));
            this.rbKontrahenci.Size = new System.Drawing.Size(240, 40);
            this.rbKontrahenci.TabIndex = 150;
            this.rbKontrahenci.MouseDown += new MouseEventHandler(rbKontrahenci_MouseDown);
            // 
            // btbListaKh
            // 
            this.btbListaKh.BackColor = System.Drawing.Color.LightSteelBlue;
            this.btbListaKh.FieldName = "Lista kontrahentów:";
            this.btbListaKh.InitValue = "0";
            this.btbListaKh.Location = new System.Drawing.Point(0, 100);
            this.btbListaKh.Name = "btbListaKh";
            this.btbListaKh.NameFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.btbListaKh.NameWidth = 100;
            this.btbListaKh.NotPressed = ((uint)(15u));
            this.btbListaKh.Pressed = ((uint)(14u));
            this.btbListaKh.Size = new System.Drawing.Size(186, 40);
            this.btbListaKh.StringAlignment = System.Drawing.StringAlignment.Far;
            this.btbListaKh.TabIndex = 159;
            this.btbListaKh.TwoRows = true;
            this.btbListaKh.Value = "0";
            this.btbListaKh.ValueFont = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.btbListaKh.MouseDown += new MouseEventHandler(btbListaKh_MouseDown);
            // 
            // cbWlacz
            // 
            this.cbWlacz.CheckBoxText = "Włącz";
            this.cbWlacz.CheckChecked = ((uint)(5u));
            this.cbWlacz.CheckNotChecked = ((uint)(4u));
            this.cbWlacz.Location = new System.Drawing.Point(0, 40);
            this.cbWlacz.Name = "cbWlacz";
            this.cbWlacz.Size = new System.Drawing.Size(240, 40);
            this.cbWlacz.TabIndex = 162;
            this.cbWlacz.MouseDown += new MouseEventHandler(cbWlacz_MouseDown);
            // 
            // tbtOK
            // 
            this.tbtOK.BackColor = System.Drawing.Color.White;
            this.tbtOK.ButtonText = "OK";
            this.tbtOK.ButtonTextSecondLine = "";
            this.tbtOK.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.tbtOK.Location = new System.Drawing.Point(0, 240);
            this.tbtOK.Name = "tbtOK";
            this.tbtOK.NotPressed = ((uint)(9u));
            this.tbtOK.Pressed = ((uint)(8u));
            this.tbtOK.Size = new System.Drawing.Size(240, 40);
            this.tbtOK.TabIndex = 148;
            this.tbtOK.MouseDown += new MouseEventHandler(this.tbtOK_MouseDown_1);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(230, 30);
            this.label1.Text = "Synchronizacja należności:";
            // 
            // btWyczysc
            // 
            this.btWyczysc.BackColor = System.Drawing.Color.White;
            this.btWyczysc.ButtonText = "Wyczyść";
            this.btWyczysc.ButtonTextSecondLine = "";
            this.btWyczysc.Location = new System.Drawing.Point(180, 100);
            this.btWyczysc.Name = "btWyczysc";
            this.btWyczysc.NotPressed = ((uint)(18u));
            this.btWyczysc.Pressed = ((uint)(19u));
            this.btWyczysc.Size = new System.Drawing.Size(60, 40);
            this.btWyczysc.TabIndex = 220;
            this.btWyczysc.MouseDown += new MouseEventHandler(this.btWyczysc_MouseDown);
            // 
            // SyncForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.panelUstawienia);
            this.Controls.Add(this.btUstawienia);
            this.Controls.Add(this.btAll);
            this.Controls.Add(this.btDok);
            this.Controls.Add(this.btTw);
            this.Controls.Add(this.btKh);
            this.Controls.Add(this.lbKh);
            this.Controls.Add(this.lbDok);
            this.Controls.Add(this.lbTw);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "SyncForm";
            this.Text = "SyncForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Controls.SetChildIndex(this.lbTw, 0);
            this.Controls.SetChildIndex(this.lbDok, 0);
            this.Controls.SetChildIndex(this.lbKh, 0);
            this.Controls.SetChildIndex(this.btKh, 0);
            this.Controls.SetChildIndex(this.btTw, 0);
            this.Controls.SetChildIndex(this.btDok, 0);
            this.Controls.SetChildIndex(this.btAll, 0);
            this.Controls.SetChildIndex(this.btUstawienia, 0);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.panelUstawienia, 0);
            this.panelUstawienia.ResumeLayout(false);
            this.panelUstawienia2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        public SyncForm()
        {
            this.InitializeComponent();
            this.SetTitle("Synchronizacja");
            // Built once here so SetLabel can marshal without allocating a delegate per call.
            this.labelDel = new SetLabelDel(this._setLabel);
        }

        #region Synchronization stuff
        /// <summary>
        /// Invoked through the base form when the message box button is pressed; it asks SyncAPI to
        /// stop the sync that is running.
        /// </summary>
        public override void MessageBoxButtonClicked()
        {
            SGTM.AppCode.DataProvider.SyncAPI.Stop();
        }

        private void Synchronization_Message(string message, string buttonTxt)
        {
            SGTM.Forms.tmgBox.ShowMessageBox(this, message, buttonTxt != null, buttonTxt);
        }

        /// <summary>
        /// Hides the base ShowDialog so the three labels are refreshed from Settings before each
        /// display. DateTime.MinValue means never synced and shows "---". Otherwise the format
        /// gives the day without a leading zero, a two-digit month, a four-digit year and a 24-hour
        /// time.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            DateTime val = SGTM.AppCode.Settings.Synchronizacja_khLastSync;
            string txt = val.Equals(DateTime.MinValue) ? "Ostatnio: ---" : "Ostatnio: " + val.ToString("d-MM-yyyy H:mm");
            this.lbKh.Text = txt;
            val = SGTM.AppCode.Settings.Synchronizacja_twLastSync;
            txt = val.Equals(DateTime.MinValue) ? "Ostatnio: ---" : "Ostatnio: " + val.ToString("d-MM-yyyy H:mm");
            this.lbTw.Text = txt;
            val = SGTM.AppCode.Settings.Synchronizacja_docLastSync;
            txt = val.Equals(DateTime.MinValue) ? "Ostatnio: ---" : "Ostatnio: " + val.ToString("d-MM-yyyy H:mm");
            this.lbDok.Text = txt;
            return base.ShowDialog();
        }
        /// <summary>
        /// Runs on the worker thread, so the label must go through SetLabel. A failed sync leaves
        /// both the setting and the label untouched.
        /// </summary>
        private void syncKh()
        {
            if (SGTM.AppCode.DataProvider.SyncAPI.SynchronizeAllKontrahents(this, this.bool1))
            {
                SGTM.AppCode.Settings.Synchronizacja_khLastSync = DateTime.Now;
                this.SetLabel(this.lbKh, "Ostatnio: " + SGTM.AppCode.Settings.Synchronizacja_khLastSync.ToString("d-MM-yyyy H:mm"));
            }
        }
        private void syncTw()
        {
            if (SGTM.AppCode.DataProvider.SyncAPI.SynchronizeAllTowars(this, this.bool1))
            {
                SGTM.AppCode.Settings.Synchronizacja_twLastSync = DateTime.Now;
                this.SetLabel(this.lbTw, "Ostatnio: " + SGTM.AppCode.Settings.Synchronizacja_twLastSync.ToString("d-MM-yyyy H:mm"));
            }
        }
        private void syncDoc()
        {
            if (SGTM.AppCode.DataProvider.SyncAPI.SynchronizeAllDokuments(this, this.bool1))
            {
                SGTM.AppCode.Settings.Synchronizacja_docLastSync = DateTime.Now;
                this.SetLabel(this.lbDok, "Ostatnio: " + SGTM.AppCode.Settings.Synchronizacja_docLastSync.ToString("d-MM-yyyy H:mm"));
            }
        }
        /// <summary>
        /// Syncs documents, then contractors, then goods, returning at the first failure so later
        /// timestamps keep their old values. From btAll, the first two steps get bool1 = false and
        /// the goods step gets bool2 = true.
        /// </summary>
        private void syncAll()
        {
            if (SGTM.AppCode.DataProvider.SyncAPI.SynchronizeAllDokuments(this, this.bool1))
            {
                SGTM.AppCode.Settings.Synchronizacja_docLastSync = DateTime.Now;
                this.SetLabel(this.lbDok, "Ostatnio: " + SGTM.AppCode.Settings.Synchronizacja_docLastSync.ToString("d-MM-yyyy H:mm"));
            }
            else return;
            if (SGTM.AppCode.DataProvider.SyncAPI.SynchronizeAllKontrahents(this, this.bool1))
            {
                SGTM.AppCode.Settings.Synchronizacja_khLastSync = DateTime.Now;
                this.SetLabel(this.lbKh, "Ostatnio: " + SGTM.AppCode.Settings.Synchronizacja_khLastSync.ToString("d-MM-yyyy H:mm"));
            }
            else return;
            if (SGTM.AppCode.DataProvider.SyncAPI.SynchronizeAllTowars(this, this.bool2))
            {
                SGTM.AppCode.Settings.Synchronizacja_twLastSync = DateTime.Now;
                this.SetLabel(this.lbTw, "Ostatnio: " + SGTM.AppCode.Settings.Synchronizacja_twLastSync.ToString("d-MM-yyyy H:mm"));
            }
        }


        private delegate void SetLabelDel(Label l, string txt);
        private void _setLabel(Label l, string txt)
        {
            l.Text = txt;
        }
        /// <summary>
        /// Callable from any thread. From the worker it blocks on Invoke until the UI thread has
        /// set the text.
        /// </summary>
        public void SetLabel(Label l, string txt)
        {
            if (!this.InvokeRequired) _setLabel(l, txt);
            else
            {
                this.Invoke(this.labelDel, new object[] { l, txt });
            }
        }
        #endregion


        /// <summary>
        /// Shared handler for the four sync buttons, allowed only while ConnProvider reports
        /// CONNECTED. The flags are written before the thread starts, so the thread sees them: btKh
        /// and btDok set bool1 true, btTw sets it false, and btAll sets bool1 false with bool2
        /// true.
        /// </summary>
        private void bt_MouseDown(object sender, MouseEventArgs e)
        {
            if (SGTM.AppCode.DataProvider.ConnProvider.IsConnected == SGTM.AppCode.ConnectionState.CONNECTED)
            {
                if (sender == this.btKh)
                {
                    this.bool1 = true;

                    this.t = new Thread(this.syncKh);
                    this.t.Start();
                }
                if (sender == this.btDok)
                {
                    this.bool1 = true;

                    this.t = new Thread(this.syncDoc);
                    this.t.Start();
                    return;
                }
                if (sender == this.btTw)
                {
                    this.bool1 = false;

                    this.t = new Thread(this.syncTw);
                    this.t.Start();
                    return;
                }
                if (sender == this.btAll)
                {
                    this.bool1 = false;
                    this.bool2 = true;

                    this.t = new Thread(this.syncAll);
                    this.t.Start();
                    return;
                }
            }
            else
                SGTM.Forms.tmgBox.ShowDialogMessageBox(this, "Synchronizacja jest możliwa tylko w trybie on-line", 1u, "Ok", null);
        }

        /// <summary>
        /// Back first closes the settings panel without saving pending edits; only when the panel
        /// is hidden does it cancel the form.
        /// </summary>
        private void btPowrot_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.panelUstawienia.Visible)
            {
                this.panelUstawienia.Visible = false;
                this.panelUstawienia.SendToBack();
                this.SetTitle("Synchronizacja", "");
            }
            else this.DialogResult = DialogResult.Cancel;
        }

        #region Ustawienia

        /// <summary>
        /// Loads the stored settings into the controls and resets the pending state. The list box
        /// and the clear button are shown only for mode 2, the third item ("Kontrahenci z listy:").
        /// </summary>
        private void btUstawienia_MouseDown(object sender, MouseEventArgs e)
        {
            this.panelUstawienia.Visible = true;
            this.panelUstawienia.BringToFront();
            this.cbWlacz.Checked = SGTM.AppCode.Settings.Synchronizacja_PobieranieNaglowkowDokumentow_Wlacz;
            this.rbKontrahenci.CurrentItemId = SGTM.AppCode.Settings.Synchronizacja_PobieranieNaglowkowDokumentow_KontrahenciMode;
            // A stored year-1900 date shows as an empty value, meaning no lower date bound is set.
            this.btbDataOd.Value = SGTM.AppCode.Settings.Synchronizacja_PobieranieNaglowkowDokumentow_DataOd.Equals(new DateTime(1900, 1, 1)) ? "" : SGTM.AppCode.Settings.Synchronizacja_PobieranieNaglowkowDokumentow_DataOd.ToString("d-MM-yyyy");
            this.dataTmp = SGTM.AppCode.Settings.Synchronizacja_PobieranieNaglowkowDokumentow_DataOd;

            this.wybraniChanged = false;
            this.wybrani = new ArrayList();
            DataTable dt = LocalDatabase.Kontrahenci.GetKhWybrani();
            foreach (DataRow dr in dt.Rows)
            {
                this.wybrani.Add(dr[0]);
            }

            this.panelUstawienia2.Visible = this.cbWlacz.Checked;
            this.btbListaKh.Visible = (this.rbKontrahenci.CurrentItemId == 2);
            this.btWyczysc.Visible = this.btbListaKh.Visible;
            this.btbListaKh.Value = this.wybrani.Count + " (kliknij aby ustawić) ";

            this.SetTitle("Synchronizacja", "Ustawienia");
        }

        private void tbtOK_MouseDown_1(object sender, MouseEventArgs e)
        {
            // Mode 2 with an empty list is refused so the saved settings never select list mode
            // without contractors.
            if (this.rbKontrahenci.CurrentItemId == 2 && this.wybrani.Count == 0)
            {
                SGTM.Forms.tmgBox.ShowDialogMessageBox(this, "Należy wybrać przynajmniej jednego kontrahenta.", 1u, "Ok", null);
                return;
            }

            SGTM.AppCode.Settings.Synchronizacja_PobieranieNaglowkowDokumentow_Wlacz = this.cbWlacz.Checked;
            SGTM.AppCode.Settings.Synchronizacja_PobieranieNaglowkowDokumentow_KontrahenciMode = this.rbKontrahenci.CurrentItemId;
            SGTM.AppCode.Settings.Synchronizacja_PobieranieNaglowkowDokumentow_DataOd = this.dataTmp;
            // Settings are assigned first and then persisted in one SaveToFile call; the
            // contractor list goes to the local database instead.
            if (this.wybraniChanged) LocalDatabase.Kontrahenci.OverwriteWybrani(this.wybrani);

            SGTM.AppCode.Settings.SaveToFile();

            this.panelUstawienia.Visible = false;
            this.panelUstawienia.SendToBack();
            this.SetTitle("Synchronizacja", "");
        }

        private void cbWlacz_MouseDown(object sender, MouseEventArgs e)
        {
            // Shows the detailed options only when the enable checkbox is checked.
            this.panelUstawienia2.Visible = this.cbWlacz.Checked;
        }

        private void rbKontrahenci_MouseDown(object sender, MouseEventArgs e)
        {
            // The list and its clear button matter only for mode 2, so they are hidden for the
            // other modes.
            this.btbListaKh.Visible = (this.rbKontrahenci.CurrentItemId == 2);
            this.btWyczysc.Visible = this.btbListaKh.Visible;
        }

        /// <summary>
        /// A click opens the shared calendar at the saved date, or at today when the year-1900
        /// value is stored, and keeps the chosen date only on OK. A left gesture clears the pending
        /// date back to the year-1900 value.
        /// </summary>
        private void btbDataOd_GestureEvent(object sender, GesturePlugin.GestureEnum eGesture)
        {
            if (eGesture == GesturePlugin.GestureEnum.gestClick)
            {
                DateTime date = SGTM.AppCode.Settings.Synchronizacja_PobieranieNaglowkowDokumentow_DataOd.Equals(new DateTime(1900, 1, 1)) ? DateTime.Today : SGTM.AppCode.Settings.Synchronizacja_PobieranieNaglowkowDokumentow_DataOd;

                SGTM.Kalendarz kal = SGTM.Forms.kalendarz;
                kal.Owner = this;
                kal.ShowDialog(date);
                if (kal.DialogResult == DialogResult.OK)
                {
                    this.dataTmp = kal.Date;
                    this.btbDataOd.Value = kal.Date.ToString("d-MM-yyyy");
                }
            }
            else if (eGesture == GesturePlugin.GestureEnum.gestLeft)
            {
                this.dataTmp = new DateTime(1900, 1, 1);
                this.btbDataOd.Value = "";
            }
        }

        /// <summary>
        /// Hands the current list to the shared contractor picker and takes its Wybrane list back.
        /// The list is marked changed after every return from the picker.
        /// </summary>
        private void btbListaKh_MouseDown(object sender, MouseEventArgs e)
        {
            SGTM.KontrahenciMain km = SGTM.Forms.kontrahenciMain;
            km.Owner = this;
            km.ShowDialog(false, this.wybrani);
            this.wybraniChanged = true;
            this.wybrani = km.Wybrane;
            this.btbListaKh.Value = this.wybrani.Count + " (kliknij aby ustawić) ";
        }

        /// <summary>
        /// wybrani is null until the settings panel has been opened once, hence the check.
        /// </summary>
        private void btWyczysc_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.wybrani != null)
            {
                this.wybrani.Clear();
                this.wybraniChanged = true;
                this.btbListaKh.Value = "0 (kliknij aby ustawić) ";
            }
        }
        #endregion
    }
}
