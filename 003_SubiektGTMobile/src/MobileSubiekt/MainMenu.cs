/*
 * Runs program startup once, when the main menu is first shown: it shows a progress box, starts
 * DataProvider and loads the shared forms, and offers connection settings if UserInfo has no data.
 * It then repeats the password dialog until login succeeds, the user cancels, or the result
 * forbids a retry; the last two close the application. Every menu button and btPowrot report
 * MouseDown to one handler, which opens the matching modal form taken from Forms. The customer and
 * product screens can lead straight into a Transakcja form. The static OpisLogowania turns login
 * result codes into messages and decides whether a retry is allowed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SubiektGTMobile;
using SubiektGTMobile.AppCode;
using SGTM.AppCode;

namespace SGTM
{
    /// <summary>
    /// Menu główne: uruchomienie programu, logowanie i wejście do wszystkich części programu.
    /// </summary>
    public class MainMenu : MasterForm
    {
        /// <summary>
        /// Set on the first Shown so the startup and login sequence cannot run a second time.
        /// </summary>
        private bool uruchomiony;

        private ColorButton btTransakcja;
        private ColorButton btKontrahenci;
        private ColorButton btTowary;
        private ColorButton btDokumenty;
        private ColorButton btBufor;
        private ColorButton btWydruki;
        private ColorButton btKonfiguracja;
        private ColorButton btZakoncz;

        public MainMenu()
        {
            InitializeComponent();
            SetTitle("mobilny Subiekt", "Menu główne");
        }

        #region Uruchomienie i logowanie
        private void MainMenu_Shown(object sender, EventArgs e)
        {
            if (uruchomiony)
                return;
            uruchomiony = true;
            Uruchom();
        }

        private void Uruchom()
        {
            Forms.tmgBox.ShowMessageBox(this, "Trwa uruchamianie programu...", false, null);
            DataProvider.Start();
            Forms.LoadAllForms(this);

            // Without stored connection data, the user may open ConSetForm with the current IP and
            // Port; whatever is chosen, login follows.
            if (!UserInfo.HasData())
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Nie ustawiono adresu serwera mobilnego Subiekta.\nCzy chcesz teraz ustawić parametry połączenia?", 2, "Tak", "Nie");
                if (Forms.tmgBox.DialogResult == DialogResult.OK)
                {
                    ConSetForm frm = new ConSetForm();
                    frm.Owner = this;
                    frm.ShowDialog(UserInfo.IP, UserInfo.Port, true);
                    frm.Dispose();
                }
            }

            // Starts true so the password dialog appears at least once; Zaloguj rewrites it on
            // every attempt. For example, code 1 (wrong password) keeps it true and the dialog
            // reopens, while code 5 sets it false and the loop ends with shutdown.
            bool ponow = true;
            while (ponow)
            {
                // The same PasswordForm instance is reused; its own ShowDialog clears the previous
                // password before showing.
                PasswordForm pf = Forms.passForm;
                pf.Owner = this;
                if (pf.ShowDialog() != DialogResult.OK)
                    break;
                if (Zaloguj(pf.Haslo, out ponow))
                    return;
            }
            // Reached when the password dialog is cancelled or when the last login result does not
            // allow a retry.
            Forms.tmgBox.ShowMessageBox(this, "Trwa zamykanie programu...", false, null);
            this.CloseApplication();
        }

        /// <summary>
        /// Loguje przez DataProvider.Loguj i mówi użytkownikowi, co znaczy wynik.
        /// </summary>
        /// <param name="ponow">czy można spróbować zalogować się jeszcze raz</param>
        private bool Zaloguj(string haslo, out bool ponow)
        {
            int wynik;
            // Retry is allowed by default, so a login that throws lets the user try again.
            ponow = true;
            Forms.tmgBox.ShowMessageBox(this, "Trwa logowanie...", false, null);
            try
            {
                wynik = DataProvider.Loguj(haslo, this);
            }
            catch (ServerException ex)
            {
                string message = null;
                try
                {
                    // Looks up a message for the server's error id; any failure of the lookup or
                    // cast is swallowed, leaving message null so ex.Message is shown instead.
                    message = (string)Common.Errors.ErrorList[ex.SerwerError.ErrorId];
                }
                catch
                {
                }
                Forms.tmgBox.ShowDialogMessageBox(this, "Błąd logowania.\n" + (message != null ? message : ex.Message), 1, "Ok", null);
                return false;
            }
            catch (Exception ex)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, "Błąd logowania:\n" + ex.Message, 1, "Ok", null);
                return false;
            }

            // The connection state is read after Loguj so that code 0 can tell online work from
            // off-line work.
            string opis = OpisLogowania(wynik, DataProvider.ConnProvider.IsConnected == ConnectionState.CONNECTED, out ponow);
            if (opis != null)
                Forms.tmgBox.ShowDialogMessageBox(this, opis, 1, "Ok", null);
            else
                Forms.tmgBox.HideMessageBox();
            // Only code 0 counts as success; off-line work with code 0 still returns true after
            // its notice is shown.
            return wynik == 0;
        }

        /// <summary>
        /// Co znaczy wynik DataProvider.Loguj: komunikat dla użytkownika (null, gdy nie ma czego mówić)
        /// i czy można ponowić logowanie.
        /// </summary>
        public static string OpisLogowania(int wynik, bool online, out bool ponow)
        {
            // Retry stays allowed unless the code is 0, 5 or -1. For example, code 7 falls to the
            // default branch, returns "…(kod 7)." and keeps ponow true. Code 0 while online
            // returns null, so Zaloguj only hides the progress box.
            ponow = true;
            switch (wynik)
            {
                case 0:
                    ponow = false;
                    if (online)
                        return null;
                    return "Brak połączenia z serwerem mobilnego Subiekta.\nPraca w trybie off-line na danych zapisanych w urządzeniu.";
                case 1:
                    return "Niepoprawne hasło.";
                case 3:
                    return "Nie zalogowano się jeszcze ani razu do serwera mobilnego Subiekta, więc praca off-line nie jest możliwa.\nSprawdź połączenie z serwerem.";
                case 4:
                    return "Logowanie przerwane: nie zgodzono się na pracę z innym podmiotem niż ostatnio.";
                case 5:
                    ponow = false;
                    return "Nie udało się przekształcić lokalnej bazy danych do bieżącej wersji programu.\nProgram zostanie zamknięty.";
                case -1:
                    ponow = false;
                    return "Wersje klienta i serwera nie są zgodne, a pracy w trybie off-line nie wybrano.\nProgram zostanie zamknięty.";
                default:
                    return "Logowanie nie powiodło się (kod " + wynik + ").";
            }
        }
        #endregion

        #region Przyciski
        /// <summary>
        /// Dispatches by sender identity and acts on MouseDown, not Click. An exception from any
        /// opened form is caught and its message is shown in a dialog.
        /// </summary>
        private void bt_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (sender == btKontrahenci)
                    Kontrahenci();
                else if (sender == btTowary)
                    Towary();
                else if (sender == btTransakcja)
                {
                    Transakcja trans = Forms.GetTransakcjaForm();
                    trans.Owner = this;
                    trans.ShowDialog(this);
                }
                else if (sender == btDokumenty || sender == btBufor)
                {
                    SubiektGTMobile.DokumentyList dokList = Forms.GetDokumentyList();
                    dokList.Owner = this;
                    Forms.tmgBox.ShowMessageBox(this, "Trwa wczytywanie dokumentów...", false, null);
                    // The Dokumenty and Bufor buttons share one list form; the third argument is
                    // true only for btBufor.
                    dokList.ShowDialog(-1, null, sender == btBufor);
                }
                else if (sender == btWydruki)
                {
                    WydrukiEksplorer wydruki = Forms.wydrukiEksplorer;
                    wydruki.Owner = this;
                    wydruki.ShowDialog();
                }
                else if (sender == btKonfiguracja)
                {
                    SetForm set = Forms.setForm;
                    set.Owner = this;
                    set.ShowDialog();
                    if (IsDisposed) // SetForm zamknął program z okna modalnego; pod Mono Application.Exit kończy wtedy tylko pętlę tego okna
                        Environment.Exit(0);
                }
                else if (sender == btZakoncz || sender == btPowrot)
                {
                    // On the main menu btPowrot also means ending the program, so it shares this
                    // confirmation with btZakoncz.
                    Forms.tmgBox.ShowDialogMessageBox(this, "Czy zakończyć pracę z programem?", 2, "Tak", "Nie");
                    if (Forms.tmgBox.DialogResult == DialogResult.OK)
                    {
                        Forms.tmgBox.ShowMessageBox(this, "Trwa zamykanie programu...", false, null);
                        this.CloseApplication();
                    }
                }
            }
            catch (Exception ex)
            {
                Forms.tmgBox.ShowDialogMessageBox(this, ex.Message, 1, "Ok", null);
            }
        }

        /// <summary>
        /// Opens the customer list without pre-selection; only an OK result starts a Transakcja for
        /// the chosen Kontrahent.
        /// </summary>
        private void Kontrahenci()
        {
            KontrahenciMain kontrahenci = Forms.GetKontrahenciMainForm();
            kontrahenci.Owner = this;
            Forms.tmgBox.ShowMessageBox(this, "Trwa wczytywanie danych...", false, null);
            if (kontrahenci.ShowDialog(false, null) == DialogResult.OK)
            {
                Transakcja trans = Forms.GetTransakcjaForm();
                trans.Owner = this;
                trans.ShowDialog(kontrahenci.Kontrahent, this);
                // After the transaction dialog closes, KoniecTransakcji is called on the product
                // form here as well.
                Forms.GetTowaryMainForm().KoniecTransakcji();
            }
        }

        /// <summary>
        /// Opens the product list; on OK a Transakcja starts with the chosen Towar and Ilosc, and
        /// the product form is then told the transaction has ended.
        /// </summary>
        private void Towary()
        {
            TowaryMain towary = Forms.GetTowaryMainForm();
            towary.Owner = this;
            Forms.tmgBox.ShowMessageBox(this, "Trwa wczytywanie danych...", false, null);
            if (towary.ShowDialog(false) == DialogResult.OK)
            {
                Transakcja trans = Forms.GetTransakcjaForm();
                trans.Owner = this;
                trans.ShowDialog(towary.Towar, towary.Ilosc, this);
                towary.KoniecTransakcji();
            }
        }
        #endregion

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Draws bitmap 47 as the background once BitmapProvider's table exists and holds it;
            // otherwise it falls back to default painting.
            Bitmap tlo = BitmapProvider.bitmaps == null ? null : BitmapProvider.bitmaps[47];
            if (tlo != null)
                e.Graphics.DrawImage(tlo, 0, 0);
            else
                base.OnPaintBackground(e);
        }

        #region INIT
        /// <summary>
        /// Gives every menu button the same font and white back color, passes the two bitmap
        /// indices to NotPressed and Pressed, and wires the button to bt_MouseDown.
        /// </summary>
        private ColorButton NowyPrzycisk(string text, string secondLine, int x, int y, int w, int h, uint notPressed, uint pressed)
        {
            ColorButton b = new ColorButton();
            b.BackColor = Color.White;
            b.ButtonText = text;
            b.ButtonTextSecondLine = secondLine;
            b.Font = new Font("Tahoma", 9F, FontStyle.Regular);
            b.Location = new Point(x, y);
            b.NotPressed = notPressed;
            b.Pressed = pressed;
            b.Size = new Size(w, h);
            b.MouseDown += new MouseEventHandler(this.bt_MouseDown);
            return b;
        }

        /// <summary>
        /// The buttons fill a 240x320 client area. Two-column rows add up to the full width, for
        /// example 118+122 or 120+120, and rows are stacked by y (40, 103, 163, 233, 277).
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // btPowrot
            // 
            this.btPowrot.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btPowrot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.bt_MouseDown);
            // 
            // przyciski menu
            // 
            this.btTransakcja = NowyPrzycisk("Nowy dokument", "Transakcja", 0, 40, 240, 63, 30u, 42u);
            this.btKontrahenci = NowyPrzycisk("Kartoteka", "Kontrahenci", 0, 103, 118, 60, 31u, 43u);
            this.btTowary = NowyPrzycisk("Kartoteka", "Towary", 118, 103, 122, 60, 39u, 44u);
            this.btDokumenty = NowyPrzycisk("Wystawione", "Dokumenty", 0, 163, 118, 68, 40u, 45u);
            this.btBufor = NowyPrzycisk("Dokumenty w buforze", "Bufor", 118, 163, 122, 68, 41u, 46u);
            this.btWydruki = NowyPrzycisk("Wydruki", "", 0, 233, 120, 42, 64u, 65u);
            this.btKonfiguracja = NowyPrzycisk("Konfiguracja", "", 120, 233, 120, 42, 7u, 6u);
            this.btZakoncz = NowyPrzycisk("Zakończ", "", 0, 277, 240, 43, 20u, 21u);
            // 
            // MainMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Lavender;
            this.ClientSize = new System.Drawing.Size(240, 320);
            this.Controls.Add(this.btTransakcja);
            this.Controls.Add(this.btKontrahenci);
            this.Controls.Add(this.btTowary);
            this.Controls.Add(this.btDokumenty);
            this.Controls.Add(this.btBufor);
            this.Controls.Add(this.btWydruki);
            this.Controls.Add(this.btKonfiguracja);
            this.Controls.Add(this.btZakoncz);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "MainMenu";
            this.Text = "mobilny Subiekt";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Shown += new System.EventHandler(this.MainMenu_Shown);
            this.Controls.SetChildIndex(this.panelTytul, 0);
            this.Controls.SetChildIndex(this.btPowrot, 0);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
