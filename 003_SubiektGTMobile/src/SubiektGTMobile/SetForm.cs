/*
 * Shows the settings menu as a column of six buttons. Each button's MouseDown handler opens a
 * sub-screen or runs a task: synchronisation, connection parameters, password change, database
 * compaction, print settings and list settings. Some sub-forms are created per click and disposed
 * afterwards, while others come from the shared `Forms` holder and are only re-owned. Setting this
 * form's `DialogResult` is what closes it and returns control to the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32;
using SGTM;
using SGTM.AppCode;
using Common;

namespace SubiektGTMobile
{
	public class SetForm : MasterForm
    {
        private System.ComponentModel.IContainer components;
        private ColorButton btPass;
        private ColorButton btConn;
        private ColorButton btKompaktuj;
        private ColorButton cbWydruki;
        private ColorButton btbGrid;
        private ColorButton btSync;

		public SetForm()
        {
            this.InitializeComponent();
            this.SetTitle("Konfiguracja");
        }

        /// <summary>
        /// Setting `DialogResult` on a modal form closes it, so the inherited back button simply
        /// returns Cancel to whoever opened the settings.
        /// </summary>
        private void btPowrot_MouseDown(object sender, MouseEventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// A new `ConSetForm` is built on every click and disposed at the end, so no
        /// connection-dialog state survives between clicks.
        /// </summary>
        private void btConn_MouseDown(object sender, MouseEventArgs e)
        {
            ConSetForm frm = new ConSetForm();
            frm.Owner = this;
            frm.ShowDialog(UserInfo.IP, UserInfo.Port, false);
            if (frm.DialogResult == DialogResult.OK)
            {
                // After a successful save the program is shut down rather than reconnected; the
                // non-modal "closing" box stays visible while `CloseApplication` runs.
                Forms.tmgBox.ShowDialogMessageBox(this, "Parametry połączenia zostały zapisane. Należy ponownie uruchomić program.", 1, "Ok", null);
                Forms.tmgBox.ShowMessageBox(this, "Trwa zamykanie programu...",false ,null);
                this.CloseApplication();
            }
            frm.Dispose();
        }
        
        private void btPass_MouseDown(object sender, MouseEventArgs e)
        {
            // The check happens before the keyboard is shown, so with no network the user never
            // gets to type a password.
            if (!DataProvider.ConnProvider.HasNetwork)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Zmienić hasło można tylko wtedy, gdy jest aktywne połączenie z Internetem", 1, "Ok", null);
                return;
            }

            // The keyboard form is a shared instance from `Forms`, so only its owner is reassigned
            // here and it is never disposed.
            Keyboard kb = Forms.keyboardForm;
            kb.Owner = this;
            kb.ShowDialogString("Nowe hasło", "", 40, KeyboardType.SMALL_LETTERS, true);

            if (kb.DialogResult == DialogResult.OK)
            {
                try
                {
                    Forms.tmgBox.ShowMessageBox(this, "Trwa próba zmiany hasła",false, null);
                    // The typed text is first passed to `SprawdzHasloIZaloguj`. `ChangePassword`
                    // is called with an empty first argument only when that returns true, and each
                    // false result gets its own message.
                    if (SGTM.AppCode.DataProvider.SprawdzHasloIZaloguj(kb.result))
                    {
                        if (DataProvider.ChangePassword("", kb.result))
                        {
                            this.DialogResult = DialogResult.OK;
                            // On success this form closes with OK and the `TempData.Blocked` flag
                            // is cleared.
                            SGTM.AppCode.TempData.Blocked = false;
                            Forms.tmgBox.HideMessageBox();
                        }
                        else
                            Forms.tmgBox.ShowDialogMessageBox(this, "Nieprawidłowe stare hasło", 1, "Ok", null);
                    }
                    else
                        Forms.tmgBox.ShowDialogMessageBox(this, "Nowe hasło nie jest poprawne", 1, "Ok", null);
                }
                catch (SGTM.AppCode.ServerException ex)
                {
                    string message = null;
                    try
                    {
                        // Any exception from the lookup or the cast falls back to the fixed text
                        // below, so a server error id with no entry still yields a message.
                        message = (string)Errors.ErrorList[ex.SerwerError.ErrorId];
                    }
                    catch
                    {
                        message = "Błąd logowania";
                    }
                    // The connection provider is marked BAD_PASSWORD with the same text the user
                    // then sees.
                    DataProvider.ConnProvider.SetConnState(SGTM.AppCode.ConnectionState.BAD_PASSWORD,message);
                    
                    Forms.tmgBox.ShowDialogMessageBox(this, "Błąd logowania.\n" + message, 1, "Ok", null);
                }
            }
        }

        private void btSync_MouseDown(object sender, MouseEventArgs e)
        {
            SyncForm sync = Forms.syncForm;
            sync.Owner = this;
            sync.ShowDialog();
            // An OK from synchronisation is passed on by closing this form with OK as well.
            if (sync.DialogResult == DialogResult.OK)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void btKompaktuj_MouseDown(object sender, MouseEventArgs e)
        {
            // The waiting box is shown before the try block, and both outcomes replace it with a
            // modal dialog. Any exception from `Compact` is reported with its message instead of
            // escaping the handler.
            Forms.tmgBox.ShowMessageBox(this, "Trwa kompaktowanie bazy danych, proszę czekać...", false, null);
            try
            {
                localDB.LocalDatabase.Compact();
                Forms.tmgBox.ShowDialogMessageBox(this, "Kompaktowanie zakończone.", 1, "Ok", null);
            }
            catch (Exception ex)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Nie udało się skompaktować bazy:\n\n" + ex.Message, 1, "Ok", null);
            }
        }

        private void cbWydruki_MouseDown(object sender, MouseEventArgs e)
        {
            WydrukiSet set = Forms.wydrukiSet;
            set.Owner = this;
            // `false` is passed to the shared print-settings form, whereas `WydrukiEksplorer`
            // passes `true` to the same form.
            set.ShowDialog(false);
        }

        private void btbGrid_MouseDown(object sender, MouseEventArgs e)
        {
            // Like the connection dialog, `GridSettings` is created and disposed per click.
            GridSettings frm = new GridSettings();
            frm.Owner = this;
            frm.ShowDialog();
            frm.Dispose();
            frm = null;
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
 
            base.Dispose(disposing);
        }
 
        /// <summary>
        /// `btPowrot` and `panelTytul` are not declared in this class and come from `MasterForm`.
        /// The buttons are 240x44 and stacked at y = 42, 88, 134, 180, 226 and 272, leaving a
        /// 2-pixel gap between them. Each `SetChildIndex(x, 0)` moves that control to the front, so
        /// the last call (`btSync`) ends up topmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.btPass = new SGTM.ColorButton();
            this.btConn = new SGTM.ColorButton();
            this.btKompaktuj = new SGTM.ColorButton();
            this.cbWydruki = new SGTM.ColorButton();
            this.btbGrid = new SGTM.ColorButton();
            this.btSync = new SGTM.ColorButton();
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btPowrot_MouseDown);
            // 
            // btPass
            // 
            this.btPass.BackColor = System.Drawing.Color.White;
            this.btPass.ButtonText = "Wprowadź nowe hasło";
            this.btPass.ButtonTextSecondLine = "";
            this.btPass.Location = new System.Drawing.Point(0, 134);
            this.btPass.Name = "btPass";
            this.btPass.NotPressed = ((uint)(20u));
            this.btPass.Pressed = ((uint)(21u));

            this.btPass.Size = new System.Drawing.Size(240, 44);
            this.btPass.TabIndex = 187;
            this.btPass.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btPass_MouseDown);
            // 
            // btConn
            // 
            this.btConn.BackColor = System.Drawing.Color.White;
            this.btConn.ButtonText = "Zmień parametry połączenia";
            this.btConn.ButtonTextSecondLine = "";
            this.btConn.Location = new System.Drawing.Point(0, 88);
            this.btConn.Name = "btConn";
            this.btConn.NotPressed = ((uint)(20u));
            this.btConn.Pressed = ((uint)(21u));

            this.btConn.Size = new System.Drawing.Size(240, 44);
            this.btConn.TabIndex = 186;
            this.btConn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btConn_MouseDown);
            // 
            // btKompaktuj
            // 
            this.btKompaktuj.BackColor = System.Drawing.Color.White;
            this.btKompaktuj.ButtonText = "Kompaktuj bazę";
            this.btKompaktuj.ButtonTextSecondLine = "";
            this.btKompaktuj.Location = new System.Drawing.Point(0, 180);
            this.btKompaktuj.Name = "btKompaktuj";
            this.btKompaktuj.NotPressed = ((uint)(20u));
            this.btKompaktuj.Pressed = ((uint)(21u));

            this.btKompaktuj.Size = new System.Drawing.Size(240, 44);
            this.btKompaktuj.TabIndex = 189;
            this.btKompaktuj.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btKompaktuj_MouseDown);
            // 
            // cbWydruki
            // 
            this.cbWydruki.BackColor = System.Drawing.Color.White;
            this.cbWydruki.ButtonText = "Ustawienia wydruków";
            this.cbWydruki.ButtonTextSecondLine = "";
            this.cbWydruki.Location = new System.Drawing.Point(0, 226);
            this.cbWydruki.Name = "cbWydruki";
            this.cbWydruki.NotPressed = ((uint)(20u));
            this.cbWydruki.Pressed = ((uint)(21u));

            this.cbWydruki.Size = new System.Drawing.Size(240, 44);
            this.cbWydruki.TabIndex = 190;
            this.cbWydruki.MouseDown += new System.Windows.Forms.MouseEventHandler(this.cbWydruki_MouseDown);
            // 
            // btbGrid
            // 
            this.btbGrid.BackColor = System.Drawing.Color.White;
            this.btbGrid.ButtonText = "Ustawienia list";
            this.btbGrid.ButtonTextSecondLine = "";
            this.btbGrid.Location = new System.Drawing.Point(0, 272);
            this.btbGrid.Name = "btbGrid";
            this.btbGrid.NotPressed = ((uint)(20u));
            this.btbGrid.Pressed = ((uint)(21u));

            this.btbGrid.Size = new System.Drawing.Size(240, 44);
            this.btbGrid.TabIndex = 191;
            this.btbGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btbGrid_MouseDown);
            // 
            // btSync
            // 
            this.btSync.BackColor = System.Drawing.Color.White;
            this.btSync.ButtonText = "Synchronizacja";
            this.btSync.ButtonTextSecondLine = "";
            this.btSync.Location = new System.Drawing.Point(0, 42);
            this.btSync.Name = "btSync";
            this.btSync.NotPressed = ((uint)(20u));
            this.btSync.Pressed = ((uint)(21u));

            this.btSync.Size = new System.Drawing.Size(240, 44);
            this.btSync.TabIndex = 192;
            this.btSync.MouseDown += new System.Windows.Forms.MouseEventHandler(this.btSync_MouseDown);
            // 
            // SetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.btSync);
            this.Controls.Add(this.btbGrid);
            this.Controls.Add(this.cbWydruki);
            this.Controls.Add(this.btKompaktuj);
            this.Controls.Add(this.btPass);
            this.Controls.Add(this.btConn);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "SetForm";
            this.Text = "ConfForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
          
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.Controls.SetChildIndex(this.btConn, 0);
            this.Controls.SetChildIndex(this.btPass, 0);
            this.Controls.SetChildIndex(this.btKompaktuj, 0);
            this.Controls.SetChildIndex(this.cbWydruki, 0);
            this.Controls.SetChildIndex(this.btbGrid, 0);
            this.Controls.SetChildIndex(this.btSync, 0);
            this.ResumeLayout(false);

        }
    }
}
